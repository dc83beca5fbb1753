/*
 * Drives a rotating constellation screen. Awake builds star sprites and connecting lines from the
 * star manager's list, each under the page of its type, keyed by star number and by "parent-child"
 * strings. Each frame, Update turns the wheel to follow the pager's drag and rebuilds the bottom
 * labels for the shown page, where type N sits on zero-based page N-1. Client events keep it
 * current: an opened star is revealed, and closing out a constellation starts a timed sweep that
 * hides its stars and relights them one by one. Once BeFullLight holds for a type, its stars
 * become touchable and the upgrade panels appear, with mCurAnimPoint as the shared selected star.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StarUI : MonoBehaviour 
{
	public UILabel LblStarName ;//星座名称
    /// <summary>
    /// Seconds per step of the relight sweep in UpdateEffect; one more point is revealed each time
    /// this much time passes.
    /// </summary>
    private const float ECLIPSETIME = 0.1f ;	  //特效时间
	public UILabel lbl_CurAllGet ;//总属性(右)
	public UILabel lbl_CurAllGet_1 ;//总属性(左)
	public UILabel lbl_Stone_1 ;//星之碎石
	public UILabel lbl_Stone ;//星之碎石
	public UILabel lbl_AllGet_1 ;//最终属性(右)
	public UILabel lbl_AllGet ;//最终属性(左)
	public UILabel lbl_CurrentGet_1 ;//当前属性(右)
	public UILabel lbl_CurrentGet ;//当前属性(左)
	public UILabel lbl_SuccessRate_1 ;//成功率(右)
	public UILabel lbl_SuccessRate ;//成功率(左)
	public UILabel lbl_ResumeStar_1 ;//回收星星(右)
	public UILabel lbl_ResumeStar ;//回收星星(左)
    public GameObject StarBtn ;//回收星星按钮
	public UIPageController pageController ;//页面管理

	public GameObject Panel_pan ;//轮盘(旋转父节点)

	public GameObject PrefabBigStar ;//大星星预设
	public GameObject PrefabSmaller ;//小星星预设
	public GameObject PrefabLine ;//星连线预设

	/// <summary>
	/// Indexed by type minus one, so star type 1 lives under mPages[0]; CreatePoint and CreateLine
	/// parent their objects this way.
	/// </summary>
	private GameObject[] mPages ;//八个星座页
	private int mPageSize ;//星座页宽
	private int mPageCount ;//星座页面数量

	private float mSmallLineSize ;//线宽高

	/// <summary>
	/// Types whose star colliders have already been enabled; HasChangeTpye searches it so a type is
	/// only recorded once.
	/// </summary>
	private List<int> mEnabedType = new List<int>();//即将可选的页面
    
    /// <summary>
    /// Keyed by star number; GenerateStarMap fills it in Awake, and Refresh, SetEffect and
    /// UpdateEffect index it without a key check except in UpdateEffect.
    /// </summary>
    private Dictionary<int, StarPoint> m_Points = new Dictionary<int, StarPoint>() ; //添加点
	/// <summary>
	/// Keyed as "parent-child", e.g. "12-13" for star 13 whose parent is 12; UpdateEffect and
	/// Refresh rebuild the same string to find a star's incoming line.
	/// </summary>
	private Dictionary<string, StarLine> m_Lines = new Dictionary<string, StarLine>() ; //添加线
	/// <summary>
	/// One StarEffect per page, created in Awake with types 1 through mPages.Length; SetEffect
	/// finds the entry by type.
	/// </summary>
	private ArrayList m_StarEffect = new ArrayList();

    /// <summary>
    /// Cleared by CloseOnDisconnect; only that handler writes it, so after a disconnect Update
    /// returns at once for the rest of this component's life.
    /// </summary>
    private bool m_bConnect = true ;

	public StarUpgradeUIController mUpContro ;//升级界面控制器
	/// <summary>
	/// Zero means no selected star; Update only takes the upgrade-selection path when this is above
	/// zero.
	/// </summary>
	private int mCurAnimPoint = 0 ;//当前播放动画的点
	
	public UIPanel PagePanel;//页面视口

	public int CurAnimpoint
	{
		get{return mCurAnimPoint ;}
	}
    /// <summary>
    /// 获取当前页面索引
    /// </summary>
    /// <returns></returns>
    public int GetCurPage()
    {
        // Zero-based; callers add one to turn it into a star type.
        return pageController.GetLastPage();
    }

    void Awake()
    {
		// mPages must be set before GenerateStarMap, because CreatePoint and CreateLine parent new
		// objects to these pages.
		mPages = pageController.GetAllPages() ;
		UIDragXPage dragX = mPages[0].GetComponent<UIDragXPage>() ;

		// Page size and count come from the first page's drag component and are used by Update to
		// turn drag distance into wheel rotation.
		mPageSize = dragX.GetPageSize() ;
		mPageCount = dragX.GetPageCount() ;

		mSmallLineSize = PrefabLine.transform.localScale.x ;

        // Awake runs before OnEnable, so m_Points and m_Lines are filled before the first Refresh
        // indexes them.
        GenerateStarMap();

        for(int i = 1 ; i <= mPages.Length ; i++)
        {
            StarEffect starEffe = new StarEffect();
            starEffe.Init(false, i);
            m_StarEffect.Add(starEffe);
        }

		ChooseBottomUI(pageController.GetLastPage() + 1, true) ;
		// If type 1 is already fully lit, star 1 starts as the selected point for the guide.
		if(BeFullLight(1))//初始化新手给指导的点
		{
			mCurAnimPoint = 1 ;
		}
    }

	void OnEnable()
    {
		// Each handler added here is removed in OnDisable, keeping subscriptions paired with the
		// component's enabled state.
		Singleton<Client>.Instance.ConstellationOpenStar += ConstellationOpenStar;
        Singleton<Client>.Instance.ConstellationGet += OnConstellationGet;
        Singleton<Client>.Instance.NetDisconnect += CloseOnDisconnect;
        Singleton<Client>.Instance.UpdateStarPro += OnUpdateStarPro;
        Refresh();
		OnNextUpgradeBtn() ;
    }



	void OnDisable()
    {
        Singleton<Client>.Instance.ConstellationOpenStar -= ConstellationOpenStar;
        Singleton<Client>.Instance.ConstellationGet -= OnConstellationGet;
        Singleton<Client>.Instance.NetDisconnect -= CloseOnDisconnect;
        Singleton<Client>.Instance.UpdateStarPro -= OnUpdateStarPro;
    }

    private void OnConstellationGet()
    {
        Refresh();
    }

	IEnumerator SetEffects(int type, int id) 
    {
		// After half a second, the sweep starts only when the opened star is its type's highest
		// point, i.e. the one that completes the constellation.
		yield return new WaitForSeconds(0.5f) ;
		if(Client.StarMgr.GetMaxStarPoints(type) == id)
		{
			SetEffect(type);
		}

		yield break ;
	}

	#region 星座系统
	//当升级成功后 服务器通知所升级的星座点
	private void ConstellationOpenStar(int id)
	{
		Star data = Client.StarMgr.GetStar(id) ;

		// Shows the newly opened star at once and plays its open animation; its incoming line is
		// left to Refresh or the sweep.
		m_Points[id].SetActive(true);
		m_Points[id].PlayAnim(true);

		int type = data.GetType() ;

		StartCoroutine(SetEffects(type, id)) ;
	}
	#endregion

    private void SetEffect(int type)
    {
        // Only the first effect with a matching type is started, given the type's lowest and
        // highest star numbers as its range.
        for (int i = 0; i < m_StarEffect.Count; i++)
        {
            StarEffect starEffe = (StarEffect)(m_StarEffect[i]);
            if (starEffe.Type == type)
            {

                int nMin = Client.StarMgr.GetMinStarPoints(type);
                int nMax = Client.StarMgr.GetMaxStarPoints(type) ;
                starEffe.SetActive(true, nMin, nMax);
                break;
            }
        }

        // Hides every point and line of the type so UpdateEffect can reveal them again in number
        // order.
        foreach(KeyValuePair<int , StarPoint> iter in m_Points)
        {
            StarPoint point = iter.Value ;
            if(point.Type == type)
            {
                point.SetActive(false) ;
            }
        }

        foreach(KeyValuePair<string, StarLine> iter in m_Lines)
        {
            StarLine line = iter.Value ;
            if(line.Type == type)
            {
                line.SetActive(false) ;
            }
        }
    }

    /// <summary>
    /// 更新特效
    /// </summary>
    private void UpdateEffect()
    {
        for (int i = 0; i < m_StarEffect.Count; i++)
        {
            StarEffect starEffe = (StarEffect)m_StarEffect[i];
            if (starEffe.Active == true)
            {
                starEffe.CurTime += Time.deltaTime;
                // Advances once the elapsed steps pass Index + 2 - FirstIndex. With Index equal to
                // FirstIndex 10, it needs (int)(CurTime / 0.1) = 3, so at 0.3 s Index becomes 11;
                // the next needs 4, at 0.4 s.
                if ((int)(starEffe.CurTime / ECLIPSETIME) > (starEffe.Index + 2 - starEffe.FirstIndex))
                {
                    starEffe.Index += 1;
                    // A missing star number returns from the whole method, so later effects in the
                    // list are not advanced this frame.
                    if (!m_Points.ContainsKey(starEffe.Index))
                        return;

                    StarPoint starPoint = m_Points[starEffe.Index];
                    if (starPoint.Active == false)
                    {
                        starPoint.SetActive(true);
                        Star data = Client.StarMgr.GetStar(starEffe.Index);
                        // Stars with parent -1 have no incoming line; others also show the
                        // "parent-index" line built in GenerateStarMap.
                        if (data.GetParentNo() != -1)
                        {
                            string strIndex = string.Format("{0}-{1}", data.GetParentNo(), starEffe.Index);
                            StarLine line = m_Lines[strIndex];
                            line.SetActive(true);
                        }
                    }
                    // The effect ends once Index reaches LastIndex, after LastIndex itself has
                    // been revealed.
                    if (starEffe.Index >= starEffe.LastIndex)
                    {

                        starEffe.Active = false;

                    }
                }
            }
        }
    }

	/// <summary>
	/// Toggles only the per-point labels and recycle button; the stone and total labels are handled
	/// by ChooseBottomUI and Update.
	/// </summary>
	private void SetLblVisible(bool bVisible)
	{
		lbl_CurrentGet_1.gameObject.SetActiveRecursively(bVisible) ;
		lbl_CurrentGet.gameObject.SetActiveRecursively(bVisible) ;
		lbl_SuccessRate_1.gameObject.SetActiveRecursively(bVisible) ;
		lbl_SuccessRate.gameObject.SetActiveRecursively(bVisible) ;
		lbl_AllGet_1.gameObject.SetActiveRecursively(bVisible) ;
		lbl_AllGet.gameObject.SetActiveRecursively(bVisible) ;
		lbl_ResumeStar_1.gameObject.SetActiveRecursively(bVisible) ;
		lbl_ResumeStar.gameObject.SetActiveRecursively(bVisible) ;
		StarBtn.SetActiveRecursively(bVisible) ;
	}


    #region update
    void Update()
    {
		if(!m_bConnect)
		{
			return ;
		}
		
		float xRot = Panel_pan.transform.localRotation.x ;
		float yRot = Panel_pan.transform.localRotation.y ;
		// A full drag across every page turns the wheel once. With page size 1000 and 8 pages,
		// pager x = -2000 gives 360 * 2000 / 8000 = 90 degrees.
		float zRot = 360.0f * -pageController.gameObject.transform.localPosition.x / (mPageSize * mPageCount) ;
		Panel_pan.transform.eulerAngles = new Vector3(xRot, yRot, zRot) ;//根据手指响应来旋转轮盘

		int type = pageController.GetLastPage() + 1 ;
		// Next star to upgrade for the shown type; -1 means none, which sends the unlit branch
		// below to the hint label.
		int id = Client.StarMgr.GetNextCurStarPoints(type) ;


		// Labels are hidden every frame and re-shown only in the branch where a next star exists.
		SetLblVisible(false) ;

		WDBSheetLine lineData = CDataMgr.StarAward.GetData(type) ;
		if(lineData != null)
		{
			LblStarName.text =  (string)(lineData.GetData(CStarAwardTableField.StarName)) ;

			int funAttri = (int)(lineData.GetData(CStarAwardTableField.Attribute)) ;
			string funName = GetFunctionName(funAttri) ;
			lbl_CurAllGet_1.text = string.Format("{0}+{1}", funName, Client.StarMgr.GetAllGet(type)) ;
		}

		UpdateEffect() ;

		ShouldPageVisible() ;

		// Lit types show upgrade panels instead of next-star details.
		if(BeFullLight(type))
		{
			if(mCurAnimPoint > 0)
			{
				// Upgrade UI is kept when the selected star is on this page or the type can still
				// upgrade; otherwise the hint label is shown.
				if(Client.StarMgr.GetStar(mCurAnimPoint).GetType() == type || Client.StarMgr.BeUpgrade(type))//升级成功的界面 或者原始界面 显示升级按钮
				{
					ChooseBottomUI(type, true) ;//选择界面升级
					// When the selection came from another page, it jumps to this type's first
					// point, and the next button is hidden.
					if(Client.StarMgr.GetStar(mCurAnimPoint).GetType() != type)//播放动画的不是当前页面
					{
						mCurAnimPoint = Client.StarMgr.GetFirstPointInCurType(type);
						mUpContro.UpNextBtn.gameObject.SetActiveRecursively(false) ;
					}
				}
				else
				{
					ChooseBottomUI(type, false) ;
					mUpContro.UpZTishiLbl.gameObject.SetActiveRecursively(true) ;
				}
			}
			else
			{
				ChooseBottomUI(type, false) ;
				mUpContro.UpZTishiLbl.gameObject.SetActiveRecursively(true) ;
			}
		}
		else
		{
			if(id != -1)
			{
                SetLblVisible(true) ;
                // ChooseBottomUI(type, true) hides the stone and total labels, so they are
                // restored here when moving to a page that is not yet lit.
                if (!lbl_Stone.gameObject.active)
                {
                    lbl_Stone.gameObject.SetActiveRecursively(true);
                    lbl_Stone_1.gameObject.SetActiveRecursively(true);
                    lbl_CurAllGet.gameObject.SetActiveRecursively(true);
                    lbl_CurAllGet_1.gameObject.SetActiveRecursively(true);
                }
				mUpContro.SetNomalVisible(false) ;
				mUpContro.SetResanceVisible(false) ;
				mUpContro.UpZTishiLbl.gameObject.SetActiveRecursively(false) ;

				Star data = Client.StarMgr.GetStar(id) ;
				string funName1 = GetFunctionName(data.GetBit_1()) ; 
				lbl_CurrentGet_1.text = string.Format("{0}+{1}", funName1, data.GetBit_1_1()) ;

				// Rates are in ten-thousandths: 7500 / 10000 * 100 gives "75%".
				float scc1 = (data.GetScucessRate() / 10000f *100f) ;
				string scc = string.Format("{0}%",scc1) ;				//正确率
				// A protection bonus is appended in green using the label's color markup, e.g. 500
				// gives "75% +5%" with the "+5%" part green.
				if(Client.StarMgr.GetRateInStarProList(id) > 0)//是否加过万年神木保护
				{
					float scc2 = Client.StarMgr.GetRateInStarProList(id) / 10000f *100f ;
					string str1 = string.Format(" +{0}%",scc2) ;
					string str0 = string.Format("[{0:s}]{1:s}{2:s}","00ff00", str1, "[-]") ;
					lbl_SuccessRate_1.text = scc + str0 ;
				}
				else
				{
					lbl_SuccessRate_1.text = scc ;
				}
				if(lineData != null)
				{
					int funAttri = (int)(lineData.GetData(CStarAwardTableField.Attribute)) ;
					string funName = GetFunctionName(funAttri) ;
					int allGet = (int)(lineData.GetData(CStarAwardTableField.Award)) ;
					lbl_AllGet_1.text = string.Format("{0}+{1}",funName, allGet) ;//呈现最终效果
				}
			}
			else
			{
				mUpContro.UpZTishiLbl.gameObject.SetActiveRecursively(true) ;
			}
		}
	}
	#endregion

	#region 星座点生成
	private void CreatePoint(StarPoint pt, bool enable)
	{
		GameObject go = null ;

		// Negative sizes get no sprite; sizes 1 and 2 pick the small and big prefabs, and big
		// stars are scaled to 1.4.
		if(pt.Size < 0)
		{
			return ;
		}
		if(pt.Size == 1)
		{
			go = Instantiate(PrefabSmaller, pt.Pos, Quaternion.identity) as GameObject ;
		}
		else if(pt.Size == 2)
		{
			go = Instantiate(PrefabBigStar, pt.Pos, Quaternion.identity) as GameObject ;
		}

		go.transform.parent = mPages[pt.Type - 1].gameObject.transform ;
		go.transform.localPosition = pt.Pos ;
		go.transform.localScale = new Vector3(1,1);
	    if (pt.Size == 2)
	    {
		  go.transform.localScale = new Vector3(1.4f,1.4f);
	    }
		UISprite[] buttons = go.GetComponentsInChildren<UISprite>() ;

		List<string> strStar = new List<string>();

		List<string> strBigStar = new List<string>();
		// Builds 16 frame names padded to four digits, e.g. i = 3 gives "smallstar_0003" and i =
		// 12 gives "smallstar_0012".
		for (int i = 0; i < 16; i++)
		{
			if(i < 10)
			{
				strStar.Add(string.Format( "smallstar_000{0:d}", i)); 
				strBigStar.Add(string.Format( "bigstar_000{0:d}", i)); 
			}
			else
			{
				strStar.Add(string.Format( "smallstar_00{0:d}", i)); 
				strBigStar.Add(string.Format( "bigstar_00{0:d}", i)); 
			}
		}

		if(pt.Size == 1)
		{
			
			pt.Init(buttons[0].gameObject, buttons[1].gameObject, pt.Type, strBigStar) ;
		}
		else if(pt.Size == 2)
		{
			pt.Init(buttons[0].gameObject, buttons[1].gameObject, pt.Type, strStar) ;
		}

		
		StarPointClickController star = go.GetComponent<StarPointClickController>() ; 
		star.pointIdx = pt.idx ;
        // A full-level star gets the first texture change; a partly leveled one (0 < StarLevel <
        // GetStarLevel) then gets the other, overriding it.
        if (Client.StarMgr.BeFullLevel(star.pointIdx))
            star.ChangePointTex(star.pointIdx, true);
		Star data = Client.StarMgr.GetStar(star.pointIdx) ;
		if(data.StarLevel > 0 && data.StarLevel < data.GetStarLevel())
		{
			star.ChangePointTex(star.pointIdx, false) ;
		}
		
		BoxCollider box = star.transform.GetComponent<BoxCollider>() ;
		if(box != null)
		{
			UIDragXPage drag = star.transform.GetComponent<UIDragXPage>() ;
			if(drag != null)
			{
				// Dragging a star moves the pager, not the star, so drag offsets are measured from
				// an object that stays put.
				drag.target = pageController.transform ;//拖动位置得用不进行拖动的点来获取 不然会导致拖动不准确
			}
			// Colliders start off; SetPagePointBeTouch or ChangePointBoxState enables them once
			// the star's type is fully lit.
			box.enabled = false ;//先将碰撞器都设置失效
		}

		pt.SetActive(enable) ;
	}

	private StarLine CreateLine(StarPoint sp, StarPoint ep, bool enable)
	{
		// The line sits at the midpoint, stretched along x to the star distance and kept at the
		// prefab's thickness on y.
		Vector3 pos = ( sp.Pos + ep.Pos)/2 ;
		GameObject obj = Instantiate(PrefabLine, pos, Quaternion.identity ) as GameObject ;
		obj.transform.parent = mPages[sp.Type - 1].gameObject.transform ;
		obj.transform.localPosition = pos ;

		//计算缩放大小 只是缩放x轴和y轴
		Vector3 scale = new Vector3(Vector3.Distance(sp.Pos, ep.Pos),mSmallLineSize,1 );
		//设置相对父节点的大小
		obj.transform.parent = mPages[sp.Type - 1].gameObject.transform ;
		obj.transform.localPosition = pos ;
		obj.transform.localScale = scale ;
		//设置相对父节点的旋转
		Vector3 vDis = ep.Pos - sp.Pos ;
		// Vector3.Angle is unsigned (0 to 180), so the end's height picks the branch. From (0,0)
		// to (3,4) the angle is 53.13 and stays; to (3,-4) it becomes 180 - 53.13 = 126.87.
		float angle = Vector3.Angle(vDis, Vector3.right) ;
		if(ep.Pos.y > sp.Pos.y)
		{
			obj.transform.eulerAngles = new Vector3(0, 0, angle) ;
		}
		else
		{
			obj.transform.eulerAngles = new Vector3(0, 0, 180 - angle) ;
		}
        StarLine line = new StarLine();
        line.Init(obj, 1091, sp.Type);
        line.SetActive(enable);
		return line;
	}

    // 根据VO对象创建UI对象
    void GenerateStarMap()
    {
		// Dictionary.Add throws on a repeated star number or parent-child pair, so each must be
		// unique in the star list.
		ArrayList starList = Client.StarMgr.GetStarList() ;//得到所有星座对象
		for(int i = 0 ; i < starList.Count ; i++)
		{
			Star data = starList[i] as Star;

			StarPoint sp = new StarPoint();
			sp.Size = data.GetSize(); 
			sp.Pos = data.GetCoord();
			sp.Type = data.GetType() ;
			sp.idx = data.GetNumber() ;
			CreatePoint(sp, false);
			m_Points.Add(data.GetNumber(), sp) ;
			
			int nParentNumber = data.GetParentNo() ;
			if(nParentNumber != -1)
			{
				// The parent end is rebuilt from the child's data; the line is parented to the
				// child's page, using sp.Type.
				StarPoint ep = new StarPoint();
				ep.Size = data.GetParentStarSize();
				ep.Pos = data.GetParentStarsCoord();
				ep.Type = data.GetParentStarType() ;

				StarLine line = CreateLine(sp, ep, false);

				string strIndex = data.GetParentNo().ToString() + "-" + data.GetNumber().ToString() ;
				m_Lines.Add(strIndex, line) ;
			}
		}
    }

	private string GetFunctionName(int func)
	{
		string funcName = string.Empty ;
		// Reads column 1 of the public effects row, or returns an empty string when no row exists
		// for the id.
		WDBSheetLine effect = CDataMgr.PublicEffects.GetData(func) ;
		if(effect != null)
		{
			funcName = (string)(effect.GetData(1)) ;
		}
		return funcName ;
	}
    #endregion

	#region 刷新
    void Refresh()
    {
		ArrayList starList = Client.StarMgr.GetStarList() ;
		for(int i = 0 ; i < starList.Count ; i++)
		{
			Star data = starList[i] as Star ;
			if(data != null)
			{
				// Every point is hidden first, then active stars and the lines into them are shown
				// again; lines are not hidden here.
				m_Points[data.GetNumber()].SetActive(false) ;//将所有点设置为未激活
				if(data.IsActive())
				{
					m_Points[data.GetNumber()].SetActive(data.IsActive()) ;
					
					if(data.GetParentNo() != -1)
					{
						string strIndex = data.GetParentNo().ToString() + "-" + data.GetNumber().ToString() ;
						m_Lines[strIndex].SetActive(data.IsActive()) ;
					}
				}
			}
		}
		
		lbl_Stone_1.text = string.Format("{0:d}", Client.StarMgr.GetStone()) ;
		
		// Colliders and touch handlers are refreshed before re-running the selection animation for
		// mCurAnimPoint.
		SetPagePointBeTouch() ;
		RadioAnim(mCurAnimPoint) ;
	}

	private void SetPagePointBeTouch()
	{
		for(int i = 1 ; i < mPageCount + 1; i++)
		{
			if(!BeFullLight(i))//判断整个页面是否激活
			{
				continue ;
			}			
			
			for(int j = 0 ; j < mPages[i - 1].transform.GetChildCount() ; j++)//获取当前页面的所有点
			{
				StarPointClickController point = mPages[i - 1].transform.GetChild(j).GetComponent<StarPointClickController>() ;
				
				if(point == null)
				{
					continue ;
				}
				BoxCollider box = point.transform.GetComponent<BoxCollider>() ;
				// Lit pages get colliders enabled and z set to -1, bringing their stars forward to
				// receive touches.
				if(!box.enabled)
				{
					box.enabled = true ;
				}
				
				Vector3 pos = point.transform.localPosition ;
				pos.z = -1 ;
				if(!HasChangeTpye(i))
				{
					mEnabedType.Add(i) ;
				}
				point.transform.localPosition = pos ;//提升z轴坐标
				
				//被触摸后的回调函数
				point.SetHandle((int idx) => {
					mCurAnimPoint = idx ;
					RadioAnim(idx) ;
                    if(mUpContro.UpZTishiLbl.gameObject.active)
                        ChooseBottomUI(Client.StarMgr.GetStar(mCurAnimPoint).GetType(), true);
				}) ; 								
			}
		}
	}

	/// <summary>
	/// Linear search of mEnabedType; returns false for an empty list.
	/// </summary>
	private bool HasChangeTpye(int type)
	{
		bool bHas = false ;
		if(mEnabedType.Count > 0)
		{
			for(int i = 0 ; i < mEnabedType.Count ; i++)
			{
				if(mEnabedType[i] == type)
				{
					bHas = true ;
					break ;
				}
			}
		}
		return bHas ;
	}

	private void ChangePointBoxState(int type)
	{
		// Types already recorded are skipped whole, including their texture updates.
		if(HasChangeTpye(type))//改变过的类型就不改变了
		{
			return ;
		}
		for(int j = 0 ; j < mPages[type - 1].transform.GetChildCount() ; j++)//获取当前页面的所有点
		{
			StarPointClickController point = mPages[type - 1].transform.GetChild(j).GetComponent<StarPointClickController>() ;
			
			if(point == null)
			{
				continue ;
			}
            if (Client.StarMgr.BeFullLevel(point.pointIdx))
                point.ChangePointTex(point.pointIdx, true);
			BoxCollider box = point.transform.GetComponent<BoxCollider>() ;
			
			if(box != null)
			{
				// Only a lit type has its colliders enabled, is recorded and has its stars brought
				// forward.
				if(BeFullLight(type))//判断整个页面是否激活
				{					
					if(!HasChangeTpye(type))
					{
						mEnabedType.Add(type) ;
					}
					box.enabled = true ;
					point.transform.localPosition = new Vector3(point.transform.localPosition.x, 
					                                         point.transform.localPosition.y, -1) ;
				}
			}	
		}
	}

	private bool RadioAnim(int idx)
	{
		Star data = Client.StarMgr.GetStar(idx) ;

		
		if(data != null)
		{
			// Nothing happens unless the star's type is lit and its point exists.
			if(BeFullLight(data.GetType()) && m_Points.ContainsKey(idx))
			{
				m_Points[idx].PlayAnimUntill(true) ;//播放动画

				for(int j = 0 ; j < mPageCount; j++)
				{
					for(int i = 0 ; i < mPages[j].transform.GetChildCount() ; i++)
					{
						StarPointClickController point = mPages[j].transform.GetChild(i).GetComponent<StarPointClickController>() ;

						if(point != null)
						{
							// Stops the first other point whose animation object is active and
							// returns true; false means no other animation was stopped.
							if(point.pointIdx != idx && point.AnimGo.active)
							{
								point.DisableAnim() ;
								return true ;
							}
						}
					}
				}
			}
		}

		
		return false ;
	}

	private bool BeFullLight(int type)
	{
		// Below the opening level no type counts as lit.
		if(Client.ClientRole.level < Client.StarMgr.OpenUpgradeLv)
		{
			return false ;
		}

		ArrayList starList = Client.StarMgr.GetStarList() ;
		for(int i = 0 ; i < starList.Count ; i++)
		{
			Star data = starList[i] as Star ;
			if(data != null)
			{
				if(data.GetType() == type)
				{
					// An active star of the type counts when the next list entry has no parent,
					// starting a new chain, or when it is the list's last entry.
					if(data.IsActive() && i < starList.Count - 1)
					{
						Star nextData = starList[i + 1] as Star ;
						if(nextData != null)
						{
							if(nextData.GetParentNo() == -1)
							{
								return true ;
							}
						}
					}
					if(data.IsActive() && i == starList.Count - 1)
					{
						return true;
					}
				}
			}
		}
		return false ;
	}

	private void ChooseBottomUI(int type, bool bShow)
	{
		// Acts only for types that can upgrade or are lit; bShow true shows the normal panel and
		// hides the stone, total and hint labels.
		if(Client.StarMgr.BeUpgrade(type) || BeFullLight(type))
		{
			mUpContro.SetNomalVisible(bShow) ;
			lbl_Stone.gameObject.SetActiveRecursively(!bShow) ;
			lbl_Stone_1.gameObject.SetActiveRecursively(!bShow) ;
			lbl_CurAllGet.gameObject.SetActiveRecursively(!bShow) ;
			lbl_CurAllGet_1.gameObject.SetActiveRecursively(!bShow) ;
			mUpContro.UpZTishiLbl.gameObject.SetActiveRecursively(!bShow) ;
			// Both branches reduce to showing the SetResanceVisible panel exactly when
			// BeUpgradeone(type) is true: bShow false with BeUpgradeone true takes the else branch
			// and passes true.
			if(Client.StarMgr.BeUpgradeone(type) == bShow)
			{
				mUpContro.SetResanceVisible(bShow) ;
			}
			else
			{
				mUpContro.SetResanceVisible(!bShow) ;
			}
		}
	}
	#endregion

	#region 外部调用接口
	//播放 七彩特效
	public void PlayFullUpgradeAnimation(int id)
	{
		int type = Client.StarMgr.GetStar(id).GetType() ;
		// The sweep, delayed half a second, runs only when the manager reports the whole type
		// fully upgraded.
		if(Client.StarMgr.BeFullUpgrade(type))
		{
			StartCoroutine(PlayUpGradeAnim(type)) ;
		}
	}
	#endregion
	#region 绑定指向下一个升级点按钮
	void OnNextUpgradeBtn()
	{
		mUpContro.SetNextBtnHandle(()=>{

			// The button only acts while the selected star is on the shown page.
			if(Client.StarMgr.GetStar(mCurAnimPoint).GetType() == pageController.GetLastPage()+1)
			{
				mCurAnimPoint += 1;
				int type = Client.StarMgr.GetStar(mCurAnimPoint - 1).GetType();
				// Wraps at the type's end: with points 9 to 16, stepping from 16 gives 17, which
				// resets to 9.
				if(mCurAnimPoint - 1 == Client.StarMgr.GetMaxStarPoints(type))
				{
					mCurAnimPoint = Client.StarMgr.GetMinStarPoints(type);
				}
				RadioAnim(mCurAnimPoint);
				return ;
			}
		});
	}

	IEnumerator PlayUpGradeAnim(int type)
	{
		yield return new WaitForSeconds(0.5f) ;
		SetEffect(type) ;
	}
	#endregion


	#region 界面翻页事件
	/// <summary>
	/// The page argument is unused; Refresh recomputes every page.
	/// </summary>
	void OnTurnPage(int page)
	{
		
		Refresh() ;
	}
	#endregion
	
    #region 网络事件
    void CloseOnDisconnect()
    {
		m_bConnect = false ;
    }
    #endregion

    /// <summary>
    /// Subscribed in OnEnable but has no body; Update reads protection rates from StarMgr each
    /// frame.
    /// </summary>
    void OnUpdateStarPro()
    {
    }

    void ShouldPageVisible()
    {
        foreach (GameObject page in mPages)
        {
            // Keeps pages near the viewport active. With clip width 960, a page at x = 700 gives
            // 700 - 400 - 480 = -180 and stays on; x = 1000 gives 120 and is turned off.
            var left = Mathf.Abs(PagePanel.transform.InverseTransformPoint(page.transform.position).x) - 400 - PagePanel.clipRange.z / 2;
            if ( left < 0)
            {
				if(!page.active)
				{
                	page.SetActiveRecursively(true);
				}
            }
            else
            {
				if(page.active)
				{
               		page.SetActiveRecursively(false);
				}
				
            }
        }
    }
}
