using System;
using RoverGo.Domain.Game.Building.Creating.PivotConnections;

namespace RoverGo.App.Game.Building.UI
{
    /// <summary>
    /// Carries the bar material the player chose.
    /// </summary>
    public class SelectedConnectionMaterialChangedEventArgs : EventArgs
    {
        public SelectedConnectionMaterialChangedEventArgs(ConnectionMaterial material)
        {
            Material = material;
        }

        public ConnectionMaterial Material { get; }
    }
}
