/*
 * Keeps a floating head-up display above one city character: a name label, up to ten rank badges,
 * a VIP badge, a battle-name label and an HP bar, each created as an NGUI child of this object.
 * SetPlayerData binds the character, and turning Visible on rebuilds the rank, VIP and name
 * widgets. Handlers subscribed to the Client singleton in Start, and removed in OnDestroy, write
 * server updates into the character's data and rebuild the affected widget. Each frame Update
 * moves the display to a point above the character's head, and RefreshUIPosition restacks the
 * widgets after every change.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using net_protocol;

public class DisplayRankAndVip : MonoBehaviour
{
	/// <summary>
	/// Character being followed; null until SetPlayerData, and while null Update, SetVip, SetRanks
	/// and SetName do nothing.
	/// </summary>
	private ModelGameObject m_gTarget;
	/// <summary>
	/// Copied from the character's data and used only to pick the head offset in Update.
	/// </summary>
	private int m_iProfession;
	/// <summary>
	/// Awake fills these by finding scene objects named Camera and Camera2D; SetCamera can replace
	/// them later.
	/// </summary>
	private Camera mCamera, mCamera2D;
	
	public GameObject m_RankPrefab;
	public GameObject m_VipPrefab;
	public GameObject m_NamePrefab;
	public GameObject m_BattleNamePrefab;
	
	/// <summary>
	/// While false, Update stops moving the display; the Visible setter also writes this flag.
	/// </summary>
	public bool Working = true;
	
	/// <summary>
	/// Rank badges in display order; SetRanks reuses them by index and grows or shrinks the list to
	/// match the shown ranks.
	/// </summary>
	private List<GameObject> rankArray = new List<GameObject>();
	private Color m_Color;
	private GameObject vipUI;
	private GameObject nameUI;
	private GameObject hpBarUI;
	private GameObject battleNameUI;
	/// <summary>
	/// Chooses the text ChangePlayerName writes next: true means the prestige text, false means the
	/// level text.
	/// </summary>
	private bool change = true;
						
	void Awake()
	{
		if (mCamera == null)
        {
            mCamera = GameObject.Find("Camera").GetComponent<Camera>();
        }
		
		if (mCamera2D == null)
        {
            mCamera2D = GameObject.Find("Camera2D").GetComponent<Camera>();
        }
	}
	
	void Start ()
	{
		Singleton<Client>.Instance.UpdateCityVip += UpdatePlayerVip;
		Singleton<Client>.Instance.UpdateCityRank += UpdateCityRank;
		Singleton<Client>.Instance.UpdateCityHpBar += UpdateCityHpBar;
		Singleton<Client>.Instance.UpdateBattleName += UpdateBattleName;
		Singleton<Client>.Instance.UpdateCityRankStatus += UpdateCityRankStatus;
		// After a five-second delay, alternates the name label every five seconds; OnDestroy
		// cancels it by the same method name.
		this.InvokeRepeating("ChangePlayerName", 5f, 5f);
	}
	
	void OnDestroy ()
	{
		// The Client delegates hold references to these handlers, so without removing them the
		// singleton would keep calling into a destroyed component.
		Singleton<Client>.Instance.UpdateCityVip -= UpdatePlayerVip;
		Singleton<Client>.Instance.UpdateCityRank -= UpdateCityRank;
		Singleton<Client>.Instance.UpdateCityHpBar -= UpdateCityHpBar;
		Singleton<Client>.Instance.UpdateBattleName -= UpdateBattleName;
		Singleton<Client>.Instance.UpdateCityRankStatus -= UpdateCityRankStatus;
		this.CancelInvoke("ChangePlayerName");
	}
	
	void Update ()
	{
		if (Working && m_gTarget != null && m_gTarget.CAction != null)
		{
			Vector3 tempPos = m_gTarget.GObject.transform.position;
			
			int setZ = 1;
			
			// Facing left mirrors the horizontal offset, so profession 0 facing left ends up at x
			// - 15, y + 176.
			if (m_gTarget.CAction.CurrDir().x < 0)
			{
				setZ = -1;
			}
			
			// Professions 0 and 1 share an offset, 3 only shifts up, and any other value uses the
			// character's position unchanged.
			if (m_iProfession == 0)
			{
				tempPos.y += 176f;
				tempPos.x += setZ * 15;
			}
			else if (m_iProfession == 1)
			{
				tempPos.y += 176f;
				tempPos.x += setZ * 15;
			}
			else if (m_iProfession == 2)
			{
				tempPos.y += 182f;
				tempPos.x += setZ * 10;
			}
			else if (m_iProfession == 3)
			{
				tempPos.y += 170f;
			}
			
			// Converts from the 2D camera's world space to screen pixels, then into the main
			// camera's world space, so the display lines up with the character as the main camera
			// renders it.
			tempPos = mCamera2D.WorldToScreenPoint(tempPos);

			tempPos = mCamera.ScreenToWorldPoint(tempPos);				

			tempPos.z = 1;
						
			transform.position = tempPos;
		}
	}
	
	public void SetPlayerData(ModelGameObject target, Color color, Transform parent)
	{
		// A null target is ignored completely. Local scale and rotation are saved and put back
		// because reparenting keeps the world transform and would change them. m_gTarget is set
		// before Visible, because the Visible setter builds widgets from it.
		if (target != null)
		{
			m_Color = color;
			Vector3 scale = transform.localScale;
			Quaternion rotation = transform.localRotation;
			transform.parent = parent;
			transform.localScale = scale;
			transform.localRotation = rotation;
			m_iProfession = target.CMove.Data.Profession;
			m_gTarget = target;
			Working = true;
			Visible = true;
		}
	}
	
	public void SetCamera(Camera camera, Camera camera2d)
	{
		mCamera = camera;
		mCamera2D = camera2d;
	}
		
	/// <summary>
	/// Reads the legacy active flag. Setting it toggles the whole hierarchy; hiding keeps the
	/// widgets, while showing rebuilds ranks, VIP and name and restacks them.
	/// </summary>
	public bool Visible
    {
		get
		{
			return gameObject.active;
		}
		
		set
		{
			Working = value;
			gameObject.SetActiveRecursively(value);
			if (value)
			{
				SetRanks();
				SetVip();
				SetName();
				RefreshUIPosition();
			}
		}
	}
	
	/// <summary>
	/// A VIP level above zero creates the badge once; zero or below destroys any existing badge.
	/// </summary>
	private void SetVip()
	{
		if (m_gTarget == null)
		{
			return;
		}
				
		int lv = m_gTarget.CMove.Data.Vip;
		if (lv > 0)
		{
			if (vipUI == null)
			{
				vipUI = NGUITools.AddChild(gameObject, m_VipPrefab);	
			}
		}
		else
		{
			if (vipUI != null)
			{
				GameObject.Destroy(vipUI);
			}
		}
	}
	
	/// <summary>
	/// Shows ranks 1 to 10 that are marked for display, sorted by RankComparer. Existing badges are
	/// relabelled by index, new ones are added for extra ranks, and surplus badges are removed.
	/// Example: three badges and one shown rank relabels badge 0, then destroys badges 2 and 1.
	/// </summary>
	private void SetRanks()
	{
		if (m_gTarget == null)
		{
			return;
		}
		
		List<RankModel> list = new List<RankModel>();
			
		foreach (RankModel rank in m_gTarget.CMove.Data.Ranks)
		{
			if (rank.Rank <= 10 && rank.Rank > 0 && rank.IsDiaplay)
			{
				list.Add(rank);	
			}
		}

		RankComparer comparer = new RankComparer();
		list.Sort(comparer.Compare);

		int old = rankArray.Count;
		
		int i = 0;
		
		foreach (RankModel rank in list)
		{
			GameObject obj = null;
			
			if (i >= old)
			{
				obj = NGUITools.AddChild(gameObject, m_RankPrefab);	
				rankArray.Add(obj);
			}
			else
			{
				obj = rankArray[i];
			}

			if (obj != null)
			{
				PlayerRank script = obj.GetComponent<PlayerRank>();
				script.SetRankName(rank.Type);
			}
			i++;
		}
		
		// Walks backward so that RemoveAt does not shift the indices still to be visited.
		for (int j = old - 1; j >= i; j--)
		{
			GameObject obj = rankArray[j];

			if (obj != null)
			{
				GameObject.Destroy(obj);
				rankArray.RemoveAt(j);
			}
		}
	}
	
	private void UpdatePlayerVip(long roleId, int vipLv)
	{
		// Ignores updates for any role other than the bound character.
		if (m_gTarget != null && m_gTarget.CMove.SessionId == roleId)
		{
			m_gTarget.CMove.Data.Vip = vipLv;
			SetVip();
			RefreshUIPosition();
		}
	}

	private void UpdateCityRank(int type, List<S2CRankRowData> rankData)
    {
        // First sets every rank of this type to -1, which SetRanks filters out. Then, if the
        // character's session appears in rankData, it takes that row's rank_index and stops at the
        // first match. Example: a row with rank_index 4 makes that badge visible again.
        bool flag = false;

        foreach (RankModel rank in m_gTarget.CMove.Data.Ranks)
        {
            if (rank.Type == type)
            {
                rank.Rank = -1;
            }
        }

        foreach (S2CRankRowData data in rankData)
        {
            if (m_gTarget.CMove.SessionId == data.obj_id)
            {
                foreach (RankModel rank in m_gTarget.CMove.Data.Ranks)
                {
                    if (rank.Type == type)
                    {
                        rank.Rank = data.rank_index;
                        flag = true;
                        break;
                    }
                }

                if (flag)
                {
                    break;
                }
            }
        }

        SetRanks();
		RefreshUIPosition();
    }

    private bool CheckFlag(int i, int status)
    {
        // Tests bit (i - 1) of status. Example: i = 3 and status = 5 gives bit 4, and 4 & 5 = 4,
        // so the result is true.
        int bit = 1 << (i - 1);

        int j = bit & status;

        return (j > 0);
    }

    private void UpdateCityRankStatus(long roleId, List<PBRank> ranks, int rankStatus)
    {
        // Sets each rank's display flag from the bitmask, using the rank type as the bit number,
        // then rebuilds the badges.
        if (m_gTarget.CMove.SessionId == roleId)
        {
            foreach (RankModel rank in m_gTarget.CMove.Data.Ranks)
            {
				rank.IsDiaplay = CheckFlag(rank.Type, rankStatus);
            }

            SetRanks();
			RefreshUIPosition();
        }
    }

    #region Name

    /// <summary>
    /// Needs both a character and a prefab. It creates the label once and writes "Lvl. level name"
    /// in the colour passed to SetPlayerData.
    /// </summary>
    private void SetName()
    {
		if (m_gTarget == null)
		{
			return;
		}
		
        if (m_NamePrefab == null)
        {
            return;
        }
		
        if (nameUI == null)
        {
            nameUI = NGUITools.AddChild(gameObject, m_NamePrefab);
        }

        UILabel label = nameUI.GetComponentInChildren<UILabel>();

        if (label != null)
        {
			label.text = string.Format("Lvl. {0} {1}", m_gTarget.CMove.Data.Level, m_gTarget.CMove.Data.Name);
			label.color = m_Color;
        }
    }

	private void ChangePlayerName()
    {
		// Skips the swap while the city's LeftBottom panel is missing or inactive, the label is
		// not built, or this display is hidden.
		if (CityControl.mSelf == null || CityControl.mSelf.LeftBottom == null || !CityControl.mSelf.LeftBottom.active ||
			nameUI == null || !gameObject.active)
        {
            return;
        }

        UILabel label = nameUI.GetComponentInChildren<UILabel>();
        if (label == null)
        {
            return;
        }

        if (change)
        {
			change = false;
			// Shows the knight title looked up from prestige in place of the level.
			label.text = string.Format("{0} {1}", WDB_KnightField.GetKnight(m_gTarget.CMove.Data.Prestige), m_gTarget.CMove.Data.Name);
        }
        else
        {
            change = true;
			label.text = string.Format("Lvl. {0} {1}", m_gTarget.CMove.Data.Level, m_gTarget.CMove.Data.Name);
		}
    }

    #endregion

    #region HP Bar

    /// <summary>
    /// A false flag destroys the bar. A true flag creates it from the Resources prefab if needed
    /// and animates it from oldValue to newValue.
    /// </summary>
    public void SetCityHpBar(bool flag, float oldValue, float newValue)
	{
		if (!flag && hpBarUI != null)
        {
            GameObject.Destroy(hpBarUI);
        }
		
		if (flag)
        {
            if (hpBarUI == null)
            {
                GameObject prefab = Resources.Load("Prefab/Player/PlayerHpBar") as GameObject;
                hpBarUI = NGUITools.AddChild(gameObject, prefab);
            }

            UISliderAnimation slider = hpBarUI.GetComponentInChildren<UISliderAnimation>();
            slider.Set(oldValue, newValue);
        }
		RefreshUIPosition();
	}
	
	/// <summary>
	/// Event handler: unlike SetCityHpBar, it always creates and shows the bar.
	/// </summary>
	private void UpdateCityHpBar(float oldValue, float newValue)
    {
        if (hpBarUI == null)
        {
            GameObject prefab = Resources.Load("Prefab/Player/PlayerHpBar") as GameObject;
            hpBarUI = NGUITools.AddChild(gameObject, prefab);
        }

        UISliderAnimation slider = hpBarUI.GetComponentInChildren<UISliderAnimation>();
        slider.Set(oldValue, newValue);
		RefreshUIPosition();
    }

    #endregion

    #region Name

    /// <summary>
    /// A false flag removes the label. A null or empty name keeps the label but leaves its previous
    /// text.
    /// </summary>
    public void SetBattleName(bool flag, string name)
	{
		if (!flag && battleNameUI != null)
        {
            GameObject.Destroy(battleNameUI);
        }
		
		if (flag)
		{
			if (battleNameUI == null)
	        {
	            battleNameUI = NGUITools.AddChild(gameObject, m_BattleNamePrefab);
	        }

	        if (!string.IsNullOrEmpty(name))
	        {
		        UILabel label = battleNameUI.GetComponentInChildren<UILabel>();
		
		        if (label != null)
		        {
		            label.text = name;
		        }
	        }
		}
		RefreshUIPosition();
	}
	
	/// <summary>
	/// Event handler: always creates the label; an empty name leaves its text unchanged.
	/// </summary>
	private void UpdateBattleName(string name)
    {
        if (battleNameUI == null)
        {
            battleNameUI = NGUITools.AddChild(gameObject, m_BattleNamePrefab);
        }

        if (!string.IsNullOrEmpty(name))
        {
	        UILabel label = battleNameUI.GetComponentInChildren<UILabel>();
	
	        if (label != null)
	        {
	            label.text = name;
	        }
        }
		RefreshUIPosition();
    }

    #endregion

    /// <summary>
    /// Stacks widgets upward from the name at the origin: each rank 30 higher, VIP 20 higher,
    /// battle name 30 higher, HP bar 30 higher and shifted to x = -100. Example: name, two ranks,
    /// VIP and HP bar puts the ranks at y 30 and 60, VIP at 80, and the bar at (-100, 110).
    /// </summary>
    private void RefreshUIPosition()
    {
	    Vector3 vec = Vector3.zero;
	
		if (nameUI != null)
        {
			nameUI.transform.localPosition = vec;
        }

        foreach (GameObject obj in rankArray)
        {
			vec.y += 30;
            obj.transform.localPosition = vec;
        }
		
        if (vipUI != null)
        {
			vec.y += 20;
            vipUI.transform.localPosition = vec;
        }
		
		if (battleNameUI != null)
        {
			vec.y += 30;
            battleNameUI.transform.localPosition = vec;
        }
		
		if (hpBarUI != null)
        {
			vec.y += 30;
			vec.x = -100;
            hpBarUI.transform.localPosition = vec;
        }
    }
}
