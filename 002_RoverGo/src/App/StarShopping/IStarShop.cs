/*
 * Star shop service: BeginInitialize returns void, so completion can only surface through
 * StarShopInitialized. Purchases and restores also report through the declared success and error
 * events.
 */
using System;
using RoverGo.CoreObjects.Players;

namespace RoverGo.App.StarShopping
{
    public interface IStarShop
    {
        void BeginInitialize();

        void BuyProduct(StarShopProduct starShopProduct);
        void RestoreAlreadyPurchasedProducts(Player player);

        event EventHandler<StarShopInitializedEventArgs> StarShopInitialized;
        event EventHandler<StarShopProductEventArgs> ProductPurchasedSuccessfully;
        event EventHandler<StarShopErrorEventArgs> ErrorOccured;
    }
}
