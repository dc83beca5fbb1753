/*
 * Places a spawned character in the scene and starts its entry animation. Init applies a scale,
 * picks a target from the scene's friendly objects if none is set, and dispatches on the EInitType
 * value to grid placement or to random placement just outside the right or left edge of the move
 * range. Random placement also reports the spawn through CClientSendMessage when IsSendMsg is set.
 * SetInitData must supply the grid origin and cell size before the row-and-column FixureInit is
 * used. InitPositionMsg applies a position and target received as a message.
 */
using UnityEngine;
using EasyMotion2D;

public class InitControl : ControlActionBase
{
	/// <summary>
	/// Grid origin and cell size from SetInitData, read only by FixureInit(row, column).
	/// </summary>
	float m_fBottom;
	float m_fLeft;
	float m_fCellWidth;
	float m_fCellHeight;
	
	ModelGameObject m_TargetObj ;//攻击目标的对象索引
	Camera2D m_Camera2D;
	/// <summary>
	/// Level move range; when it is null, random placement uses the 2D camera's screen edges
	/// instead.
	/// </summary>
	MoveRange m_Range;
	MoveControl m_CMove;
	
	private string m_sInitAction = "enter";
	private string m_sStandAction = "stand";
	
	#region PRIVATE_FUNCTION
	/// <summary>
	/// Calls Start itself before caching components. It then reads the 2D camera from
	/// SceneControl.mSelf, so that object must already exist when this component wakes.
	/// </summary>
	void Awake()
	{
		Start();
		if (m_aActionControl == null)
		{
			m_aActionControl = GetComponent<ActionControl>();
		}
		if (m_CMove == null)
		{
			m_CMove = GetComponent<MoveControl>();
		}
		m_Camera2D = SceneControl.mSelf.m_Camera2D;
		SetRange();
	}	

    //this is a moveRange of role
    public void SetRange()
    {
        m_Range = LevelMgr.gMoveRange;
    }

    //Init for monster
   public void SetInitData(ModelGameObject targetObj, float top, float bottom, float left, float right, float cellWidth, float cellHeight)
	{
		m_fBottom = bottom;
		m_fLeft = left;
		m_fCellWidth = cellWidth;
		m_fCellHeight = cellHeight;
		m_TargetObj = targetObj;
	}
	
	/// <summary>
	/// A zoom of zero or less leaves the scale unchanged; a type not handled by the switch leaves
	/// the position untouched.
	/// </summary>
	public void Init(int type, int orderId, int row, int column, float zoom)
	{
		if (this.m_aActionControl == null)
		{
			m_aActionControl = GetComponent<ActionControl>();
		}
		if (m_aActionControl != null && zoom > 0)
		{
			m_aActionControl.Scale = zoom;
		}
		if (m_TargetObj == null)
		{
			SetTargetObj();
		}
		switch (type)
		{
			case EInitType.TYPE_RANDOM_RIGHT_LEFT:
				RandomRightLeft(orderId);
				break;
			case EInitType.TYPE_FIXED:
				FixureInit(row, column);
				break;
			case EInitType.TYPE_RANDOM_RIGHT:
				RandomRight(orderId);
				break;
		}
	}
	
	/// <summary>
	/// The speed must be set before BeginMove so the move toward stop uses it.
	/// </summary>
	public void MoveEnter(Point stop, float speed)
	{
		m_CMove.m_fSpeed = speed;
		m_CMove.BeginMove(0, stop, Vector3.zero, null);
	}
	
	public void PositionEnter(Vector3 position, int dir)
	{
		transform.position = position;
		Vector3 dirVec = Vector3.zero;
		dirVec.y = 1;
		dirVec.x = dir;
		if (position.x < transform.position.x)
		{
			dirVec.x = -1;
		}
		m_aActionControl.Init(m_sInitAction, dirVec, 0f, null, null);
	}
    #endregion

	#region PUBLIC_FUNCTION
    //Fixured,按行列格子生成
    public void FixureInit(int row, int column)
	{
		Vector3 position = transform.position;
		// Centres the character in its cell. Example: left 0, width 100 and column 3 give 0 + 200
		// + 50 = 250.
		position.x = m_fLeft + (column - 1) * m_fCellWidth + m_fCellWidth / 2;
		position.y = m_fBottom + (row - 1) * m_fCellHeight + m_fCellHeight / 2;
		transform.position = position;
		if (m_aActionControl != null)
		{
			Vector3 dirVec = Vector3.zero;
			dirVec.x = 1;
			if (m_TargetObj != null)
			{
				// Faces left when the target is left of the cell, otherwise right.
				if (m_TargetObj.GObject.transform.position.x < position.x)
				{
					dirVec.x = -1;
				}
			}
			m_aActionControl.Init(m_sInitAction, dirVec, 0f, null, null);
		}
	}

    /// <summary>
    /// Takes the grid directly instead of using the SetInitData values, and faces along dir without
    /// consulting a target.
    /// </summary>
    public void FixureInit(int dir, float left, float bottom, float cellWidth, float cellHeight, int row, int column)
	{
		Vector3 position = transform.position;
		position.x = left + (column - 1) * cellWidth + cellWidth / 2;
		position.y = bottom + (row - 1) * cellHeight + cellHeight / 2;
		transform.position = position;
		if (m_aActionControl != null)
		{
			Vector3 dirVec = Vector3.zero;
			dirVec.x = dir;
			dirVec.y = 1;
			m_aActionControl.Init(m_sInitAction, dirVec, 0f, null, null);
		}
	}
	
	//随机左右
	public void RandomRightLeft(int orderId)
	{
		// The integer Random.Range excludes the upper bound, so type is 1 (spawn left) or 2 (spawn
		// right) with equal odds.
		int type = Random.Range(1,3);
		Vector3 dirVec = Vector3.zero;
		if (type == 1)
		{
			RandomLeft(orderId);
			dirVec.x = 1;
		}
		else
		{
			RandomRight(orderId);
			dirVec.x = -1;
		}
	}
	
	//右边生成
    public void RandomRight(int orderId)
   {
		if (m_TargetObj == null)
		{
			SetTargetObj();
		}
		if (m_TargetObj != null)
		{
			Vector3 position = transform.position;
			// y is random within the action control's range, kept 50 inside its top and bottom.
			position.y = Random.Range(m_aActionControl.m_Range.bottom + 50, m_aActionControl.m_Range.top - 50);
			float right = 0f;
			if (m_Range != null)
			{
				right = m_Range.right;
			}
			else
			{
				right = m_Camera2D.transform.position.x + m_Camera2D.screenWidth / 2;
			}
			Vector3 dirVec = Vector3.zero;
			// Spawns 80 to 150 units past the right edge, facing left to walk in; for example,
			// with right = 1000, x falls between 1080 and 1150.
			position.x = Random.Range(right + 80, right + 150);
			dirVec.x = -1;
			if (m_aActionControl != null)
			{
				m_aActionControl.Stand(m_sStandAction, dirVec);
			}
			transform.position = position;
			m_aActionControl.UpdateDepth();
			if (IsSendMsg)
			{
				// In TYPE_PVEMORE the spawn is reported only when this client is the PveMore
				// server; in other scene types it is always reported.
				if (m_sSceneControl.SceneType == GameType.TYPE_PVEMORE)
				{
					if (Client.CurrentScene.IsPveMoreServer)
					{
						CClientSendMessage.SendPveAddMonster(m_sSceneControl.GetJMonstersIndex(), SessionId, Data.Id, orderId, m_TargetObj.SessionId, this.transform.position, Mathf.FloorToInt(dirVec.x));
					}
				}
				else
				{
					CClientSendMessage.SendPveAddMonster(m_sSceneControl.GetJMonstersIndex(), SessionId, Data.Id, orderId, m_TargetObj.SessionId, this.transform.position, Mathf.FloorToInt(dirVec.x));
				}
			}
		}
    }
	
	//左边生成
    public void RandomLeft(int orderId)
    {
		if (m_TargetObj == null)
		{
			SetTargetObj();
		}
		if (m_TargetObj != null)
		{
			Vector3 position = transform.position;
			position.y = Random.Range(m_aActionControl.m_Range.bottom + 50, m_aActionControl.m_Range.top - 50);
			float left = 0f;
			if (m_Range != null)
			{
				left = m_Range.left;
			}
			else
			{
				left = m_Camera2D.transform.position.x - m_Camera2D.screenWidth / 2;
			}
			Vector3 dirVec = Vector3.zero;
			// Mirrors RandomRight: 80 to 150 units past the left edge, facing right.
			position.x = Random.Range(left - 150, left - 80);
			dirVec.x = 1;
			if (m_aActionControl != null)
			{
				m_aActionControl.Stand(m_sStandAction, dirVec);
			}
			transform.position = position;
			m_aActionControl.UpdateDepth();
			if (IsSendMsg)
			{
				if (m_sSceneControl.SceneType == GameType.TYPE_PVEMORE)
				{
					if (Client.CurrentScene.IsPveMoreServer)
					{
						CClientSendMessage.SendPveAddMonster(m_sSceneControl.GetJMonstersIndex(), SessionId, Data.Id, orderId, m_TargetObj.SessionId, this.transform.position, Mathf.FloorToInt(dirVec.x));
					}
				}
				else
				{
					CClientSendMessage.SendPveAddMonster(m_sSceneControl.GetJMonstersIndex(), SessionId, Data.Id, orderId, m_TargetObj.SessionId, this.transform.position, Mathf.FloorToInt(dirVec.x));
				}
			}
		}
    }

	public void SetTargetObj(ModelGameObject targetObject)
	{
		m_TargetObj = targetObject;
	}
	
	public void SetTargetObj()
	{
        // With no friendly objects the target is left as it was. Otherwise one random index is
        // tried; if that object is dead, the target stays null and no other object is tried.
        if (m_sSceneControl.FriendGamObjs.Count > 0)
        {
            m_TargetObj = null;
            //随机找出一个目标
            int needIndex = Random.Range(0, m_sSceneControl.FriendGamObjs.Count);
            int i = 0;
            foreach (ModelGameObject go in m_sSceneControl.FriendGamObjs.Values)
            {
                if (i == needIndex && go.CAction.CurrStatus != (int)ActionStatus.Death)
                {
                    m_TargetObj = go;
                    break;
                }
                ++i;
            }
        }
	}
	
	public void InitPositionMsg(long targetSession, Vector3 position, int dir)
	{
		// The target is replaced only when the session is known. The position is applied as a
		// local position, not a world position.
		if (m_sSceneControl.FriendGamObjs.ContainsKey(targetSession))
		{
			m_TargetObj = m_sSceneControl.FriendGamObjs[targetSession];
		}
		if (m_aActionControl != null)
		{
			Vector3 dirVec = Vector3.zero;
			dirVec.x = dir;
			dirVec.y = 1;
			m_aActionControl.Init(m_sInitAction, dirVec, 0f, null, null);
		}
		transform.localPosition = position;
		m_aActionControl.UpdateDepth();
	}
	
	#endregion
}
