/*
 * One row of the VIP award list. It shows a VIP level as one or two digit sprites and sets the
 * claim button from the player's VIP level and the claimed flag. It also lays out up to six reward
 * icons read from the VIP award table. SetVipLevel fills the row, OnObtainVipGift sends the claim,
 * and the AwardVipGain event marks the row claimed when its level matches.
 */
using System;
using UnityEngine;
public class VipAwardCell : MonoBehaviour
{
    public UISprite m_Vip01;
    public UISprite m_Vip02;
    public UIButtonText m_ObtainGiftBtn;
    public GameObject m_RightPrefab;
    private int vipLevel;
    private int rightIndex;
    
    // Use this for initialization
    void Start()
    {
        Client.Instance.AwardVipGain += RefreshObtainBtn;
    }

    void OnDestroy()
    {
        Client.Instance.AwardVipGain -= RefreshObtainBtn;
    }


    void OnEnable()
    {
        DisplayVip();
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void DisplayVip()
    {
        // A level of 0 or below leaves the sprites as they are. Levels 1 to 9 use the first sprite
        // and hide the second. From 10 the digits split: 12 gives encouragement_vip_1 and
        // encouragement_vip_2, while 123 gives 12 and 3.
        if (vipLevel > 0)
        {
            if (vipLevel < 10)
            {
                m_Vip01.spriteName=string.Format("encouragement_vip_{0:d}",vipLevel);
                m_Vip02.gameObject.active=false;
            }
            else
            {
                m_Vip01.spriteName=string.Format("encouragement_vip_{0:d}",vipLevel/10);
                m_Vip02.spriteName=string.Format("encouragement_vip_{0:d}",vipLevel%10);
            }
        }
    }

    public void SetVipLevel(int lv, bool obtainFlag)
    {
        vipLevel = lv;
        DisplayVip();
        // There are three states. A level above the player's VIP level is disabled with E_CT_3030.
        // An already claimed level is disabled with E_CT_3029. Any other level is enabled with
        // E_CT_3030.
        if (lv > Client.VipMgr.Vip.Level)
        {
            m_ObtainGiftBtn.gameObject.GetComponent<UIImageButton>().enable = false;
            m_ObtainGiftBtn.SetText(CDataMgr.GetText(EClientText.E_CT_3030));
        }
        else if (obtainFlag)
        {
            m_ObtainGiftBtn.SetText(CDataMgr.GetText(EClientText.E_CT_3029));
            m_ObtainGiftBtn.gameObject.GetComponent<UIImageButton>().enable = false;
        }
        else
        {
            m_ObtainGiftBtn.SetText(CDataMgr.GetText(EClientText.E_CT_3030));
            m_ObtainGiftBtn.gameObject.GetComponent<UIImageButton>().enable = true;
        }
        // rightIndex carries over between calls, so the six-icon cap counts icons added by every
        // call on this cell.
        AddPageRight();
    }

    private void AddPageRight()
    {
        // The row key is the VIP level. If the row is missing, the claim button is hidden instead
        // of showing rewards.
        WDBSheetLine line = CDataMgr.VipAward.GetData(vipLevel);
        if (line != null)
        {
            int colIndex = line.m_Line.Length;
            if (colIndex > 0)
            {
                // Rewards sit in triples from column 1: type, an amount or item list, and for
                // items a second list. Seven columns give triples at 1–3 and 4–6. A null type ends
                // the list.
                for (int i = 1; i < colIndex; i += 3)
                {
                    object type = line.GetData(i);
                    if (type == null)
                    {
                        break;
                    }
                    string param1 = string.Empty;
                    string content = string.Empty;
                    switch ((AwardType)(int)type)
                    {
                        case AwardType.AT_EXP:
                            param1 = line.GetData<string>(i + 1);
                            // The label is the amount followed by the localized resource name, and
                            // the amount also becomes the icon's count.
                            content = string.Format("{0} {1:d}", param1, CDataMgr.GetText(EClientText.E_CT_3003));
                            AddRightPrefab(content, "Icon_Item_41", param1);
                            break;
                        case AwardType.AT_Money:
                            param1 = line.GetData<string>(i + 1);
                            content = string.Format("{0} {1:d}", param1, CDataMgr.GetText(EClientText.E_CT_3004));
                            AddRightPrefab(content, "Icon_Item_40", param1);
                            break;
                        case AwardType.AT_Item:
                            AddItemGift(line.GetData<string>(i + 1), line.GetData<string>(i + 2));
                            break;
                        case AwardType.AT_Honour:
                            param1 = line.GetData<string>(i + 1);
                            content = string.Format("{0} {1:d}", param1, CDataMgr.GetText(EClientText.E_CT_3005));
                            AddRightPrefab(content, "Icon_Item_42", param1);
                            break;
                        case AwardType.AT_StarStone:
                            param1 = line.GetData<string>(i + 1);
                            content = string.Format("{0} {1:d}", param1, CDataMgr.GetText(EClientText.E_CT_3006));
                            AddRightPrefab(content, "Icon_Item_43", param1);
                            break;
                        case AwardType.AT_Diamond:
                            param1 = line.GetData<string>(i + 1);
                            content = string.Format("{0} {1:d}", param1, CDataMgr.GetText(EClientText.E_CT_7006));
                            AddRightPrefab(content, "icon_item_210", param1);
                            break;
                        case AwardType.AT_Prestige:
                            param1 = line.GetData<string>(i + 1);
                            content = string.Format("{0} {1:d}", param1, CDataMgr.GetText(EClientText.E_CT_6005));
                            AddRightPrefab(content, "icon_item_212", param1);
                            break;
                        case AwardType.AT_Tili:
                            param1 = line.GetData<string>(i + 1);
                            content = string.Format("{0} {1:d}", param1, CDataMgr.GetText(EClientText.E_CT_43));
                            AddRightPrefab(content, "icon_item_211", param1);
                            break;
                        case AwardType.AT_Luck:
                            param1 = line.GetData<string>(i + 1);
                            content = string.Format("{0} {1:d}", param1, CDataMgr.GetText(EClientText.E_CT_7011));
                            AddRightPrefab(content, "icon_item_211", param1);
                            break;
                        default:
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

    private void AddItemGift(string param1, string param2)
    {
        // param1 lists items as "id,count" pairs separated by ';'. An entry without exactly two
        // parts is skipped, so "101,2;105,1" adds two icons labelled 2 and 1.
        string[] array=param1.Split(new char[]{';'});
        for (int i=0;i<array.Length;i++)
        {
            string[] param=array[i].Split(new char[]{','});
            if (param.Length==2)
            {
                int itemId=Convert.ToInt32(param[0]);
                string icon = CDataMgr.Item.GetData<string>(itemId, CItemTableField.Icon);
                string content = CDataMgr.Item.GetData<string>(itemId, CItemTableField.ItemName);
                AddRightPrefab(content, icon, param[1]);
            }
        }
        // A param2 of "-1" means there is no gift list. Otherwise it is a comma list of
        // LargesseScene ids. num counts the ids whose column 2 is -1 or matches the player's
        // occupation. The name and icon come from the first id that yields a non-empty icon, and
        // one icon is added with num as its count.
        if (!param2.Equals("-1"))
        {
            int num = 0;
            string icon = string.Empty;
            string content = string.Empty;
            string[] paramfit = param2.Split(new char[] { ',' });
            foreach (string item in paramfit)
            {
                int temp = CDataMgr.LargesseScene.GetData<int>(Convert.ToInt32(item), 2);
                if (temp == -1 || temp == Client.ClientRole.occupation)
                {
                    num++;
                }
                if (icon.Equals(string.Empty))
                {
                    int itemId = CDataMgr.LargesseScene.GetData<int>(Convert.ToInt32(item), 4);
                    content = CDataMgr.LargesseScene.GetData<string>(Convert.ToInt32(item), 1);
                    icon = CDataMgr.Item.GetData<string>(itemId, CItemTableField.Icon);
                }
            }
            AddRightPrefab(content, icon, num.ToString());
        }
    }

    private void AddRightPrefab(string name, string icon, string param)
    {
        // Up to six icons are placed 75 units apart, starting at x -170 with y 80, so index 5 sits
        // at x 205. Any further rewards are dropped.
        if (rightIndex < 6)
        {
            Vector3 basePos = new Vector3(-170 + 75 * rightIndex, 80f, 0f);
            GameObject obj = NGUITools.AddChild(gameObject, m_RightPrefab);
            obj.transform.localPosition = basePos;
            UITexture tex = obj.GetComponentInChildren<UITexture>();
            tex.material = TextureMgr.Instance.GetMaterial(icon, tex);
            int paramNum = Convert.ToInt32(param);
            // Counts above 10000 are shown in units of 10000 with a w suffix, truncated, so 25000
            // becomes "2w". Exactly 10000 stays "10000". Convert.ToInt32 throws on a count that is
            // not a number.
            if (paramNum > 10000)
            {
                param = string.Format("{0:d}w",paramNum/10000);
            }
            obj.GetComponentInChildren<UILabel>().text = param;
            obj.GetComponentInChildren<VipGiftCell>().content = name;
            rightIndex++;
        }
    }

    void OnObtainVipGift()
    {
        // A level of 0 or below sends nothing.
        if (vipLevel > 0)
        {
            CClientSendMessage.SendAwardVipGain(vipLevel);
        }
    }

    void RefreshObtainBtn(int level)
    {
        // The event carries the claimed level, and only the matching row switches to the claimed
        // text and a disabled button.
        if (vipLevel == level)
        {
            m_ObtainGiftBtn.SetText(CDataMgr.GetText(EClientText.E_CT_3029));
            m_ObtainGiftBtn.gameObject.GetComponent<UIImageButton>().enable = false;
        }
    }
}
