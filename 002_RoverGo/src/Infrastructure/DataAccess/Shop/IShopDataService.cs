/*
 * Loads the rover shop.
 */
using RoverGo.Domain.Upgrades;

namespace RoverGo.Infrastructure.DataAccess.Shop
{
    public interface IShopDataService
    {
        RoverShop GetRoverShop();
    }
}
