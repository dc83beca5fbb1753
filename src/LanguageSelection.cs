using UnityEngine;

/// <summary>
/// Attach to a UIPopupList to make it react to language selection changes.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Language Selection")]
[RequireComponent(typeof(UIPopupList))]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Start ()
	{
		mList = GetComponent<UIPopupList>();

		UpdateList();

		mList.eventReceiver = gameObject;
		// The popup calls this method by name, so renaming it means updating this string.
		mList.functionName = "OnLanguageSelection";
	}

	/// <summary>
	/// Refresh the list of options.
	/// </summary>

	void UpdateList ()
	{
		// Without a Localization instance the list is left untouched.
		if (Localization.instance != null)
		{
			mList.items.Clear();

			foreach (TextAsset asset in Localization.instance.languages)
			{
				// Null language assets are skipped.
				if (asset != null)
				{
					mList.items.Add(asset.name);
				}
			}

			mList.selection = Localization.instance.currentLanguage;
		}
	}

	/// <summary>
	/// Language selection has changed via UI.
	/// </summary>

	void OnLanguageSelection (string language)
	{
		if (Localization.instance != null)
			Localization.instance.currentLanguage = language;
	}
}
