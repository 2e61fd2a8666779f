/*
 * Same double-click and Enter command behavior, under a ListView name.
 */
namespace SOLRELIO.DFReports.Behaviors
{
    public class ListViewDoubleClickCommandBehavior : ListBoxDoubleClickCommandBehavior
    {
    }
}
