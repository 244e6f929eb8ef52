/*
 * Screen-size categories numbered 1 to 5, smallest to largest, then NotSet.
 */
namespace carnetdigital.Enums
{
    public enum eScreenSizes
    {
        ExtraSmall = 1,
        Small = 2,
        Medium = 3,
        Large = 4,
        ExtraLarge = 5,
        /// <summary>
        /// Being 6, NotSet compares as larger than ExtraLarge in numeric comparisons.
        /// </summary>
        NotSet = 6
    }

}
