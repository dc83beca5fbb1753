/*
 * One page of the server list, holding up to maxCount entries in a three-column grid. initServer
 * takes a start index into the shared server list, creates nodes from there and returns the next
 * unused index for the following page. Clicking a server button reaches OnChooseServer through
 * UIRadioButton user data, and the node is passed on to LoginUIController.
 */
using UnityEngine;

public class ServerPage : MonoBehaviour {

	private LoginUIController loginUI;
	public Transform serverLocat;
	public GameObject serverBtn;
	public GameObject serverNotic;
	private GameObject[] mNodeGameObject;
	private ServerlistAnalyse mList;
	private int serverListCount;
	private int serverListHorizontalSpace=248;
	private int serverListVerticalSpace=88;
	private readonly int maxCount = 12;
	private UIDragXPage dragxpage;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	
	
	public int initServer ( LoginUIController loginui, ServerlistAnalyse list, Transform tf, int total, int start ){
		loginUI = loginui;
		mList = list;
		dragxpage = this.gameObject.GetComponent<UIDragXPage>();
		dragxpage.target = tf;
		dragxpage.pageSize =746;
		dragxpage.pageCount =total;
		
		// With 30 servers, start 12 creates nodes 12..23 and returns 24; start 24 creates six
		// nodes and returns 30.
		int a = start;
		mNodeGameObject = new GameObject[maxCount];
		int i = 0;
		while ( a < mList.serverList.Count )
		{
			mNodeGameObject[i] = AddServerListNode( (ServerNode)mList.serverList[a] );
			i ++;
			a++;
			if (i==maxCount)
				break;
		}
		return a;
	}
	
	GameObject AddServerListNode( ServerNode node )
	{
		string param = loginUI.serverText(node);
		// Servers for which ServerActivated returns 2 get a notice object without radio-button
		// wiring.
		if (loginUI.ServerActivated(node)==2)
		{
			GameObject goNoticService=NGUITools.AddChild(serverLocat.gameObject, serverNotic);
			// serverListCount counts nodes on this page only. Node 4 lands in column 1, row 1, at
			// x = 248, y = -88.
			goNoticService.transform.localPosition = new Vector3 (serverListCount%3*serverListHorizontalSpace, -(serverListCount/3)*serverListVerticalSpace, 0);
			goNoticService.GetComponentInChildren<UILabel>().text = param;
			serverListCount++;
			return goNoticService;
		}
		else
		{
			GameObject goservice=NGUITools.AddChild(serverLocat.gameObject, serverBtn);
			goservice.transform.localPosition = new Vector3 (serverListCount%3*serverListHorizontalSpace, -(serverListCount/3)*serverListVerticalSpace, 0);
			goservice.GetComponentInChildren<UILabel>().text = param;
			
			UIRadioButton button = goservice.GetComponent<UIRadioButton>();
			// The button sends OnChooseServer to this page, with the node as its argument.
			button.user_data = node;
			button.user_data_recvs = new GameObject[1];
			button.user_data_recvs[0] = this.gameObject;
			button.user_data_send_name = "OnChooseServer";
			serverListCount++;
			return goservice;
		}

	}
	
	void OnChooseServer(object data)
	{
		loginUI.currentServer( (ServerNode)data );
	} 

}
