/*
 * Shows a panel of game scenes from which the player picks one to create a multiplayer PVE room.
 * CreateRoom opens the panel. On its first successful build it makes one scene item per
 * ModelGameScene; later calls reset the selection and refresh each item's award and count display.
 * Items report clicks through OnClickSceneHandler, which moves the selection held in m_cSceneItem.
 * OnCreate checks the selected scene's unlock level against the role level, reports status 2 to
 * the handler given to CreateRoom, then sends the create-room request; OnCancel hides the panel
 * and reports status 1.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class CreateControl : MonoBehaviour
{
   
    public GameObject SceneItemPrefab;

  
    public Transform ItemParent;

  
    public UILabel UINote;

    public AwardItemControl[] awardItems;

 
    /// <summary>
    /// Stored by CreateRoom and replaced on every call; it is invoked with 2 on create and 1 on
    /// cancel.
    /// </summary>
    private DHandler m_dEndHandler;

    
    public delegate void DHandler(int status);

   
    private PVEMoreControl cPveMore;

    /// <summary>
    /// Set after the first build so later CreateRoom calls reuse the existing children of
    /// ItemParent instead of instantiating duplicates.
    /// </summary>
    private bool m_bIsLoaded = false;

   
    /// <summary>
    /// Current selection; CreateRoom sets it to the first item built, so OnCreate has a default
    /// scene.
    /// </summary>
    private SceneItemControl m_cSceneItem;

    private void Awake()
    {
        // Requires an active object named PVEMove with a PVEMoreControl; GameObject.Find returns
        // null otherwise, and the GetComponent call then throws.
        cPveMore = GameObject.Find("PVEMove").GetComponent<PVEMoreControl>();
    }

    private void OnDestroy()
    {
        cPveMore = null;
    }

    private void Update()
    {

    }

    public void OnCreate()
    {
        if (m_cSceneItem == null)
        {
            return;
        }

        // The scene model comes from PVEMoreControl, which loads it from the scene sheet when it
        // is not cached yet.
        ModelGameScene cModel = cPveMore.GetMGameScene(m_cSceneItem.SceneId);

        if (m_cSceneItem != null && Client.ClientRole.level < cModel.UnLockLevel)
        {
            Client.DoTishiCentre(0, string.Format(CDataMgr.GetText(EClientText.E_CT_2018), cModel.UnLockLevel), 1);
            return;
        }

        // The handler is told before the request is sent, so the caller's status changes before
        // any server reply.
        if (m_dEndHandler != null)
        {
            m_dEndHandler(2);
        }


        CClientSendMessage.SendPveMoreCreateRoom(m_cSceneItem.SceneId);
    }

    void OnCancel()
    {
        Visible = false;
        if (m_dEndHandler != null)
        {
            m_dEndHandler(1);
        }
    }

   

    public void CreateRoom(DHandler endHandler, List<ModelGameScene> gameScenes)
    {
        m_dEndHandler = endHandler;
        Visible = true;
        if (UINote != null)
        {
            UINote.text = string.Format(CDataMgr.GetText(EClientText.E_CT_1010));
        }

        // A null scene list or missing prefab skips the build and leaves m_bIsLoaded false, so a
        // later call can still build the items.
        if (m_bIsLoaded == false && gameScenes != null && SceneItemPrefab != null)
        {

            // Clones start at the prefab's world position and rotation; the prefab's local scale
            // is reapplied after parenting so each item keeps that scale under ItemParent.
            Transform transPos = SceneItemPrefab.transform;
            Vector3 vLocalScale = transPos.localScale;

            foreach (ModelGameScene item in gameScenes)
            {
                GameObject cItemGO = (GameObject)Instantiate(SceneItemPrefab, transPos.position, transPos.rotation);
                if (ItemParent != null)
                {
                    cItemGO.transform.parent = ItemParent;
                }
                cItemGO.transform.localScale = vLocalScale;

                SceneItemControl cSceneItem = cItemGO.GetComponent<SceneItemControl>();
                if (cSceneItem != null)
                {
                    int baoshi = GetBaoShi(item);
                    int win1 = GetWin(item,1);
                    int win2 = GetWin(item, 2);
                    cSceneItem.DisplayItem(this, item.SceneID, item.SceneName, item.UnLockLevel, item.Icon, baoshi, win1, win2);
                    cSceneItem.Selected = false;
                }

                if (m_cSceneItem == null)
                {
                    m_cSceneItem = cSceneItem;
                }

                // The drag target is ItemParent, so dragging any item moves the whole list.
                UIDragObject cDragObj = cItemGO.GetComponent<UIDragObject>();
                if (cDragObj != null)
                {
                    cDragObj.target = ItemParent;
                }
            }
            m_bIsLoaded = true;
        }
        else if (ItemParent != null)
        {
            for (int i = 0; i < ItemParent.GetChildCount(); i++)
            {
                SceneItemControl cSceneItem = ItemParent.GetChild(i).gameObject.GetComponent<SceneItemControl>();
                if (cSceneItem != null)
                {
                    cSceneItem.Selected = false;
                    cSceneItem.DisplayAward();
                    cSceneItem.DisplayCount();
                    
                }
            }
        }
    }
    
    /// <summary>
    /// Takes the first of three item slots whose id and minimum number are both positive. It
    /// returns that number only when the item's Function field is 507, and 0 otherwise. Example:
    /// Item_1 = 0, Item_2 = 12, MinNum_2 = 3 gives item 12 and number 3, returned if item 12's
    /// Function reads 507. A slot with a positive id but a non-positive number still lets slot 3 be
    /// tried.
    /// </summary>
    public int GetBaoShi(ModelGameScene model)
    {
        
        int itemId = model.Item_1;
        int num = model.MinNum_1;
        if (itemId <= 0 || num <= 0)
        {
            if (model.Item_2 > 0)
            {
                 itemId = model.Item_2;
                 num = model.MinNum_2;
            }
        }

        if (itemId <= 0 || num <= 0)
        {
            if (model.Item_3 > 0)
            {
                 itemId = model.Item_3;
                 num = model.MinNum_3;
            }
        }

        if (CDataMgr.Item != null && itemId > 0 && num > 0)
        {
            WDBSheetLine cItem = CDataMgr.Item.GetData(itemId);
            int function = 0;
            if (cItem != null && CDataMgr.Item.GetFieldByName("Function", out function))
            {
                // int.Parse throws if the Function cell is not integer text.
                int iFun = int.Parse(cItem.GetData(function).ToString());
                if (iFun == 507)
                {
                    return num;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Returns Win_n_1 for the first of slots 1 to 3 whose WinType_n equals type. With WinType_1 =
    /// 2 and WinType_2 = 1, type 1 yields Win_2_1; no match or a null model gives 0.
    /// </summary>
    public int GetWin(ModelGameScene model, int type)
    {

        if (model != null)
        {
            if (model.WinType_1 == type)
            {
                return Convert.ToInt32(model.Win_1_1);
            }
            if (model.WinType_2 == type)
            {
                return Convert.ToInt32(model.Win_2_1);
            }
            if (model.WinType_3 == type)
            {
                return Convert.ToInt32(model.Win_3_1);
            }

        }
        return 0;
    }

    /// <summary>
    /// The previous item is cleared before the clicked one is marked, so only the clicked item
    /// shows as selected.
    /// </summary>
    public void OnClickSceneHandler(SceneItemControl cScene)
    {
        if (cScene != null)
        {
            m_cSceneItem.Selected = false;
            m_cSceneItem = cScene;
            m_cSceneItem.Selected = true;
        }
    }

   
    public bool Visible
    {
        get
        {
            return this.gameObject.active;
        }
        set
        {
            this.gameObject.SetActiveRecursively(value);
        }
    }
}
