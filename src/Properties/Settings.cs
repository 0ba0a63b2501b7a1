using System;
using System.Configuration;

namespace DeskShot.Properties
{
    /// <summary>
    /// User settings kept between runs: the best score and when the last round ended.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default => defaultInstance;

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int HighScore
        {
            get { return (int)this["HighScore"]; }
            set { this["HighScore"] = value; }
        }

        // Long past, so a player who never played may play at once.
        [UserScopedSetting]
        [DefaultSettingValue("2000-01-01")]
        public DateTime LastPlayed
        {
            get { return (DateTime)this["LastPlayed"]; }
            set { this["LastPlayed"] = value; }
        }
    }
}
