using System;

namespace GoogleMobileAds.Api
{
    // Argument passed as an event data to the listener when there was an ad
    // failed to load.
    public class AdFailedToLoadEventArgs : EventArgs
    {
			// Initializes an empty event arguments class.
			public AdFailedToLoadEventArgs()
			{

			}

			// GoogleMobileAd exception message.
			public string Message { get; set; }
    }
}
