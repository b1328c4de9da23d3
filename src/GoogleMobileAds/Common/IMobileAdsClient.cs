/*
 * Platform hooks for starting the ads SDK and for controlling its audio and its iOS background
 * pause.
 */
namespace GoogleMobileAds.Common
{
    public interface IMobileAdsClient
    {
        /// <summary>
        /// Starts the SDK for the given app ID.
        /// </summary>
        void Initialize(string appId);

        // Sets the application volume.
        void SetApplicationVolume(float volume);

        // Sets whether the application should be muted.
        void SetApplicationMuted(bool muted);

        // Sets whether the app pauses on background.
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
