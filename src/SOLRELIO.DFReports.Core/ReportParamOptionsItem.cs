/*
 * One choice in an option-list parameter: a display name, an integer value parsed as invariant, a
 * checked flag, and a back-reference to the owning parameter, which that parameter's constructor
 * sets.
 */
using SOLRELIO.DFReports.Core.Extenders;

namespace SOLRELIO.DFReports.Core
{
    public class ReportParamOptionsItem
    {
        public ReportParamOptions Param { get; private set; }
        public string Name { get; set; }
        public int Value { get; set; }
        public bool IsChecked { get; set; }
        public ReportParamOptionsItem(string name, string value, bool isChecked)
        {
            Name = name;
            Value = IntExtender.ParseInvariant(value ?? "");
            IsChecked = isChecked;
        }
        public void SetParam(ReportParamOptions param)
        {
            Param = param ?? throw new ArgumentNullException("param");
        }
    }
}
