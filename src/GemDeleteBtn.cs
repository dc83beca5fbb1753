/*
 * Two-state toggle for the delete button: state 0 draws the sprite and label grey, state 1 draws
 * them white. A click flips the state, and SetActive sets it directly.
 */
using UnityEngine;

public class GemDeleteBtn : MonoBehaviour
{
    public UISprite SPR_Delete;
    public UILabel Lbl_Delete;
    private int mState; //0 not check 1 check

    public int State
    {
        get
        {
            return mState;
        }
        set
        {
            mState = value;
        }
    }
	// Use this for initialization
	void Start () 
    {
        mState = 0;
        SetSpriteColor();
	}

    void SetSpriteColor()
    {
        if (mState == 0)
        {
            // Grey is 102 out of 255 on each channel.
            SPR_Delete.color = new Color(102 / 255f, 102 / 255f, 102 / 255f, 1);
            Lbl_Delete.color = new Color(102 / 255f, 102 / 255f, 102 / 255f, 1);
        }
        else if (mState == 1)
        {
            SPR_Delete.color = new Color(1, 1, 1, 1);
            Lbl_Delete.color = new Color(1, 1, 1, 1);
        }
    }

    /// <summary>
    /// Values other than 0 and 1 are left unchanged.
    /// </summary>
    void ChangeState()
    {
        if (mState == 0)
        {
            mState = 1;
        }
        else if (mState == 1)
        {
            mState = 0;
        }
    }

    /// <summary>
    /// Accepts any int; for values other than 0 or 1 the colours stay as they were.
    /// </summary>
    public void SetActive(int active)
    {
        mState = active;
        SetSpriteColor();
    }

	void OnClick()
    {
        ChangeState();
        SetSpriteColor();
	}

}
