/*
 * Holds a user settings object and a machine settings object, and loads or stores both through one
 * provider. Both constructors call Reload, so the properties start from the stored values, or from
 * fresh instances when nothing is stored.
 */
using SOLRELIO.DFReports.Core.SOLRELIO.Ini;

namespace SOLRELIO.DFReports.Core.SOLRELIO.Settings
{
    public class AppSettings<U, M> : IAppSettings where U : ISettings, new() where M : ISettings, new()
    {

        public U User { get; private set; } = new U();
        public M Machine { get; private set; } = new M();

        ISettings IAppSettings.User => User;

        ISettings IAppSettings.Machine => Machine;

        private readonly ISettingsProvider _provider;

        public AppSettings(string appName)
        {
            _provider = new SettingsFileProvider(appName);
            Reload();
        }

        public AppSettings(ISettingsProvider provider)
        {
            _provider = provider;
            Reload();
        }

        public void Reset()
        {
            // Only the in-memory objects are replaced, and the stored settings change only when
            // Save is called.
            User = new U();
            Machine = new M();
        }

        public void Reload()
        {
            User = _provider.GetSettings<U>(SettingTarget.User);
            Machine = _provider.GetSettings<M>(SettingTarget.Machine);
        }

        public void Save()
        {
            _provider.SaveSettings(User, SettingTarget.User);
            _provider.SaveSettings(Machine, SettingTarget.Machine);
        }

    }
}
