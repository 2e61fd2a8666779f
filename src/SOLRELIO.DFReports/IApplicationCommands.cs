/*
 * Prism composite commands for save, refresh, go back and window close; any may be null.
 */
using Prism.Commands;

namespace SOLRELIO.DFReports
{
    public interface IApplicationCommands
    {
        CompositeCommand? SaveCommand { get; }
        CompositeCommand? RefreshCommand { get; }
        CompositeCommand? GoBackCommand { get; }
        CompositeCommand? CloseWindowCommand { get; }
    }
}
