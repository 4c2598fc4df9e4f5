// Stand-in for Plugin.Settings (Xam.Plugins.Settings): CrossSettings.Current keeps string values in the
// app's default shared preferences ("<package>_preferences"), so they survive restarts like on a device.
using Android.App;
using Android.Content;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue);
        bool AddOrUpdateValue(string key, string value);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new SharedPreferencesSettings();
    }

    internal class SharedPreferencesSettings : ISettings
    {
        private static readonly object sync = new object();

        private static ISharedPreferences Preferences
        {
            get
            {
                Context context = Application.Context;
                return context.GetSharedPreferences(context.PackageName + "_preferences", FileCreationMode.Private);
            }
        }

        public string GetValueOrDefault(string key, string defaultValue)
        {
            lock (sync)
            {
                return Preferences.GetString(key, defaultValue);
            }
        }

        public bool AddOrUpdateValue(string key, string value)
        {
            lock (sync)
            {
                ISharedPreferences preferences = Preferences;
                if (preferences.GetString(key, null) == value)
                {
                    return false;
                }
                return preferences.Edit().PutString(key, value).Commit();
            }
        }
    }
}
