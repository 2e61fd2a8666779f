/*
 * Stores settings objects as JSON files: one per user under local application data and one per
 * machine under common application data, each in a fixed folder plus the application name. The
 * target decides which file is used. Reading a missing file gives a new default object, and saving
 * creates the folder and skips the write when nothing changed.
 */
using System.Text.Json;
using SOLRELIO.DFReports.Core.SOLRELIO.Ini;

namespace SOLRELIO.DFReports.Core.SOLRELIO.Settings
{
    public class SettingsFileProvider : ISettingsProvider
    {
        public string AppName { get; }

        private readonly string _solrelioFolder = "Fictive Logiciels";
        private readonly string _userSettingsFile;
        private readonly string _machineSettingsFile;

        public SettingsFileProvider(string appName)
        {
            AppName = appName;

            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), _solrelioFolder, appName);
            _userSettingsFile = Path.Combine(path, "usersettings.json");

            path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), _solrelioFolder, appName);
            _machineSettingsFile = Path.Combine(path, "machinesettings.json");
        }

        public T GetSettings<T>(SettingTarget target) where T : ISettings, new()
        {
            // Any target other than User maps to the machine file.
            return Get<T>(target == SettingTarget.User ? _userSettingsFile : _machineSettingsFile);
        }

        public void SaveSettings(object settings, SettingTarget target)
        {
            Save(settings, target == SettingTarget.User ? _userSettingsFile : _machineSettingsFile);
        }

        private static T Get<T>(string file) where T : ISettings, new()
        {
            // Example: with no usersettings.json yet, a new T with its default values is returned.
            return File.Exists(file) ? JsonSerializer.Deserialize<T>(File.ReadAllText(file))! : new();
        }

        private static void Save(object settings, string file)
        {
            if (settings == null) throw new ArgumentNullException(nameof(settings));
            if (string.IsNullOrEmpty(file)) throw new ArgumentNullException(nameof(file));

            string path = Path.GetDirectoryName(file) ?? string.Empty;
            if (!string.IsNullOrEmpty(path) && !Directory.Exists(path)) Directory.CreateDirectory(path);

            var existingText = string.Empty;
            // Comparing with the current text avoids rewriting an unchanged file, so its timestamp
            // stays as it is.
            if (File.Exists(file)) existingText = File.ReadAllText(file);

            var newText = JsonSerializer.Serialize(settings);
            if (newText != existingText) File.WriteAllText(file, newText);
        }
    }
}
