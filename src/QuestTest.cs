using UnityEngine;
public class QuestTest : MonoBehaviour {

	// Use this for initialization
	void  Start ( ) {
	
	}
	
	// Update is called once per frame
	void  Update ( ) {
	
	}
	/// <summary>
	/// Sets the target scene name before starting the async load, which reads it back from
	/// Client.NextScene.
	/// </summary>
	void  OnClick ( ) {
		Client.NextScene="PVEMore";
		Singleton< Client > .Instance. AsyncLoadLevel(Client.NextScene,EClientState.E_CS_PVEMulity );
	}
}
