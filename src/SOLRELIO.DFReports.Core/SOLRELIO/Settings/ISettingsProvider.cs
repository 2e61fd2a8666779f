/*
 * Reads ISettings types, which need a parameterless constructor, for a user or machine target, and
 * saves settings objects back to one.
 */
using SOLRELIO.DFReports.Core.SOLRELIO.Ini;

namespace SOLRELIO.DFReports.Core.SOLRELIO.Settings;

public interface ISettingsProvider
{
    string AppName { get; }
    T GetSettings<T>(SettingTarget target) where T : ISettings, new();
    void SaveSettings(object settings, SettingTarget target);
}

public enum SettingTarget
{
    User,
    Machine,
}
