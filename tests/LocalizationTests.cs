/*
 * Builds a scene with a culture switcher, an English button, a language dropdown, a dropdown of
 * localized names and a wave text with a parameter. It switches from English to German through the
 * dropdown and back through the button. After each switch it checks terms, dropdown labels, the
 * text filled from WAVE, and number formatting, whose separators follow the chosen language's
 * culture.
 */
using System.Linq;
using I2.Loc;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LocalizationTests : EngineTest
{
    // Language button and dropdown switch terms, dropdown options, parameter texts and the number culture.
    [Fact]
    public void TermsTextsAndNumbersFollowTheChosenLanguage()
    {
        // The saved language is set first so the scene starts in English. Choosing German in the
        // dropdown later writes this same key.
        PlayerPrefs.SetString("I2 Language", "English");
        Button button = null; Dropdown languages = null, names = null; LocalizationParamsManager wave = null;
        EngineHost.RegisterScene("Loc", () =>
        {
            new GameObject("Culture").AddComponent<AutoChangeCultureInfo>();
            var b = new GameObject("English button");
            b.AddComponent<SetLanguage>()._Language = "English";
            button = b.AddComponent<Button>();
            button.onClick.AddListener(b.GetComponent<SetLanguage>().ApplyLanguage);
            languages = new GameObject("Languages", typeof(Dropdown), typeof(SetLanguageDropdown)).GetComponent<Dropdown>();
            names = new GameObject("Names", typeof(Dropdown)).GetComponent<Dropdown>();
            names.gameObject.AddComponent<LocalizeDropdown>()._Terms.AddRange(new[] { "language/english", "language/german" });
            var t = new GameObject("Wave", typeof(Text), typeof(LocalizationParamsManager));
            t.AddComponent<Localize>().Term = "wave_x";
            wave = t.GetComponent<LocalizationParamsManager>();
        });
        SceneManager.LoadScene("Loc");
        EngineHost.Frame();
        // The parameter is set after the first frame, and the text is expected to read "Wave 3" at
        // once.
        wave.SetParameterValue("WAVE", "3");

        Assert.Equal(new[] { "English", "German" }, languages.options.Select(o => o.text));
        Assert.Equal(new[] { "English", "German" }, names.options.Select(o => o.text));
        Assert.Equal("Sound", Loca.Get("sound"));
        // An unknown term comes back as its key with "!" in front.
        Assert.Equal("!no_such_term", Loca.Get("no_such_term"));
        Assert.Equal("Wave 3", wave.GetComponent<Text>().text);
        // 2,500,000 is shortened to one decimal with a suffix: "2.5M" in English, "2,5 Mio." in
        // German.
        Assert.Equal("2.5M", NumberToString.FormatAndShorten(2500000));

        // Index 1 is German, the second option listed above.
        languages.value = 1;
        Assert.Equal("Ton", Loca.Get("sound"));
        Assert.Equal("Welle 3", wave.GetComponent<Text>().text);
        Assert.Equal(new[] { "Englisch", "Deutsch" }, names.options.Select(o => o.text));
        Assert.Equal("2,5 Mio.", NumberToString.FormatAndShorten(2500000));
        Assert.Equal("1.234.567", NumberToString.Format(1234567));
        Assert.Equal("German", PlayerPrefs.GetString("I2 Language"));

        // The click passes no event data, and the test expects the onClick listener to apply
        // English.
        button.OnPointerClick(null);
        Assert.Equal("Sound", Loca.Get("sound"));
        Assert.Equal("Wave 3", wave.GetComponent<Text>().text);
        Assert.Equal("1,234,567", NumberToString.Format(1234567));
    }
}
