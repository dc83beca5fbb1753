/*
 * A clickable dialog line that shows either a quest entry or a shop entry. The Init methods set
 * the label text and decide what a click does: a shopType above 0 opens that shop, otherwise the
 * stored quest is forwarded to the NpcDialog through OnDialogClick. Each click disables the
 * collider, so the box stays inert until an Init method enables it again.
 */
using UnityEngine;

public class DialogBox : MonoBehaviour
{
    public UILabel label;
    public NpcDialog dialog;

    private Quest m_Quest;
    private int shopType;

    void OnClick()
    {
        collider.enabled = false;
        if (shopType > 0)
        {
            Client.DoUINodeShow("ShopUI", true);
            Client.DoOpenShop(shopType);
        }
        else
        {
            // DontRequireReceiver lets the message pass silently if the dialog has no
            // OnDialogClick handler. After InitLabel, this forwards whatever quest the last Init
            // stored.
            dialog.SendMessage("OnDialogClick", m_Quest, SendMessageOptions.DontRequireReceiver);
        }
        shopType = 0;
    }

    public void Init(Quest quest)
    {
        string context = string.Empty;
        collider.enabled = true;

        switch (quest.Type)
        {
            case QuestType.QT_Main:
                // Bracketed hex codes colour the text up to [-], so main and branch quests get a
                // coloured type prefix and name, while other types show the plain name.
                context = "[FFEA00]" + CDataMgr.GetText(EClientText.E_CT_3013) + " " + quest.Name + "[-] ";
                break;
            case QuestType.QT_Branch:
                context = "[FFEA00]" + CDataMgr.GetText(EClientText.E_CT_3014) + " " + quest.Name + "[-] ";
                break;
            default:
                context = quest.Name;
                break;
        }

        switch (quest.State)
        {
            case QuestState.QS_Acceptable:
                context = context + "[FFEA00]" + CDataMgr.GetText(EClientText.E_CT_3010) + "[-]";
                break;
            case QuestState.QS_Accepted:
                context = context + CDataMgr.GetText(EClientText.E_CT_3011);
                break;
            case QuestState.QS_Finishable:
                context = context + "[6FFF20]" + CDataMgr.GetText(EClientText.E_CT_3012) + "[-]";
                break;
            // Any other quest state adds no suffix.
            default:
                {
                }
                break;
        }
        label.text = context;

        m_Quest = quest;
        shopType = 0;
    }

    public void InitLabel(string content)
    {
        collider.enabled = true;
        label.text = content;
        shopType = 0;
    }

    public void InitShopLabel(int type)
    {
        collider.enabled = true;
        // An unlisted shop type leaves the previous label text but still sets shopType, so a click
        // opens that shop.
        switch ((ShopTypes)type)
        {
            case ShopTypes.ST_Diamond:
                label.text = CDataMgr.GetText(EClientText.E_CT_3027);
                break;
            case ShopTypes.ST_Equip:
                label.text = CDataMgr.GetText(EClientText.E_CT_3028);
                break;
            case ShopTypes.ST_Map:
                label.text = CDataMgr.GetText(EClientText.E_CT_3075);
                break;
        }
        shopType = type;
    }
}
