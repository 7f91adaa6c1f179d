/*
 * Lists the fixed screen anchors where an ad can be placed, each with an explicit integer value.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Ad position.
    /// </summary>
    public enum AdPosition
    {
        Top = 0,
        Bottom = 1,
        TopLeft = 2,
        TopRight = 3,
        BottomLeft = 4,
        BottomRight = 5,
        Center = 6
    };
}
