/*
 * Builds the chip exchange list from the GodExChange table and keeps each entry's button and the
 * chip count label in step with the role's godpower_piece. Start builds the entries. Each entry
 * subscribes its CashEnable to the private itemBtn event, so a GodPowerChanged notice received
 * between OnEnable and OnDisable re-checks all entries at once.
 */
using System;
using UnityEngine;

public class AngelChipControl : MonoBehaviour
{
	private delegate void ChangeItemBtn(int count);

	public GameObject ChipItemPrefab;

	public GameObject Grid;

	public UILabel Count;

	private GameObject[] mPagesGameObject;

	/// <summary>
	/// Replaced by the table's record count in initPage.
	/// </summary>
	private int mItemCount = 12;

	private string mColorCount = "[e3bf8f]{0}[-]";

	private event AngelChipControl.ChangeItemBtn itemBtn;

	private void Start()
	{
		this.initPage();
	}

	private void Update()
	{
	}

	private void OnEnable()
	{
		Singleton<Client>.Instance.GodPowerChanged += new Client.OnGodPowerChanged(this.ChangeGodPower);
	}

	private void OnDisable()
	{
		Singleton<Client>.Instance.GodPowerChanged -= new Client.OnGodPowerChanged(this.ChangeGodPower);
	}

	private void initPage()
	{
		this.mItemCount = CDataMgr.GodExChange.GetRecordCount();
		// Called before any entry exists, so at this point it only sets the count label.
		this.ChangeGodPower();
		this.mPagesGameObject = new GameObject[this.mItemCount];
		// Table rows are read from 1 up to the record count. Column 0 is the id, 1 the name, 2 the
		// colour, 3 the explanation and 4 the cost.
		for (int i = 1; i < this.mItemCount + 1; i++)
		{
			int id = int.Parse(CDataMgr.GodExChange.m_Data[i].GetData(0).ToString());
			int cost = int.Parse(CDataMgr.GodExChange.m_Data[i].GetData(4).ToString());
			int color = int.Parse(CDataMgr.GodExChange.m_Data[i].GetData(2).ToString());
			string name = CDataMgr.GodExChange.m_Data[i].GetData(1).ToString();
			string explain = CDataMgr.GodExChange.m_Data[i].GetData(3).ToString();
			this.mPagesGameObject[i - 1] = this.addItem(color, id, cost, name, explain);
		}
		this.Grid.GetComponent<UIGrid>().repositionNow = true;
	}

	private GameObject addItem(int color, int id, int cost, string name, string explain)
	{
		GameObject gameObject = NGUITools.AddChild(this.Grid, this.ChipItemPrefab);
		// Dragging an entry moves the whole grid, kept inside the panel.
		gameObject.GetComponent<UIDragObject>().target = this.Grid.transform;
		gameObject.GetComponent<UIDragObject>().restrictWithinPanel = true;
		AngelChipCashItem component = gameObject.GetComponent<AngelChipCashItem>();
		component.Init(color, id, cost, name, explain);
		component.CashEnable(Client.ClientRole.godpower_piece);
		this.itemBtn += new AngelChipControl.ChangeItemBtn(component.CashEnable);
		return gameObject;
	}

	private void ChangeGodPower()
	{
		this.Count.text = string.Format(this.mColorCount, Client.ClientRole.godpower_piece);
		if (this.itemBtn != null)
		{
			this.itemBtn(Client.ClientRole.godpower_piece);
		}
	}

	private void OnUp()
	{
	}

	private void OnDown()
	{
	}

	private void OnClose()
	{
		// Closing destroys the whole exchange window.
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
