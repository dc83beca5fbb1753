/*
 * Static manager of the level scene root, which is always looked up by the name "Scene" with
 * GameObject.Find. Its children are found by the names Near, Middle and Far. Load instantiates a
 * level prefab under that name, trims animation outside the editor, and then calls UpdateScene.
 * UpdateScene places the Middle and Far layers in parallax from the Camera2D position and
 * remembers their positions and the MoveRange bounds in static fields. When Load is called again
 * for the same level while the scene still exists, UpdateScenePost restores those saved values.
 * Save lowers the layers' update rates and returns the root.
 */
using UnityEngine;

public class LevelMgr 
{
	const string Scene = "Scene";
	const string Near = "Near";
	const string Middle = "Middle";
	const string Far = "Far";
	
	public static string LevelName = null;
	/// <summary>
	/// Refreshed from the Near node by UpdateScene and UpdateScenePost.
	/// </summary>
	public static MoveRange gMoveRange = null;
	public static NearRange gNearRange = null;

	static Vector3 m_SceneVet = Vector3.zero;
	static Vector3 m_NearVet = Vector3.zero;
	static Vector3 m_MiddleVet = Vector3.zero;
	static Vector3 m_FarVet = Vector3.zero;
	
	/// <summary>
	/// Horizontal bounds copied from MoveRange by UpdateScene and written back by UpdateScenePost.
	/// </summary>
	static int m_left = 0;
	static int m_right = 0;
		
	/// <summary>
	/// Builds an empty scene: a root with DepthModify, a Near child with MoveRange and NearRange,
	/// and a Middle child with a Scroll set to 0.8 horizontal and 0.1 vertical.
	/// </summary>
	public static void Create()
	{
		Close();
		
		GameObject Scenenode = new GameObject(Scene);
		Scenenode.AddComponent("DepthModify");
		
		GameObject nearnode = new GameObject(Near);
		nearnode.AddComponent("MoveRange");
		nearnode.AddComponent("NearRange");			
		nearnode.transform.parent = Scenenode.transform;
		
		GameObject middlenode = new GameObject(Middle);
		Scroll scroll = middlenode.AddComponent("Scroll") as Scroll;
		scroll.m_ScrollSpeedX = 0.8f;
		scroll.m_ScrollSpeedY = 0.1f;
		middlenode.transform.parent = Scenenode.transform;			
	}
	public static void Close()
	{
		GameObject node = GameObject.Find(Scene);
		
		if(node!=null)
		{
			// DestroyImmediate is used so that a later Find(Scene) in the same frame, as in Load,
			// cannot return the old root. Ordinary Destroy is deferred to the end of the frame.
			GameObject.DestroyImmediate(node);			
			System.GC.Collect();			
		}
		LevelName = null;
	}
	
	/// <summary>
	/// Uses deferred Destroy, so the old root is still found by name until the frame ends.
	/// </summary>
	public static void CloseMap()
	{
		GameObject node = GameObject.Find(Scene);
		
		if(node!=null)
		{
			GameObject.Destroy(node);			
		}
		LevelName = null;
	}
	
	/// <summary>
	/// Only direct children of the named node are changed; deeper descendants are not.
	/// </summary>
	static void SetUpdateMode(string str,EasyMotion2D.SpriteRendererUpdateMode mode)
	{
		GameObject node = GameObject.Find(str);

		if(node != null)
		{
			Transform rander = node.transform;
			
			for (int i=0;i< rander.GetChildCount();i++)
			{
			    Transform child = rander.GetChild(i);
				GameObject childNode = child.gameObject;
				EasyMotion2D.SpriteRenderer spriteRenderer =  childNode.GetComponent<EasyMotion2D.SpriteRenderer>();                    
				
				if(spriteRenderer !=null)
				{							    					
					spriteRenderer.updateMode = mode;
				}
			}
		}
		
	}
			
	static void RemoveAnimation(string node)
	{
		GameObject node2 = GameObject.Find(node);
		
		if(node2 != null)
		{
			Transform rander = node2.transform;
			for (int i=0;i< rander.GetChildCount();i++)
			{
			    Transform child = rander.GetChild(i);
				GameObject childNode = child.gameObject;
				EasyMotion2D.SpriteAnimation spriteRenderer =  childNode.GetComponent<EasyMotion2D.SpriteAnimation>();                    
				
				if(spriteRenderer !=null)
				{							    					
					// Destroy is deferred, so the child count and indices stay stable while this
					// loop runs.
					GameObject.Destroy(childNode);					
				}
			}
		}
	}
	
	public static void SetAnimateMode(string str)
	{
		GameObject node = GameObject.Find(str);
		if(node != null)
		{
			Transform rander = node.transform;
			for (int i=0;i< rander.GetChildCount();i++)
			{
			    Transform child = rander.GetChild(i);
				GameObject childNode = child.gameObject;
				EasyMotion2D.SpriteAnimation spriteRenderer =  childNode.GetComponent<EasyMotion2D.SpriteAnimation>();                    
				
				if(spriteRenderer !=null)
				{							    					
					spriteRenderer.animateOnlyIfVisible = true;
					spriteRenderer.autoApplyAfterUpdate = true;
					spriteRenderer.playAutomatically = true;
					spriteRenderer.updateMode = EasyMotion2D.SpriteRendererUpdateMode.SkipFrame;										
				}
			}
		}		
	}
	
	public static bool  Load(string strLevel, GameObject prefab = null)
	{
		GameObject obj = GameObject.Find(Scene);
		
		// The same level with a live root means no reload; only the saved positions and bounds are
		// put back.
		if(LevelName == strLevel && obj!=null)
		{
			UpdateScenePost();
			return true;
		}
		Close();		
		
		if(prefab == null)
			prefab = Resources.Load(strLevel) as GameObject;
		
		if(prefab == null)
			return false;
		
		GameObject newinst = GameObject.Instantiate(prefab) as GameObject;
		// The clone is renamed so that every later Find(Scene) resolves to it.
		newinst.name = Scene;
		m_SceneVet = newinst.transform.position;
			
		if(!Application.isEditor)
		{
			DepthModify depthModify= newinst.GetComponent<DepthModify>();
			if(depthModify != null)
				GameObject.Destroy(depthModify);
			
		    SetUpdateMode(Near,EasyMotion2D.SpriteRendererUpdateMode.AlwaysIfVisible );
			// On single-core devices, the children of Middle and Near that have a SpriteAnimation
			// are removed entirely.
			if(SystemInfo.processorCount == 1)
			{
				RemoveAnimation(Middle);
				RemoveAnimation(Near);
			}
		}
		
		LevelName = strLevel;
		UpdateScene();
		
		return true;
	}
	
	static void UpdateScenePost()
	{
		GameObject node = GameObject.Find(Scene);
		
		if(node!=null)
		{
			node.transform.position = m_SceneVet;			
		}
		node = GameObject.Find(Near);
		if(node!=null)
		{	
			node.transform.position = m_NearVet;		
			gMoveRange = node.GetComponent<MoveRange>() ;
			if(gMoveRange!= null)
			{
				gMoveRange.left = m_left; 
				gMoveRange.right = m_right;
			}
			gNearRange = node.GetComponent<NearRange>() ;
		}
		
		node = GameObject.Find(Middle);
		if(node!=null)
		{	
			node.transform.position = m_MiddleVet;			
		}
		
		node = GameObject.Find(Far);
		if(node!=null)
		{	
			node.transform.position = m_FarVet;			
		}		
	}
	
	/// <summary>
	/// Does nothing without a GameObject named "Camera2D".
	/// </summary>
	public static void UpdateScene()
	{
		GameObject camer = GameObject.Find("Camera2D");
		
		if(camer !=null)
		{
			EasyMotion2D.Camera2D comp = camer.GetComponent<EasyMotion2D.Camera2D>() ;
			Vector3 pos = comp.transform.position;

			GameObject near = GameObject.Find(Near);
			if(near != null)
			{		
				m_NearVet = near.transform.position;			
				gMoveRange = near.GetComponent<MoveRange>() ;
				if(gMoveRange!= null)
				{
					m_left = gMoveRange.left; 
					m_right = gMoveRange.right;
				}
				gNearRange = near.GetComponent<NearRange>() ;
			}
			
			GameObject middle = GameObject.Find(Middle);
			if(middle != null)
			{		
				Scroll scroll = middle.GetComponent<Scroll>() ;
				// The layer trails the camera's left and bottom edge at the Scroll speeds, and y
				// is clamped to 0 to 20. For a camera x of 1480 and a width of 960, x = (1480 -
				// 480) * 0.8 = 800.
				middle.transform.position = new Vector3((pos.x - comp.screenWidth*0.5f)*scroll.m_ScrollSpeedX ,Mathf.Clamp((pos.y -comp.screenHeight*0.5f)*scroll.m_ScrollSpeedY,0,20),0);			
			    m_MiddleVet = middle.transform.position;
			}
			
			GameObject far = GameObject.Find(Far);
			if(far != null)
			{		
				// Far tracks the camera's left edge exactly, with y fixed at 0.
				far.transform.position = new Vector3(pos.x - comp.screenWidth*0.5f,0,0);
				m_FarVet = far.transform.position;
			}
				
		}
	}
	
	/// <summary>
	/// Returns null when no root exists. Far and Middle stop updating, and Near drops to SkipFrame.
	/// </summary>
	public static GameObject Save()
	{
		GameObject obj = GameObject.Find(Scene);
		if(obj != null)
		{
		    SetUpdateMode ( Far , EasyMotion2D.SpriteRendererUpdateMode.Never);
		    SetUpdateMode (Middle,EasyMotion2D.SpriteRendererUpdateMode.Never);
		    SetUpdateMode (Near,EasyMotion2D.SpriteRendererUpdateMode.SkipFrame);
			SetAnimateMode(Middle);
			SetAnimateMode(Near);
		}
		return obj;
	}
}
