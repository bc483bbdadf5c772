/*
 * Lists the banner screen positions for Google Mobile Ads, numbered 0 to 5.
 */
#region

using UnityEngine;

#endregion

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top = 0,
        Bottom = 1, 
        TopLeft = 2,
        TopRight = 3,
        BottomLeft = 4,
        BottomRight = 5,
    }
}
