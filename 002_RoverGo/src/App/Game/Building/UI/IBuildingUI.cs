using RoverGo.App.Shared.UI;

namespace RoverGo.App.Game.Building.UI
{
    /// <summary>
    /// The building screen.
    /// </summary>
    public interface IBuildingUI : IUIWithVoluntaryAds
    {
    }
}
