/*
 * Shows the star shop screen or hides it.
 */
namespace RoverGo.App.StarShopping.UI
{
    public interface IStarShopUISwitcher
    {
        void HideStarShopUI();
        void SwitchToStarShopUI();
    }
}
