namespace Evmetra.Xamarin.Core
{
    /// <summary>
    /// Key/value settings kept by the platform; a Get of a missing key gives null (string.Empty
    /// for strings).
    /// </summary>
    public interface IPreferences
    {
        void Set(string key, string value);
        void Set(string key, int value);
        void Set(string key, float value);
        void Set(string key, bool value);
        string GetString(string key);
        int? GetInt32(string key);
        bool? GetBoolean(string key);
        float? GetFloat(string key);
        void Remove(string key);
    }
}
