/*
 * Holds one read-only application setting, the URL of the server config file, reached through a
 * single shared synchronized instance whose default points at a local address.
 */
using System.Configuration;

namespace Fiesta_Client.Properties {
    internal sealed class Settings : ApplicationSettingsBase {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [ApplicationScopedSetting]
        [DefaultSettingValue("http://127.0.0.1:8000/Config.txt")]
        public string Config_URL {
            get { return (string)this["Config_URL"]; }
        }
    }
}
