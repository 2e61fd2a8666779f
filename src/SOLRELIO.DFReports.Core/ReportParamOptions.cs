/*
 * Option-list parameter whose integer value is not stored but derived from the checked item. The
 * constructor parses the initial value, links each item back to this parameter, then sets Value,
 * which checks matching items and unchecks the rest. Reading Value or calling ToString returns the
 * first checked item's value or name.
 */
using SOLRELIO.DFReports.Core.Extenders;
using SOLRELIO.DFReports.Core.Properties;

namespace SOLRELIO.DFReports.Core
{
    public class ReportParamOptions : ReportParam<int>, IReportParam
    {
        public IList<ReportParamOptionsItem> Options { get; private set; }

        public override int Value
        {
            get => GetSelectedValue();
            set
            {
                // Setting a value that no item holds leaves every item unchecked, so the getter
                // then yields 0 and ToString returns an empty string.
                foreach (var option in Options)
                {
                    option.IsChecked = (option.Value == value);
                }
            }
        }

        public ReportParamOptions(int index, string name, string label, string initialValue, string description, IList<ReportParamOptionsItem> options) : base(index, name, label, description)
        {
            try
            {
                InitialValue = int.Parse(initialValue);
                // Options must be assigned before Value is set, because the setter loops over it.
                Options = options ?? throw new ArgumentException(string.Format(Resources.ErrRequiredPropertyValue, name));
                foreach (var option in Options)
                {
                    option.SetParam(this);
                }
                Value = InitialValue;
            }
            catch (Exception ex)
            {
                throw new FormatException(string.Format(Resources.ErrParamInitialValue, name), ex);
            }
        }

        public override string ToString()
        {
            try
            {
                return GetSelectedName() ?? string.Empty;
            }
            catch (Exception ex)
            {
                throw new FormatException(string.Format(Resources.ErrParamFormatValue, Name, ex.Message), ex);
            }
        }

        private string GetSelectedName()
            => Options.Where(o => o.IsChecked).Select(o => o.Name).FirstOrDefault();

        private int GetSelectedValue()
            => Options.Where(o => o.IsChecked).Select(o => o.Value).FirstOrDefault();
    }
}
