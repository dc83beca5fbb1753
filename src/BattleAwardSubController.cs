using UnityEngine;

/// <summary>
/// Holds only a reference to the star count label; it has no behaviour of its own.
/// </summary>
public class BattleAwardSubController : MonoBehaviour {

    public UILabel StarNumLable;
    
    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
