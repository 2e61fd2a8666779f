/*
 * Declares report operations: listing ReportInfo entries, loading a ReportDef from a file,
 * building it against a connection string, and delivering output.
 */
using System.Collections.Generic;

namespace SOLRELIO.DFReports.Core.Interfaces;

public interface IReportRepository
{
    IEnumerable<ReportInfo> GetList();
    ReportDef GetReportDef(string file);
    string GetUniqueFilePathName(string baseName, string extension);
    void BuildReport(ReportDef reportDef, string fileName, string connectionString);
    void ShellUri(string uri);
    void CopyToSpooler(string fileName, string outputDir);
}
