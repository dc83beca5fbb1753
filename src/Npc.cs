/*
 * Drives one city NPC from quest state. On each quest event and on enable, Refresh first applies
 * the NPC's LockCtrl rule to show or hide the whole object. It then sets at most one marker sprite
 * on spriteRenderer for the quest with the highest priority. When no quest applies, it may add a
 * name title for shop-type NPCs. Clicking opens the shared NPC dialog for this ID, and the quest
 * subscriptions made in Awake are removed in OnDestroy.
 */
using EasyMotion2D;
using UnityEngine;
using System;

public class Npc : CityObject 
{
    public Int32 ID;
    public GameObject titlePrefab;
    public NpcDialog npcDialog;
	public EasyMotion2D.Sprite finishableSprite;
	public EasyMotion2D.Sprite acceptableSprite;
    public EasyMotion2D.Sprite acceptedSprite;
    public EasyMotion2D.Sprite gemSaler;
    public EasyMotion2D.Sprite equipSaler;

    public EasyMotion2D.SpriteRenderer spriteRenderer;
    /// <summary>
    /// Created once by shopNpc; while it is non-null, no second title is made.
    /// </summary>
    NpcTitle displayName;



    SpriteAnimationClip[] m_Clips;
    float m_CurrentTime;
    // current playing clip
    SpriteAnimationClip m_CurrentClip;

    int m_Flag;
    bool m_bCanVisableByQuest = true;

	void Awake () 
    {
        // RenderObject is the renderer that CheckNPCVisable shows and hides; spriteRenderer is the
        // separate quest-marker renderer.
        RenderObject = GetComponent<EasyMotion2D.SpriteRenderer>();
        Singleton<Client>.Instance.QuestAcceptable += OnRefresh;
        Singleton<Client>.Instance.QuestFinishbale += OnRefresh;
        Singleton<Client>.Instance.QuestAccepted += OnRefresh;
        Singleton<Client>.Instance.QuestFinished += OnRefresh;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.QuestAcceptable -= OnRefresh;
        Singleton<Client>.Instance.QuestFinishbale -= OnRefresh;
        Singleton<Client>.Instance.QuestAccepted -= OnRefresh;
        Singleton<Client>.Instance.QuestFinished -= OnRefresh;
    }

    public void Init(Int32 id)
    {
        // Sets the ID that every table lookup in this class uses, then refreshes at once.
        ID = id;
        Refresh();
    }

    void OnEnable()
    {
        Refresh();
    }

    void OnClick()
    {
        if (CityControl.mSelf != null)
        {
            // Opens the dialog held by CityControl's NpcDlg and hands it this NPC's ID; nothing
            // happens when there is no CityControl instance.
            CityControl.mSelf.NpcDlg.Open<NpcDialog>(
                delegate(NpcDialog o)
                {
                    o.OnOpen(ID);
                }
            );
        }
    }

    void Refresh()
    {
        // An inactive object hides its marker and re-checks visibility; if that activates it,
        // OnEnable runs the full refresh.
        if (!this.gameObject.active)
        {
            spriteRenderer.gameObject.active = false;
            spriteRenderer.visible = false;
            CheckNPCVisable();
            return;
        }
        CheckNPCVisable();

        // The marker is hidden first, then one sprite is chosen in this order: a finishable quest
        // handed in here, an acceptable quest given here, an accepted quest given here.
        spriteRenderer.gameObject.active = false;
        spriteRenderer.visible = false;
        foreach (int questId in Client.QuestMgr.FinishableQuests)
        {
            Quest quest = Client.QuestMgr.GetQuest(questId);
            // Finishable quests match on FinishNPC; the other two lists match on AccecptNPC.
            if (quest.FinishNPC == ID)
            {
                spriteRenderer.gameObject.active = true;
                spriteRenderer.visible = true;
                spriteRenderer.GetSpriteTransform(0).sprite = finishableSprite;
                return;
            }
        }
        foreach (int questId in Client.QuestMgr.AcceptableQuests)
        {
            Quest quest = Client.QuestMgr.GetQuest(questId);
            if (quest.AccecptNPC == ID)
            {
                spriteRenderer.gameObject.active = true;
                spriteRenderer.visible = true;
                spriteRenderer.GetSpriteTransform(0).sprite = acceptableSprite;
                return;
            }
        }
        foreach (int questId in Client.QuestMgr.AcceptedQuests)
        {
            Quest quest = Client.QuestMgr.GetQuest(questId);
            if (quest.AccecptNPC == ID)
            {
                spriteRenderer.gameObject.active = true;
                spriteRenderer.visible = true;
                spriteRenderer.GetSpriteTransform(0).sprite = acceptedSprite;
                return;
            }
        }
        // Reached only when no quest marks this NPC.
        shopNpc();
    }

    void shopNpc()
    {
        // The Type field is a comma-separated list of numbers, and only its first entry matters
        // for the title.
        string npcType = (string)CDataMgr.NPC.GetData(ID, WDB_NpcField.Type);
        Int32 curmap_id = (Int32)CDataMgr.NPC.GetData(ID, WDB_NpcField.MapID);
        string[] arr_type = npcType.Split(',');
        if (arr_type.Length <= 0)
        {
            return;
        }
        if ((gameObject.active == true))
        {
            int npc_type = int.Parse(arr_type[0]);
            // A title is made only when the first type is above 0, the NPC belongs to the current
            // map, no title exists yet and CityControl's LeftBottom object is active.
            if (npc_type > 0 && Client.CurrentMapID == curmap_id && displayName == null)
            {
                if (CityControl.mSelf.LeftBottom.active)
                {


                    // The title is spawned at the NPC's position and rotation, then given the
                    // type, this object and LeftBottom's transform through SetTitle.
                    displayName = (GameObject.Instantiate(titlePrefab, this.transform.position, this.transform.rotation) as GameObject).GetComponent<NpcTitle>();

                    displayName.SetTitle(npc_type, gameObject, CityControl.mSelf.LeftBottom.transform);
                }
            }
        }
    }

    /// <summary>
    /// Quest events pass an ID, but the refresh reads the full quest lists rather than using that
    /// ID.
    /// </summary>
    void OnRefresh(Int32 questId)
    {
        Refresh();
    }

    bool IsDiscussCentreBGVisible()
    {
        // Returns the active flag of the object named "DiscussCentre", or false when no such
        // object is found.
        GameObject content = GameObject.Find("DiscussCentre");
        if (content != null)
        {
            return content.active;
        }
        return false;
    }

    void CheckNPCVisable()
    {
        // LockCtrl holds pairs of "questId,param". The flag starts false, so the object ends up
        // shown only when some pair below sets it true.
        string lockctrl = (string)CDataMgr.NPC.GetData(ID, WDB_NpcField.LockCtrl);
        m_bCanVisableByQuest = false;
        if (!string.IsNullOrEmpty(lockctrl) && lockctrl != "0")
        {
            int lastSelectPath = -1;
            string[] arrParams = lockctrl.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // Pass over accepted quests: only params 2 and 3 apply (param / 2 == 1 in integer
            // division). A param of 3 shows the NPC and 2 hides it.
            foreach (int questId in Client.QuestMgr.AcceptedQuests)
            {
                for (int i = 0; i < arrParams.Length; i += 2)
                {
                    int questid = int.Parse(arrParams[i]);
                    int paramVal = int.Parse(arrParams[i + 1]);
                    //accepted trigger
                    if (questId == questid && (paramVal / 2 == 1))
                    {
                        // Among the matches in one pass, the pair that comes latest in the list
                        // wins, whatever order the quests arrive in. Example: "101,3,102,2" with
                        // both quests accepted gives i = 0 (show) and then i = 2 (hide), so the
                        // NPC is hidden.
                        if (i > lastSelectPath)
                        {
                            lastSelectPath = i;
                            m_bCanVisableByQuest = (paramVal == 3) ? true : false;
                        }
                        // Leaves at the first qualifying pair for this quest; pairs for the same
                        // quest with param 0 or 1 are passed over.
                        break;

                    }
                }
            }

            // Each pass resets lastSelectPath, so any match in a later pass overrides the earlier
            // passes whatever its position. Finished quests are checked last.
            lastSelectPath = -1;
            foreach (int questId in Client.QuestMgr.FinishableQuests)
            {
                for (int i = 0; i < arrParams.Length; i += 2)
                {
                    int questid = int.Parse(arrParams[i]);
                    int paramVal = int.Parse(arrParams[i + 1]);
                    if (questId == questid && (paramVal / 2 == 1))
                    {
                        if (i > lastSelectPath)
                        {
                            lastSelectPath = i;
                            m_bCanVisableByQuest = (paramVal == 3) ? true : false;
                        }
                    
                        break;

                    }
                }
            }
            lastSelectPath = -1;
            foreach (int questId in Client.QuestMgr.FinishedQuests)
            {

                for (int i = 0; i < arrParams.Length; i += 2)
                {
                    int questid = int.Parse(arrParams[i]);
                    int paramVal = int.Parse(arrParams[i + 1]);
                    // Finished quests match with any param: an odd param shows the NPC and an even
                    // one hides it.
                    if (questId == questid)
                    {
                        //completed select Path
                        if (i > lastSelectPath)
                        {
                            lastSelectPath = i;
                            m_bCanVisableByQuest = (paramVal % 2 == 1) ? true : false;
                        }
                        break;
                    }
                }
            }
        }

        if (m_bCanVisableByQuest)
        {
            gameObject.active = true;
            RenderObject.visible = true;
        }
        else
        {
            gameObject.active = false;
            RenderObject.visible = false;
        }
    }
}
