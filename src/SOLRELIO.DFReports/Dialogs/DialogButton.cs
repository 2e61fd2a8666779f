/*
 * Button sets a dialog can offer; numbering jumps from 1 to 3.
 */
namespace SOLRELIO.DFReports.Dialogs
{
    public enum DialogButton
    {
        OK,
        OKCancel,
        YesNoCancel = 3,
        YesNo
    }
}
