/*
 * A clickable tower entry. A click with a tower assigned through STower asks for confirmation,
 * then stores the tower's Id in TowerMgr and loads RoomScene asynchronously.
 */
using UnityEngine;


public class Tower : MonoBehaviour
{
	
	public UISprite NameSpr;

	public UILabel lbl_name;
	
	private St_Tower mTower;
	
	public St_Tower STower
	{
		get
		{
			return mTower;
		}
		set
		{
			mTower = value;
		}
	}
	
	void OnClick()
	{
		// Clicks are ignored until a tower has been assigned.
		if (mTower != null) {
			
			MessageBox msgBox = new MessageBox();
			msgBox.Show(CDataMgr.GetText(EClientText.E_CT_10010), gameObject, delegate() {
				Client.TowerMgr.TowerEnterID = mTower.Id;
				Client.Instance.AsyncLoadLevel("RoomScene", EClientState.E_CS_RoomScene);
			}, null);
		}
	}
}
