namespace GoogleMobileAds.Api
{
    // Specifies the position of the ad within the screen.
    public enum AdPosition
    {
        // Ad is placed at the top of the screen.
        Top,
        // Ad is placed at the bottom of the screen.
        Bottom,
        // Ad is placed at the top left corner of the screen.
        TopLeft,
        // Ad is placed at the top right corner of the screen.
        TopRight,
        // Ad is placed at the bottom left corner of the screen.
        BottomLeft,
        // Ad is placed at the bottom right corner of the screen.
        BottomRight,
        // Ad is placed in the center of the screen.
        Center,
    }
}
