// Stand-in for Prism.Core's CompositeCommand: DFReports only names the type, it calls no member.
namespace Prism.Commands
{
    public class CompositeCommand
    {
    }
}
