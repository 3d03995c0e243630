namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents gender attribute.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Represents an unknown gender
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Represents male gender
        /// </summary>
        Male = 1,

        /// <summary>
        /// Represents female gender
        /// </summary>
        Female = 2
    }
}
