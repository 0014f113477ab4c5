/*
 * Defines what a purchase handler supplies: a result callback, SKU validation and an Android
 * public key.
 */
using System;

namespace GoogleMobileAds.Api {
    public interface IInAppPurchaseHandler {
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        bool IsValidPurchase(String sku);

        String AndroidPublicKey { 
            get;
        }
    }
}
