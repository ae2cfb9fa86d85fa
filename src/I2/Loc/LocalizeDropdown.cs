/*
 * Fills a UI Dropdown on the same GameObject with translations of a list of terms. The options are
 * rebuilt on Start, on OnEnable and whenever the localization manager raises its localize event.
 * Start subscribes to that event and OnDestroy unsubscribes, so the handler stays registered for
 * the object's lifetime.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace I2.Loc
{
    [AddComponentMenu("I2/Localization/Localize Dropdown")]
	public class LocalizeDropdown : MonoBehaviour 
	{
		public List<string> _Terms = new List<string>();

		public void Start()
		{
			LocalizationManager.OnLocalizeEvent += OnLocalize;
			OnLocalize();
		}

		public void OnDestroy()
		{
			LocalizationManager.OnLocalizeEvent -= OnLocalize;
		}

		void OnEnable()
		{
			OnLocalize();
		}

		#region LocalizationManager Event Function

		/// <summary>
		/// Rebuilds the dropdown options from the _Terms list when the language is set
		/// </summary>		
		public void OnLocalize()
		{			
			// Update only valid localization during play
			if (!enabled || gameObject == null || !gameObject.activeInHierarchy)
                return;
			// Before a current language is set, nothing is rebuilt and the existing options stay
			// as they are.
			if (string.IsNullOrEmpty(LocalizationManager.CurrentLanguage))
				return;
            UpdateLocalization();
        }

        public void UpdateLocalization()
        {
            Dropdown dropdown = GetComponent<Dropdown>();
            if (dropdown == null)
                return;
            // Options are cleared and re-added in _Terms order, so option i is the translation of
            // _Terms[i]; RefreshShownValue then updates the caption to the new text.
            dropdown.options.Clear();
            foreach (string term in _Terms)
            {
                string translation = LocalizationManager.GetTermTranslation(term);
                dropdown.options.Add(new Dropdown.OptionData(translation));
            }
            dropdown.RefreshShownValue();
        }
        #endregion
    }
}
