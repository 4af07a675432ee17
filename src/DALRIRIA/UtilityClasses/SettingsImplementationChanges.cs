using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace DalriRia.UtilityClasses
{
    public static class SettingsImplementationChanges
    {
        private static ISettings AppSettings => CrossSettings.Current;

        public static string BaseURL
        {
            get => AppSettings.GetValueOrDefault(nameof(BaseURL), "http://127.0.0.1:5080");
            set => AppSettings.AddOrUpdateValue(nameof(BaseURL), value);
        }

        public static string LobbyServerIP
        {
            get => AppSettings.GetValueOrDefault(nameof(LobbyServerIP), "127.0.0.1");
            set => AppSettings.AddOrUpdateValue(nameof(LobbyServerIP), value);
        }

        public static int LobbyServerPort
        {
            get => AppSettings.GetValueOrDefault(nameof(LobbyServerPort), 5081);
            set => AppSettings.AddOrUpdateValue(nameof(LobbyServerPort), value);
        }

        public static string UserName
        {
            get => AppSettings.GetValueOrDefault(nameof(UserName), "Dalia");
            set => AppSettings.AddOrUpdateValue(nameof(UserName), value);
        }

        public static string Password
        {
            get => AppSettings.GetValueOrDefault(nameof(Password), "dalia123");
            set => AppSettings.AddOrUpdateValue(nameof(Password), value);
        }
    }
}
