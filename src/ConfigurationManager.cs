/*
 * Loads the user's settings once, when the class is first used, from config.json in a zalvaRel
 * folder under the roaming application-data folder, or starts from defaults when that file is
 * absent. Every caller shares the one UserConfig instance and changes its properties in place;
 * SaveConfig writes that instance back as indented JSON.
 */
using Newtonsoft.Json;
using System;
using System.IO;

namespace zalvaRel
{
    /// <summary>
    /// The user's settings, kept as JSON in the application-data folder and read once.
    /// </summary>
    public static class ConfigurationManager
    {
        private static readonly string configPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "zalvaRel", "config.json");

        public static readonly UserConfiguration UserConfig = File.Exists(configPath) ? JsonConvert.DeserializeObject<UserConfiguration>(File.ReadAllText(configPath)) : new UserConfiguration();

        public static void SaveConfig()
        {
            // Creates the zalvaRel folder on the first save; CreateDirectory does nothing when the
            // folder already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(configPath));
            File.WriteAllText(configPath, JsonConvert.SerializeObject(UserConfig, Formatting.Indented));
        }
    }

    public class UserConfiguration
    {
        /// <summary>
        /// Defaults to the first supported culture, it-IT.
        /// </summary>
        public string Language { get; set; } = Helper.SupportedCultures_Code[0];
        public bool HideWelcome { get; set; }
        // Seconds, despite the name.
        public int RefreshTimerMs { get; set; } = 60;
        public string LoginName { get; set; } = "";
        public bool LoggedIn { get; set; }
        public int LastID { get; set; }
    }
}
