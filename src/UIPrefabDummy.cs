using UnityEngine;

/// <summary>
/// Stands in the scene for a UI prefab loaded on first use: Open makes (once) the prefab under this
/// object, shows it and hands its component T to the caller.
/// </summary>
public class UIPrefabDummy : MonoBehaviour
{
	public delegate void OnOpen<T>(T comp);

	public GameObject prefab;
	public string prefabPath;
	private GameObject mInstance;

	public void Open<T>(OnOpen<T> onOpen) where T : Component
	{
		if (mInstance == null)
		{
			GameObject p = prefab;
			if (p == null && !string.IsNullOrEmpty(prefabPath))
				p = (GameObject)Resources.Load(prefabPath, typeof(GameObject));
			if (p == null)
				return;
			mInstance = NGUITools.AddChild(gameObject, p);
		}
		mInstance.SetActiveRecursively(true);
		T comp = mInstance.GetComponent<T>();
		if (comp != null && onOpen != null)
			onOpen(comp);
	}
}
