/*
 * Stores a per-user folder path setting, shared through one thread-synchronized instance.
 */
using System.Configuration;

namespace BrareVia.Properties
{
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("C:\\Data\\SD_Card")]
        public string Folder
        {
            // Without a saved user value, reads return the declared default path.
            get { return (string)this["Folder"]; }
            set { this["Folder"] = value; }
        }
    }
}
