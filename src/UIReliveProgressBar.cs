using UnityEngine;

/// <summary>
/// Holds the widgets of one comparison bar, filled by UIReliveAddUIContro.
/// </summary>
public class UIReliveProgressBar : MonoBehaviour 
{
   public UILabel AutoLable;
   public UILabel ValueLable;
   public UISlider ProgressBar;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
