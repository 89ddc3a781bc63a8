/*
 * Asynchronous front for the game service. Every Begin method returns void, so outcomes reach
 * callers only through the declared events or, when saving player properties, the optional
 * callback. Handlers must be attached before calling Begin, because an event raised before
 * subscription reaches no one. SavingDriveTransformFinished is a plain EventHandler, so it carries
 * no result data.
 */
using System;
using RoverGo.App.Shared.Startup;
using RoverGo.CoreObjects.Divisioning;
using RoverGo.CoreObjects.Drives;
using RoverGo.CoreObjects.Players;

namespace RoverGo.App.Shared.ServiceAccess
{
    public interface ITaskedGameServiceClient
    {
        event EventHandler<StartupDataLoadedEventArgs> StartupDataLoaded;
        event EventHandler<DivisionInfoLoadedEventArgs> DivisionInfoLoaded;
        event EventHandler<OpponentsLoadingFinishedEventArgs> OpponentsLoadingFinished;
        event EventHandler<RemoteServiceOperationFinishedArgs> PostDriveDataCalculatingFinished;
        event EventHandler<RemoteServiceOperationFinishedArgs> DroppingPlayerToDivisionFinished;

        event EventHandler SavingDriveTransformFinished;

        event EventHandler<PlayerCreatedEventArgs> PlayerCreated;

        event EventHandler<RemoteServiceOperationFinishedArgs> SavingPrimitivePropertiesOfPlayerCompleted;

        void BeginCreatePlayer(string name);
        void BeginLoadStartupData(int playerId);
        void BeginLoadDivisionInfo(Player player, Division division);
        void BeginLoadOpponentsForPlayer(Player player, int opponentCount, bool badOpponents);
        void BeginCalculateAndSavePostDriveData(Division division, Player player, System.Collections.Generic.IList<Player> allParticipants);
        void BeginSaveTransformsDrive(Drive drive, Division division);
        void BeginDropPlayerToDivision(Player player, Division divisionToDrop);
        /// <summary>
        /// operationFailedAction defaults to null, so callers may omit it; when it is given, it
        /// receives a Player.
        /// </summary>
        void BeginSavePrimitivePropertiesOfPlayer(Player player, System.Action<Player> operationFailedAction = null);
    }
}
