/*
 * Declares the driving screen's mostly write-only contract. Health, time, ranking, rocket fuel and
 * rocket button state are pushed in, while countdown end, pause and a build-mode switch come out
 * as events.
 */
using System;
using RoverGo.App.Game.Driving.Controlling;
using RoverGo.CoreObjects.Players;

namespace RoverGo.App.Game.Driving.UI
{
    public interface IDrivingUI : Shared.UI.IUnityUI
    {
        event EventHandler SwitchToBuildingModeRequested;

        void SetAcceleratingDirection(RoverDriver.DriveButtons direction);
        double Health { set; }
        TimeSpan Time { set; }
        int CurrentRanking { set; }
        bool DrivingStarted { set; }
        void StartCountdown();
        event EventHandler CountdownEnded;
        event EventHandler Paused;
        void SetCurrentRanking(int ranking);
        bool RocketButtonsEnabled { set; }
        float RocketFuelMeterValue { set; }
    }
}
