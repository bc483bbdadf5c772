/*
 * Gender values for Google Mobile Ads, with Unknown as 0.
 */
#region

using UnityEngine;

#endregion

namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown = 0,
        Male = 1,
        Female = 2
    }
}
