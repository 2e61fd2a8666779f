/*
 * Data holder for company-level settings; the setters are internal, so only code in this assembly
 * fills the values.
 */
namespace SOLRELIO.DFReports.Core
{
    public class ParamSoc
    {
        public int NumSerie { get; internal set; }
        public string Name { get; internal set; } = string.Empty;
        public string FullName { get; internal set; } = string.Empty;
        public string Modules { get; internal set; } = string.Empty;
        public string DFReportPath { get; internal set; } = string.Empty;
        public int NombreDecimalesPU { get; internal set; }

        public int NumbreDecimalesQu { get; internal set; }

        public int NombreDecimalesDeviseReference { get; internal set; }
    }
}
