/*
 * Stores and reads typed key/value settings in the app's default SharedPreferences, which are
 * opened on first use and then reused. Each Set and Remove commits synchronously. The nullable
 * getters check Contains first, so a missing key yields null instead of Android's fallback value.
 * GetString has no such check and returns an empty string for a missing key.
 */
using Android.Content;
using Android.Preferences;

namespace Evmetra.Xamarin.Core.Droid
{
    /// <summary>
    /// Preserve keeps all members from being removed by the linker.
    /// </summary>
    [Android.Runtime.Preserve(AllMembers = true)]
    public class Preferences : IPreferences
    {
        private ISharedPreferences _sharedPreferences;

        public void Set(string key, string value)
        {
            SharedPreferences.Edit().PutString(key, value).Commit();
        }

        public void Set(string key, int value)
        {
            SharedPreferences.Edit().PutInt(key, value).Commit();
        }

        public void Set(string key, float value)
        {
            SharedPreferences.Edit().PutFloat(key, value).Commit();
        }

        public void Set(string key, bool value)
        {
            SharedPreferences.Edit().PutBoolean(key, value).Commit();
        }

        public string GetString(string key)
        {
            // A stored empty string and a missing key both return empty here.
            return SharedPreferences.GetString(key, string.Empty);
        }

        public int? GetInt32(string key)
        {
            if (!SharedPreferences.Contains(key))
            {
                return null;
            }
            // Example: a stored 0 returns 0, while an absent key returns null, never the 0
            // fallback.
            return SharedPreferences.GetInt(key, 0);
        }

        public bool? GetBoolean(string key)
        {
            if (!SharedPreferences.Contains(key))
            {
                return null;
            }
            return SharedPreferences.GetBoolean(key, false);
        }

        public float? GetFloat(string key)
        {
            if (!SharedPreferences.Contains(key))
            {
                return null;
            }
            return SharedPreferences.GetFloat(key, default(float));
        }

        public void Remove(string key)
        {
            SharedPreferences.Edit().Remove(key).Commit();
        }

        private ISharedPreferences SharedPreferences
        {
            get
            {
                if(_sharedPreferences == null)
                    _sharedPreferences= PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context);
                return _sharedPreferences;
            }
        }
    }
}
