/*
 * The store contract behind the save files. PlayerPrefsStore implements it directly, and the
 * crypted save wraps that same store in a decorator, so both go through one interface.
 */
namespace SYMETRO.SaveX
{
    /// <summary>
    /// A key-value store with the members of Unity's PlayerPrefs, plus longs.
    /// </summary>
    public interface IPlayerPrefs
    {
        bool HasKey(string key);

        void DeleteKey(string key);

        void DeleteAll();

        void Save();


        void SetInt(string key, int val);

        void SetLong(string key, long val);

        void SetString(string key, string val);

        void SetFloat(string key, float val);


        /// <summary>
        /// Each getter takes the value to return when the key holds none.
        /// </summary>
        int GetInt(string key, int defaultValue = 0);

        long GetLong(string key, long defaultValue = 0L);

        string GetString(string key, string defaultValue = "");

        float GetFloat(string key, float defaultValue = 0.0f);
    }
}
