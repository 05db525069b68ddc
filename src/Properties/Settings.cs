namespace SkypeSoho.Properties
{
    /// <summary>
    /// The library's settings.
    /// </summary>
    public sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        /// <summary>
        /// The settings shared by the whole program.
        /// </summary>
        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// The path of the log that every client event is written to.
        /// </summary>
        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("")]
        public string LogPath
        {
            get
            {
                return (string)this["LogPath"];
            }
            set
            {
                this["LogPath"] = value;
            }
        }
    }
}
