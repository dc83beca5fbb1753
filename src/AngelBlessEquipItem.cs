using UnityEngine;

public class AngelBlessEquipItem : MonoBehaviour 
{
	public GameObject ToolTipsCtrl;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
