// Files that only say `using SYMETRO.SaveX;` name this namespace as SaveFactory, and a using of a
// namespace does not bring its nested namespaces, so the short name is given to every file here.
global using SaveFactory = SYMETRO.SaveX.SaveFactory;

namespace SYMETRO.SaveX.SaveFactory
{
    /// <summary>
    /// The save file whose keys are hashed and values encrypted, kept in the same store as the
    /// plain SaveFile.
    /// </summary>
    public static class CryptedSaveFile
    {
        private static readonly IPlayerPrefs store = new CryptoDecorator(SaveFile.Store);


        public static float GetFloat(string key, float defaultValue = 0.0f)
        {
            return store.GetFloat(key, defaultValue);
        }

        public static void SetFloat(string key, float val)
        {
            store.SetFloat(key, val);
        }

        public static long GetLong(string key, long defaultValue = 0L)
        {
            return store.GetLong(key, defaultValue);
        }

        public static void SetLong(string key, long val)
        {
            store.SetLong(key, val);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return store.GetInt(key, defaultValue);
        }

        public static void SetInt(string key, int val)
        {
            store.SetInt(key, val);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return store.GetString(key, defaultValue);
        }

        public static void SetString(string key, string val)
        {
            store.SetString(key, val);
        }
    }
}
