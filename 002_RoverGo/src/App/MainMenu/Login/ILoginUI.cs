/*
 * Login screen contract: it exposes the entered player name and raises SubmitRequested.
 */
using System;

namespace RoverGo.App.MainMenu.Login
{
    public interface ILoginUI
    {
        event EventHandler SubmitRequested;
        string PlayerName { get; }
    }
}
