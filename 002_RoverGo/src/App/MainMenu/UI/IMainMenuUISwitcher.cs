/*
 * Extends star-shop switching with moves to the planet and login screens.
 */
using RoverGo.App.StarShopping.UI;

namespace RoverGo.App.MainMenu.UI
{
    public interface IMainMenuUISwitcher : IStarShopUISwitcher
    {
        void SwitchToPlanetUI();
        void SwitchToLoginUI();
    }
}
