/*
 * Results screen contract: it takes a drive result with its player and division, takes
 * recalculated standings across all participants, can be told that calculating failed, and raises
 * ContinueRequested.
 */
using System;
using System.Collections.Generic;
using RoverGo.CoreObjects.Divisioning;
using RoverGo.CoreObjects.Players;
using RoverGo.Domain.Game.Results;

namespace RoverGo.App.Game.Results
{
    public interface IResultsUI : Shared.UI.IUnityUI
    {
        void ShowResultsUI(DriveResult result, Player player, Division division);
        void SetRecalculatedResults(Player player, IList<Player> allParticipants, Division division);
        event EventHandler ContinueRequested;
        void CalculatingPostDriveDataFailed();
    }
}
