/*
 * Shows and claims a battle's star award. Init reads up to eight award slots for the battle from
 * the BattleAward table and writes them to the label, one line each. The claim button sends a
 * request only when the stars are full and the battle map's award check for this battle returns
 * false; otherwise it shows a notice. The server's reply shows a notice, tells the battle map
 * which battle was claimed and hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class BattleStarAwardContorller : MonoBehaviour {

    public struct Award
    {
        public int Type;
        public string StrValue;
        public int IntValue;
    }
    
    public List<Award> AwardList = new List<Award>();
    public UILabel AwardLable;
    private int mCurrentBattleID;
    private GameBattleMap mBattleMap;
    private bool mbFullStar;
    
    // Use this for initialization
	void Start () {
        Singleton<Client>.Instance.BattleStarAward += OnBattleStarAward;
	}
    
    void OnDisable()
    {
        Singleton<Client>.Instance.BattleStarAward -= OnBattleStarAward;
        // Hiding the panel therefore also destroys it, so it is not reused after a claim or close.
        Object.Destroy(gameObject);
    }
    
    /// <summary>
    /// Must run before the claim button is used, since it sets the battle id and the full-star flag
    /// read there.
    /// </summary>
    public void Init(int idx, GameBattleMap battleMap, bool bfull)
    {
        mCurrentBattleID = idx;
        mBattleMap = battleMap;
        mbFullStar = bfull;
        if(ReadWDBAward(mCurrentBattleID))
        {
            GetStarAward();
        }
    }

	void OnBattleStarAward(int battleId, List<PBAward> awardList)
    {
        Client.DoTishiCentre(0, CDataMgr.GetText(7043), (int)Tishi_style.TS_Bottom_PopupList);
		((GameBattleMap)mBattleMap).SendMessage("GetedStarAward", battleId, SendMessageOptions.DontRequireReceiver);
        // Deactivating raises OnDisable, which unsubscribes this handler and destroys the object.
        gameObject.SetActiveRecursively(false);
    }
    
    void SendMsgToServer(int CurrentBattleIdx)
    {
        net_protocol.PBInt value = new PBInt();
        value.int_value = CurrentBattleIdx;
        Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_SCENE_BATTLE_AWARD, value);
    }
    
    void OnGetAwardBtn()
    {
        if(mbFullStar)
        {
            if(mBattleMap.ReadClientRoleBattleAwardInfo(mCurrentBattleID))
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(7031), (int)Tishi_style.TS_Bottom_EnsureBtn);
            }
            else
            {
                SendMsgToServer(mCurrentBattleID);
            }
        }
        else
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(7032), (int)Tishi_style.TS_Bottom_EnsureBtn);
        }
    }

    void GetStarAward()
    {
        string StrInfo = string.Empty;
        
        foreach(Award a in AwardList)
        {
            // For type 3, StrValue holds an item id shown by name with IntValue as count; other
            // types show their label with StrValue as amount, e.g. type 1 with "50" gives text
            // 3003 followed by "  +50".
            if(a.Type == 3)
            StrInfo = StrInfo + ((string)CDataMgr.Item.GetData(int.Parse(a.StrValue), CItemTableField.ItemName)) + "  " + "+" + a.IntValue.ToString() +"\n";
            else
            StrInfo = StrInfo + GetAwardTypeStr(a.Type) +"  "+ "+" + a.StrValue + "\n";
        }
        AwardLable.text = StrInfo;
    }
    
    bool ReadWDBAward(int idx)
    {
        int AwardItemNum = 8;
        WDBData data = CDataMgr.BattleAward;
        if(data != null)
        {
            // Award is a struct, so Add stores a copy; reusing one value for each slot leaves
            // earlier entries unchanged.
            Award a;a = new Award();
            for (int i=0; i< AwardItemNum; i++)
            {
                // Columns count from 1: for i = 0 the fields are BType_1, B_1_1 and B_1_2.
                a.Type = data.GetData<int>(idx, string.Format("BType_{0:d}",i + 1));
                a.StrValue = data.GetData<string>(idx, string.Format("B_{0:d}_1",i + 1));
                a.IntValue = data.GetData<int>(idx, string.Format("B_{0:d}_2",i + 1));
                // A type of -1 marks an empty slot, which is skipped.
                if(a.Type != -1)
                {
                    AwardList.Add(a);
                }
            }
            // Returns true whenever the table exists, even if every slot was empty, which leaves
            // the label blank.
            return true;
        }

        return false;
    }
    
    string GetAwardTypeStr(int tp)
    {
		switch(tp)
        {
            case 1: //Award_type.AWARD_TYPE_EXP:
                return CDataMgr.GetText(3003);
            case 2: //Award_type.AWARD_TYPE_GOLD:
                return CDataMgr.GetText(3004);
            case 3: //Award_type.AWARD_TYPE_ITEM:
                return CDataMgr.GetText(7033);
            case 4:
                return CDataMgr.GetText(3005);
            case 5:
                return CDataMgr.GetText(7042);
			case 6:
				return CDataMgr.GetText(7006); // 竞技币
			case 7:
				return CDataMgr.GetText(6005); // 体力
			case 8:
				return CDataMgr.GetText(43); // 精力
        }
		
		// Any type number outside 1 to 8 yields an empty label.
		return string.Empty; // No award Info ...
    }
}
