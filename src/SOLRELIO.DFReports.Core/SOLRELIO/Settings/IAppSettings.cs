/*
 * Groups machine and user ISettings with reset, reload and save operations.
 */
using SOLRELIO.DFReports.Core.SOLRELIO.Ini;

namespace SOLRELIO.DFReports.Core.SOLRELIO.Settings;

public interface IAppSettings
{
    ISettings Machine { get; }
    ISettings User { get; }
    void Reset();
    void Reload();
    void Save();
}
