using UnityEngine;
using GooglePlayGames.BasicApi;
using GooglePlayGames.Android;
using GooglePlayGames.OurUtils;

namespace GooglePlayGames
{
    /// <summary>
    /// The editor gets a DummyClient because the Android client needs a device; every other build
    /// gets the Android client.
    /// </summary>
    internal class PlayGamesClientFactory
    {
        /// <summary>
        /// Gets the platform play games client.
        /// </summary>
        /// <returns>The platform play games client.</returns>
        internal static IPlayGamesClient GetPlatformPlayGamesClient()
        {
            if (Application.isEditor)
            {
                return new DummyClient();
            }
            else
            {
                return new AndroidClient();
            }
        }
    }
}
