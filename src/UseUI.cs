/*
 * Holds a Texture reference set in the inspector; Start and Update do nothing.
 */
using UnityEngine;

public class UseUI : MonoBehaviour {

	public Texture tex;
	void Start () {
	}
	
	void Update () 
	{
	}
}
