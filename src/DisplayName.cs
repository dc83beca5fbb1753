/*
 * Keeps a character's name label above the character on screen and switches its text every five
 * seconds between a knight title and the level. Each frame the target's world position gets a
 * per-profession offset and is then mapped through the 2D camera to screen space and back through
 * the UI camera. SetCamera and SetName must both be called before the label can follow anything.
 */
using UnityEngine;

public class DisplayName : MonoBehaviour 
{
	private ModelGameObject m_gTarget;
	
	private int m_iProfession;
	
    public UILabel UIName;
    public bool Working = true;
    private Camera mCamera;
    private Camera mCamera2D;
	
	private bool change = true;
	
	void Awake () 
    {
        UIName = GetComponent<UILabel>();
    }
	
	void Start()
	{
		// ChangePlayerName first runs 5 seconds after Start and then every 5 seconds, until
		// OnDestroy cancels it.
		InvokeRepeating("ChangePlayerName", 5f, 5f);
	}
	
	void OnDestroy()
	{
		CancelInvoke("ChangePlayerName");
	}
	
	public bool visiable
	{
		set
		{
			if(UIName != null)
			{
				UIName.gameObject.SetActiveRecursively(value);
			}
		}
	}
	
	void Update ()
    {
        if (!Working)
        {
            return;
        }

        if (m_gTarget != null)
        {
            if (m_gTarget.CAction != null)
            {
                Vector3 dPos = m_gTarget.GObject.transform.position;
				
				int dirSign = 1;
				
				if(m_gTarget.CAction.CurrDir().x < 0)
				{
					dirSign = -1;
				}
				
				// Heights and side shifts differ per profession; the x shift follows the facing,
				// e.g. warrior facing left gets -15.
				if(m_iProfession == (int)EPlayerProfession.E_WARRIOR)
				{
					dPos.y += 176;
					dPos.x += dirSign*15;
				}else if(m_iProfession == (int)EPlayerProfession.E_ROBBER)
				{
					dPos.y += 176;
					dPos.x += dirSign*15;
				}else if(m_iProfession == (int)EPlayerProfession.E_RABBI)
				{
					dPos.y += 182;
					dPos.x += dirSign*10;
				}else if(m_iProfession == (int)EPlayerProfession.E_BOWMAN)
				{
					dPos.y += 170;
				}

                // World point to screen with the 2D camera, then screen to world with the UI
                // camera, so the label lands over the character in the UI.
                dPos = mCamera2D.WorldToScreenPoint(dPos);
                dPos = mCamera.ScreenToWorldPoint(dPos);
                dPos.z = 1f;

                transform.position = dPos;
				
				// Depth follows the label's y, so labels lower on screen get a smaller depth.
				UIName.depth = (int)dPos.y;
            }
        }
	}

    public void SetName(ModelGameObject target, Color color, Transform parent)
    {
        if (UIName != null && target != null)
        {
            // 绑定父级
            Vector3 thisScale = transform.localScale;
            Quaternion thisRotation = transform.localRotation;
			
			// Scale and rotation are saved before reparenting and restored after, so the label
			// keeps its own local values under the new parent.
			transform.parent = parent; 
			
			transform.localScale = thisScale;
			transform.localRotation = thisRotation;

            m_iProfession = target.CMove.Data.Profession;
            
			m_gTarget = target;
            UIName.text = string.Format("Lvl. {0} {1}",target.CMove.Data.Level, target.CMove.Data.Name);
            UIName.color = color;
            Working = true;
            Visible = true;
            UIName.gameObject.layer = 8;
        }
    }

    public void SetCamera(Camera camera, Camera camera2d)
    {
        mCamera = camera;
        mCamera2D = camera2d;
    }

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
        }
    }
	
	private void ChangePlayerName()
	{
		if(!gameObject.active)
		{
			return;
		}
		
		// The change flag alternates, so calls swap the text between the knight title from
		// Prestige and the level.
		if(change)
		{
			change = false;
			UIName.text = string.Format("{0} {1}",WDB_KnightField.GetKnight(m_gTarget.CMove.Data.Prestige), m_gTarget.CMove.Data.Name);
		}else
		{
			change = true;
			UIName.text = string.Format("Lvl. {0} {1}", m_gTarget.CMove.Data.Level, m_gTarget.CMove.Data.Name);
		}
	}
}
