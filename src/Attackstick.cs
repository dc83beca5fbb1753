/*
 * Runs one skill button: each frame it counts down any running cooldown, tests touches against a
 * circle around the button, and keeps a held flag (press) plus a first-frame flag (down) for
 * callers to read. All drawing goes through DrawStick using the slot index stored by
 * SetRoleSkillIcon; until then mIdx is -1 and cooldown and enable updates to DrawStick are
 * skipped. A timer that rises while the button is held and falls after release sets the press
 * highlight's scale and alpha.
 */
using UnityEngine;

public class Attackstick : MonoBehaviour
{
    public Texture BackTexture;
    public string[] RoleSkillTexture;
    public DrawStick GLDrawStick;
    private Texture2D MainTexture;
    private bool mEnable = true;
    public bool Enable
    {
        // Turning input off clears both flags so the button is not left reported as held or down.
        set {
            if (value != mEnable) {
                if (!value) {
                    this.m_bDown = false;
                    this.m_bPressed = false;
                }

                this.mEnable = value;
            }
        }
        get {
            return mEnable;
        }
    }

    public float CoolDown
    {
        get { return m_CoolDown; }
        // The value also becomes the total for the fill ratio in CoolDownTime; setting zero clears
        // the slot's overlay at once.
        set {
            m_CoolDown = value;
            m_TotalCoolDown = m_CoolDown;
            if (value == 0 && mIdx != -1){
                GLDrawStick.SetCoolDown(mIdx, 0);
            }
        }
    }

    public float EffectTime = 3.0f;
    private float m_EffectTime = 0.0f;
    public Texture EffectTexture;
    private float m_CoolDown = 0.0f;
    private float m_TotalCoolDown = 0.0f;
    public Material CoolDownMaterial;
    public bool IsDisplay = true;
    public float ScaleMax = 1.0f;
    public float ScaleMin = 1.0f;
    private int mIdx = -1;
	void Start ()
	{
	}

    /// <summary>
    /// Ignored while a cooldown is running, so a countdown in progress is never changed.
    /// </summary>
    public void SetPublicCoolDown(float fTime) {
        if (m_CoolDown == 0) {
            m_CoolDown = fTime;
            m_TotalCoolDown = fTime;
        }
    }

    void OnEnable() {
      if (mIdx != -1) {
            GLDrawStick.SetEnable(mIdx, true);
        }
    }

    void OnDisable() {
        if (mIdx != -1) {
            GLDrawStick.SetEnable(mIdx, false);
        }
    }

    public void SetRoleSkillIcon(int idx, string icon) {
        if (icon != null && icon != string.Empty) {
            MainTexture = Singleton<Client>.Instance.BundleManager.LoadBundleResource("Assets/Resources/Textures/UI/SkillIcon/" + icon + ".png", string.Empty, true,
                typeof(UnityEngine.Object)) as Texture2D;

            GLDrawStick.SetAttackButton(idx, MainTexture);
            mIdx = idx;
            GLDrawStick.SetEnable(mIdx, true);
        }
    }

    private bool m_bPressed = false;
    private bool m_bDown = false;
    public bool press {
        get { return m_bPressed; }
    }

    public bool down {
        get { return m_bDown; }
        set { m_bDown = value; }
    }

    void Update() {
        bool coolDowning = CoolDownTime();
        // Outside a cooldown the total is cleared, so the down-frame copy below then yields zero.
        if(!coolDowning){
            m_TotalCoolDown = 0;
        }

        if (mEnable)
        {
            int count = Input.touchCount;
            int i = 0;
            // During a cooldown no touch can hit, so the loop runs to the end and the press is
            // released.
            for (; i < count; i++)
            {
                Touch touch = Input.GetTouch(i);
                if (!coolDowning && HitTest(touch.position))
                {
                    // down is set only on the frame a touch first lands on the button; later
                    // frames of the same hold clear it while press stays true.
                    if (!this.m_bPressed)
                    {
                        this.m_bDown = true;

                    }
                    else
                    {
                        this.m_bDown = false;
                    }
                    this.m_bPressed = true;
                    break;
                }
            }

            // Reached only when no touch hit the button, including when there are no touches at
            // all.
            if (i == count)
            {
                this.m_bPressed = false;
                this.m_bDown = false;
            }
        }

        if (this.m_bDown)
        {
            this.m_CoolDown = this.m_TotalCoolDown;
        }

        // Example: EffectTime 3 and m_EffectTime 1.5 give a ratio of 0.5, so alpha 0.65 and a
        // scale halfway between ScaleMax and ScaleMin.
        if (EffectTime > 0)
        {
            if (m_bPressed)
            {
                if (m_EffectTime < EffectTime)
                {
                    m_EffectTime += Time.deltaTime;
                    if (m_EffectTime > EffectTime)
                    {
                        m_EffectTime = EffectTime;
                    }
                }
            }
            else
            {
                if (m_EffectTime > 0)
                {
                    m_EffectTime -= Time.deltaTime;
                    if (m_EffectTime < 0)
                        m_EffectTime = 0;
                }
            }

            if (m_EffectTime > 0)
            {
                float alpha = Mathf.Lerp(0.3f, 1.0f, m_EffectTime / EffectTime);
                float scale = Mathf.Lerp(ScaleMax, ScaleMin, m_EffectTime /EffectTime);
                GLDrawStick.SetPressEffect(true, scale, alpha);
            }
            else {
                GLDrawStick.SetPressEffect(false, 0, 0);
            }
        }
        else {
            GLDrawStick.SetPressEffect(false, 0, 0);
        }
    }

    /// <summary>
    /// transform.position x and y are read as fractions of the screen. A hit needs a squared
    /// distance below w*h, the scaled half sizes of BackTexture after integer halving: a 120 by 100
    /// texture at scale 1 gives 3000, a radius near 54.8 pixels.
    /// </summary>
    private bool HitTest(Vector3 position)
    {
        float posx = transform.position.x * Screen.width;
        float posy = transform.position.y * Screen.height;
        posx = position.x - posx;
        posy = position.y - posy;
        float w = BackTexture.width / 2 * CameraSetting.m_UIScale;
        float h = BackTexture.height / 2 * CameraSetting.m_UIScale;
        if (posx * posx + posy * posy < w*h)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns true on every frame a countdown was running, including the frame that ends it.
    /// DrawStick gets the elapsed fraction: a total of 4 with 1 second left gives Lerp(1, 0, 0.25)
    /// = 0.75; at the end it gets 0, which DrawStick treats as no overlay.
    /// </summary>
    private bool CoolDownTime()
    {
        if (m_CoolDown > 0)
        {

            m_CoolDown -= Time.deltaTime;
            if (m_CoolDown < 0)
            {
                m_CoolDown = 0;
                if (this.mIdx != -1) {
                    GLDrawStick.SetCoolDown(mIdx, 0);
                }
            }
            else {
                float ctime = Mathf.Lerp(1, 0, m_CoolDown / m_TotalCoolDown);
                if (this.mIdx != -1){
                    GLDrawStick.SetCoolDown(mIdx, ctime);

                }
            }
            return true;
        }

        return  false;
    }

    /// <summary>
    /// Unloads the icon loaded by SetRoleSkillIcon, then destroys the whole game object.
    /// </summary>
    public void DestoryAll() {
        if (MainTexture != null) {
            Resources.UnloadAsset(MainTexture);
        }

        GameObject.Destroy(this.gameObject);
    }
}
