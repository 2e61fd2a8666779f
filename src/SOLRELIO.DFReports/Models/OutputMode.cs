/*
 * Output targets; OutputModeToBoolConverter binds each mode to a bool.
 */
namespace SOLRELIO.DFReports.Models
{
    public enum OutputMode
    {
        None,
        Excel,
        FileSpooler
    }
}
