namespace RoverGo.Domain.Upgrades.Creating.Configuration
{
    /// <summary>
    /// Settings of one upgrade shop column. Only IShopConfiguration refers to it here.
    /// </summary>
    public class UpgradeColumnConfiguration
    {
    }
}
