/*
 * Drives one gang building's in-scene parts and its upgrade panel. SetCategory must be called
 * before LoadNdb, and until LoadNdb succeeds, RefreshInfo, ShowResult and clicks do nothing.
 * RefreshInfo takes the server's building data, shows one part per level and animates newly gained
 * parts. ShowResult fills the shared GangSkillResultController with texts from the CDataMgr tables
 * and decides whether the confirm button sends SendGangBuildingUpgrade or does nothing. The
 * building's gang id, category and level are kept between these calls.
 */
using UnityEngine;
using net_protocol;

public class GangBuildingController : MonoBehaviour
{
    public GangBuildingNodeDisable[] building_parts;
    public GangSkillResultController result;
    public delegate void SelectBuildingDelegate();
    public SelectBuildingDelegate OnSelectBuilding;

    private int gangid;
    /// <summary>
    /// -1 means no category yet, and LoadNdb refuses to load while it holds.
    /// </summary>
    private int category = -1;
    private int level;

    /// <summary>
    /// Gate checked by RefreshInfo, ShowResult and OnClick; only LoadNdb sets it.
    /// </summary>
    private bool bNdbLoaded = false;

    public bool LoadNdb()
    {
        if (category == -1)
        {
            return false;
        }

        bNdbLoaded = true;

        return true;
    }

    public void SetCategory(int category)
    {
        this.category = category;
    }

    public void RefreshInfo(S2CGangBuilding buildInfo, bool upgrade)
    {
        if (!bNdbLoaded)
            return;

        gangid = (int)buildInfo.gang_id;
        // The server's category overwrites the one given to SetCategory, so later table lookups
        // and upgrade requests use it.
        category = buildInfo.building_category;

        // Kept to find which parts are new: with prevLevel 2 and level 4, parts 2 and 3 get the
        // pulse.
        int prevLevel = level;
        level = buildInfo.building_level;

        for (int i = 0; i < building_parts.Length; i++)
        {
            GangBuildingNodeDisable node = building_parts[i];

            // Parts with an index below the level are shown, so level 0 hides every part.
            if (i < level)
            {
                // DoEnable must come before activation, because GangBuildingNodeDisable.OnEnable
                // switches its object off again while its flag is false.
                node.DoEnable();
                node.gameObject.SetActiveRecursively(true);

                if (upgrade && i >= prevLevel)
                {
                    // A ping-pong tween to 1.5 times the current scale, over 0.5 seconds, marks
                    // the parts gained by this upgrade.
                    TweenScale.Begin(
                                        node.gameObject,
                                        0.5f,
                                        node.gameObject.transform.localScale * 1.5f
                                    ).style = UITweener.Style.PingPong;
                }
            }
            else
            {
                // Clearing the flag as well keeps the part off if a parent later re-activates its
                // children.
                node.DoDisable();
                node.gameObject.SetActiveRecursively(false);
            }
        }

        if (upgrade)
        {
            ShowUpgradeEffect();
        }
    }

    /// <summary>
    /// Shows the note, the description title and the building requirement node and hides the skill
    /// requirement node, without filling any text.
    /// </summary>
    public void EnableResult()
    {

        result.note.gameObject.SetActiveRecursively(
                                                            true
                                                        );
        result.descTitle.DoEnable();
        result.descTitle.gameObject.SetActiveRecursively(
                                                            true
                                                        );
        result.buildingRequestNode.DoEnable();
        result.buildingRequestNode.gameObject.SetActiveRecursively(
                                                                        true
                                                                    );
        result.skillRequestNode.DoDisable();
        result.skillRequestNode.gameObject.SetActiveRecursively(
                                                                        false
                                                                    );
    }

    public void ShowResult()
    {
        if (!bNdbLoaded)
        {
            return;
        }

        result.buildingRequestNode.DoEnable();
        result.buildingRequestNode.gameObject.SetActiveRecursively(
                                                                        true
                                                                    );
        result.skillRequestNode.DoDisable();
        result.skillRequestNode.gameObject.SetActiveRecursively(
                                                                        false
                                                                    );

        result.SetBuildingIcon();
        
        result.level.text = string.Format(
                                            CDataMgr.GetText(8373), 
                                            level
                                        );

        result.note.gameObject.SetActiveRecursively(
                                                            true
                                                        );

        // Text 8371 is for an unbuilt building at level 0, and 8372 once it is built.
        if (level < 1)
        {
            result.note.text = CDataMgr.GetText(8371);
        }
        else
        {
            result.note.text = CDataMgr.GetText(8372);
        }

        result.descTitle.DoEnable();
        result.descTitle.gameObject.SetActiveRecursively(
                                                            true
                                                        );

        result.desc.transform.localPosition = result.descBuildingPos.localPosition;

        int index = -1;
        // If a field name is missing from the table, the method stops here and leaves the
        // description, name, requirements and button as they were.
        if(!CDataMgr.GangBuildDesc.GetFieldByName("Desc", out index))
        {
            return;
        }

        result.desc.text =  
                            CDataMgr.GangBuildDesc.GetData<string>(category, index);

        if (!CDataMgr.GangBuildDesc.GetFieldByName("Name", out index))
        {
            return;
        }

        result.name.text = CDataMgr.GangBuildDesc.GetData<string>(category, index);

        #region upgrade requirement

        // Each failed check below clears this flag, so the button is enabled only when every check
        // passes.
        bool bEnableUpgrade = true;

        result.levelMax.text = Client.gangManager.CurGang.gang_level.ToString();

        // The building may not reach the gang's own level: a gang at level 5 with the building at
        // level 5 shows the limit in red.
        if (Client.gangManager.CurGang.gang_level <= level)
        {
            result.levelMax.color = Color.red;
            bEnableUpgrade = false;
        }
        else
        {
            result.levelMax.color = Color.white;
        }

        int requestMoneyValue = 0;
        if (!CDataMgr.GangBuild.GetFieldByName("money", out index))
        {
            return;
        }
        // The cost comes from the row for the next level; if that row does not exist, the cost
        // stays 0.
        if (CDataMgr.GangBuild.GetData(level + 1) != null)
        {
            requestMoneyValue = CDataMgr.GangBuild.GetData<int>(level + 1, index);
        }

        result.requestMoney.text = requestMoneyValue.ToString();
        
        // A cost of 0 is read as no further upgrade and shown as "--". A cost of 1000 with
        // gang_exp 800 turns red and disables the button.
        if (result.requestMoney.text == "0")
        {
            result.requestMoney.text = "--";
            result.requestMoney.color = Color.white;
            bEnableUpgrade = false;
        }
        else if (Client.gangManager.CurGang.gang_exp < requestMoneyValue)
        {
            result.requestMoney.color = Color.red;
            bEnableUpgrade = false;
        }
        else
        {
            result.requestMoney.color = Color.white;
        }

        result.tuanMoney.text = Client.gangManager.CurGang.gang_exp.ToString();

        // Upgrades also need a gang level from 3 up to 9; at level 10 or above they are disabled
        // whatever the cost.
        if (Client.gangManager.CurGang.gang_level < 3 || 
            Client.gangManager.CurGang.gang_level >= 10 || 
            level >= Client.gangManager.CurGang.gang_level)
        {
            bEnableUpgrade = false;
        }

        // A disabled button gets an empty delegate, so clicking it sends nothing.
        if (!bEnableUpgrade)
        {
            UIImageButton btn = result.ok_btn.gameObject.GetComponent<UIImageButton>();
            btn.enable = false;
            Button.SetDelegateToButton(result.ok_btn.gameObject,
                                       () =>
                                       {
                                       });
        }
        else
        {
            UIImageButton btn = result.ok_btn.gameObject.GetComponent<UIImageButton>();
            btn.enable = true;
            Button.SetDelegateToButton(result.ok_btn.gameObject,
                                       () =>
                                       {
                                           SendUpgradeBuinding();
                                       });
        }

        #endregion

        // Button label 8383 is for building from level 0, and 8384 is for upgrading.
        if (level < 1)
        {
            result.ok_btn.SetText(CDataMgr.GetText(8383));
        }
        else
        {
            result.ok_btn.SetText(CDataMgr.GetText(8384));
        }
    }

    void SendUpgradeBuinding()
    {
        CClientSendMessage.SendGangBuildingUpgrade(category);
    }

    /// <summary>
    /// Clicks on the building reach the selection callback only after LoadNdb has succeeded.
    /// </summary>
    void OnClick()
    {
        if (!bNdbLoaded)
        {
            return;
        }

        if (OnSelectBuilding != null)
        {
            OnSelectBuilding();
        }
    }

    /// <summary>
    /// Floats text 8387 in green over the confirm button after a refresh that reports an upgrade.
    /// </summary>
    void ShowUpgradeEffect()
    {
        GameObject target = result.ok_btn.gameObject;

        TextTip.Add(
                            "Prefab/UI/TextTip",
                            target,
                            CDataMgr.GetText(8387),
                            Color.green,
                            Vector3.zero
                    );
    }
}
