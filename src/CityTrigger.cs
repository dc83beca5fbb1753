/*
 * A clickable city-scene object whose CityTrigger table row, looked up by the ID given in Init,
 * decides what a click does. Type 1 opens the battle view through the main UI's guide controller.
 * Type 0 moves the player to another map if the role's level reaches that map's unlock level.
 * Other types, missing rows, a missing scene controller or too low a level make the click do
 * nothing.
 */
using UnityEngine;

public class CityTrigger : CityObject
{
    #region Unity回调
    void Awake()
    {
        // Setting RenderObject here lets UpdateDepth skip its own component lookup.
        RenderObject = GetComponent<EasyMotion2D.SpriteRenderer>();
    }
    #endregion
    #region 函数
    public void Init(int id)
    {
        ID = id;
        UpdateDepth();
    }
    void OnClick()
    {
        CityControl cc = CityControl.GetCitySceneControl();
        if (cc != null)
        {
            WDBSheetLine data = CDataMgr.CityTrigger.GetData(ID);
            if (data != null)
            {
                int type = (int)data.GetData(WDB_CityTriggerField.Type);
                if (type == 1)
                {
                    OpenBattle();
                }
                else if (type == 0)
                {
                    int id2 = (int)data.GetData(WDB_CityTriggerField.MapID2);
                    int sceneid = id2;
                    WDBSheetLine mapdata = CDataMgr.City.GetData(sceneid);
                    if (mapdata != null)
                    {
                        int unlocklevel = (int)mapdata.GetData(WDB_CityField.UnLock);
                        if (Client.ClientRole.level >= unlocklevel)
                        {
                            // Players in the current scene are removed before the go-to-map
                            // request is sent. A level below the unlock level shows no message.
                            CityControl.GetCitySceneControl().DestroyAllPlayer();
                            TransToMap(sceneid);
                        }
                    }
                }
            }
        }
    }

    void OpenBattle()
    {
        GameObject maincontrol = GameObject.Find("MainUIPanel");
        if (maincontrol != null)
        {
            GuideViewController gvc = maincontrol.GetComponent<GuideViewController>();
            if (gvc != null)
            {
                Quest quest = Client.QuestMgr.GetQuest(Client.QuestMgr.BattleMapGuid);
                if (quest != null)
                {
                    // The stored quest GUID is consumed by resetting it to -1, so later openings
                    // go without it unless it is set again. -1 is also passed when no such quest
                    // exists.
                    Client.QuestMgr.BattleMapGuid = -1;
                    gvc.OpenBattle(quest.Direct);
                }
                else
                {
                    gvc.OpenBattle(-1);
                }
            }
        }
    }

    void TransToMap(int sceneID)
    {
        CClientSendMessage.SendGotoMap(sceneID);
    }
    #endregion

    #region 数据
    public int ID;
    #endregion
}
