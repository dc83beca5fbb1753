// Stand-in for NGUI's UIGrid: lays its active children out in a row, one cell apart.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;

	/// <summary>Set to lay the children out on the next Update.</summary>
	public bool repositionNow;

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public void Reposition()
	{
		Transform t = transform;
		int x = 0;
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform child = t.GetChild(i);
			if (!child.gameObject.active) continue;
			float depth = child.localPosition.z;
			child.localPosition = new Vector3(cellWidth * x, 0f, depth);
			++x;
		}
	}
}
