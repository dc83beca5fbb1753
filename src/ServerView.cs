/*
 * Builds the paged server list on the login screen. Start fetches the list from LoginUIController,
 * and initPage works out how many pages of maxCount servers are needed and adds one ServerPage per
 * page to the page controller. The arrow handlers then step through those pages. listIndex carries
 * the next server index from one page's initServer call to the next, so pages must be added in
 * order.
 */
using UnityEngine;

public class ServerView : MonoBehaviour {
	
	private LoginUIController loginUI;
	
	public UIPageController pageController;
	
	public GameObject serverPage;
	
	private GameObject[] mNodeGameObject;
	
	private ServerlistAnalyse mList;
	
	public readonly int maxCount = 12;
	/// <summary>
	/// 前一页按钮
	/// </summary>
	public GameObject m_PreButton;
	/// <summary>
	/// 后一页按钮
	/// </summary>
	public GameObject m_NextButton;
	
	//当前页
	private int page;
	//总页数
	private int totalPage;
	private int listIndex;
	
	void Awake()
	{

	}
	
	// Use this for initialization
	void Start () 
	{
		// The view stays empty when ClientInitController.bundleManager is null.
		if(ClientInitController.bundleManager != null)
		{
			loginUI = GameObject.Find("LoginUI").GetComponent<LoginUIController>();

			mList = loginUI.getServerList();
			
			initPage();
		}	
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	
	void initPage()
	{
		// totalPage is a ceiling division: 25 servers give 25/12 = 2 plus 1 for the remainder, so
		// 3 pages; 24 servers give exactly 2, and 0 servers give 0.
		int totalserver = mList.serverList.Count;
		
		//计算总页数
		totalPage = totalserver / maxCount + ( (totalserver % maxCount) == 0 ? 0 : 1 );


		//初始化按钮，开始只能向后看
		m_PreButton.GetComponent<UIImageButton>().enable = false;
		m_NextButton.GetComponent<UIImageButton>().enable = false;
		// With one page or none, both arrows are hidden entirely.
		if ( 1 < totalPage )
		{
			m_NextButton.GetComponent<UIImageButton>().enable = true;
		} else
		{
			m_PreButton.gameObject.SetActiveRecursively(false);
			m_NextButton.gameObject.SetActiveRecursively(false);
		}
		mNodeGameObject = new GameObject[totalPage];
		for ( int i = 0; i < totalPage; i++ ){
			mNodeGameObject[i] = AddPage();
		}
		//初始化时保证现实从0页开始
		if ( 1 < totalPage )
		{
			// Pages after the first are left inactive, so only page 0 shows at start.
			for ( int i = 1; i < totalPage; i++ )
			{
				mNodeGameObject[i].gameObject.SetActiveRecursively(true);
				mNodeGameObject[i].gameObject.SetActiveRecursively(false);
			}
		}
	}
	
	private GameObject AddPage ()
	{
		GameObject page = UIAddPage.AddOnePage( pageController, serverPage, 746 );
		ServerPage svp = page.GetComponent<ServerPage>();
		// Each ServerPage receives totalPage as its pageCount, so totalPage must be computed
		// before the first AddPage.
		listIndex = svp.initServer(loginUI,mList,pageController.transform,totalPage,listIndex);
		
		return page;
	}
	
	//开始游戏
	void OnChooseServer(object data)
	{
		// Unlike ServerPage, this handler also calls loginUI.OnChooseServer after setting the
		// current server.
		loginUI.currentServer( (ServerNode)data );
		loginUI.OnChooseServer(data);
	} 
	#region 翻页功能

	/// <summary>
	/// 初始化下一页按钮
	/// </summary>
	private void initPageBtn()
	{
		m_PreButton.GetComponent<UIImageButton>().enable = true;
		m_NextButton.GetComponent<UIImageButton>().enable = true;
		// Clamps page into 0..totalPage-1, disabling Pre on the first page and Next on the last.
		if(page<0||page == 0)
		{
			m_PreButton.GetComponent<UIImageButton>().enable = false;
			page = 0;
		}
		if(page>=totalPage-1)
		{
			m_NextButton.GetComponent<UIImageButton>().enable = false;
			page = totalPage-1;
		}
	}
	/// <summary>
	/// 响应上一页按钮
	/// </summary>
	private void OnPrePage()
	{
		// Steps back from the controller's current page; from page 0 the result -1 is clamped back
		// to 0.
		page = pageController .GetLastPage();
		page--;
		Debug.Log("pre page : " + page);
		//新的一页
		initPageBtn();
		if (page >= 0)
			pageController.SimulatorOnClickTurnPageWithoutButton(page);
	}
	/// <summary>
	/// 响应下一页按钮
	/// </summary>
	private void OnNextPage()
	{
		page = pageController.GetLastPage();
		page++;
		Debug.Log("next page : " + page);
		//新的一页
		initPageBtn();
		if (page <= totalPage-1)
			pageController.SimulatorOnClickTurnPageWithoutButton(page);
	}
	
	#endregion
	private void OnClose()
	{
		Destroy ( this.gameObject );
	}
}
