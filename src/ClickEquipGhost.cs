using UnityEngine;

public class ClickEquipGhost: MonoBehaviour
{
    public GameObject m_GhostUI;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick()
    {
        // An ID of 0 or less means no equipment is selected, so the click does nothing.
        if(Client.GhostMar.CurEquipItemID>0)
        {
            Client.GhostMar.ViewItemID = Client.GhostMar.CurEquipItemID;
            GhostUI ghostUI =  m_GhostUI.GetComponent<GhostUI>();
            ghostUI.OpenGhostDetailUI();
        }
    }
}
