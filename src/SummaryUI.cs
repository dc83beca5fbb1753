/*
 * Shows the battle result screen. Open picks the win or lose panel. On a win, once AddStar has
 * added the star sprites and gathered the grade widgets, Update waits one second and then fades
 * those widgets over the next second. At two seconds it switches to the booty panel, fills in the
 * role, spirit and money award texts, and clears the scene award so this runs once. Item rewards
 * then appear one at a time through tween callbacks: each AddItem starts a tween whose finish
 * calls AddItem again. Partway through each tween, OnShake downloads a sound and shakes the
 * screen. After the last item, AddItem shows the exit button.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using System;

using UnityEngine;
using net_protocol;

public class SummaryUI : MonoBehaviour {

	private const int MaxStarNum=3;

	/// <summary>
	/// Indexed by the position of each shown item, so it needs one entry per awarded item.
	/// </summary>
	public GameObject[] m_Effects;

	public GameObject m_WinBack;
	public GameObject m_Grade;
	public GameObject m_GradeStart;
	public GameObject m_GradeLine;
	public GameObject m_Booty;
	public GameObject m_BootyStart;
	public GameObject m_BootySprite;
	public GameObject m_BootyButton;
	public GameObject m_Lost;
	public GameObject m_LastEffect;
	public GameObject m_MainUI;

	public UILabel m_HardTitle;
	public UILabel m_TimeTitle;
	public UILabel m_ComboTitle;
	public UILabel m_KillTitle;

	public UILabel m_Hard;
	public UILabel m_Time;
	public UILabel m_Combo;
	public UILabel m_Kill;

	public UILabel m_lblNoneItem;

	public UILabel m_RoleName;
	public UILabel m_SpiritName;
	public UILabel m_Money;
	public UILabel m_RoleExp;
	public UILabel m_SpiritExp;
	public UILabel m_MoneyLabel;

	public GameObject m_AtlasPrefab;
	public GameObject m_ItemPrefab;
	public UIShake m_Shake;

	public GameObject m_LevelUpObj;
	public GameObject m_KakaostoryBtn;

	private bool m_bWin;
	private UIAtlas m_Atlas;
	private float m_fCurrentTime=0f;
	private int m_ExpNum=0;
	private int m_MoneyNum=0;
	private int m_GloryNum=0;
	private int m_StarNum=0;
	private int m_CurStar=0;

	private UIWidget[] widgets;
	/// <summary>
	/// Item ids, with the matching award entries kept at the same index so AddItem can read each
	/// count from param2.
	/// </summary>
	private List<int> m_Items=new List<int>();
	private List<net_protocol.PBAward> m_ArrayAwardItem = new List<net_protocol.PBAward>();
	private bool m_bLevelUp=false;
	
	void Awake()
	{
		m_Atlas = m_AtlasPrefab.GetComponent<UIAtlas>();
		Client.Instance.ExpLevelChanged+=OnLevelChanged;

		// Every child panel starts hidden; Open and the later steps switch on only the ones
		// needed.
		for (int i=0,max=gameObject.transform.GetChildCount();i<max;++i)
		{
			(gameObject.transform.GetChild(i) as Transform).gameObject.SetActiveRecursively(false);
		}

		m_MainUI = GameObject.Find("MainUI");
		m_KakaostoryBtn.SetActiveRecursively(false);
	}

	void OnEnable()
	{
		Button.SetDelegateToButton(m_BootyButton, delegate(){
			OnFinalButtonClick();
		});
	}

	void OnDestroy()
	{
		// Removes the handler so the client's event no longer calls into a destroyed component.
		Client.Instance.ExpLevelChanged-=OnLevelChanged;
	}
	
	void Update () 
	{
		// Runs only after a win and after AddStar has set widgets. Setting Award to null at the
		// end turns this whole block off once the texts are written.
		if(m_bWin && widgets!=null && Client.CurrentScene.Award!=null)
		{
			m_fCurrentTime+=Time.deltaTime;
			if(m_fCurrentTime<1.0f)
			{
				return;
			}

			// Lowers alpha by deltaTime each frame from 1 s to 2 s, so a fully opaque widget fades
			// out in about one second.
			foreach(UIWidget wb in widgets)
			{
				Color c =wb.color;
				c.a-=Time.deltaTime;
				wb.color=c;
			}
			
			if(m_fCurrentTime>=2.0f)
			{
				m_Grade.SetActiveRecursively(false);
				m_BootyStart.SetActiveRecursively(true);
				if(Client.ClientRole!=null)
					m_RoleName.text=Client.ClientRole.name;
				m_Money.text=CDataMgr.GetText(EClientText.E_CT_2012);

				//                              Process Award
				long iExp = 0;
				long iHonour = 0;
				long iMoney = 0;

				// The totals include any bonus; each Get-extra call splits off the bonus share,
				// and total minus bonus gives the base amount shown first.
				GetRoleAward(out iExp, out iHonour, out iMoney);
				long aiExp = GetExtraRoleAward(iExp);
				long aiHonour = GetExtraRoleAward(iHonour);
				long aiMoney = GetExtraRoleAward(iMoney);
				CFairy fairy = Client.FairyMgr.GetFairy();

				// Extra above 1 means a bonus applies, so those texts show the base and bonus
				// separately. Honour text is hidden when no honour was earned.
				if (fairy==null)
				{
					print("fairy null.............   extra = " + Client.CurrentScene.Extra);
					if (Client.CurrentScene.Extra > 1.0f)
					{
						m_RoleExp.text=string.Format(CDataMgr.GetText(EClientText.E_CT_2020), iExp-aiExp, aiExp);
						m_SpiritName.text = string.Empty;				
						if (iHonour <= 0)
							m_SpiritExp.gameObject.SetActiveRecursively(false);
						else
							m_SpiritExp.text=string.Format(CDataMgr.GetText(EClientText.E_CT_2021), iHonour-aiHonour, aiHonour);
					}
					else
					{
						m_RoleExp.text=string.Format(CDataMgr.GetText(EClientText.E_CT_2014), iExp);
						m_SpiritName.text = string.Empty;				
						if (iHonour <= 0)
							m_SpiritExp.gameObject.SetActiveRecursively(false);
						else
							m_SpiritExp.text=string.Format(CDataMgr.GetText(EClientText.E_CT_2015), iHonour);					
					}
				}
				else
				{
					if (Client.CurrentScene.Extra > 1.0f)
					{
						if (iHonour <= 0)
							m_RoleExp.text=string.Format(CDataMgr.GetText(EClientText.E_CT_2020), iExp-aiExp, aiExp);
						else
							m_RoleExp.text=string.Format(CDataMgr.GetText(EClientText.E_CT_2019), 
							                         iExp-aiExp, 
							                         aiExp, 
							                         iHonour-aiHonour, 
							                         aiHonour);
						m_SpiritName.text=fairy.Name;
						// The spirit's experience is the role's base and bonus, each scaled by
						// SpriteExp and truncated to int.
						m_SpiritExp.text=string.Format(CDataMgr.GetText(EClientText.E_CT_2020), 
						                               (int)((iExp-aiExp) * Client.CurrentScene.SpriteExp), 
						                               (int)(aiExp * Client.CurrentScene.SpriteExp));
					}
					else
					{
						if (iHonour <= 0)
							m_RoleExp.text=string.Format(CDataMgr.GetText(EClientText.E_CT_2014), iExp);
						else
							m_RoleExp.text=string.Format(CDataMgr.GetText(EClientText.E_CT_2013), iExp, iHonour);
						m_SpiritName.text=fairy.Name;
						m_SpiritExp.text=string.Format(CDataMgr.GetText(EClientText.E_CT_2014), (int)(iExp * Client.CurrentScene.SpriteExp));
					}
				}
				if (Client.CurrentScene.Extra > 1.0f)
					m_MoneyLabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_2022), iMoney-aiMoney, aiMoney);
				else	
					m_MoneyLabel.text="+"+iMoney.ToString();
				Client.CurrentScene.Award=null;
			}
		}
	}	

	/// <summary>
	/// Returns value − ceil(value / Extra). For example, 150 with Extra 1.5 gives 150 − 100 = 50 as
	/// the bonus. It is zero when either value or Extra is not positive.
	/// </summary>
	private long GetExtraRoleAward(long value)
	{
		int value1 = 0;
		float extra = Client.CurrentScene.Extra;

		if (value > 0 && extra > 0.0f)
			value1 = (int)(value - Mathf.Ceil(value / extra));
			
		return value1;
	}
	
	private void GetRoleAward(out long exp, out long honour, out long money)
	{
		exp = 0;
		honour = 0;
		money = 0;
		// Clearing first keeps a repeat call from duplicating items. Award types not listed below
		// are ignored.
		m_Items.Clear();
		m_ArrayAwardItem.Clear();
		
		// Money, experience and honour add up param1 across entries. An item entry stores param1
		// as the item id.
		foreach(net_protocol.PBAward award in Client.CurrentScene.Award)
		{
			switch ((AwardType)award.type)
			{
				case AwardType.AT_Money:
					money += award.param1;
					break;
				case AwardType.AT_EXP:
					exp += award.param1;
					break;
				case AwardType.AT_Item:
					m_Items.Add((int)award.param1);
					m_ArrayAwardItem.Add(award);
					break;
				case AwardType.AT_Honour:
					honour += award.param1;
					break;
			}
		}
	}
	
	public void Open(bool bWin,int time,int combo,int kill,int star)
	{
		// On the default scene the summary is skipped entirely and the hall is loaded instead.
		if (Client.CurrentScene.ID == CPlayerConfig.DefaultScene)
		{
			Client.Instance.AsyncLoadLevel("GameHall" , EClientState.E_CS_Hall);
			return;
		}
		m_MainUI.SetActiveRecursively(false);
		m_bWin=bWin;
		if(m_bWin)
		{
			m_WinBack.SetActiveRecursively(true);
			m_GradeStart.SetActiveRecursively(true);
			m_GradeLine.active=true;
			m_HardTitle.text=CDataMgr.GetText(EClientText.E_CT_2008);
			m_TimeTitle.text=CDataMgr.GetText(EClientText.E_CT_2009);
			m_ComboTitle.text=CDataMgr.GetText(EClientText.E_CT_2010);
			m_KillTitle.text=CDataMgr.GetText(EClientText.E_CT_2011);
			// Only levels 1 and 2 set the difficulty text; any other level leaves the label as it
			// was.
			if(Client.CurrentScene.Level==1)
				m_Hard.text=CDataMgr.GetText(EClientText.E_CT_2006);
			else if(Client.CurrentScene.Level==2)
				m_Hard.text=CDataMgr.GetText(EClientText.E_CT_2007);
			m_Time.text=time.ToString();
			m_Combo.text=combo.ToString();
			m_Kill.text=kill.ToString();
			m_StarNum=star;
		}
		else
		{
			m_Lost.SetActiveRecursively(true);
			Client.GuideMgr.OnPVEFailed();
		}
	}

	void AddStar()
	{
		m_LastEffect.SetActiveRecursively(true);
		for(int i=0;i<MaxStarNum;i++)
		{
			// Adds three stars, with the first m_StarNum lit. They sit at x = 95, 145 and 195, y =
			// −95, each scaled to 40×38.
			UISprite t = NGUITools.AddSprite(m_Grade, m_Atlas, i<m_StarNum?"win_star_light":"win_star_dark");
			t.depth = 4;
			Transform tMod = t.transform;
			Vector3 tpos = tMod.localPosition;
			tpos.x = 95+i*50;
			tpos.y = -95;
			tMod.localPosition = tpos;
			Vector3 tTemp = tMod.localScale;
			tTemp.x = 40.0f;
			tTemp.y = 38.0f;
			tMod.localScale = tTemp;
		}
		// Collects every widget under m_Grade, stars included, for Update to fade. Resetting the
		// timer restarts its one-second wait.
		widgets=m_Grade.GetComponentsInChildren<UIWidget>();
		m_fCurrentTime=0.0f;
	}
	
	void OnAddItem()
	{
		m_BootySprite.active = true;
		// The "no item" label shows only when the award held no items; AddItem still runs so the
		// exit button appears.
		m_lblNoneItem.gameObject.active = (m_Items.Count == 0);
		AddItem();
	}

	void AddItem()
	{
		Transform dest = m_Booty.transform;

		// m_CurStar counts the items placed so far. Each item sits at x = −100 + 107·index, for
		// example −100, 7 and 114 for the first three.
		if(m_CurStar<m_Items.Count)
		{
			GameObject g = GameObject.Instantiate(m_ItemPrefab) as GameObject;
			Transform gt = g.transform;
			gt.parent = dest;
			Vector3 v = gt.localPosition;
			v.x = -100 + 107 * m_CurStar;
			v.y = -60;
			v.z = 0;
			gt.localPosition = v;
			Vector3 vt = gt.localScale;
			vt.x = 1.0f;
			vt.z = 1.0f;
			vt.y = 1.0f;
			gt.localScale = vt;

			ItemCellProto itemProto = g.GetComponent<ItemCellProto>();
			itemProto.SetItemProto( m_Items[m_CurStar] );

			TweenScale ts=TweenScale.Begin(g, 0.5f, Vector3.one);
			ts.method=UITweener.Method.Acceler;
			// The item shrinks from 6× to normal size over 0.5 s. Finishing calls AddItem for the
			// next item, and at 0.4 s it calls OnShake.
			ts.from=new Vector3(6, 6, 6);
			ts.eventReceiver=gameObject;
			ts.callWhenFinished="AddItem";
			ts.callWhenWait="OnShake";
			ts.waitTime=0.4f;

			TweenPosition tp=TweenPosition.Begin(g, 0.5f, v);
			tp.method=UITweener.Method.Acceler;
			tp.from=v+new Vector3(100, 300, 0);

			itemProto.SetItemCount( m_ArrayAwardItem[m_CurStar].param2 );
		}
		else
		{
			// Reached after the last item. The screenshot-posting component is added by type name
			// only if that type exists and is not already attached.
			m_BootyButton.SetActiveRecursively(true);
			if (PlatformLogicManager.SharedManager().CallGetField<bool>("isShowKakaoStory") )
			{
				System.Type ty = System.Type.GetType("ScreenshotPostKakaoStory");
				if (ty != null) {
					Component cope = gameObject.GetComponent("ScreenshotPostKakaoStory");
					if (cope == null) {
						gameObject.AddComponent("ScreenshotPostKakaoStory");
					}
				}
				m_KakaostoryBtn.SetActiveRecursively(true);
			}
			
			if(m_bLevelUp)
				Client.ShowSystemText(EClientText.E_CT_304, Client.ClientRole.level);
		}
		// Incremented on both branches, so when OnShake's callback runs, m_CurStar − 1 is the
		// index of the item just added.
		m_CurStar++;
	}
	
	void OnShake()
	{
		// The sound lives in a bundle, so it is downloaded first; the shake, effect and sound all
		// happen in the callback.
		List<string> listDepBundle = new List<string>() {"Assets/Resources/Music/Summary/item_down.wav"};
		Client.Instance.BundleManager.DManager.DownLoadBundles(listDepBundle, OnShakeCallback, null, true, null);		
	}
	
	void OnShakeCallback(object userData)
	{
		m_Shake.Shake();
		m_Effects[m_CurStar-1].active=true;

		AudioClip clip = Client.Instance.BundleManager.LoadBundleResource("Assets/Resources/Music/Summary/item_down.wav",
			string.Empty,
			true,
			typeof(UnityEngine.Object)) as AudioClip;
	    NGUITools.PlaySound(clip,Helper.GetMusicEffectVal());
	}
	
	void ActiveButton()
	{
		m_BootyButton.SetActiveRecursively(true);
	}

	/// <summary>
	/// Latches true; a later false does not clear it, so the level-up text still shows at the end.
	/// </summary>
	void OnLevelChanged(bool bLevelUp)
	{
		if (bLevelUp)
			m_bLevelUp = bLevelUp;
	}

	void OnFinalButtonClick()
	{
		// Scene type 1 returns to the tower room or to the PVE list; every other type goes to the
		// hall.
		if(SceneControl.mSelf.SceneType==1)
		{
			if(Client.CurrentScene.IsTower)
				Client.Instance.AsyncLoadLevel("RoomScene", EClientState.E_CS_RoomScene);
			else
				Client.Instance.AsyncLoadLevel("PVEMore", EClientState.E_CS_PVEMore);
		}
		else if(SceneControl.mSelf.SceneType==2)
		{
			Client.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
		}
		else if(SceneControl.mSelf.SceneType==3)
		{
			Client.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
		}
		else if (SceneControl.mSelf.SceneType == 4)
		{
			Client.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
		}
		else
		{
			Client.Instance.AsyncLoadLevel("GameHall" , EClientState.E_CS_Hall);
		}
	}
	void OnLost()
	{
		// Uses the same scene-to-level mapping as the exit button.
		if(SceneControl.mSelf.SceneType==1)
		{
			if(Client.CurrentScene.IsTower)
				Client.Instance.AsyncLoadLevel("RoomScene", EClientState.E_CS_RoomScene);
			else
				Client.Instance.AsyncLoadLevel("PVEMore", EClientState.E_CS_PVEMore);
		}
		else if(SceneControl.mSelf.SceneType==2)
		{
			Client.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
		}
		else if(SceneControl.mSelf.SceneType==3)
		{
			Client.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
		}
		else if (SceneControl.mSelf.SceneType == 4)
		{
			Client.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
		}
		else
		{
			Client.Instance.AsyncLoadLevel("GameHall" , EClientState.E_CS_Hall);
		}
	}
}
