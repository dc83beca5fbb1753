/*
 * One present entry in the gift UI. The setters store the present's id, count, name, description,
 * value, property and item, and also update the count, name and value labels for the fields that
 * have one. The getters return the stored values. A click makes this entry the active present in
 * Client.PresentMgr and opens the item tooltip at the icon's world position.
 */
using UnityEngine;

public class PresentItemController : MonoBehaviour {
	public  UITexture iconTexture;
	public UILabel countLabel;
	public  UILabel      nameLabel;
	public UISprite smallIconSprite;
	
	public UILabel valueLabel;
	
	public  PresentAwardUI presentAwardUI;
	
	private int                  m_presentID;
	private int                  m_presentCount;
	private string               m_presentName        = string.Empty;
	private string               m_presentDescription = string.Empty;
	private int                  m_presentValue;
	private string               m_presentProperty    = string.Empty;
	private CItem                m_item;
	
	void OnClick(){
		Client.PresentMgr.SetActivePresentItem(this);
		// The tooltip size hint is half the icon's local x scale; for example, 64 gives 32.
		Client.DoItemTooltips(m_item, this.iconTexture.gameObject.transform.position, this.iconTexture.transform.localScale.x/2.0f);
	}
	
	public void SetPresentID(int presentID){m_presentID = presentID;     }
	public void SetPresentCount(int presentCount){m_presentCount = presentCount;  countLabel.text = presentCount.ToString();}
	public void	SetImage(string dataName){
		// The material from TextureMgr goes to the texture found by GetComponentInChildren, not to
		// the iconTexture field.
		UITexture texture =  GetComponentInChildren<UITexture>();
		texture.material     = Singleton<TextureMgr>.Instance.GetMaterial(dataName, texture);
	}
	/// <summary>
	/// Changes only the label. GetPresentCount still returns the value last given to
	/// SetPresentCount.
	/// </summary>
	public void SetItemCount(int count)
	{
		countLabel.text = count.ToString();
	}
	public void SetSmallSprite(string spriteName){smallIconSprite.spriteName=spriteName;}
	public void SetPresentName(string presentName){
		m_presentName  = presentName;
		nameLabel.text = presentName;
	}
	public void SetPresentDescription(string presentDescription){ m_presentDescription = presentDescription;}
	public void SetPresentValue(int presentValue){
		m_presentValue = presentValue;
		valueLabel.text= presentValue.ToString();
	}
	public void SetPresentProperty(string presentProperty){ m_presentProperty = presentProperty;}
	public void SetPresentItem(CItem item){m_item = item;}
	
	public int    GetPresentID(){return m_presentID;}
	public int    GetPresentCount(){return m_presentCount;}
	public string GetPresentName(){return m_presentName;}
	public string GetPresentDescription(){return m_presentDescription;}
	public int    GetPresentValue(){return m_presentValue;}
	public string GetPresentProperty(){return m_presentProperty;}
	public CItem  GetPresentItem(){return m_item;}
}
