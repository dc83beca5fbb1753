/*
 * Places a quest marker above a character, following the same per-profession offsets as the name
 * label but 30 units higher. It takes its cameras from CityControl.mSelf on every frame.
 * DisplayForDaily instead pins it at a fixed spot under a parent and stops the following.
 */
using UnityEngine;

public class DisplayQuestEffect : MonoBehaviour 
{
	private ModelGameObject m_gTarget;
	
	private int m_iProfession;
	
    public bool Working = true;
	
	void Start () 
    {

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
				
				if(m_iProfession == (int)EPlayerProfession.E_WARRIOR)
				{
					dPos.y += 166;
					dPos.x += dirSign*15;
				}else if(m_iProfession == (int)EPlayerProfession.E_ROBBER)
				{
					dPos.y += 166;
					dPos.x += dirSign*15;
				}else if(m_iProfession == (int)EPlayerProfession.E_RABBI)
				{
					dPos.y += 182;
					dPos.x += dirSign*10;
				}else if(m_iProfession == (int)EPlayerProfession.E_BOWMAN)
				{
					dPos.y += 160;
				}
				
				// Extra height on top of the profession offset so the marker sits above the name.
				dPos.y += 30;

                Camera mCamera2D = CityControl.mSelf.mCamera2D;
                Camera mCamera = CityControl.mSelf.mUICamera;
				
                dPos = mCamera2D.WorldToScreenPoint(dPos);
                dPos = mCamera.ScreenToWorldPoint(dPos);
                dPos.z = 1f;

                transform.position = dPos;

            }
        }
	}

    public void SetPosition(ModelGameObject target, Transform ParentTransform)
    {
        if (target != null && ParentTransform != null)
        {
            // 绑定父级
            Vector3 thisScale = transform.localScale;
            Quaternion thisRotation = transform.localRotation;

            transform.parent = ParentTransform;

            transform.localScale = thisScale;
            transform.localRotation = thisRotation;

            m_iProfession = target.CMove.Data.Profession;
			
			m_gTarget = target;
			
            Working = true;
            Visible = true;
            gameObject.layer = 8;
			
        }
    }

    /// <summary>
    /// Fixed layout: scale 320 on x and y, local position (0,0,-10). Working is set false so Update
    /// no longer moves it.
    /// </summary>
    public void DisplayForDaily(Transform ParentTransform)
    {

        // 绑定父级
        Vector3 thisScale = transform.localScale;
        thisScale.x = 320;
        thisScale.y = 320;

        Vector3 thisPosition = transform.localPosition;
        thisPosition.x = 0;
        thisPosition.y = 0;
        thisPosition.z = -10;

        Quaternion thisRotation = transform.localRotation;

        transform.parent = ParentTransform;

        transform.localScale = thisScale;
        transform.localPosition = thisPosition;
        transform.localRotation = thisRotation;

        Working = false;
        gameObject.layer = 8;
    }

    public bool Visible
    {
        get
        {
            return gameObject.active;
        }
        set
        {
            // Also sets Working, so hiding the marker stops Update and showing it resumes
            // following.
            Working = value;
            gameObject.SetActiveRecursively(value);
        }
    }
}
