/*
 * One entry in the chip exchange list. Init fills its labels and cost, CashEnable gates the button
 * on the player's chip count, and OnCash asks for confirmation before sending the exchange request
 * with the entry's id.
 */
using net_protocol;
using UnityEngine;

public class AngelChipCashItem : MonoBehaviour
{
	public UILabel Name;

	public UILabel Explain;

	public UILabel Value;

	public UIImageButton CashButton;

	private int m_cost;

	private int mChangeID;

	private int mColorIndex;

	private Color mColor;

	private string mName;

	public int CostChip
	{
		get
		{
			return this.m_cost;
		}
		set
		{
			this.m_cost = value;
			// The label's current text serves as the format template, with the cost in its first
			// placeholder.
			this.Value.text = string.Format(this.Value.text, this.m_cost);
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void Init(int color, int id, int cost, string name, string explain)
	{
		this.mColorIndex = color;
		this.mColor = CItemProto.QualityColor[this.mColorIndex];
		this.mChangeID = id;
		this.CostChip = cost;
		this.Name.color = this.mColor;
		this.mName = name;
		// The name and explanation labels also use their current text as the format template.
		this.Name.text = string.Format(this.Name.text, name);
		this.Explain.text = string.Format(this.Explain.text, explain);
	}

	public void CashEnable(int countChip)
	{
		// The button is enabled only when the count reaches the cost: with a cost of 50, a count
		// of 49 disables it and 50 enables it.
		if (countChip < this.m_cost)
		{
			this.CashButton.enable = false;
		}
		else
		{
			this.CashButton.enable = true;
		}
	}

	private void OnCash()
	{
		string content = string.Format(CDataMgr.GetText(10012), this.m_cost, CItemProto.QuanlityColorString[this.mColorIndex], this.mName);
		MessageBox messageBox = new MessageBox();
		messageBox.Show(content, base.gameObject, delegate
		{
			this.Cash();
		}, null);
	}

	private void Cash()
	{
		CClientSendMessage.SendPowerExchange(this.mChangeID);
	}
}
