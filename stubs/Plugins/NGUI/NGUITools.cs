// Stand-in for NGUI's NGUITools: helpers to add and remove UI children, find components up the hierarchy, parse colours; sounds are not played.
using UnityEngine;

public static class NGUITools
{
	/// <summary>There is no audio output: the sound is not played.</summary>
	public static void PlaySound(AudioClip clip, float volume) { }

	/// <summary>Adds a copy of the prefab (or a new empty object) under the parent, at the parent's origin with unit scale.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = prefab != null ? (GameObject)Object.Instantiate(prefab) : new GameObject();
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>Adds a new child object carrying a widget of type T, drawn above the parent's other widgets.</summary>
	public static T AddWidget<T>(GameObject go) where T : UIWidget
	{
		int depth = 0;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>())
			if (w.depth >= depth) depth = w.depth + 1;
		GameObject child = AddChild(go, null);
		child.name = typeof(T).Name;
		T widget = child.AddComponent<T>();
		widget.depth = depth;
		return widget;
	}

	public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
	{
		UISprite sprite = AddWidget<UISprite>(go);
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>Destroys every child of the transform (at the end of the frame).</summary>
	public static void RemoveChild(Transform t)
	{
		if (t == null) return;
		for (int i = t.childCount - 1; i >= 0; --i)
			Object.Destroy(t.GetChild(i).gameObject);
	}

	/// <summary>Destroys every child of the transform at once.</summary>
	public static void RemoveChildImmediate(Transform t)
	{
		if (t == null) return;
		for (int i = t.childCount - 1; i >= 0; --i)
			Object.DestroyImmediate(t.GetChild(i).gameObject);
	}

	/// <summary>The component of type T on the object or its nearest parent that has one.</summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	/// <summary>Reads the colour written as six hex digits RRGGBB starting at the offset.</summary>
	public static Color ParseColor(string text, int offset)
	{
		int r = (HexToDecimal(text[offset]) << 4) | HexToDecimal(text[offset + 1]);
		int g = (HexToDecimal(text[offset + 2]) << 4) | HexToDecimal(text[offset + 3]);
		int b = (HexToDecimal(text[offset + 4]) << 4) | HexToDecimal(text[offset + 5]);
		const float f = 1f / 255f;
		return new Color(f * r, f * g, f * b);
	}

	static int HexToDecimal(char ch)
	{
		if (ch >= '0' && ch <= '9') return ch - '0';
		if (ch >= 'a' && ch <= 'f') return ch - 'a' + 10;
		if (ch >= 'A' && ch <= 'F') return ch - 'A' + 10;
		return 0xF;
	}

	/// <summary>Length of the colour tag ("[RRGGBB]" or "[-]") at the index, 0 when there is none.</summary>
	internal static int ParseSymbol(string text, int index)
	{
		int length = text.Length;
		if (index + 2 < length && text[index] == '[' && text[index + 1] == '-' && text[index + 2] == ']') return 3;
		if (index + 7 < length && text[index] == '[' && text[index + 7] == ']')
		{
			for (int i = 1; i < 7; ++i)
			{
				char c = text[index + i];
				bool hex = (c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F');
				if (!hex) return 0;
			}
			return 8;
		}
		return 0;
	}
}
