using UnityEngine;

/// <summary>
/// Language selection screen.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Language Selection")]
[RequireComponent(typeof(UIPopupList))]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Start()
	{
		mList = GetComponent<UIPopupList>();

		// If languages are known, fill the list with them
		if (Localization.knownLanguages != null)
		{
			// Existing entries are replaced by the known languages. If none are known, the list
			// keeps its entries and selection.
			mList.items.Clear();

			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
			{
				string lang = Localization.knownLanguages[i];
				mList.items.Add(lang);
			}

			// The current language is selected before the change handler is added, so OnChange
			// does not run for this selection.
			mList.value = Localization.language;
		}

		EventDelegate.Add(mList.onChange, OnChange);
	}

	/// <summary>
	/// UIPopupList.current is the list that raised this change.
	/// </summary>
	void OnChange () { Localization.language = UIPopupList.current.value; }
}
