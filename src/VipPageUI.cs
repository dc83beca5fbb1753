/*
 * Fills one page of the VIP screen for a single level: the left column lists that level's
 * privileges, and the right grid shows up to six reward cells, both read from data sheets. VipUI
 * calls SetVipLevel, which sets the titles and claim button, builds the reward grid through
 * AddPageRight, and then adds the privilege rows. AddRightPrefab and AddLeftPrefab place each cell
 * from the running counters rightIndex and leftIndex. The AwardVipGain event, subscribed in Start
 * and removed in OnDestroy, marks the button claimed when it names this page's level.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class VipPageUI : MonoBehaviour
{
	public GameObject m_LeftPage = null;
	public GameObject m_RightPage = null;

	public UILabel m_CostLabel = null;
	public UILabel m_LeftTitle = null;
	public UILabel m_RightTitle = null;

	public UIButtonText m_ObtainGiftBtn = null;

	public GameObject m_VipInfoCon = null;

    public ClipOccur m_PanelClipOccur;

	public GameObject m_LeftPrefab = null;
	public GameObject m_RightPrefab = null;

	private int vipLevel = 0;
	/// <summary>
	/// Counts the reward cells placed so far on this page. It is never reset, so it also caps the
	/// grid at six across calls.
	/// </summary>
	private int rightIndex = 0;
	private int leftIndex = 0;

	private HashSet<string> icons = new HashSet<string>();

	void Start()
	{
		Singleton<Client>.Instance.AwardVipGain += RefreshObtainBtn;
	}

	void OnDestroy()
	{
		Singleton<Client>.Instance.AwardVipGain -=RefreshObtainBtn;
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void SetVipLevel(int lv,bool obtainFlag)
	{
		vipLevel = lv;
		m_LeftTitle.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3034), vipLevel);
		m_RightTitle.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3035), vipLevel);

		// The button has three states. A level above the player's VIP level is disabled. A reached
		// level is disabled with the E_CT_3029 text when obtainFlag is set, and enabled otherwise.
		if (lv > Client.VipMgr.Vip.Level)
		{
			m_ObtainGiftBtn.gameObject.GetComponent<UIImageButton>().enable = false;
			m_ObtainGiftBtn.SetText(CDataMgr.GetText(EClientText.E_CT_3030));
		}
		else
		{
			if (obtainFlag)
			{
				m_ObtainGiftBtn.SetText(CDataMgr.GetText(EClientText.E_CT_3029));
				m_ObtainGiftBtn.gameObject.GetComponent<UIImageButton>().enable = false;
			}
			else
			{
				m_ObtainGiftBtn.SetText(CDataMgr.GetText(EClientText.E_CT_3030));
				m_ObtainGiftBtn.gameObject.GetComponent<UIImageButton>().enable = true;
			}
		}

		AddPageRight();

		// Column 1 of the Franchise row holds the privilege lines separated by ';'. Each line
		// becomes a left row, and the last one is marked with the new icon.
		WDBSheetLine vipfranchiline = CDataMgr.Franchise.GetData(vipLevel);
		if (vipfranchiline != null)
		{
			string context = vipfranchiline.GetData<string>(1);
			string[] contexts = context.Split(';');
			int iconLength = contexts.Length;
			for (int i = 0; i < iconLength; i++)
			{
				if (i == iconLength - 1)
				{
					AddLeftPrefab(contexts[i],true);
				}
				else
				{
					AddLeftPrefab(contexts[i],false);
				}
			}

			// The cost label is filled only for levels from 1 up to one below the Vip sheet's
			// record count.
			if(vipLevel > 0 && vipLevel < CDataMgr.Vip.GetRecordCount())
			{ 
				int needCost = Client.VipMgr.GetVipByLevel(vipLevel).Cost;

				m_CostLabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3064), needCost, vipLevel);
			}
		}
	}

	private void AddPageRight()
	{
		// If the level has no award row, the claim button is hidden entirely instead of cells
		// being built.
		WDBSheetLine vippackage = CDataMgr.VipAward.GetData(vipLevel);

		if (vippackage!=null)
		{
			int elementCount = vippackage.m_Line.Length;
			if (elementCount > 0)
			{
				// Columns after the first come in triples: award type, first parameter, second
				// parameter, so indexes 1, 4, 7 and so on hold the types. A null type ends the
				// scan, and types not listed in the switch add nothing.
				for (int index = 1; index < elementCount; index += 3)
				{
					var type = vippackage.GetData(index);
					if (type == null) break;

					string param = string.Empty;
					string name = string.Empty;

					switch (((AwardType)(int)type))
					{
						case AwardType.AT_EXP:
							param = vippackage.GetData<string>(index + 1);
							name = string.Format("{0} {1:d}", param, CDataMgr.GetText(EClientText.E_CT_3003));
							AddRightPrefab(name, "Icon_Item_41", param);
							break;

						case AwardType.AT_Money:
							param = vippackage.GetData<string>(index + 1);
							name = string.Format("{0} {1:d}", param, CDataMgr.GetText(EClientText.E_CT_3004));
							AddRightPrefab(name, "Icon_Item_40", param);
							break;

						case AwardType.AT_Item:
							//物品item要单独处理
							AddItemGift(vippackage.GetData<string>(index + 1), vippackage.GetData<string>(index + 2));
							break;

						case AwardType.AT_Honour:
							param = vippackage.GetData<string>(index + 1);
							name = string.Format("{0} {1:d}", param, CDataMgr.GetText(EClientText.E_CT_3005));
							AddRightPrefab(name, "Icon_Item_42", param);
							break;

						case AwardType.AT_StarStone:
							param = vippackage.GetData<string>(index + 1);
							name = string.Format("{0} {1:d}", param, CDataMgr.GetText(EClientText.E_CT_3006));
							AddRightPrefab(name, "Icon_Item_43", param);
							break;

						case AwardType.AT_Diamond:
							param = vippackage.GetData<string>(index + 1);
							name = string.Format("{0} {1:d}", param, CDataMgr.GetText(EClientText.E_CT_7006));
							AddRightPrefab(name, "icon_item_210", param);
							break;

                        case AwardType.AT_Prestige:
                            param = vippackage.GetData<string>(index + 1);
                            name = string.Format("{0} {1:d}", param, CDataMgr.GetText(EClientText.E_CT_6005));
                            AddRightPrefab(name, "icon_item_212", param);
                            break;

                           case AwardType.AT_Tili:
                            param = vippackage.GetData<string>(index + 1);
                            name = string.Format("{0} {1:d}", param, CDataMgr.GetText(EClientText.E_CT_43));
                            AddRightPrefab(name, "icon_item_211", param);
                            break;
                             case AwardType.AT_Luck:
                            param = vippackage.GetData<string>(index + 1);
                            name = string.Format("{0} {1:d}", param, CDataMgr.GetText(EClientText.E_CT_7011));
                            AddRightPrefab(name, "icon_item_211", param);
                            break;

					}
				}	
			}
		}
		else
		{
			m_ObtainGiftBtn.gameObject.GetComponent<UIImageButton>().gameObject.SetActiveRecursively(false);
		}
	}

	void OnEnable()
	{
		// Re-checks on reactivation that an award row exists, and hides the claim button if it
		// does not.
		if(vipLevel > 0)
		{
			WDBSheetLine vippackage = CDataMgr.VipAward.GetData(vipLevel);
			if (vippackage == null)
			{
				m_ObtainGiftBtn.gameObject.GetComponent<UIImageButton>().gameObject.SetActiveRecursively(false);
			}
		}
	}

	private void AddRightPrefab(string name,string icon,string param)
	{
		if (rightIndex < 6)
		{
			icons.Add(icon);
			// Cells sit in three columns 82 units apart and rows 85 apart: cell 4 sits at x 0 (4 %
			// 3 = 1) and y -35 (4 / 3 = 1).
			Vector3 position = new Vector3(-82 + 82 * (rightIndex % 3), 50 - 85 * (rightIndex / 3), 0);
			GameObject go = NGUITools.AddChild(m_RightPage, m_RightPrefab);
			go.transform.localPosition = position;

			var texture = go.GetComponentInChildren<UITexture>();
			texture.material = Singleton<TextureMgr>.Instance.GetMaterial(icon,texture);

			// param must be an integer string, since Convert.ToInt32 throws on other text. Values
			// above 10000 show in units of ten thousand, truncated: 25000 becomes "2w", while
			// 10000 itself stays as is.
			int index = Convert.ToInt32(param);
			if(index > 10000)
			{
				param = string.Format("{0:d}w", index / 10000);
			}

			go.GetComponentInChildren<UILabel>().text = param;
			go.GetComponentInChildren<VipGiftCell>().content = name;
			rightIndex++;
		}
	}

	private void AddItemGift(string param1, string param2)
	{
		// param1 is a ';'-separated list of "id,count" pairs. Entries without exactly two parts
		// are skipped, and each pair becomes its own cell.
		string[] datas = param1.Split(';');
		for (int i = 0; i < datas.Length; i++)
		{
			string[] item = datas[i].Split(',');
			if (item.Length == 2)
			{
				int itemId = Convert.ToInt32(item[0]);
				string icon = CDataMgr.Item.GetData<string>(itemId, CItemTableField.Icon);
				string name = CDataMgr.Item.GetData<string>(itemId,CItemTableField.ItemName);
				AddRightPrefab(name, icon, item[1]);
			}
		}

		// A value of "-1" means no scene gifts. Otherwise param2 lists comma-separated
		// LargesseScene ids, which are folded into a single cell.
		if (!param2.Equals("-1"))
		{
			var arr = param2.Split(',');
		    int count = 0;
			string icon = string.Empty;
			string name = string.Empty;
			foreach (var i in arr)
			{
                var job = CDataMgr.LargesseScene.GetData<int>(Convert.ToInt32(i), LargesseSceneSheetField.Job);
                // The cell's count is the number of ids whose Job is -1 or matches the player's
                // occupation.
                if (job == -1 || job == Client.ClientRole.occupation)
                {
                   ++count; 
                }
				// Name and icon come from the first id, and are looked up again from the next id
				// only while the icon is still empty.
				if(icon.Equals(string.Empty))
				{
					var itemId = CDataMgr.LargesseScene.GetData<int>(Convert.ToInt32(i), LargesseSceneSheetField.Shape);
					name = CDataMgr.LargesseScene.GetData<string>(Convert.ToInt32(i), LargesseSceneSheetField.Name);
					icon = CDataMgr.Item.GetData<string>(itemId,CItemTableField.Icon);
				}
			}
			AddRightPrefab(name, icon, count.ToString());
		}
	}

	private void AddLeftPrefab(string text,bool isNewIcon)
	{
		GameObject go = NGUITools.AddChild(m_VipInfoCon, m_LeftPrefab);
		// Rows stack downward 30 units apart from y -10, so the third row (leftIndex 2) sits at y
		// -70.
		go.transform.localPosition = new Vector3(30, -10 - 30 * leftIndex, 0);
		go.GetComponentInChildren<UILabel>().text = text;

		if(isNewIcon)
		{
			var sprite = go.GetComponentInChildren<UISprite>();
			sprite.spriteName = "redcrystal";
			sprite.transform.localScale = new Vector3(24 , 24 , 1);
		}

		leftIndex++;
	}

	void OnObtainVipGift()
	{
		if (vipLevel > 0)
		{
			CClientSendMessage.SendAwardVipGain(vipLevel);
		}
	}

	void RefreshObtainBtn(int level)
	{
		// The event fires for any claimed level, so each page reacts only to its own.
		if (vipLevel == level)
		{
			m_ObtainGiftBtn.SetText(CDataMgr.GetText(EClientText.E_CT_3029));
			m_ObtainGiftBtn.gameObject.GetComponent<UIImageButton>().enable = false;
		}
	}
}
