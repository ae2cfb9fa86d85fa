// Stand-in for I2 Localization's Localize component and ILocalizationParamsManager.
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    public interface ILocalizationParamsManager
    {
        string GetParameterValue(string Param);
    }

    /// <summary>Puts its term's translation, with the parameters of the object's params managers, into the Text beside it.</summary>
    public class Localize : MonoBehaviour
    {
        public string Term;

        void OnEnable()
        {
            LocalizationManager.OnLocalizeEvent += localizeNow;
            OnLocalize();
        }

        void OnDisable()
        {
            LocalizationManager.OnLocalizeEvent -= localizeNow;
        }

        void localizeNow() => OnLocalize();

        public void OnLocalize(bool Force = false)
        {
            if (!Force && (!enabled || !gameObject.activeInHierarchy))
                return;
            var translation = LocalizationManager.GetTermTranslation(Term);
            if (translation == null)
                return;
            LocalizationManager.ApplyLocalizationParams(ref translation, gameObject);
            var text = GetComponent<Text>();
            if (text != null)
                text.text = translation;
        }
    }
}
