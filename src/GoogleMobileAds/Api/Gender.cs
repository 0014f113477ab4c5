/*
 * Declares the gender values used by the mobile ads API.
 */
namespace GoogleMobileAds.Api {
    public enum Gender {
        Unknown,
        Male,
        Female
    }
}
