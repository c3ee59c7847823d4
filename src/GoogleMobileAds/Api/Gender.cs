namespace GoogleMobileAds.Api
{
    // Defines the gender values which are used with targeting.
    public enum Gender
    {
        // Gender is unkown.
        Unknown,
        // Gender is male.
        Male,
        // Gender is female.
        Female,
    }
}
