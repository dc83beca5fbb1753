/*
 * Result panel for tower runs and activities. It turns server award messages into coloured rich
 * text through BuildStrByAAward, writes them into a 2×3 grid of labels, and shifts the labels left
 * by half of their extra visible width. Awake captures and clears the labels, and OnEnable wires
 * the exit button to Dis. Dis unsubscribes from scene changes, fires DestroyCallback and loads
 * either the room scene or the game hall. If the scene changes while the panel is still
 * subscribed, OnNextScene destroys the panel.
 */
using UnityEngine;
using System;

public class TowerAward : MonoBehaviour
{
    public GameObject exitButton;
    public delegate void AwardDestroy();
    public AwardDestroy DestroyCallback;

    // Info
    public GameObject Player1AwardLable;
    public GameObject Player1AwardExp;
    public GameObject Player1Name;
    public GameObject Player2AwardLable;
    public GameObject Player2AwardExp;
    public GameObject Player2Name;

    /// <summary>
    /// Both defaults are read from the labels' prefab text in Awake and later serve as the baseline
    /// width when centring.
    /// </summary>
    string mDefaultTowerItemString = string.Empty;
    string mDefaultMonsterItemString = string.Empty;
    /// <summary>
    /// Indexed as [player row, column]: column 0 is the name, 1 is exp and 2 is the gold/item text,
    /// as assigned in Awake.
    /// </summary>
    UILabel[,] mAwardInfos = new UILabel[2, 3];
    /// <summary>
    /// Only shows or hides the exit button; the click behaviour itself is registered in OnEnable.
    /// </summary>
    public void ShowButton(bool bShow, Button.OnClick okclick)
    {
        exitButton.SetActiveRecursively(bShow);
    }

    void Dis()
    {
        // Unsubscribes before loading, so this panel stops reacting to OnNextScene once it has
        // handed off.
        SceneControl.mSelf.OnNextScene -= OnNextScene;

        if (DestroyCallback != null)
        {
            DestroyCallback();
        }
        // Tower scenes return to the room scene; every other scene returns to the game hall.
        if (Client.CurrentScene.IsTower)
        {
            Singleton<Client>.Instance.AsyncLoadLevel("RoomScene", EClientState.E_CS_RoomScene);
        }
        else
        {
            Singleton<Client>.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
        }
    }

    void Awake()
    {
        SceneControl.mSelf.OnNextScene += OnNextScene;

        mAwardInfos[0, 0] = Player1Name.GetComponent<UILabel>();
        mAwardInfos[0, 1] = Player1AwardExp.GetComponent<UILabel>();
        mAwardInfos[0, 2] = Player1AwardLable.GetComponent<UILabel>();
        mAwardInfos[1, 0] = Player2Name.GetComponent<UILabel>();
        mAwardInfos[1, 1] = Player2AwardExp.GetComponent<UILabel>();
        mAwardInfos[1, 2] = Player2AwardLable.GetComponent<UILabel>();
        // Read before the loop below clears every label, so the prefab text survives as a width
        // reference.
        mDefaultTowerItemString = mAwardInfos[0, 2].text;
        mDefaultMonsterItemString = mAwardInfos[1, 0].text;

        for (int i = 0; i < 2; ++i)
        {
            for (int j = 0; j < 3; ++j)
            {
                mAwardInfos[i, j].text = string.Empty;
            }
        }
    }

    void OnNextScene()
    {
        // Unity's overloaded comparison reports a destroyed component as null, so a late event
        // does not call Destroy on an object that is already gone.
        if (this != null)
        {
            Destroy(gameObject);
        }
    }

    void OnEnable()
    {
        // Registered again on every enable; pressing exit runs Dis.
        Button.SetDelegateToButton(exitButton, () =>
        {
            Dis();
        });
    }

    /// <summary>
    /// Overwrites destStr from startIndex up to endIndex with srcStr and pads with spaces once
    /// srcStr runs out; an endIndex past the end is clamped. Example: "abcdef", "XY", 1, 4 gives
    /// realLength 3 and "aXY ef".
    /// </summary>
    void replaceChar(ref char[] destStr, string srcStr, int startIndex, int endIndex)
    {
        if (startIndex < 0 || startIndex > destStr.Length - 1)
        {
            return;
        }

        int realLength = endIndex > destStr.Length ? destStr.Length - startIndex : endIndex - startIndex;
        int destIndex = startIndex;
        int srcIndex = 0;

        while (destIndex < startIndex + realLength)
        {
            Debug.Log("loop " + destIndex + ' ' + srcIndex);
            if (srcIndex < srcStr.Length)
            {
                destStr[destIndex] = srcStr[srcIndex];
            }
            else
            {
                destStr[destIndex] = ' ';
            }
            destIndex++;
            srcIndex++;
        }
    }

    /// <summary>
    /// Formats gold with text entry 8429's sibling 8428 and appends entry 8429 with the item text
    /// only when there is an item.
    /// </summary>
    string FillLableString(string defaultString, string gold, string item)
    {
        string str = (string.Format(CDataMgr.GetText(8428), gold));
        if (!string.IsNullOrEmpty(item))
        {
            str += " " + (string.Format(CDataMgr.GetText(8429), item));
        }
        return str;
    }
    /// <summary>
    /// Counts the characters outside [...] colour tags. Example: "[FF0000]+5[-]" counts only '+'
    /// and '5', giving 2. An unclosed '[' hides everything after it.
    /// </summary>
    int GetEffectiveLength(string str)
    {
        char[] chars = str.ToCharArray();
        int effectiveRangeCounter = 0;
        bool isRangeColorID = false;
        for (int i = 0; i < chars.Length; ++i)
        {
            if (chars[i] == '[')
            {
                isRangeColorID = true;
                continue;
            }
            if (!isRangeColorID)//记录有效字符的个数
            {
                effectiveRangeCounter++;
                continue;
            }
            if (chars[i] == ']')
            {
                isRangeColorID = false;
                continue;
            }
        }
        return effectiveRangeCounter;
    }

    //活动
    public void SetAward(net_protocol.S2CActivityOutScene req)
    {
        if (req == null)
        {
            return;
        }
        string strExp = string.Empty;
        // Gold starts at "0", so the text still shows a value when no money award arrives.
        string strGold = "0";
        string strItem = string.Empty;
        int count = req.awards.Count;
        for (int i = 0; i < count; ++i)
        {
            BuildStrByAAward(req.awards[i], ref strExp, ref strGold, ref strItem);
        }
        // The activity version writes the whole result into the first player's name label.
        mAwardInfos[0, 0].text = strExp + strGold + strItem;

        int maxCount = GetEffectiveLength(mAwardInfos[0, 0].text);
        int minCount = GetEffectiveLength(mDefaultMonsterItemString);
        // Assumes each visible character is 18 units wide and shifts by half the extra width.
        // Example: 30 versus 20 characters gives (10*18)/2 = 90 units left; shorter text gives a
        // negative offset and moves right.
        Vector3 offset = new Vector3(((maxCount - minCount) * 18) / 2, 0, 0);

        // Subtracted from the current position, so every call shifts the label again.
        mAwardInfos[0, 0].transform.localPosition -= offset;
    }

    public void SetAward(net_protocol.S2CRooomSceneAward req)
    {
        if (req == null)
        {
            return;
        }
        string strExp = string.Empty;
        string strGold = "0";
        string strItem = string.Empty;
        // mAwardInfos only has rows 0 and 1, so each entry here fills one of those two rows.
        int count = req.room_award.Count;
        for (int i = 0; i < count; ++i)
        {
            // Reset per player so one player's exp, gold and items never carry into the other's row.
            strExp = "   " + CDataMgr.GetText(3003) + "[FF0000]+0[-]";
            strGold = "0";
            strItem = string.Empty;
            int awardCount = req.room_award[i].awards.Count;
            for (int j = 0; j < awardCount; ++j)
            {
                BuildStrByAAward(req.room_award[i].awards[j], ref strExp, ref strGold, ref strItem);
            }
            mAwardInfos[i, 0].text = "[6fff20]" + req.room_award[i].player.name + "[-]";
            mAwardInfos[i, 1].text = strExp;
            mAwardInfos[i, 2].text = FillLableString(mDefaultTowerItemString, strGold, strItem);
        }

        // The wider of the two reward labels sets one shared offset, so both rows keep their
        // alignment.
        int maxCount = GetEffectiveLength(mAwardInfos[0, 2].text) > GetEffectiveLength(mAwardInfos[1, 2].text)
            ? GetEffectiveLength(mAwardInfos[0, 2].text) : GetEffectiveLength(mAwardInfos[1, 2].text);
        int minCount = GetEffectiveLength(mDefaultTowerItemString);
        Vector3 offset = new Vector3(((maxCount - minCount) * 18) / 2, 0, 0);

        // Every column of every filled row moves by the same offset.
        for (int i = 0; i < count; ++i)
        {
            for (int j = 0; j < 3; ++j)
            {
                mAwardInfos[i, j].transform.localPosition -= offset;
            }
        }
    }

    /// <summary>
    /// Exp and gold are replaced by the last award of their type, while items accumulate. In tower
    /// state gold stays a bare number (FillLableString formats it) and items carry a quality
    /// colour; elsewhere each part is labelled coloured text. Award types not listed leave all
    /// three strings unchanged.
    /// </summary>
    public static void BuildStrByAAward(net_protocol.PBAward aw, ref string exp, ref string gold, ref string item)
    {
        switch (aw.type)
        {
            case (int)net_protocol.PBAward.Type.AWARD_EXP:
                {
                    exp = CDataMgr.GetText(3003) + "[FF0000]+" + aw.param1 + "[-] ";
                }
                break;
            case (int)net_protocol.PBAward.Type.AWARD_MONEY:
                {
                    if (Singleton<Client>.Instance.CurrentState == EClientState.E_CS_Tower)
                    {
                        long lNum=aw.param1;
                        gold = lNum.ToString();
                    }
                    else
                    {
                        gold = CDataMgr.GetText(3004) + "[FF0000]+" + aw.param1 + "[-] ";
                    }
                }
                break;
            case (int)net_protocol.PBAward.Type.AWARD_ITEM:
                {
                    if (Singleton<Client>.Instance.CurrentState == EClientState.E_CS_Tower)
                    {
                        // The item's Quality value indexes QuanlityColorString, and the item name
                        // is wrapped in that colour tag and closed by [-].
                        item += CDataMgr.GetText(3049) + "[" + CItemProto.QuanlityColorString[CDataMgr.Item.GetData<int>((int)aw.param1, CItemTableField.Quality)] + "]" +
                            CDataMgr.Item.GetData<string>((int)aw.param1, CItemTableField.ItemName) + "[-]";
                    }
                    else
                    {
                        item += " " + "[007eff]" + CDataMgr.Item.GetData<string>((int)aw.param1, CItemTableField.ItemName) + "[-]";
                    }
                }
                break;
        }
    }
}
