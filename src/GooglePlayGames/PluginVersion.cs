namespace GooglePlayGames {
    /// <summary>
    /// This class exposes the version of this plugin. This is used by the initialization code in
    /// PlayGamesPlatform to check for compatibility with the native portion of the plugin for Android.
    /// </summary>
    public class PluginVersion {
        /// <summary>
        /// The current version of the plugin expressed as a constant int. This constant should retain 
        /// the same binary format from release to release. Typically used when the need to check versions
        /// programmatically may arise, since it is easier to compare numeric values than strings.
        /// </summary>
        public const int VersionInt = 2306;

        /// <summary>
        /// The current version of the plugin expressed as a constant string literal.
        /// </summary>
        public const string VersionString = "0.9.02";

        /// <summary>
        /// The minimum version of the Google Play Services code library called 'Google Play Games' that
        /// is expected to be installed.
        ///
        /// Applications should install Google Play Services and periodically make sure that it is 
        /// updated to the lastest version. This constant may be used to verify that the version in use
        /// matches the expectations of this plugin version.
        /// </summary>
        public const long MinGmsCoreVersionCode = 4452000;
    }
}
