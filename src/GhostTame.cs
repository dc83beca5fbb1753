/*
 * Drives the ghost taming panel, which shows the equipped ghost's skill, its quality bonus, its
 * upgrade chance and how many tame items of its quality the main bag holds. Button index 1 opens
 * the rule table, 2 destroys the panel, and any other index is sent to the server as a tame
 * request. Sending only happens when the bag count is above zero. GhostTameRuleController builds
 * the rule table once, from the ghost colour sheet. ShouldCellVisible shows rows inside the clip
 * area and hides some of those outside it.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class GhostTameCell : MonoBehaviour
{
	public UISprite IconCell;
	public UISprite LightIconCell;
	public UILabel Lbl_CellCount;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}
}

public class GhostTameRuleCell : MonoBehaviour
{
	public UILabel Lbl_Quality;
	public UILabel Lbl_Skill;
	public UILabel Lbl_Angle;
	public UILabel Lbl_Accreta;
	// Use this for initialization
	void Start()
	{
	}
	public void SetCellData(string Quality, string skill, string angle, string accreta)
	{
		Lbl_Quality.text = Quality;
		Lbl_Skill.text = skill;
		Lbl_Angle.text = angle;
		Lbl_Accreta.text = accreta;
	}
}
public class GhostTameRuleController : MonoBehaviour
{
	public GameObject ParentGo;
	public UIPanel panel;
	private Dictionary<int, GameObject> Cells = new Dictionary<int, GameObject>();
	private void Start()
	{
		InitRuleList();
	}
	private void Update()
	{
	}
	private void InitRuleList()
	{
		// Row i becomes cell key i + 1. Minimum and maximum quality are divided by 10 with integer
		// division, so 250 and 359 show as "25~35" and "25%~35%".
		for (int i = 0; i < (CDataMgr.GhostColor.GetRecordCount() - 1); i++)
		{
			WDBSheetLine linecolor = CDataMgr.GhostColor.GetDataByNumber(i);
			if (linecolor != null)
			{
				int quality = linecolor.GetData<int>(WDB_GhostColor.Quality);
				string sColor = WDB_GhostColor.GetGhostTameColor(quality);
				string strquality = string.Format("[{0:s}]{1:s}{2:s}", sColor, ((linecolor.GetData<int>(WDB_GhostColor.MinQuality) / 10).ToString() + "~" + (linecolor.GetData<int>(WDB_GhostColor.MaxQuality) / 10).ToString()), "[-]");
				string strskill = string.Format("[{0:s}]{1:s}{2:s}", sColor, WDB_GhostColor.GetSkillColorName(quality), "[-]");
				string strangle = string.Format("[{0:s}]{1:s}{2:s}", sColor, ((linecolor.GetData<int>(WDB_GhostColor.MinQuality) / 10).ToString() + "%~" + (linecolor.GetData<int>(WDB_GhostColor.MaxQuality) / 10).ToString() + "%"), "[-]");
				string strAccreta = string.Format("[{0:s}]{1:s}{2:s}", sColor, WDB_GhostColor.GetGhostAccretaTotleTimes(quality).ToString(), "[-]");
				CreateListCell(i + 1, strquality, strskill, strangle, strAccreta);
			}
		}
	}
	private void CreateListCell(int idx, string Quality, string skill, string angle, string accreta)
	{
		GameObject obj = (GameObject)Resources.Load("Prefab/UI/Ghost/GhostTameRuleCell", typeof(GameObject));
		if (obj != null)
		{
			Transform trans = obj.transform;
			GameObject go = (GameObject)GameObject.Instantiate(obj, trans.position, trans.rotation);
			if (go != null)
			{
				go.transform.parent = ParentGo.transform;
				// Rows are spaced 35 units apart, with key 3 at y 0: key 1 sits at 70 and key 5 at
				// -70.
				go.transform.localPosition = new Vector3(go.transform.localPosition.x, -(idx - 3) * 35, 0);
				go.transform.localScale = new Vector3(1, 1, 1);
				go.GetComponent<UIDragObject>().target = ParentGo.transform;
				GhostTameRuleCell cell = go.GetComponent<GhostTameRuleCell>();
				if (cell != null)
				{
					cell.SetCellData(Quality, skill, angle, accreta);
				}
				Cells.Add(idx, go);
			}
		}
	}
	void OnCloseRule()
	{
		gameObject.SetActiveRecursively(false);
	}
	/// <summary>
	/// A row counts as inside when its distance from the panel centre, less 17, is at most half the
	/// clip height. With a clip height of 300, a row at y 160 gives 160 - 17 - 150 = -7 and is
	/// shown. Outside rows are hidden only when their key is above 5 and below Cells.Count - 5, so
	/// the first five and last five stay active.
	/// </summary>
	public void ShouldCellVisible()
	{
		float distance;
		foreach (KeyValuePair<int, GameObject> pair in Cells)
		{
			distance = Mathf.Abs(panel.transform.InverseTransformPoint(pair.Value.transform.position).y) - 17f - panel.clipRange.w / 2;
			if (distance <= 0)
			{
				if (!pair.Value.active)
				{
					pair.Value.SetActiveRecursively(true);
				}
			}
			else if (pair.Key > 5 && pair.Key < (Cells.Count - 5))
			{
				if (pair.Value.active)
				{
					pair.Value.SetActiveRecursively(false);
				}
			}
		}
	}
}
public class GhostTameUIController : MonoBehaviour
{
	public ItemCell TameCell;
	public UILabel Lbl_UpQuatailityNum;
	public UILabel Lbl_SkillName;
	public UILabel Lbl_SkillEffect;
	public UILabel Lbl_AddQualiry;
	public GhostTameRuleController RuleContro;
	private int totleNum;
	private void Awake()
	{
		Singleton<Client>.Instance.ItemDataChanged += OnItemDataChanged;
		Singleton<Client>.Instance.GhostFastTameStop += OnGhostFastTameStop;
	}
	void OnDestroy()
	{
		Singleton<Client>.Instance.ItemDataChanged -= OnItemDataChanged;
		Singleton<Client>.Instance.GhostFastTameStop -= OnGhostFastTameStop;
	}
	void Update()
	{
	}
	void OnEnable()
	{
		// The rule table always starts closed when the panel opens.
		RuleContro.gameObject.SetActiveRecursively(false);
		if (transform.parent != null)
		{
			RefreshUI();
		}
	}
	/// <summary>
	/// Does nothing without an equipped ghost. Otherwise it caches the quality level and value that
	/// SetUpQualityLbl and InitCellData read, so it must run before them.
	/// </summary>
	void RefreshUI()
	{
		CItem item = Client.GhostMar.GetEquipGhostItem();
		if (item == null)
		{
			return;
		}
		mTameQuality = item.ConstGhost.GetQualityLevel();
		mTameQualityNum = item.MutableGhost.QualityValue;
		string color = WDB_GhostColor.GetGhostTameColor(item.ConstGhost.GetQualityLevel());
		string skcolor = WDB_GhostColor.GetSkillColorName(item.ConstGhost.GetQualityLevel());

		Lbl_SkillName.text = string.Format("[{0:s}]{1:s}{2:s}[-]", color, item.ConstGhost.GetSkillName(), skcolor);
		Lbl_SkillEffect.text = string.Format("[{0:s}]{1:s}[-]", color, item.ConstGhost.GetSkillDesc());
		// The tame bonus is shown in green at a tenth of the table value, e.g. 15 shows as "1.5".
		string Additiona = string.Format("[{0:s}]{1:s}{2:s}", "00ff00", ((float)(WDB_GhostQualityField.GetGhostTameUpValue(mTameQualityNum) / 10f)).ToString(), "[-]");
		Lbl_AddQualiry.text = string.Format(CDataMgr.GetText(EClientText.E_CT_7156), Additiona);
		SetUpQualityLbl();
		InitCellData();
	}
	void SetUpQualityLbl()
	{
		// Both values are divided by 100 with integer division. Upnum 2500 with failNum 300 shows
		// "25% +3%", and upnum 2500 with failNum 0 shows "25%". When both are zero the label is
		// empty.
		int upnum = WDB_GhostQualityField.GetGhostTameUpNum(mTameQualityNum);
		int failNum = Client.GhostMar.GetEquipGhostItem().MutableGhost.FailedRate;
		if (failNum == 0)
		{
			if (upnum == 0)
			{
				Lbl_UpQuatailityNum.text = string.Empty;
			}
			else
			{
				Lbl_UpQuatailityNum.text = string.Format("{0:d}%", upnum / 100);
			}
		}
		else
		{
			Lbl_UpQuatailityNum.text = string.Format("{0:d}%", upnum / 100) + string.Format("{0:s}", failNum == 0 ? string.Empty : " +" + (failNum / 100).ToString() + "%");
		}
	}
	private int mTameQualityNum;
	public int TameQualityNum
	{
		get { return mTameQualityNum; }
		set { mTameQualityNum = value; }
	}
	private int mTameQuality;
	public int TameQuality
	{
		get { return mTameQuality; }
		set { mTameQuality = value; }
	}
	void InitCellData()
	{
		CContainer packItem = Client.Inventory.GetMainBag();
		CItem pItem = new CItem();
		int tameID = WDB_GhostQualityField.GetGhostTameQualityID(mTameQualityNum);
		int itemID = CDataMgr.GhostQuality.GetData<int>(tameID, WDB_GhostQualityField.ItemID);
		pItem.Init(itemID, mTameQuality, 0, string.Empty);

		totleNum = 0;
		for (int i = 0; i < packItem.GetCapability(); i++)
		{
			CItem item = packItem.LookItem(i);
			if (item == null)
			{
				continue;
			}
			if (item.GetFunction() == 505 && item.GetQuality() == mTameQuality)
			{
				if (totleNum == 0)
				{
					pItem = item.Clone();
				}
				totleNum += item.m_nQuantity;
			}
		}

		TameCell.DisPlayCell(false);
		TameCell.SetItem(pItem);
		TameCell.SetItemCountAdColor(totleNum);
		TameCell.SetItemBackSpriteColor();
	}
	void BtnClick(int idx)
	{
		if (idx == 1)
		{
			RuleContro.gameObject.SetActiveRecursively(true);
		}
		else if (idx == 2)
		{
			Destroy(gameObject);
		}
		else
		{
			SendMsgToServer(idx);
		}
	}
	void SendMsgToServer(int type)
	{
		// totleNum comes from the last InitCellData. At zero, no request is sent and a prompt
		// names the required tame item instead.
		if (totleNum != 0)
		{
			PBInt num = new PBInt();
			num.int_value = type;
			Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_SOUL_TAME, num);
		}
		else
		{
			Client.DoTishiCentre(0, CDataMgr.GetText(-25001) + " : " + WDB_GhostQualityField.GetGhostTameQualityName(mTameQualityNum), 1);
		}
	}
	//更新背包数据
	void OnItemDataChanged(CItem item)
	{
		RefreshUI();
		GhostInfoUI ghostInfo = transform.parent.GetComponent<GhostInfoUI>();
		if (ghostInfo != null)
		{
			ghostInfo.RefreshUI();
		}
	}
	void OnGhostFastTameStop()
	{
	}
}
