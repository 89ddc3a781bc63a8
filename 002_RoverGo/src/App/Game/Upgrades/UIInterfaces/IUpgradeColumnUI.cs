/*
 * Upgrade column view: an image set by path, plus write-only item count and counter visibility.
 */
namespace RoverGo.App.Game.Upgrades.UIInterfaces
{
    public interface IUpgradeColumnUI
    {
        void SetImageName(string path);
        bool ShowCounter { set; }
        int ItemCount { set; }
    }
}
