/*
 * Star shop screen: it is given the product list, can drop an owned product by id and show an
 * error message, and raises back navigation and buy requests that carry the product.
 */
using System;
using System.Collections.Generic;
using RoverGo.App.Shared.UI;

namespace RoverGo.App.StarShopping.UI
{
    public interface IStarShopUI : IUIWithStarCount, IUIWithTop5MessageBox
    {
        event EventHandler NavigateBackRequested;
        event EventHandler<StarShopProductEventArgs> BuyProductRequested;

        void SetShopProducts(IList<StarShopProduct> products);
        void RemoveOwnedProduct(string productId);
        void ShowErrorMessage(string message);
    }
}
