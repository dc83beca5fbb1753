/*
 * Clicking the object shows client text 3102 in a centre tip.
 */
using UnityEngine;

public class PaladinClickTips : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void OnClick () 
	{
		Client.DoTishiCentre( 0, Client.GetText( 3102 ), 1 );
	}
}
