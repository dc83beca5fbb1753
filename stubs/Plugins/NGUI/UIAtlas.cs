// Stand-in for NGUI's UIAtlas: a list of named sprites on one material (the art itself is not here).
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public class Sprite
	{
		public string name = "";
	}

	public List<Sprite> spriteList = new List<Sprite>();

	public Material spriteMaterial;
}
