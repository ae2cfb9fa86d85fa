namespace SYMETRO.SaveX.SaveFactory
{
    /// <summary>
    /// The plain save file. Save writes every save file, the crypted one included, since both
    /// share this store.
    /// </summary>
    public static class SaveFile
    {
        internal static readonly IPlayerPrefs Store = new PlayerPrefsStore();


        public static void Save()
        {
            Store.Save();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Store.GetInt(key, defaultValue);
        }

        public static void SetInt(string key, int val)
        {
            Store.SetInt(key, val);
        }
    }
}
