/*
 * Draws one selectable scene entry for room creation: icon, name, unlock level, remaining count
 * and award icons. DisplayItem fills it from the caller's data. It chooses the normal or "_no"
 * icon by whether the role's level reaches the unlock level. Counts come from
 * Client.Instance.m_HeroDayCountList, and the total is cached in m_iTotalCount after the first
 * DisplayCount. A click selects the entry, reports it to the CreateControl and asks it to create.
 */
using UnityEngine;
using net_protocol;

public class SceneItemControl : MonoBehaviour {

	//Icon
	public UITexture UIIcon;
	
	//Selected
	public UISprite UISelected;

	//XingShi
	public UISprite XingShi;
	
	//Exp
	public UISprite Exp;
	
	//Money
	public UISprite Money;
	
	//Public Material
	public Material PublicMaterial;

	//名称标签
	public UILabel UIName;
	//等级标签
	public UILabel UILevel;
	//次数标签
	public UILabel UICount;
	
	//场景ID
	public int SceneId;
	
	//奖励标志
	public int m_iXingShi;
	public int m_iMoney;
	public int m_iExp;
	
	//Parent script
	private CreateControl m_cCreate;
	
	//总次数
	private int m_iTotalCount = -10;

	// Use this for initialization
	void Awake () {
	}
	void OnDestroy()
	{
		m_cCreate = null;
	}

	public void DisplayItem(CreateControl cCreate, int sceneId, string sceneName, int unLockLevel, string iconName, int xinshi, int exp, int money)
	{
		m_cCreate = cCreate;
		if (sceneId > 0)
		{
			Visible = true;
			SceneId = sceneId;
			// Each call builds a new material from PublicMaterial's shader, so the icon texture is
			// set per entry.
			UIIcon.material = new Material(PublicMaterial.shader);
			if (Client.ClientRole.level >= unLockLevel)
			{
				UIIcon.material.mainTexture = (Texture)Resources.Load(iconName) as Texture;
				
				DisplayAward(xinshi, exp, money);
			}
			else
			{
				UIIcon.material.mainTexture = (Texture)Resources.Load(iconName + "_no") as Texture;

				XingShi.gameObject.SetActiveRecursively(false);
				Exp.gameObject.SetActiveRecursively(false);
				Money.gameObject.SetActiveRecursively(false);
			}
			//----
			if (UICount != null)
			{
				UICount.text = GetSceneCount(SceneId) + "/" + m_iTotalCount;
			}
			this.DisplayName(sceneName, unLockLevel);
			
			// Replaces the text set just above with the bracketed form, and computes the total
			// first if needed.
			DisplayCount();
			Selected = false;
		}
	}

	//------------------
	public void DisplayCount()
	{
		if (m_iTotalCount == -10)
		{
			m_iTotalCount = GetSceneTotalCount(SceneId);
		}
		if (UICount != null)
		{
			UICount.text = "(" + GetSceneCount(SceneId) + "/" + m_iTotalCount + ")";
			if (m_iTotalCount == -1)
			{
				UICount.gameObject.SetActiveRecursively(false);
			}
		}
	}
	//获得副本次数
	private int GetSceneCount(int sceneId)
	{
		// Defaults to 3 when the scene has no entry in the day count list or sceneId is not
		// positive.
		int iCount = 3;
		if (sceneId > 0)
		{
			if (Client.Instance.m_HeroDayCountList != null)
			{
				foreach (PBCount c in Client.Instance.m_HeroDayCountList)
				{
					if (c != null)
					{
						if (c.id == sceneId)
						{
							iCount = c.count;
							break;
						}	
					}
				}
			}
		}
		return iCount;
	}
	//总次数
	private int GetSceneTotalCount(int sceneId)
	{
		int vipExtCount = 0;
		// Like GetSceneCount this loop skips a missing list and null entries.
		if (Client.Instance.m_HeroDayCountList != null)
		foreach (PBCount c in Client.Instance.m_HeroDayCountList)
		{
			if (c != null && c.id == sceneId)
			{
				vipExtCount = c.count2;
				break;
			}
		}
		// The total is the scene's "Number" field plus the entry's count2: Number 5 with count2 2
		// gives 7. It stays 0 for a non-positive id or a missing row or field. int.Parse throws if
		// the field is not numeric.
		int def_count = 0;
		if (sceneId > 0)
		{
			int iNumberField = 0;
			if (CDataMgr.GameScene != null)
			{
				WDBSheetLine line = CDataMgr.GameScene.GetData(sceneId);
				if (line != null && CDataMgr.GameScene.GetFieldByName("Number", out iNumberField))
				{
					def_count = int.Parse(line.GetData(iNumberField).ToString());
					def_count += vipExtCount;
				}
			}
		}
		return def_count;
	}

	//Display the Name
	public void DisplayName(string name, int unLockLevel)
	{
		Color color = Color.black;
		// Unlocked and locked scenes get different name colors, and both labels share the color.
		if (Client.ClientRole.level >= unLockLevel)
		{
			color.r = 255f;
			color.g = 210f;
			color.b = 0;
		}
		else
		{
			color.r = 255f;
			color.g = 248f;
			color.b = 231f;
		}
		
		UIName.color = color;
		UILevel.color = color;
			
		UIName.text = name;
		UILevel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_1005), unLockLevel);
	}
	//显示领取的功能、经验、钱
	public void DisplayAward(int xinshi, int exp, int money)
	{
		XingShi.gameObject.SetActiveRecursively(false);
		Exp.gameObject.SetActiveRecursively(false);
		Money.gameObject.SetActiveRecursively(false);
		
		m_iXingShi = xinshi;
		m_iExp = exp;
		m_iMoney = money;
		// The icons sit in XingShi, Exp and Money slots from the left, and shown icons slide left
		// into empty slots. With xinshi 0, exp 5 and money 10, Money moves to Exp's x and Exp
		// moves to XingShi's x. With only money, both conditions hold and Money ends at XingShi's
		// x. The moves stay on the transforms.
		if (money > 0)
		{
			Vector3 pos = Money.transform.position;
			if (exp <= 0 || (xinshi <= 0 && exp > 0))
			{
				pos.x = Exp.transform.position.x;
			}
			if (xinshi <= 0 && exp <= 0)
			{
				pos.x = XingShi.transform.position.x;
			}
			Money.transform.position = pos;
			Money.gameObject.SetActiveRecursively(true);
		}
		if (exp > 0)
		{
			Vector3 pos = Exp.transform.position;
			if (xinshi <= 0)
			{
				pos.x = XingShi.transform.position.x;
			}
			Exp.transform.position = pos;
			Exp.gameObject.SetActiveRecursively(true);
		}
		if (xinshi > 0)
		{
			XingShi.gameObject.SetActiveRecursively(true);
		}
	}
	/// <summary>
	/// Shows the icons again from the values stored by the other overload, without moving them.
	/// </summary>
	public void DisplayAward()
	{
		XingShi.gameObject.SetActiveRecursively(false);
		Exp.gameObject.SetActiveRecursively(false);
		Money.gameObject.SetActiveRecursively(false);
		
		if (m_iXingShi > 0)
		{
			XingShi.gameObject.SetActiveRecursively(true);
		}
		if (m_iExp > 0)
		{
			Exp.gameObject.SetActiveRecursively(true);
		}
		if (m_iMoney > 0)
		{
			Money.gameObject.SetActiveRecursively(true);
		}
	}
	//--------------------事件--------------
	void OnClick()
	{
		this.Selected = true;
		if (m_cCreate != null)
		{
			// Runs only when DisplayItem has set a creator; afterwards it resets
			// Client.CurrentScene.Level to 1.
			m_cCreate.OnClickSceneHandler(this);
			m_cCreate.OnCreate();
			Client.CurrentScene.Level = 1;
		}
	}
	//----------------------Visible and selected actions-------------
	public bool Selected
	{
		get
		{
			return this.UISelected.gameObject.active;
		}
		set
		{
			this.UISelected.gameObject.SetActiveRecursively(value);
		}
	}
	
	//be visible
	public bool Visible
	{
		get
		{
			return this.gameObject.active;
		}
		set
		{
			this.gameObject.SetActiveRecursively(value);
		}
	}
}
