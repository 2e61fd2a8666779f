/*
 * View model side of CloseWindowBehavior: a close action plus a veto.
 */
namespace SOLRELIO.DFReports.Behaviors
{
    public interface ICloseWindow
    {
        System.Action Close { get; set; }
        bool CanClose();
    }
}
