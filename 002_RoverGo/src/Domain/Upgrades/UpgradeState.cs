/*
 * Upgrade state: either Ready or currently Upgrading.
 */
namespace RoverGo.Domain.Upgrades
{
    public enum UpgradeState
    {
        Ready,
        Upgrading
    }
}
