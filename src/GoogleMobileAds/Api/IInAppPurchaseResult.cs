using System;

namespace GoogleMobileAds.Api {
    /// <summary>
    /// Represents an InAppResult.
    /// </summary>
    public interface IInAppPurchaseResult {
        /// <summary>
        /// Completes the purchase this result describes.
        /// </summary>
        void FinishPurchase();

        String ProductId { 
            get; 
        }
    }
}
