/*
 * Data holder for a report definition: its identifier, names, parameters and SQL command text, all
 * defaulting to empty.
 */
namespace SOLRELIO.DFReports.Core
{
    public class ReportDef
    {
        public string Id { get; internal set; } = string.Empty;
        public string Name { get; internal set; } = string.Empty;
        public string Title { get; internal set; } = string.Empty;
        public IReportParam[] Parameters { get; internal set; } = [];
        public string SqlCommand { get; internal set; } = string.Empty;
    }
}
