/*
 * Keeps client state for the soul feature: the current soul ID with the extra monsters parsed from
 * its ghost row, a city whose row supplies entry, NPC, soul and refresh positions and the battle
 * scene, a table of quality colors, and the assigned S2CSoulContract. City must be set before
 * Init, because Init reads every position from that city's row. Init adds to SoulPosList and
 * ColorDic, so a second call appends positions again and throws on duplicate color keys.
 * GetSoulMaxQuality reduces a list of ghost IDs to the best quality per card, and IsAqire checks
 * the contract's challenge soul against that result.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using net_protocol;
using UnityEngine;
using System.Collections;
public class SoulSystemManager 
{
#region ?
	bool m_bShowNpcImg=false;
	public bool ShowNpcImg
	{
		set
		{
			m_bShowNpcImg=value;
		}
		get
		{
			return m_bShowNpcImg;
		}
	}
	/// <summary>
	/// Assigning SoulID at once rebuilds MonsterList through InitOtherMonster, so the ghost table
	/// must be loaded before the assignment.
	/// </summary>
	int m_iSoulID=0;
	public int SoulID
	{
		set
		{
			m_iSoulID=value;
			InitOtherMonster(m_iSoulID);
		}
		get
		{
			return m_iSoulID;
		}
	}
	List<COtherMonster> m_MonsterList=new List<COtherMonster>();
	public List<COtherMonster> MonsterList
	{
		set
		{
			m_MonsterList=value;
		}
		get
		{
			return m_MonsterList;
		}
	}
	S2CSoulContract mSoulContract;
	public S2CSoulContract SoulContract
	{
		get
		{
			return mSoulContract;
		}
		set
		{
			mSoulContract=value;
		}
	}
	
	/// <summary>
	/// Returns true only when the contract names a challenge soul (above 0) and the best collected
	/// quality for that soul's card is at least the soul's own quality. For example, a soul of
	/// quality 5 gives true when the best collected entry for its card has quality 6 and false when
	/// it has 4; no entry for the card also gives false. The collections come from
	/// Client.SoulManager's contract.
	/// </summary>
	public bool IsAqire()
	{
		bool bSawMonster=false;
		if( mSoulContract.challenge_soul<=0)
			return bSawMonster;
		 ArrayList lstMaxQuality=Client.SoulManager.GetSoulMaxQuality(Client.SoulManager.SoulContract.collections);
		WDBSheetLine line=CDataMgr.Ghost.GetData(mSoulContract.challenge_soul);
		if(line!=null)
		{
			int cardID=line.GetData<int>(WDB_GhostField.CardID);
			int maxquality=line.GetData<int>(WDB_GhostField.Quality);

			for(int i=0;i<lstMaxQuality.Count;i++)
			{
				SoulInfo info=lstMaxQuality[i] as SoulInfo;
				if(info.CardID==cardID)
				{
					if(maxquality<=info.MaxQuality)
						bSawMonster=true;
					else
						bSawMonster=false;
					// GetSoulMaxQuality yields one entry per card, so the first match is the only
					// one.
					break;
				}
			}
		}
		return bSawMonster;
	}
	
	
	
	 /// <summary>
	 /// The RGB parts are 0 to 255 values divided by 255, and every color uses 0.8 alpha.
	 /// </summary>
	 static Color WHITECOLOR=new Color(1,1,1,0.8f);
     static Color GREENCOLOR=new Color(121/255.0f,229/255.0f,57/255.0f,0.8f);
     static Color BULECOLOR=new Color(22/255.0f,122/255.0f,246/255.0f,0.8f);
     static Color PURPLECOLOR=new Color(200/255.0f,34/255.0f,224/255.0f,0.8f);
     static Color ORANGECOLOR=new Color(1,151/255.0f,54/255.0f,0.8f);
     static Color GOLDCOLOR=new Color(240/255.0f,218/255.0f,20/255.0f,0.8f);
     static Color REDCOLOR=new Color(207/255.0f,43/255.0f,5/255.0f,0.8f);
	 
	 
	/// <summary>
	/// Keys 2 to 8 are filled by InitColor and pair a text entry with a color.
	/// </summary>
	public Dictionary<int,CColorInfo> ColorDic=new Dictionary<int, CColorInfo>();
	int m_iCity=1;
	public int City
	{
		set
		{
			m_iCity=value;
		}
		get
		{
			return m_iCity;
		}
	}
	/// <summary>
	/// Parses the ghost row's OtherMonster field as "card[:number]" segments separated by ';', with
	/// number defaulting to 1. For example, "101:3;102" gives (101, 3) and (102, 1). An empty or
	/// non-numeric segment makes Convert.ToInt32 throw, and by then the list has already been
	/// cleared.
	/// </summary>
	public void InitOtherMonster(int MonsterID)
	{
		string OtherMonsterStrs=CDataMgr.Ghost.GetData<string>(MonsterID,WDB_GhostField.OtherMonster);
		string[] OtherSPMonster=OtherMonsterStrs.Split(';');

		MonsterList.Clear();
		for(int i=0;i<OtherSPMonster.Length;i++)
		{
			string[] strSPMonster=OtherSPMonster[i].Split(':');

			if(strSPMonster.Length>0)
			{

				int number=1;//默认数品格
				

				int monsterCard=Convert.ToInt32(strSPMonster[0]);
				if(strSPMonster.Length>1)
				{
					number=Convert.ToInt32(strSPMonster[1]);
				}

				COtherMonster Monster=new COtherMonster();
				Monster.MonsterID=monsterCard;
				Monster.Number=number;

				MonsterList.Add(Monster);
			}
		}
	}
	public Vector3 EnterPos;
	public Vector3 RefreshPos;
	public CNpcInfo NpcInfo=new CNpcInfo();
	public List<Vector3> SoulPosList=new List<Vector3>();

	/// <summary>
	/// Picks a random point around the city's SoulBattlePos, which is stored as "x:y". The radii
	/// are converted to int, and the integer Range excludes its upper bound. With center 100:200
	/// and radii 30 and 20, x falls in 70..129 and y in 180..219.
	/// </summary>
	public Vector3 GetRandomRoulPos()
	{
		Vector3 vEnd;
		string pos=CDataMgr.SoulCity.GetData<string>(m_iCity,WDB_SoulCityField.SoulBattlePos);
		string[] pos1=pos.Split(':');
	    vEnd=new Vector3(Convert.ToInt32(pos1[0]),Convert.ToInt32(pos1[1]),0);

		int radius_x=Convert.ToInt32(CDataMgr.SoulCity.GetData<float>(m_iCity,WDB_SoulCityField.SoulBattleRadiusX));
		int radius_y=Convert.ToInt32(CDataMgr.SoulCity.GetData<float>(m_iCity,WDB_SoulCityField.SoulBattleRadiusY));

		float dx=UnityEngine.Random.Range(-radius_x,radius_x);
		float dy=UnityEngine.Random.Range(-radius_y,radius_y);

		vEnd=new Vector3(Convert.ToInt32(pos1[0])+dx,Convert.ToInt32(pos1[1])+dy);

		return vEnd;
	}
	/// <summary>
	/// Reads everything from the current City's row. Each position string is "x:y", and z is fixed
	/// at 0.
	/// </summary>
	public void Init()
	{
		string posStr=CDataMgr.SoulCity.GetData<string>(m_iCity,WDB_SoulCityField.EnterPos);
		string[] pos=posStr.Split(':');
		EnterPos=new Vector3(Convert.ToInt32(pos[0]),Convert.ToInt32(pos[1]),0);

		 posStr=CDataMgr.SoulCity.GetData<string>(m_iCity,WDB_SoulCityField.NpcPos);
		 pos=posStr.Split(':');
		 Vector3 vNpcPos=new Vector3(Convert.ToInt32(pos[0]),Convert.ToInt32(pos[1]),0);
		 string Npcanim1=CDataMgr.SoulCity.GetData<string>(m_iCity,WDB_SoulCityField.NpcAnim1);
		 string Npcanim2=CDataMgr.SoulCity.GetData<string>(m_iCity,WDB_SoulCityField.NpcAnim2);
		 float fNpcScale=CDataMgr.SoulCity.GetData<float>(m_iCity,WDB_SoulCityField.NpcScale);

		NpcInfo.Pos=vNpcPos;
		NpcInfo.Anim1=Npcanim1;
		NpcInfo.Anim2=Npcanim2;
		NpcInfo.Scale=fNpcScale;

		// SoulPosList index i holds the position from field Souls[i].
		for(int i=0;i<WDB_SoulCityField.MAXSOUL;i++)
		{
			posStr=CDataMgr.SoulCity.GetData<string>(m_iCity,WDB_SoulCityField.Souls[i]);
			pos=posStr.Split(':');
			SoulPosList.Add(new Vector3(Convert.ToInt32(pos[0]),Convert.ToInt32(pos[1]),0));
		}
		posStr=CDataMgr.SoulCity.GetData<string>(m_iCity,WDB_SoulCityField.RefreshPos);
		pos=posStr.Split(':');
		RefreshPos=new Vector3(Convert.ToInt32(pos[0]),Convert.ToInt32(pos[1]),0);

		// BattleSceneID keeps its default of -1 until this line runs.
		BattleSceneID=CDataMgr.SoulCity.GetData<int>(m_iCity,WDB_SoulCityField.SceneID);

		InitColor();
	}

	public void InitColor()
	{
		// The seven text entries are consecutive from baseID. Keys 2 to 8 map to white, green,
		// blue, purple, orange, red and then gold.
		int baseID=10302;
		ColorDic.Add(2,new CColorInfo(CDataMgr.GetText(baseID),WHITECOLOR));
		ColorDic.Add(3,new CColorInfo(CDataMgr.GetText(baseID+1),GREENCOLOR));
		ColorDic.Add(4,new CColorInfo(CDataMgr.GetText(baseID+2),BULECOLOR));
		ColorDic.Add(5,new CColorInfo(CDataMgr.GetText(baseID+3),PURPLECOLOR));
		ColorDic.Add(6,new CColorInfo(CDataMgr.GetText(baseID+4),ORANGECOLOR));
		ColorDic.Add(7,new CColorInfo(CDataMgr.GetText(baseID+5),REDCOLOR));
		ColorDic.Add(8,new CColorInfo(CDataMgr.GetText(baseID+6),GOLDCOLOR));
		
	}
	/// <summary>
	/// Returns null for IDs outside 2..8, or before InitColor has run.
	/// </summary>
	public CColorInfo GetGolorInfo(int ID)
	{
		if(ColorDic.ContainsKey(ID))
		{
			return ColorDic[ID];
		}
		return null;
	}
	/// <summary>
	/// Orders SoulInfo items ascending by MaxQuality and treats equal qualities as equal. Items of
	/// any other type throw InvalidCastException.
	/// </summary>
	public class CompareCMonsterCard:IComparer
    {
        int IComparer.Compare(object arg0, object arg1)
        {
            int n = 0;
            SoulInfo item1 = (SoulInfo)arg0;
            SoulInfo item2 = (SoulInfo)arg1;
            if (item1.MaxQuality == item2.MaxQuality)
            {
                    n = 0;
            }
            else if (item1.MaxQuality > item2.MaxQuality)
            {                 
                    n = 1; 
            }
            else if (item1.MaxQuality < item2.MaxQuality)
            {                 
                    n = -1; 
            }
            return n;
        }
    }

	public int BattleSceneID=-1;

 	/// <summary>
 	/// Makes an empty bucket for every card in the card table, then files a SoulInfo for each ghost
 	/// ID in lst under its card. Each bucket is sorted ascending, its last (best) entry is taken,
 	/// and the picks are sorted ascending by quality. For example, ghosts of card 7 with qualities
 	/// 3 and 5 plus a card 9 ghost of quality 4 give [card 9 q4, card 7 q5]. ArrayList.Sort is not
 	/// stable, so equal qualities keep no set order.
 	/// </summary>
 	public  ArrayList GetSoulMaxQuality(List<int> lst)
    {
        Dictionary<int, ArrayList> dicCards = new Dictionary<int, ArrayList>(); //怪物卡 
        for (int i = 0; i < CDataMgr.GhostCard.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.GhostCard.GetDataByNumber(i);
             if (line != null)
            {
                // A card ID repeated in the card table makes Add throw ArgumentException.
                dicCards.Add(line.GetData<int>(WDB_GhostCard.CardID), new ArrayList());
            }
        }      
        for (int i = 0; i < lst.Count; i++)
        {
            int gId = lst[i] ;
            WDBSheetLine line = CDataMgr.Ghost.GetData(gId);
            if (line != null)
            {
                int cId = line.GetData<int>(WDB_GhostField.CardID);
                int maxQuality = line.GetData<int>(WDB_GhostField.Quality);
                string name = CDataMgr.GhostCard.GetData<string>(cId,WDB_GhostCard.CardName);
                SoulInfo info= new SoulInfo();
                info.CardID=cId;
                info.MaxQuality=maxQuality;
                info.Name=name;
                // A ghost whose card is missing from the card table makes this indexer throw
                // KeyNotFoundException.
                dicCards[cId].Add(info);
            }          
        }
        //每个卡牌中 根据品质排序 
        foreach (ArrayList list in dicCards.Values)
        {
            CompareCMonsterCard CcSort = new CompareCMonsterCard();
            list.Sort(CcSort);
        }
        // 取没个卡牌中 品质最高的
        ArrayList ListMaxQuality = new ArrayList();
        foreach (KeyValuePair<int,ArrayList> kv in dicCards)
        {
           if(kv.Value.Count>0)
           {
                // After the ascending sort, the last entry has the highest quality.
                SoulInfo maxQualityInfo = kv.Value[(kv.Value.Count - 1)] as SoulInfo;
                ListMaxQuality.Add(maxQualityInfo);
           }      
        }
       // 品质最高的排序
         CompareCMonsterCard sortByQuality = new CompareCMonsterCard();
         ListMaxQuality.Sort(sortByQuality);

        return ListMaxQuality;
    }

 	 #endregion
}
