/*
 * Each time the revive panel is enabled, rates the player's life, damage and defence against
 * reference values for the current scene. It shows the three ratings as colored bars with a hint.
 * Current stats come from Client.RoleBattle.Battle and reference stats from the scene tables. Both
 * must load, or nothing is updated. The weakest rating picks the hint text.
 */
using UnityEngine;
using net_protocol;

public class UIReliveAddUIContro : MonoBehaviour 
{
	public UIReliveProgressBar[] ReliveBar = new UIReliveProgressBar[3];
	
	private float mSlideValue = 0.1f;
	private RoleProprety mCurRoleProprety;
	private RoleProprety mDataRoleProprety ;
	private ColorType mCurColor = ColorType.Red;

	public UILabel ShowWarmLable;

	private void Start () 
	{
	
	}
	
	
	private void OnEnable () 
	{
		InitProprety();
	}
	
	private void InitProprety()
	{
		if(GetRoleCurrntProprety()&& GetRoleDataProprety())
		{
			float va1 = 1.0f;
			float va2 = 1.0f;
			float va3 = 1.0f;
			int type = 0;
			for(int i = 0; i < 3; i++)
			{
				if(i == 0)
				{
					mSlideValue = GetSlideValue(mCurRoleProprety.mLife,mDataRoleProprety.mLife);
					va1 = mSlideValue;
				}
				if( i == 1)
				{
					mSlideValue = GetSlideValue(mCurRoleProprety.mDamage,mDataRoleProprety.mDamage);
					va2 = mSlideValue;
				}
				if(i == 2)
				{
					// Defence uses the lowest of the physics, magic and stunt ratings. type
					// records which one; on a tie physics is picked first, then magic.
					float[] dt = new float[3];
					for(int j = 0 ;j < 3 ; j++)
					{
					 dt[j] = GetSlideValue(mCurRoleProprety.mDefence[j], mDataRoleProprety.mDefence[j]);	
					}
					float f = dt[0] <= dt[1] ? dt[0] : dt[1];
					float s = f <= dt[2] ? f : dt[2];
					mSlideValue = s;
					if(s == dt[0])
					{
						type = 0;
					}
					else if(s == dt[1])
					{
						type = 1;
					}
					else
					{
						type = 2;
					}
					va3 = mSlideValue;
				}
			
				// Thresholds: 0.8 and up is green, 0.6 up to 0.8 is yellow, and below 0.6 is red.
				if(mSlideValue >= 0.8f)
				{
					mCurColor = ColorType.Green;
				}
				else if(mSlideValue >= 0.6f && mSlideValue < 0.8f)
				{
					mCurColor = ColorType.Yellow;
				}
				else
				{
					mCurColor = ColorType.Red;
				}
				SetData(mSlideValue,mCurColor,ReliveBar[i]);
				mSlideValue = 0.1f;
				mCurColor = ColorType.Red;
			}

			// If all three are at 0.8 or more, one general text is shown; otherwise the weakest
			// stat is named.
			if(va1 >= 0.8f && va2 >= 0.8f && va3 >= 0.8f)
			{
				ShowWarmLable.text = CDataMgr.GetText(7039);
			}
			else
			{
				SetShowWarm(va1,va2,va3,type);
			}
		}
	}

	private void SetShowWarm(float va1, float va2, float va3,int type)
	{
		float f = va1 <= va2 ? va1 : va2;
		float s = f <= va3 ? f : va3;
		
		// The three checks are independent, so on a tie the later one wins: defence over damage
		// over life.
		if(s == va1)
		{
			ShowWarmLable.text = CDataMgr.GetText(7040) + CDataMgr.GetText(7041);
		}
		if(s == va2)
		{			
			ShowWarmLable.text = CDataMgr.GetText(7040) + CDataMgr.GetText(7021);
		}
		if(s == va3)
		{
			if(type == 0)
			{
				ShowWarmLable.text = CDataMgr.GetText(7040) + CDataMgr.GetText(7059);
			}
			else if(type == 1)
			{
				ShowWarmLable.text = CDataMgr.GetText(7040) + CDataMgr.GetText(7060);
			}
			else
			{
				ShowWarmLable.text = CDataMgr.GetText(7040) + CDataMgr.GetText(7061);
			}
		}
	}
	

	private void SetData(float slideVal,ColorType ColorTp,UIReliveProgressBar CurBar)
	{
        CurBar.ProgressBar.sliderValue = slideVal;
        // Truncates to a whole percent, e.g. 0.689 shows as 68%.
        CurBar.ValueLable.text = ((int)(slideVal * 100)).ToString() + "%";
        UISlicedSprite spr = CurBar.ProgressBar.foreground.GetComponent<UISlicedSprite>();
        switch (ColorTp)
        {
            case ColorType.Green:
                
                spr.spriteName = "greenbar";
                CurBar.AutoLable.text = CDataMgr.GetText(7036);
                CurBar.AutoLable.color = Color.green ;

                break;

            case ColorType.Red:

                spr.spriteName = "redbar";
                CurBar.AutoLable.text = CDataMgr.GetText(7038);
                CurBar.AutoLable.color = Color.red ;

                break;

            case ColorType.Yellow:

                spr.spriteName = "yellowbar";
                CurBar.AutoLable.text = CDataMgr.GetText(7037);
                CurBar.AutoLable.color = Color.yellow ;

                break;
        }
	}
	
	/// <summary>
	/// Current value over reference value, scaled by 0.85. For example, 900 life against 1000 gives
	/// 0.765, a yellow bar; a green bar needs about 94% of the reference. A zero reference value
	/// gives infinity, or NaN for 0/0.
	/// </summary>
	private float GetSlideValue(float f1,float f2)
	{
		float s = 0.0f;
		s = f1 / f2;
		return s * 0.85f;
	}
	
	private void OnDestroy()
	{    
		GameObject.Destroy(this.gameObject);
	}
	
	
	private bool GetRoleCurrntProprety()
	{
		PlayerBattleAttr rolepropretyv = Client.RoleBattle.Battle;
		if(rolepropretyv != null)
		{
			mCurRoleProprety.mLife = rolepropretyv.life;
			mCurRoleProprety.mDefence = new long[3];
			mCurRoleProprety.mDefence[0] =rolepropretyv.physics_defence ;
			mCurRoleProprety.mDefence[1] =rolepropretyv.magic_defence;
			mCurRoleProprety.mDefence[2] =rolepropretyv.stunt_defence;
			// Occupation 2 averages magic and stunt attack; other occupations average physics and
			// stunt. Integer division drops the half, e.g. 15 and 20 give 17.
			if (Client.ClientRole.occupation == 2) 
			{
                mCurRoleProprety.mDamage = (rolepropretyv.magic_attack + rolepropretyv.stunt_attack) / 2;
				
			}
			else
			{
				mCurRoleProprety.mDamage = (rolepropretyv.physics_attack + rolepropretyv.stunt_attack) / 2;
			}

			
			return true;
		}
		else
		{
			return false;
		}
	}
	
	private bool GetRoleDataProprety()
	{
		WDBData sData = CDataMgr.GameScene;
		if(sData != null)
		{
			// The scene's SenceValue column gives the row id in the SceneValue table.
			int id = sData.GetData<int>(Client.CurrentScene.ID,"SenceValue");
			WDBData Data = CDataMgr.SceneValue;
			if(Data != null)
			{
				mDataRoleProprety.mLife = Data.GetData<int>(id,"HP");
				mDataRoleProprety.mDamage = Data.GetData<int>(id,"Damage");
				mDataRoleProprety.mDefence = new long[3];
				// All three defence entries take the same Defence column of that row.
				for(int i = 0; i < 3 ; i++)
				{
					mDataRoleProprety.mDefence[i] = Data.GetData<int>(id,"Defence");
				}				
				return true;	
			}
			else
			{
				return false;
			}
		}
		else
		{
			return false;
		}
	}
	private struct RoleProprety
	{
		public long mLife;
		public long mDamage;
		public long[] mDefence;
	}
	
	private enum ColorType
	{
		Green,
		Red,
		Yellow,
	}
}
