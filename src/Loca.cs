/// <summary>
/// Returns the I2 Localization translation for a key. A missing or empty term returns "!" followed
/// by the key, so untranslated text stands out.
/// </summary>
public static class Loca {
    public static string Get(string key) {
        string val = I2.Loc.LocalizationManager.GetTermTranslation(key);
        return (string.IsNullOrEmpty(val)) ? "!" + key : val;
    }

    public static bool exists(string key) {
        string val = I2.Loc.LocalizationManager.GetTermTranslation(key);
        return !string.IsNullOrEmpty(val);
    }
}
