/*
 * Common shape of a report parameter: its identity, display text, current value and string forms.
 */
namespace SOLRELIO.DFReports.Core
{

    public interface IReportParam
    {
        string Name { get; }
        string Label { get; }
        string Description { get; }
        object Value { get; }
        string ToNameValueString();
        string ToStringInvariant();
    }
}
