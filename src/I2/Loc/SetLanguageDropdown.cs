/*
 * Fills a Dropdown on the same GameObject with the languages from all localization sources each
 * time the component is enabled, and selects the current language. A change of selection sets the
 * current language to the chosen option's text.
 */
using UnityEngine.UI;

namespace I2.Loc
{
    [UnityEngine.AddComponentMenu("I2/Localization/SetLanguage Dropdown")]
    public class SetLanguageDropdown : UnityEngine.MonoBehaviour
    {
        void OnEnable()
        {
            Dropdown dropdown = GetComponent<Dropdown>();
            if (dropdown == null)
                return;
            string currLang = LocalizationManager.CurrentLanguage;

            // Refreshes the sources when none are registered, before asking them for their
            // languages.
            if (LocalizationManager.Sources.Count == 0)
                LocalizationManager.UpdateSources();

            // Include all the languages in all sources
            var languagesList = LocalizationManager.GetAllLanguages(true);

            dropdown.ClearOptions();
            dropdown.AddOptions(languagesList);
            dropdown.value = languagesList.IndexOf(currLang);
            // Removing the listener before adding it keeps a single listener across repeated
            // enables.
            dropdown.onValueChanged.RemoveListener(OnValueChanged);
            dropdown.onValueChanged.AddListener(OnValueChanged);
        }

        void OnValueChanged(int index)
        {
            Dropdown dropdown = GetComponent<Dropdown>();
            // A negative index is replaced by 0 and written back, so the first option becomes the
            // language.
            if (index < 0)
            {
                index = 0;
                dropdown.value = index;
            }

            LocalizationManager.CurrentLanguage = dropdown.options[index].text;
        }
    }
}
