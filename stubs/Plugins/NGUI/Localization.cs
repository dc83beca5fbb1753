// Stand-in for NGUI's Localization: the language files it holds, the current language and its dictionary of texts.
using System.Collections.Generic;
using UnityEngine;

public class Localization : MonoBehaviour
{
	static Localization mInstance;

	/// <summary>The Localization in the scene, if there is one.</summary>
	public static Localization instance
	{
		get
		{
			if (mInstance == null) mInstance = (Localization)FindObjectOfType(typeof(Localization));
			return mInstance;
		}
	}

	/// <summary>One text asset a language, named after it, holding "key = value" lines.</summary>
	public TextAsset[] languages;

	string mLanguage;

	/// <summary>The texts of the current language, by key.</summary>
	Dictionary<string, string> mDictionary = new Dictionary<string, string>();

	/// <summary>Setting the name of one of the languages loads its texts.</summary>
	public string currentLanguage
	{
		get { return mLanguage; }
		set
		{
			if (mLanguage == value) return;
			if (languages == null) return;
			foreach (TextAsset asset in languages)
			{
				if (asset != null && asset.name == value)
				{
					mDictionary = new ByteReader(asset).ReadDictionary();
					mLanguage = value;
					return;
				}
			}
		}
	}

	void Awake()
	{
		if (mInstance == null) mInstance = this;
	}

	void OnDestroy()
	{
		if (mInstance == this) mInstance = null;
	}
}
