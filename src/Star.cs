/*
 * Adds to StarBase an active flag and a StarLevel that StarSystemManager fills from server lists.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class Star :StarBase
{	
	private bool mbActive;
    private void Init(int id)
	{
		base.Init(id);
	}
	
	public void SetActive(bool active)
	{
		mbActive=active;
	}
	
	public bool IsActive()
	{
		return mbActive;
	}

    public int StarLevel;
}
