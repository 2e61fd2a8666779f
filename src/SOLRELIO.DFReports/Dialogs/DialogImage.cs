/*
 * Dialog icon kinds, turned into image paths by MessageIconConverter.
 */
namespace SOLRELIO.DFReports.Dialogs
{
    public enum DialogImage
    {
        None,
        Error = 16,
        Question = 32,
        Exclamation = 48,
        Information = 64
    }
}
