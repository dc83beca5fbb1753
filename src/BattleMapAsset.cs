/*
 * Stores map data per scene in an asset: a scene id, a flag point and a path of points.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SceneData
{
	public int sceneId;
    [System.NonSerialized] public bool foldout;
    public Vector2 flag = Vector2.zero;
	public List<Vector2> path = new List<Vector2>();
}

public class BattleMapAsset : ScriptableObject
{
	public List<SceneData> m_Data = new List<SceneData>();

	/// <summary>
	/// Scans in list order and returns the first entry with the id, or null if none matches.
	/// </summary>
	public SceneData GetData( int sceneId )
	{
		foreach(SceneData sd in m_Data)
		{
			if(sd.sceneId == sceneId)
			{
				return sd;
			}
		}
		return null;
	}
}
