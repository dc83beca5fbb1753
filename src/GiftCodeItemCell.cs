/*
 * A row where the player types a gift code and redeems it over HTTP. Start fills its labels from
 * the compensation table. OnObtainBtn disables the button and starts SendCodePost, which builds
 * the request URL, waits for the reply, shows a localized tip for the result and re-enables the
 * button. A successful reply triggers a compensation re-query. When the reward is granted, the
 * SerialCodeGain event reaches GiftTips, which clears the input and floats text built by
 * BuildStrByAward.
 */
using UnityEngine;
using System.Collections;
using net_protocol;

public class GiftCodeItemCell : MonoBehaviour 
{	
	/// <summary>
    /// 图标
    /// </summary>
    public UISprite m_logo;
    /// <summary>
    /// 标题1
    /// </summary>
    public UILabel m_title1;
    /// <summary>
    /// 标题2
    /// </summary>
    public UILabel m_title2;
    /// <summary>
    /// 说明
    /// </summary>
    public UILabel m_Content1;
    /// <summary>
    /// 评论输入框
    /// </summary>
    public UILabel m_InputText;
    /// <summary>
    /// 取回按钮
    /// </summary>
    public UIImageButton m_ObtainBtn;

    void Awake()
    {
    	// The handler stays subscribed for the object's lifetime and is removed in OnDestroy.
    	Client.Instance.SerialCodeGain += GiftTips;
    }
    
    void OnDestroy()
    {
    	Client.Instance.SerialCodeGain -= GiftTips;
    }

    // Use this for initialization
    void Start()
    {
		// Rows are scanned in table order, stopping at the first whose Order column equals
		// CompensationType.Code. If none matches, the labels keep their prefab text.
		int count = CDataMgr.Compensate.GetRecordCount();
    	for (int i=0; i<count; i++)
    	{
    		WDBSheetLine line = CDataMgr.Compensate.GetDataByNumber(i);
    		int type = line.GetData<int>(WDB_CompensateField.Order);
    		if (type == (int)(CompensationType.Code))
    		{
    			m_title1.text = line.GetData<string>(WDB_CompensateField.Title);
    			m_Content1.text = line.GetData<string>(WDB_CompensateField.Content);
    			m_title2.text = line.GetData<string>(WDB_CompensateField.Obtain);
    			break;
    		}
    	}
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnObtainBtn()
    {
		// An empty code sends nothing. The button stays disabled until SendCodePost reaches its
		// end, which blocks a second request while one is in flight.
		if (string.IsNullOrEmpty(m_InputText.text)) return;
    	StartCoroutine("SendCodePost");
    	m_ObtainBtn.enable = false;
    }
	
	IEnumerator SendCodePost()
	{
		// The account name saved in PlayerPrefs; an absent key yields an empty string.
		string username = PlayerPrefs.GetString("arther_user");
		string activeCodeUrl = string.Empty;
		// The two publish types use differently shaped URL templates, six placeholders here and
		// two in the else branch, so m_ActiveCodeURL must match the current type.
		if (GameDefine.m_ClientPublishType != CLIENT_PUBLISH_TYPE.CPT_BT)
		{
			// 联运签名：领取兑换码请求和签名校验
			string ipStr = "127.0.0.1";
			// The signature is the MD5 of the concatenated union code, user, game id, typed code,
			// IP string and key. The x2 loop writes it as 32 lowercase hex digits, and changing
			// the concatenation order changes the hash.
			string signStr = GameDefine.m_ActiveUnionCode + username + GameDefine.m_GameId + m_InputText.text + ipStr + GameDefine.m_ActiveKey;
			byte[] signStrByte = System.Text.Encoding.UTF8.GetBytes(signStr);
			System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
			byte[] signHashByte = md5.ComputeHash(signStrByte); 
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < signHashByte.Length; i++)
			    sb.Append(signHashByte[i].ToString("x2"));
			activeCodeUrl = string.Format(GameDefine.m_ActiveCodeURL, GameDefine.m_ActiveUnionCode, username, GameDefine.m_GameId, m_InputText.text, ipStr, sb.ToString());
		}
		else
		{
			activeCodeUrl = string.Format(GameDefine.m_ActiveCodeURL, username, m_InputText.text);
		}
        // The whole URL is escaped with EscapeUriString before the request, and the yield suspends
        // the coroutine until the download ends.
        WWW getActiveCodeCurrentStat = new WWW(System.Uri.EscapeUriString(activeCodeUrl));
        yield return getActiveCodeCurrentStat;
         if(getActiveCodeCurrentStat.error == null)
        {
            string resultText = getActiveCodeCurrentStat.text.Trim();
            // Success is answered only by re-querying compensation, which refreshes the gift list;
            // the reward tip itself comes later through SerialCodeGain.
            if (resultText.Equals("1"))
            {
                CClientSendMessage.SendCompensationQuery();
            }
            else if (resultText.Equals("-105"))
            {
                // Each listed reply code maps to its own client text. The comparisons are exact
                // after trimming, so a code with extra characters falls through to the final else.
                Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_3079), 0);
            }
            else if (resultText.Equals("-106"))
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_3080), 0);
            }
            else if (resultText.Equals("-107"))
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_3081), 0);
            }
            else if (resultText.Equals("-108"))
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_3082), 0);
            }
            else if (resultText.Equals("-109"))
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_3083), 0);
            }
            else if (resultText.Equals("-110"))
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_3084), 0);
            }
            else if (resultText.Equals("-111"))
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_3085), 0);
            }
            else if (resultText.Equals("-112"))
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_3086), 0);
            }
            else if (resultText.Equals("-113"))
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_3087), 0);
            }
            else if (resultText.Equals("-114"))
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_3088), 0);
            }
            else if (resultText.Equals("0"))
            {
            	Client.DoTishiCentre(0, CDataMgr.GetText(8700), 0);
            }
            else if (resultText.Equals("-100"))
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(8701), 0);
            }
            else if (resultText.Equals("-200"))
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(8702), 0);
            }
            else if (resultText.Equals("-1414"))
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(8703), 0);
            }
            else if (resultText.Equals("-1464"))
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(8704), 0);
            }
            else if (resultText.Equals("-1465"))
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(8705), 0);
            }
            else if (resultText.Equals("-1466"))
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(8706), 0);
            }
            else if (resultText.Equals("-1481"))
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(8707), 0);
            }
            else if (resultText.Equals("-1482"))
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(8708), 0);
            }
            else if (resultText.Equals("-1505"))
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(8709), 0);
            }
            else if (resultText.Equals("-2100"))
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(8710), 0);
            }
            else if (resultText.Equals("-2103"))
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(8711), 0);
            }
            else if (resultText.Equals("-11000"))
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(8712), 0);
            }
            else
            {
            	// Any unlisted reply, and below it any network error, shows the same fallback
            	// text.
            	Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_3088), 0);
            }
        }
        else
        {
        	Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_3088), 0);
        }
        // Reached on every branch once the request completes, so the button is enabled again.
        m_ObtainBtn.enable = true;
	}
	
    private void GiftTips (long giftId, string itemCode, int itemNum)
	{
		// The input is emptied once a reward is granted.
		m_InputText.text = string.Empty;
		string str = BuildStrByAward(itemCode, itemNum);
		TextTip.Add("Prefab/UI/TextTip", this.gameObject, str, Color.green, Vector3.zero);
	}
	
	/// <summary>
	/// code is split on '-'. Part 1 is the AwardType number and, for item awards, part 2 is the
	/// item id, so an item code needs at least three parts. A number of 3 gives text such as
	/// "&lt;unit&gt; +3". A code with fewer than two parts, or a type with no case here such as
	/// AT_Luck, returns an empty string. Non-numeric parts make Convert.ToInt32 throw.
	/// </summary>
	public string BuildStrByAward(string code, int number)
    {
        string strAward = string.Empty;
        string[] strItem = code.Split('-');
        if (strItem.Length > 1)
        {
            int type = System.Convert.ToInt32(strItem[1]);
            switch ((AwardType)type)
            {
                case AwardType.AT_EXP:
                    strAward = string.Format("{0} +{1:d}", CDataMgr.GetText(EClientText.E_CT_3003), number);
                    break;
                case AwardType.AT_Money:
                    strAward = string.Format("{0} +{1:d}", CDataMgr.GetText(EClientText.E_CT_3004), number);
                    break;
                case AwardType.AT_Item:
                    string itemName = CDataMgr.Item.GetData<string>(System.Convert.ToInt32(strItem[2]), CItemTableField.ItemName);
                    strAward = string.Format("{0} +{1:d}", itemName, number);
                    break;
                case AwardType.AT_Honour:
                    strAward = string.Format("{0} +{1:d}", CDataMgr.GetText(EClientText.E_CT_3005), number);
                    break;
                case AwardType.AT_StarStone:
                    strAward = string.Format("{0} +{1:d}", CDataMgr.GetText(EClientText.E_CT_4031), number);
                    break;
                case AwardType.AT_Diamond:
                    strAward = string.Format("{0} +{1:d}", CDataMgr.GetText(EClientText.E_CT_7006), number);
                    break;
                case AwardType.AT_Prestige:
                    strAward = string.Format("{0} +{1:d}", CDataMgr.GetText(EClientText.E_CT_6005), number);
                    break;
				case AwardType.AT_Tili: //体力
					strAward = string.Format("{0} +{1:d}", CDataMgr.GetText(EClientText.E_CT_43), number);
					break;
            }
        }
        return strAward;
    }

}
