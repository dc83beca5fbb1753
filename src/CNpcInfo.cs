/*
 * Holds an NPC's position, two animation names, a scale, and an ID that starts at 1.
 */
using UnityEngine;

public class CNpcInfo
{
	public Vector3 Pos;
	public string Anim1;
	public string Anim2;
	public float Scale;
	public long ID = 1;
}
