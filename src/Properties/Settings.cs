namespace Video_Player.Properties
{
    using System.Configuration;

    /// <summary>
    /// The user's saved settings. The windows read and write most of them by name, so each name
    /// below must match the string they use.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// "MediaElement" once the first-start terms are accepted; anything else shows them.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string VlcLocation
        {
            get { return (string)this["VlcLocation"]; }
        }

        /// <summary>
        /// -1 is read as unset.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double VolumeMediaElement
        {
            get { return (double)this["VolumeMediaElement"]; }
        }

        /// <summary>
        /// 0 is read as unset.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int FontSize
        {
            get { return (int)this["FontSize"]; }
        }

        /// <summary>
        /// The last version whose update log was shown.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Version
        {
            get { return (string)this["Version"]; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("600")]
        public double TranslateWindowWidth
        {
            get { return (double)this["TranslateWindowWidth"]; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("400")]
        public double TranslateWindowHeight
        {
            get { return (double)this["TranslateWindowHeight"]; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("fr")]
        public string TranslateCode
        {
            get { return (string)this["TranslateCode"]; }
        }

        /// <summary>
        /// The position of TranslateCode's language in the settings window's list; 19 is French.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("19")]
        public int TranslateIndex
        {
            get { return (int)this["TranslateIndex"]; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool EnableTranslate
        {
            get { return (bool)this["EnableTranslate"]; }
        }

        /// <summary>
        /// "Trans" looks a clicked word up in the translation window, anything else in the
        /// definition window.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("Trans")]
        public string Mode
        {
            get { return (string)this["Mode"]; }
        }
    }
}
