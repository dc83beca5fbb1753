/*
 * Drives one status widget: head image, level-and-name label, VIP marker, experience bar, animated
 * life bar, a death marker image and an auto-fight button. Callers push values in through the
 * setters. After Death, Update blinks the death marker a few times and then hides the whole
 * widget. The flags m_bDeath and m_bChaImgVisible are shared by Death, DeathCha, SetLife, ReLive,
 * Visible and Update, and decide whether Update blinks the marker or keeps it hidden.
 */
using System;
using UnityEngine;

public class UIPlayerInfo : MonoBehaviour
{	
	public delegate void EnableAutoFightHandler(bool enable);

    public UITexture HeadImg;
    public UISprite ChaImg;
    public UILabel NameText;
    public UILabel VipNumText;
    public UISprite UIVipImg;
    public UISlider ExpBar;
    public UISliderAnimation LifeBar;
	
	private float m_fExp;
    public int Type;
    public string[] RoleHeads;
	public long m_lBeginTime;
	
    private bool m_bDeath;
    private long m_lDisplayImgTime;
    private long m_lDeathImgTime = 120;
    private bool m_bDisplayCha;
    private bool m_bSetImg;
    private Int32 m_iCount = 3;
    /// <summary>
    /// Set by DeathCha and cleared by ReLive; while it is false and no blink is running, Update
    /// hides the death marker whenever it is active.
    /// </summary>
    private bool m_bChaImgVisible;
	public float DisMinLife = 0.05f;
	
	public UILabel AotuFightLabel;
	private EnableAutoFightHandler autoFightHandler;
	public GameObject AutoFightButton;
	private bool IsAutoFighting;
	
	void Start(){
		m_lBeginTime = Client.GetServerTimeMills();
	}
	
    void Update()
    {
		// Blink trace after Death, with m_lDeathImgTime 120 in the units of
		// Client.GetServerTimeMills: the marker shows once more than 360 has passed since
		// m_lDisplayImgTime, and the count drops to 2. It hides 240 later and shows 240 after
		// that, with the count at 1. It hides 120 later and shows 120 after that, with the count
		// at 0. On the next frame the whole widget is hidden.
		if (m_bDeath)
        {
            if (m_iCount > 0)
            {
                if (m_bDisplayCha)
                {
                    if (Client.GetServerTimeMills() - m_lDisplayImgTime > m_lDeathImgTime * m_iCount)
                    {
                        ChaImg.gameObject.SetActiveRecursively(true);
                        m_bDisplayCha = false;
                        m_iCount--;

                        m_lDisplayImgTime = Client.GetServerTimeMills();
                    }
                }
                else
                {
                    if (Client.GetServerTimeMills() - m_lDisplayImgTime > m_lDeathImgTime * m_iCount)
                    {
                        ChaImg.gameObject.SetActiveRecursively(false);
                        m_lDisplayImgTime = Client.GetServerTimeMills();
                        m_bDisplayCha = true;
                    }
                }
            }
            else
            {
                Visible = false;
                m_bDeath = false;
            }
        }
        // Outside a blink, keeps the death marker hidden unless DeathCha marked it as meant to be
        // visible.
        if (!m_bDeath)
        {
            if (ChaImg != null)
            {
                if (ChaImg.gameObject.active)
                {
                    if (!m_bChaImgVisible)
                    {
                        ChaImg.gameObject.SetActiveRecursively(false);
                    }
                }
            }
        }
    }

    public void SetHeadImg(string name)
    {
        if (HeadImg != null)
        {
            // Loads the texture from Resources by path into the existing material; m_bSetImg tells
            // DestroyAll to clear it later.
            HeadImg.material.mainTexture = (Texture)UnityEngine.Resources.Load(name, typeof(Texture));
            m_bSetImg = true;
        }
    }

    public void SetMonsterHeadImg(string name)
    {
        if (HeadImg != null)
        {
            // Replaces the whole material with the one TextureMgr returns, instead of changing
            // only the texture.
            HeadImg.material = Singleton<TextureMgr>.Instance.GetMaterialPath(name,this.HeadImg);
            m_bSetImg = true;
        }
    }

    public void SetName(int level, string name)
    {
        if (NameText != null)
        {
            // For example, level 12 and "Hero" give "Lvl. 12 Hero".
            NameText.text = "Lvl. " + level.ToString() + " " + name;
        }
    }

    public void SetVipLevel(int level)
    {
        if (VipNumText != null)
        {
            // Any positive level shows only the text "V"; zero or a negative level hides both the
            // number label and the VIP image.
            if (level > 0)
            {
                VipNumText.text = "V" ;
            }
            else
            {
                VipNumText.gameObject.SetActiveRecursively(false);
                UIVipImg.gameObject.SetActiveRecursively(false);
            }
        }
    }

    public void SetExp(float value)
    {
        if (ExpBar != null)
        {
            // Raises small positive values to 0.05 so a nearly empty bar still shows, e.g. 0.01
            // becomes 0.05; zero and negative values pass unchanged.
            if (value < 0.05f && value > 0)
                value = 0.05f;
            m_fExp = value;
            ExpBar.sliderValue = value;
        }
    }

    public void SetLife(float oldValue, float newValue)
    {
        if (LifeBar != null)
        {
			if (newValue < DisMinLife && newValue > 0)
				newValue = DisMinLife;
			LifeBar.Set(oldValue, newValue);
            // Any positive life cancels a pending death blink; Update then hides the marker unless
            // DeathCha showed it.
            if (newValue > 0)
            {
                m_bDeath = false;
            }
        }
    }

    /// <summary>
    /// Empties the life bar and shows the death marker for good, with no blink and without hiding
    /// the widget.
    /// </summary>
    public void DeathCha(float oldValue)
    {
        if (LifeBar != null)
        {
            LifeBar.Set(oldValue,0.0f);
        }

        if (ChaImg != null)
        {
            ChaImg.gameObject.SetActiveRecursively(true);
            m_bChaImgVisible = true;
        }
    }

    public void ReLive()
    {
        if (ChaImg != null)
        {
            ChaImg.gameObject.SetActiveRecursively(false);
        }
        m_bChaImgVisible = false;
        if (ExpBar != null)
        {
            m_fExp = 0.9999f;
            ExpBar.sliderValue = m_fExp;
        }
    }

    /// <summary>
    /// Starts the blink that Update runs; with no marker image the widget is hidden at once.
    /// </summary>
    public void Death(float oldValue)
    {
        if (ChaImg != null)
        {
            if (LifeBar != null)
            {
                LifeBar.Set(oldValue, 0.0f);
            }
            m_iCount = 3;
            m_bDeath = true;
            m_bDisplayCha = true;
        }
        else
        {
            Visible = false;
        }
    }

    public bool Visible
    {
        get
        {
            return this.gameObject.active;
        }
        set
        {
            // Changes activation only when it differs. The setter also ends any death blink, and
            // showing the widget hides the death marker.
            if (value != this.gameObject.active)
            {
                this.gameObject.SetActiveRecursively(value);
            }
            m_bDeath = false;
            if(value)
            {
                ChaImg.gameObject.SetActiveRecursively(false);
            }
        }
    }
	
	/// <summary>
	/// A non-null handler shows the button reset to the not-fighting state; null hides the button.
	/// The handler is stored either way.
	/// </summary>
	public void ResetAutoFight(EnableAutoFightHandler handler)
	{
		if(handler != null)
		{
			AutoFightButton.SetActiveRecursively(true);
			IsAutoFighting = false;
			UISprite sprite = AutoFightButton.GetComponentInChildren<UISprite>();
			// Sets spriteName as AutoFight does, so the button shows the "on" sprite again.
			sprite.spriteName = "computer_on";
			sprite.MakePixelPerfect();
			AotuFightLabel.text = CDataMgr.GetText(500);
		}
		else
		{
			AutoFightButton.SetActiveRecursively(false);
		}
		autoFightHandler = handler;
	}
	/// <summary>
	/// Toggles IsAutoFighting, sets the sprite and label to match, and passes the new state to the
	/// handler; it does nothing while no handler is set. On the first call the state becomes true,
	/// the sprite "computer_off" and the text 501.
	/// </summary>
	private void AutoFight()
	{
		if(autoFightHandler != null)
		{
			if (!IsAutoFighting)
			{
				IsAutoFighting = true;
				UISprite sprite = AutoFightButton.GetComponentInChildren<UISprite>();
				sprite.spriteName = "computer_off";
				sprite.MakePixelPerfect();
				AotuFightLabel.text = CDataMgr.GetText(501);
				autoFightHandler(IsAutoFighting);
			}
			else
			{
				IsAutoFighting = false;
				UISprite sprite = AutoFightButton.GetComponentInChildren<UISprite>();
				sprite.spriteName = "computer_on";
				sprite.MakePixelPerfect();
				AotuFightLabel.text = CDataMgr.GetText(500);
				autoFightHandler(IsAutoFighting);
			}
		}
	}

    public void DestroyAll()
    {
        if (HeadImg != null)
        {
            // Clears the texture only after one of the head image setters has run.
            if (HeadImg.material.mainTexture != null && m_bSetImg)
            {
                HeadImg.material.mainTexture = null;
            }
            GameObject.Destroy(HeadImg.gameObject);

            HeadImg = null;
        }

        if (ChaImg != null)
        {
            GameObject.Destroy(ChaImg.gameObject);
            ChaImg = null;
        }
        if (NameText != null)
        {
            GameObject.Destroy(NameText.gameObject);
            NameText = null;
        }

        if (VipNumText != null)
        {
            GameObject.Destroy(VipNumText.gameObject);
            VipNumText = null;
        }

        if (ExpBar != null)
        {
            GameObject.Destroy(ExpBar.gameObject);
            ExpBar = null;
        }

        if (LifeBar != null)
        {
            GameObject.Destroy(LifeBar.gameObject);
            LifeBar = null;
        }
		GameObject.Destroy(this.gameObject);
   }
}
