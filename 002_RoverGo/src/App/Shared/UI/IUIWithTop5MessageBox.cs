/*
 * Premium pass offer on a screen: price text, a buy request event, a purchase notice, and an
 * advance message box with optional init and post actions.
 */
using System;

namespace RoverGo.App.Shared.UI
{
    public interface IUIWithTop5MessageBox : IUnityUI
    {
        event EventHandler BuyPremiumPassProductRequest;

        string PremiumPassProductPrice { get; set; }

        void PremiumPassProductPurchased();
        void ShowAdvanceNowMessageBoxIfRequired(bool firstDivision, Action initAction = null, System.Action postAction = null); 
    }
}
