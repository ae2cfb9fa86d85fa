/*
 * Sets the current language to _Language when ApplyLanguage or OnClick runs, but only when the
 * manager reports that the language exists.
 */
using UnityEngine;

namespace I2.Loc
{
    [AddComponentMenu("I2/Localization/SetLanguage Button")]
	public class SetLanguage : MonoBehaviour 
	{
		public string _Language;

		void OnClick()
		{
			ApplyLanguage();
		}

		public void ApplyLanguage()
		{
			if (LocalizationManager.HasLanguage(_Language, true, true, true))
				LocalizationManager.CurrentLanguage = _Language;
		}
	}
}
