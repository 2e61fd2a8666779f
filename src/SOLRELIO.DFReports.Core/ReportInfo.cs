/*
 * Describes one report for listing: either valid, from an id, name and title, or invalid, from an
 * id and an exception.
 */
using SOLRELIO.DFReports.Core.Properties;

namespace SOLRELIO.DFReports.Core
{
    public class ReportInfo
    {
        public string Id { get; init; }
        public string Name { get; init; }
        public string Title { get; init; }
        public string Description { get; init; }
        public bool IsValid { get; init; }

        public ReportInfo(string id, string name, string title)
        {
            Id = id;
            Name = name;
            Title = title;
            Description = string.Empty;
            IsValid = true;
        }

        /// <summary>
        /// The id is used as both name and title so the entry can still be shown, and the full
        /// exception text becomes the description.
        /// </summary>
        public ReportInfo(string id, Exception ex)
        {
            Id = id;
            Name = id;
            Title = id;
            Description = ex.ToString();
            IsValid = false;
        }

        public override string ToString() => Title;
    }
}
