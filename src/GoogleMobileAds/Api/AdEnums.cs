namespace GoogleMobileAds.Api
{
    // Ad positions.
    public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }

    // Native ad resource types.
    public enum NativeAdType { CustomTemplate }

    // User gender.
    public enum Gender { Unknown, Male, Female }
}
