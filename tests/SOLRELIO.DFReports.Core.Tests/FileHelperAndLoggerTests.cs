/*
 * Checks two DAL helpers against real temporary folders: FileHelper.CopyFile must never overwrite
 * a file already in the spooler folder, and AppLogger must write its entries to the event log,
 * which an environment variable sends to files under a folder. Each test makes its own GUID-named
 * folder and deletes it in a finally block.
 */
using SOLRELIO.DFReports.Core.DAL;

namespace SOLRELIO.DFReports.Core.Tests;

public class FileHelperAndLoggerTests
{
    [Fact]
    public void CopiesToTheSpoolerWithoutOverwriting()
    {
        string dir = Path.Combine(Path.GetTempPath(), "DfrSpool" + Guid.NewGuid().ToString("N"));
        string spooler = Directory.CreateDirectory(Path.Combine(dir, "spooler")).FullName;
        string file = Path.Combine(dir, "Ventes.xlsx");
        File.WriteAllText(file, "report");
        try
        {
            // Three copies of the same file go to the same spooler. The first keeps its name, and
            // the later ones are expected to get " copie(n)" with n starting at 2.
            for (int i = 0; i < 3; i++) FileHelper.CopyFile(file, spooler);
            // With ordinal order, the two "Ventes copie(...)" names sort before "Ventes.xlsx"
            // because a space sorts below a dot.
            Assert.Equal(["Ventes copie(2).xlsx", "Ventes copie(3).xlsx", "Ventes.xlsx"], Directory.GetFiles(spooler).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
            Assert.Equal("report", File.ReadAllText(Path.Combine(spooler, "Ventes copie(3).xlsx")));
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void LogsToTheEventLog()
    {
        string dir = Path.Combine(Path.GetTempPath(), "DfrLog" + Guid.NewGuid().ToString("N"));
        // Through this variable, the test expects each event log entry to land as a file under
        // dir's Application subfolder. The variable is cleared in finally so it does not leak into
        // later tests.
        Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + dir);
        try
        {
            AppLogger.LogException(new InvalidOperationException("disque plein"), "Echec de l'état");
            AppLogger.LogInfo("Etat généré");

            string[] entries = Directory.GetFiles(Path.Combine(dir, "Application")).Select(File.ReadAllText).ToArray();
            Assert.Equal(2, entries.Length);
            // The exception entry must hold the source name, then the context text, a newline, and
            // the exception's type and message.
            Assert.Single(entries, e => e.Contains("Source: SOLRELIO DFReports") && e.Contains("Echec de l'état\nSystem.InvalidOperationException: disque plein"));
            Assert.Single(entries, e => e.Contains("Etat généré"));
        }
        finally
        {
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);
            Directory.Delete(dir, true);
        }
    }
}
