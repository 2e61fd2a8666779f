/*
 * Writes information and error entries to the Windows event log under the source
 * StaticNames.EventSource, and swallows any failure so that logging never throws back to the
 * caller.
 */
using System.Diagnostics;
using static System.Diagnostics.EventLog;

namespace SOLRELIO.DFReports.Core
{
    public static class AppLogger
    {
        public static void LogInfo(string message)
        {
            try
            {
                WriteEntry(StaticNames.EventSource, message, EventLogEntryType.Information);
            }
            catch (Exception)
            {
            }
        }

        public static void LogException(Exception ex, string? message = null)
        {
            try
            {
                // A null message gives an entry that starts with an empty line, followed by the
                // exception text.
                WriteEntry(StaticNames.EventSource, $"{message}\n{ex}", EventLogEntryType.Error);
            }
            catch (Exception)
            {
            }
        }
    }
}
