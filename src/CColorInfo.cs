/*
 * Pairs a name with a Unity Color; the constructor sets both public fields.
 */
using UnityEngine;

public class CColorInfo
{
	public CColorInfo(string _name,Color _color)
	{
		name = _name;
		color = _color;
	}
	
	public string name;
	public Color  color;
}
