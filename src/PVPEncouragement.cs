/*
 * Runs the post-match reward pick. A countdown runs down from m_fWaitTime; the player either
 * clicks one of the cells or, when time runs out, a random cell among the first three is chosen,
 * and in both cases an award request is sent. Each award reported through Client.Pvp.PvpAward is
 * drawn as an item prefab in the chosen cell and reveals the confirm button and, when available,
 * the KakaoStory button. m_CurrentIndex stays -1 until a cell is chosen; the checks on it keep the
 * timer path and the click path from sending a second request.
 */
using UnityEngine;
using System;
using net_protocol;

public class PVPEncouragement : MonoBehaviour
{
    public PVPEncouragementCell[] m_Cells;
    public UILabel[] m_Labels;
    public GameObject m_ItemPrefab;
    public UILabel m_TimeLabel;
    public GameObject m_Button;
    public GameObject m_kakaoStoryBtn;

    /// <summary>
    /// Seconds left before the automatic pick. It counts down every frame and is not reset in
    /// OnEnable.
    /// </summary>
    public float m_fWaitTime = 10.0f;

    /// <summary>
    /// -1 means no cell has been chosen yet. If an award arrives first, OnPvpAward falls back to
    /// cell 0.
    /// </summary>
    private int m_CurrentIndex = -1;

    void Awake()
    {
        Client.Pvp.PvpAward += this.OnPvpAward;
    }

    void OnDestroy()
    {
        Client.Pvp.PvpAward -= this.OnPvpAward;
    }

    // Update is called once per frame
    void Update()
    {
        m_fWaitTime -= Time.deltaTime;

        if (m_fWaitTime <= 0.0f)
        {
            if (!m_Button.active)
            {
                m_Button.SetActiveRecursively(true);

            }

            m_TimeLabel.text = "0";

            if (m_CurrentIndex == -1)
            {
                // Random.Range with int arguments excludes the upper bound, so the pick is cell 0,
                // 1 or 2.
                m_CurrentIndex = UnityEngine.Random.Range(0, 3);

                CClientSendMessage.SendPvpAward();
            }

            // Called on every frame once time is up. The button is only re-activated while it is
            // inactive, but the check for the screenshot component runs on each call.
            SetKakaoStoryState(true);
        }
        else
        {
            // The cast truncates, so 9.7 seconds left shows as 9.
            m_TimeLabel.text = ((int)m_fWaitTime).ToString(); 
        }
    }


    void OnEnable()
    {
        foreach (var v in m_Labels)
        {
            // The reward labels start hidden each time the panel is enabled.
            v.gameObject.active = false;
        }

        m_Button.SetActiveRecursively(false);
        m_kakaoStoryBtn.SetActiveRecursively(false);
    }

    void OnPvpAward(int type, long param1, int param2)
    {
        if (m_CurrentIndex == -1)
        {
            m_CurrentIndex = 0;
        }

        // For the currency-like awards param1 is the amount. For items, param1 is the item id and
        // param2 the count.
        switch ((AwardType)type)
        {
            case AwardType.AT_EXP:
                AddProto("Icon_Item_41", (int)param1);
                break;

            case AwardType.AT_Money:
                AddProto("Icon_Item_40", (int)param1);
                break;

            case AwardType.AT_Item:
                AddItem((int)param1, param2);
                break;

			case AwardType.AT_Honour:
				AddProto("Icon_Item_42", (int)param1);
				break;

			case AwardType.AT_StarStone:
				AddProto("Icon_Item_43", (int)param1);
				break;

            default:
                Debug.Log("not knowned award");
                break;
        }

        if (!m_Button.active)
        {
            m_Button.SetActiveRecursively(true);
        }

        SetKakaoStoryState(true);
    }

    void OnCellSelected(int index)
    {
        if (m_CurrentIndex == -1)
        {
            m_CurrentIndex = index;

            CClientSendMessage.SendPvpAward();
        }
    }

    void AddProto(string spritename, int num)
    {
        GameObject obj = Instantiate(m_ItemPrefab) as GameObject;

        Transform tmpTransform = obj.transform;

        // The prefab is parented to the chosen cell, then reset to the cell's origin at unit scale
        // so it sits inside the cell whatever its own transform was. Several awards stack in the
        // same cell.
        tmpTransform.parent = m_Cells[m_CurrentIndex].transform;
        Vector3 pos = tmpTransform.localPosition;
        pos.x = 0;
        pos.y = 0;
        pos.z = 0;
        tmpTransform.localPosition = pos;

        Vector3 scale = tmpTransform.localScale;
        scale.x = 1f;
        scale.z = 1f;
        scale.y = 1f;
        tmpTransform.localScale = scale;

        ItemCellImageData icon = obj.GetComponentInChildren<ItemCellImageData>();

        icon.SetImageData(spritename);

        ItemCellProto count = obj.GetComponent<ItemCellProto>();
        count.SetItemCount(num);
    }

    /// <summary>
    /// Uses the same placement as AddProto, but the icon and count come from the item proto instead
    /// of a fixed sprite name.
    /// </summary>
    void AddItem(int itemid, int itemcount)
    {
        GameObject obj = Instantiate(m_ItemPrefab) as GameObject;
        Transform tmpTransform = obj.transform;

        tmpTransform.parent = m_Cells[m_CurrentIndex].transform;
        Vector3 pos = tmpTransform.localPosition;
        pos.x = 0;
        pos.y = 0;
        pos.z = 0;
        tmpTransform.localPosition = pos;

        Vector3 scale = tmpTransform.localScale;
        scale.x = 1f;
        scale.z = 1f;
        scale.y = 1f;
        tmpTransform.localScale = scale;

        ItemCellProto item = obj.GetComponent<ItemCellProto>();

        item.SetItemProto(itemid);
        item.SetItemCount(itemcount);
    }

    /// <summary>
    /// 設置kakaostory按鈕的顯示狀態。
    /// 當ScreenshotPostKakaoStory類型存在時，自動添加該組件。
    /// </summary>
    /// <param name="isShow">為true時在可用的情況下顯示按鈕，為false時隱藏按鈕</param>
    public void SetKakaoStoryState(bool isShow)
    {
        // Hiding always happens. Showing also needs the platform flag read through CallGetField,
        // and is skipped when the button is already visible.
        if (!isShow)
        {
            m_kakaoStoryBtn.SetActiveRecursively(isShow);
        }
        else if (!m_kakaoStoryBtn.active && PlatformLogicManager.SharedManager().CallGetField<bool>("isShowKakaoStory"))	//如果手机上登陆过Kakaotalk则true
        {
            m_kakaoStoryBtn.SetActiveRecursively(true);
        }

        // Type.GetType with a bare name looks only in the calling assembly and mscorlib. When the
        // type is found, the component is added only if it is not already present.
        Type type = Type.GetType("ScreenshotPostKakaoStory");
        if (null != type)
        {
            Component comp = this.gameObject.GetComponent("ScreenshotPostKakaoStory");
            if (null == comp)
            {
                this.gameObject.AddComponent("ScreenshotPostKakaoStory");
            }
        }
    }
}
