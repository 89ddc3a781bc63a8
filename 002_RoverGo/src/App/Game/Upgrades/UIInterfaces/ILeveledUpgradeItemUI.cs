/*
 * An upgrade item view that also shows a level against a maximum level.
 */
namespace RoverGo.App.Game.Upgrades.UIInterfaces
{
    public interface ILeveledUpgradeItemUI : IUpgradeItemUI
    {
        void SetLevel(int level, int maxLevel);
    }
}
