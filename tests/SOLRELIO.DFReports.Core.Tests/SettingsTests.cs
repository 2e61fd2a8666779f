/*
 * Checks that AppSettings saves user and machine settings, that a new instance with the same app
 * name reads them back, and that Reset returns both to their property defaults. A GUID in the app
 * name keeps the run apart from real settings. Finally, the app's folder is deleted under both the
 * local and the common application data folders.
 */
using SOLRELIO.DFReports.Core.SOLRELIO.Ini;
using SOLRELIO.DFReports.Core.SOLRELIO.Settings;

namespace SOLRELIO.DFReports.Core.Tests;

public class SettingsTests
{
    public class UserSettings : ISettings
    {
        /// <summary>
        /// This initializer value is what Reset must bring back.
        /// </summary>
        public string Printer { get; set; } = "default";
    }

    public class MachineSettings : ISettings
    {
        public int Copies { get; set; } = 1;
    }

    [Fact]
    public void SavesReadsBackAndResets()
    {
        string appName = "DfrTests" + Guid.NewGuid().ToString("N");
        try
        {
            var settings = new AppSettings<UserSettings, MachineSettings>(appName);
            settings.User.Printer = "PDF";
            settings.Machine.Copies = 3;
            settings.Save();

            var reread = new AppSettings<UserSettings, MachineSettings>(appName);
            Assert.Equal(("PDF", 3), (reread.User.Printer, reread.Machine.Copies));

            // Reset is called on the re-read instance, so it must also undo values that came from
            // disk.
            reread.Reset();
            Assert.Equal(("default", 1), (reread.User.Printer, reread.Machine.Copies));
        }
        finally
        {
            foreach (var folder in new[] { Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolder.CommonApplicationData })
            {
                string dir = Path.Combine(Environment.GetFolderPath(folder), "Fictive Logiciels", appName);
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
        }
    }
}
