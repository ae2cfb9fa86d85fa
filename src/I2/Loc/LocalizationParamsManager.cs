/*
 * Stores a serialized list of named parameter values for localization. When a value is set, it can
 * ask the Localize component on the same GameObject to refresh itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace I2.Loc
{
	public class LocalizationParamsManager : MonoBehaviour, ILocalizationParamsManager
	{
		#region Variables

		[Serializable]
		public struct ParamValue
		{
			public string Name;
			public string Value;
		}

		[SerializeField]
		public List<ParamValue> _Params = new List<ParamValue>();

		/// <summary>
		/// Searches the list in order and returns the first entry whose name matches, or null when
		/// the list is null or the name is absent.
		/// </summary>
		public string GetParameterValue(string ParamName)
		{
			if (_Params != null)
				for (int i=0, imax=_Params.Count; i<imax; ++i)
				{
					ParamValue item = _Params[i];
					if (item.Name == ParamName)
						return _Params[i].Value;
				}
			return null;
		}

		public void SetParameterValue(string ParamName, string ParamValue, bool localize=true)
		{
			bool overwriten = false;
			for (int i = 0, imax = _Params.Count; i < imax; ++i)
			{
				if (_Params[i].Name == ParamName)
				{
					// ParamValue is a struct, so the entry is copied, changed and written back
					// into the list; assigning to _Params[i].Value directly would not compile.
					ParamValue p = _Params[i];
					p.Value = ParamValue;
					_Params[i] = p;
					overwriten = true;
					break;
				}
			}

			// Unknown names are appended, so a name set only through this method appears once.
			if (!overwriten)
				_Params.Add(new ParamValue { Name=ParamName, Value=ParamValue });
			
			if (localize)
				OnLocalize();
		}

		#endregion

		#region Localize

		/// <summary>
		/// Does nothing when the GameObject has no Localize component.
		/// </summary>
		public void OnLocalize()
		{
			Localize localizeTarget = GetComponent<Localize>();
			if (localizeTarget!=null)
				localizeTarget.OnLocalize(true);
		}
		#endregion
}
}
