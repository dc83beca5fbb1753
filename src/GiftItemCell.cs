/*
 * Shows one claimable gift as a list cell and sends the claim to the server. SetGiftData stores
 * the gift id, award code, amount and gift kind, then calls RefreshUI. RefreshUI picks the
 * Compensate table row for the title and body texts and formats the award line with
 * BuildStrByAward. OnObtainBtn sends a different claim message for each GiftType, using the same
 * stored fields.
 */
using UnityEngine;
using net_protocol;

public class GiftItemCell : MonoBehaviour
{
    public UISprite m_logo;
    public UILabel m_title1, m_title2;
    public UILabel m_Content1, m_Content2;
    public UIImageButton m_ObtainBtn;

    /// <summary>
    /// RefreshUI uses two of this id's decimal digits to select the Compensate row.
    /// </summary>
    private long giftId;
    private string itemCode = string.Empty;
    private int itemNum;
    private GiftType m_type;

    void Start()
    {
        RefreshUI();
    }

    void RefreshUI()
    {
        // Takes the third and fourth decimal digits of the id: a giftId of 1205001 gives "05",
        // which becomes index 5 and is matched against each row's Order column.
        string subCode = giftId.ToString().Substring(2, 2);
        int index = System.Convert.ToInt32(subCode);
        for (int i = 0; i < CDataMgr.Compensate.GetRecordCount(); ++i)
        {
            WDBSheetLine line = CDataMgr.Compensate.GetDataByNumber(i);
            int order = line.GetData<int>((int)WDB_CompensateField.Order);
            // The first row whose Order matches wins; if no row matches, the labels keep their
            // previous text.
            if (order == index)
            {
                m_title1.text = line.GetData<string>((int)WDB_CompensateField.Title);
                m_Content1.text = line.GetData<string>((int)WDB_CompensateField.Content);

                m_title2.text = line.GetData<string>((int)WDB_CompensateField.Obtain);
                m_Content2.text = BuildStrByAward(itemCode, itemNum);
                break;
            }
        }
    }

    public string BuildStrByAward(string code, int number)
    {
        string info = string.Empty;
        // The code is dash-separated: the second part is the award type and, for items only, the
        // third part is the item id in the Item table. A code with fewer than two parts, or a type
        // not listed below, gives an empty string.
        string[] codeArr = code.Split('-');
        if (codeArr.Length > 1)
        {
            int type = System.Convert.ToInt32(codeArr[1]);
            switch ((AwardType)type)
            {
                case AwardType.AT_EXP:
                    // Each branch formats "<label> +<number>" with the number as a plain integer,
                    // so a number of 50 ends in " +50".
                    info = string.Format("{0} +{1:d}", CDataMgr.GetText(EClientText.E_CT_3003), number);
                    break;
                case AwardType.AT_Money:
                    info = string.Format("{0} +{1:d}", CDataMgr.GetText(EClientText.E_CT_3004), number);
                    break;
                case AwardType.AT_Item:
                    string itemName = CDataMgr.Item.GetData<string>(System.Convert.ToInt32(codeArr[2]), CItemTableField.ItemName);
                    info = string.Format("{0} +{1:d}", itemName, number);
                    break;
                case AwardType.AT_Honour:
                    info = string.Format("{0} +{1:d}", CDataMgr.GetText(EClientText.E_CT_3005), number);
                    break;
                case AwardType.AT_StarStone:
                    info = string.Format("{0} +{1:d}", CDataMgr.GetText(EClientText.E_CT_4031), number);
                    break;
                case AwardType.AT_Diamond:
                    info = string.Format("{0} +{1:d}", CDataMgr.GetText(EClientText.E_CT_7006), number);
                    break;
                case AwardType.AT_Prestige:
                    info = string.Format("{0} +{1:d}", CDataMgr.GetText(EClientText.E_CT_6005), number);
                    break;
                case AwardType.AT_Tili:
                    info = string.Format("{0} +{1:d}", CDataMgr.GetText(EClientText.E_CT_43), number);
                    break;
            }
        }

        return info;
    }

    void Update()
    {
    }

    public void SetGiftData(long activityId, string code, int num, GiftType type)
    {
        giftId = activityId;
        itemCode = code;
        itemNum = num;
        m_type = type;
        RefreshUI();
    }

    void OnObtainBtn()
    {
        switch(m_type)
        {
            case GiftType.GIFT:
                CClientSendMessage.SendCompensationGain(giftId, itemCode, itemNum);
                break;
            case GiftType.CRASH:
                CClientSendMessage.SendChargeAwardGain(giftId, itemCode, itemNum);
                break;
            // Only bank draws send just the amount. The cell then removes its own GameObject right
            // after sending, without waiting for a reply.
            case GiftType.Bank:
                CClientSendMessage.SendBankDraw(itemNum);
                Destroy(this.gameObject);
                break;
        }
    }
}
