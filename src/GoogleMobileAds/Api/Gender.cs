namespace GoogleMobileAds.Api
{
    /// <summary>
    /// User gender for ad targeting.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown user gender.
        /// </summary>
        Unknown,

        /// <summary>
        /// Male user gender.
        /// </summary>
        Male,

        /// <summary>
        /// Female user gender.
        /// </summary>
        Female
    }
}
