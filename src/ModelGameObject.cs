/*
 * Wraps one scene character's GameObject and passes settings on to the control components attached
 * to it. Init looks up each control with GetComponent, caches it in a field and hands it the
 * ModelPlayer data. SessionId, Working, SetTarget and SetSendMsg then push one value to each
 * cached control that is present. Valid drives Visible and Working, Visible drives Display, and
 * Display goes through ShowGameObject, which also sets the flag that CanAttack reads.
 * PlayAttackEffect builds a separate effect object whose clip is replaced when a bundle download
 * calls back, and DestroyAll tears down the controls, labels, fairy and both objects.
 */
using UnityEngine;
using EasyMotion2D;
using SpriteRenderer = EasyMotion2D.SpriteRenderer;

public class ModelGameObject
{
    /// <summary>
    /// Backing value for SessionId; the setter copies it only into controls cached at the time of
    /// the set.
    /// </summary>
    private long m_lSessionId;
    public long ModelId;
    public string Name;
    public GameObject GObject;
    public GameObject GObjectAttackEff;
    public MoveControl CMove;
    public ComAttackControl CComAttack;
    public SkillControl CSkill;
    public BufferControl CBuffer;
    public UnderAttackControl CUnderAttack;
    public DisplayName CName = null;
    public DisplayRankAndVip RankVip = null;
    public NpcName CNpcName = null;
    public FairyControl CFairy;
    public WinControl C_Win;
    public long UnderTime = 0;

    private bool m_bWorking = false;
    private SpriteRenderer m_sRender;
    private SpriteAnimation m_sAnimation;
    public ActionControl CAction;
    public AttackControl CAttack;
    private PlayerControl m_cPlayer;
    private CityPlayerControl m_cCityPlayer;
    public MonsterAIControl CMonsterAi;
    public InitControl CInit;
    private CameraControl m_cCamera;
    public int m_iCurrScene;
    public int OtherMoney = 0;
    /// <summary>
    /// Public field, so writing it directly skips the Visible and Working changes made by the Valid
    /// setter.
    /// </summary>
    public bool m_Valid = false;

    private SpriteRenderer m_sRender_eff;
    private SpriteAnimation m_sAnimation_eff;

    /// <summary>
    /// Reports false whenever CAction is null, even if Valid is false; once CAction exists, an
    /// invalid model counts as dead as well as one in ST_DEAD.
    /// </summary>
    public bool IsDead
    {
        get
        {
            bool bResult = false;
            if (CAction != null)
                bResult = CAction.CurrStatus == ActionControl.STATUS.ST_DEAD
                          || !Valid;
            return bResult;
        }
    }

    /// <summary>
    /// Reloads only the animation tree and roars on the already cached ActionControl, without
    /// rebinding model data, so Init must have found CAction first.
    /// </summary>
    public void InitTree(ModelPlayer model, string sbody, string swepon, bool isBlackClip, params string[] strParams)
    {
        if (CAction != null)
        {
            CAction.LoadTree(model.Animation_Tree, model.Actor, model.Body, model.Weapon, sbody, swepon, model.down, isBlackClip, strParams);
            CAction.SetRoar(model.roar1, model.roar2, model.roar3, model.roar4);
        }
    }

    /// <summary>
    /// Each control is looked up only while its field is null, so a second call reuses the cached
    /// components and only reassigns their data. SessionId and Working are not pushed here, so they
    /// must be set after this call to reach the new controls.
    /// </summary>
    public void Init(ModelPlayer model,string sbody,string swepon,bool isBlackClip,params string []strParams)
    {
        Name = model.Name;
        if (GObject == null)
        {
            MonoBehaviour.print("Game object is null...");
            return;
        }
        if (model == null)
        {
            MonoBehaviour.print("model data is null...");
            return;
        }
        if (CMove == null)
        {
            CMove = (MoveControl)GObject.GetComponent<MoveControl>();
        }
        if (CMove != null)
        {
            CMove.Data = model;
            CMove.InitSpeed();
            CMove.AddModel(model.Move);
        }

        if (CComAttack == null)
        {
            CComAttack = (ComAttackControl)GObject.GetComponent<ComAttackControl>();
        }
        if (CComAttack != null)
        {
            CComAttack.Data = model;
            CComAttack.SetAttackIds(model.Attack_Ids);
        }

        if (CSkill == null)
        {
            CSkill = (SkillControl)GObject.GetComponent<SkillControl>();
        }
        if (CSkill != null)
        {
            CSkill.Data = model;
            CSkill.SetSkillIds(model.Skill_Ids);
        }
        if (CUnderAttack == null)
        {
            CUnderAttack = (UnderAttackControl)GObject.GetComponent<UnderAttackControl>();
        }
        if (CUnderAttack != null)
        {
            CUnderAttack.Data = model;
        }
        if (CBuffer == null)
        {
            CBuffer = (BufferControl)GObject.GetComponent<BufferControl>();
        }
        if (m_sRender == null)
        {
            m_sRender = (SpriteRenderer)GObject.GetComponent<SpriteRenderer>();
        }
        if (CAction == null)
        {
            CAction = (ActionControl)GObject.GetComponent<ActionControl>();
        }
        if (CAction != null)
        {
            CAction.LoadTree(model.Animation_Tree, model.Actor, model.Body, model.Weapon, sbody, swepon, model.down, isBlackClip, strParams);
            CAction.SetRoar(model.roar1, model.roar2, model.roar3, model.roar4);
            // Ghost value 1 switches the sprite to additive blending.
            if (model.Ghost == 1)
                CAction.SpriteRender.renderMode = RRenderModelAsset.RenderMode.m_Additive;
        }
        if (CAttack == null)
        {
            CAttack = (AttackControl)GObject.GetComponent<AttackControl>();
        }
        if (CAttack != null)
        {
            CAttack.Data = model;
        }
        if (m_cPlayer == null)
            m_cPlayer = (PlayerControl)GObject.GetComponent<PlayerControl>();
        if (m_cCityPlayer == null)
            m_cCityPlayer = (CityPlayerControl)GObject.GetComponent<CityPlayerControl>();
        // Unlike most controls, these are looked up again on every call, replacing any earlier
        // value, including one set through CCamera.
        C_Win = (WinControl)GObject.GetComponent<WinControl>();
        if (C_Win != null)
        {
            C_Win.Data = model;
        }
        // Data is assigned only on the call that first finds the component, so a later Init with
        // different model data leaves the AI's data unchanged.
        if (CMonsterAi == null)
        {
            CMonsterAi = (MonsterAIControl)GObject.GetComponent<MonsterAIControl>();
            if (CMonsterAi != null)
                CMonsterAi.Data = model;
        }
        CInit = (InitControl)GObject.GetComponent<InitControl>();
        m_cCamera = (CameraControl)GObject.GetComponent<CameraControl>();
    }

    /// <summary>
    /// Returns without effect until PlayAttackEffect has created GObjectAttackEff.
    /// </summary>
    public void InitClipEff(SpriteAnimationClip clip1, SpriteAnimationClip clip2, float scale)
    {
        if (GObjectAttackEff == null)
            return;

        if (m_sRender_eff == null)
        {
            m_sRender_eff = GObjectAttackEff.GetComponent<SpriteRenderer>();
            // Scale is applied only when the renderer is first fetched, so later calls with a
            // different scale leave the first value in place.
            m_sRender_eff.scaleFactor = scale;
        }
        if (m_sAnimation_eff == null)
        {
            m_sAnimation_eff = GObjectAttackEff.GetComponent<SpriteAnimation>();
        }

        // Clearing first means only the clips passed now remain; clip2 is registered but only
        // clip1 is played.
        m_sAnimation_eff.Clear();
        if (clip1 != null)
            m_sAnimation_eff.AddClip(clip1, clip1.name);
        if(clip2!=null)
            m_sAnimation_eff.AddClip(clip2, clip2.name);
        if (clip1 != null)
            m_sAnimation_eff.Play(clip1.name);
    }

    /// <summary>
    /// Lazily fetches the camera control and caches it until replaced through the setter or by
    /// Init.
    /// </summary>
    public CameraControl CCamera
    {
        get
        {
            if (m_cCamera==null)
            {
                m_cCamera = (CameraControl)GObject.GetComponent<CameraControl>();
            }
            return m_cCamera;
        }
        set { m_cCamera = value; }
    }

    public SpriteRenderer SpriteRender
    {
        get { return m_sRender; }
    }

    /// <summary>
    /// Pushes the id to seven controls; CFairy, the player controls and WinControl are not
    /// included.
    /// </summary>
    public long SessionId
    {
        get { return m_lSessionId; }
        set
        {
            m_lSessionId = value;
            if (CMove != null)
            {
                CMove.SessionId = m_lSessionId;
            }
            if (CComAttack != null)
            {
                CComAttack.SessionId = m_lSessionId;
            }
            if (CSkill != null)
            {
                CSkill.SessionId = m_lSessionId;
            }
            if (CUnderAttack != null)
            {
                CUnderAttack.SessionId = m_lSessionId;
            }
            if (CBuffer != null)
            {
                CBuffer.SessionId = m_lSessionId;
            }
            if (CAttack != null)
            {
                CAttack.SessionId = m_lSessionId;
            }
            if (CMonsterAi != null)
            {
                CMonsterAi.SessionId = m_lSessionId;
            }
        }
    }
    /// <summary>
    /// Setting false deactivates the object, hides it with effects removed and stops every control;
    /// true reactivates, shows and resumes.
    /// </summary>
    public bool Valid
    {
        get { return m_Valid; }
        set
        {
            m_Valid = value;
            Visible = m_Valid;
            Working = m_Valid;
        }
    }

    bool m_disappear = false;
    /// <summary>
    /// Unlike Valid, this hides only the sprite and stops work while leaving the GameObject active.
    /// </summary>
    public bool Disappear
    {
        get { return m_disappear; }
        set
        {
            SpriteRender.visible = !value;
            Working = !value;

            m_disappear = value;
        }
    }

    /// <summary>
    /// Deactivating recursively also hides child objects; the getter reads the root object's active
    /// flag.
    /// </summary>
    public bool Visible
    {
        set
        { 
            GObject.SetActiveRecursively(value);
            Display = value;
        }
        get
        {
            return GObject.active;
        }
    }

    private bool m_bDisplay = true;
    /// <summary>
    /// Setter always hides with HideEffect set; the getter returns the value recorded by the last
    /// ShowGameObject.
    /// </summary>
    public bool Display
    {
        get { return m_bDisplay; }
        set 
        {
            ShowGameObject(value, true);
        }
    }
    /// <summary>
    /// When showing, movement speed is reset and the action returns to standing; when hiding,
    /// HideEffect chooses between removing tree effects and stopping the rank label and monster
    /// speech.
    /// </summary>
    public void ShowGameObject(bool Visable, bool HideEffect)
    {
        if (CMove != null && Visable == true)
        {
            CMove.InitSpeed();
        }

        if (CAction != null
            && CAction.SpriteRender != null)
        {
            CAction.SpriteRender.visible = Visable;
        }

        if (Visable == true && CAction != null)
        {
            // Showing always restarts from ST_STAND, so any action running before the hide is not
            // resumed.
            CAction.SetStatue((int)ActionControl.STATUS.ST_STAND);
        }

        if (this.CFairy != null)
            this.CFairy.Visible = Visable;

        if (CNpcName != null)
            CNpcName.Visible = Visable;

        if (Visable == false)
        {
            //如果出去 删除之前的相关信息
            if (HideEffect == true)
            {
                // This path relies on CAction being set, because it is not checked for null here.
                CAction.tree.RemoveEffect();
            }
            else
            {
                DisplayRankAndVip rankVip = (DisplayRankAndVip)GObject.GetComponent<DisplayRankAndVip>();
                if (rankVip != null)
                {
                    rankVip.Working = false;
                }
                if (CMonsterAi != null)
                    CMonsterAi.SpeekDisvisible();
            }
        }
        // Recorded last, so the flag reflects the request even when some components were missing.
        m_bDisplay = Visable;
    }

    /// <summary>
    /// Shares the backing flag with Display, so setting this changes what Display reports without
    /// changing what is drawn.
    /// </summary>
    public bool CanAttack
    {
        get { return m_bDisplay; }
        set { m_bDisplay = value; }
    }
    /// <summary>
    /// Cached controls receive the flag, and the AI and auto AI components are looked up fresh on
    /// each set rather than cached.
    /// </summary>
    public bool Working
    {
        get { return m_bWorking; }
        set
        {
            m_bWorking = value;
            if (CMove != null)
            {
                CMove.Working = m_bWorking;
            }
            if (CComAttack != null)
            {
                CComAttack.Working = m_bWorking;
            }
            if (CSkill != null)
            {
                CSkill.Working = m_bWorking;
            }
            if (CUnderAttack != null)
            {
                CUnderAttack.Working = m_bWorking;
            }
            if (null != CFairy)
            {
                CFairy.Working = m_bWorking;
            }
            if (CAttack != null)
            {
                CAttack.Working = m_bWorking;
            }
            if (m_cPlayer != null)
            {
                m_cPlayer.Working = m_bWorking;
            }
            if (CMonsterAi != null)
            {
                CMonsterAi.Working = value;
            }
            PlayerAIControl AIControl = (PlayerAIControl)GObject.GetComponent<PlayerAIControl>();
            if (AIControl != null)
            {
                AIControl.Working = value;
            }
            PlayerAutoAIControl AutoAIControl = (PlayerAutoAIControl)GObject.GetComponent<PlayerAutoAIControl>();
            if (AutoAIControl != null)
            {
                AutoAIControl.Working = value;
            }
            if (CInit != null)
            {
                CInit.Working = value;
            }


            //如果是幸运赛 忙碌状态设置
            if (SceneControl.mSelf != null && SceneControl.mSelf.SceneType == GameType.TYPE_PVESOLE)
            {
                // In TYPE_PVESOLE scenes the monster AI component is looked up on the object again
                // and also receives the flag.
                MonsterAIControl MonsterAi = (MonsterAIControl)GObject.GetComponent<MonsterAIControl>();
                if (MonsterAi != null)
                {
                    MonsterAi.Working = value;
                }
            }


        }
    }//end Working

    /// <summary>
    /// Sets the target on movement, attack, skill and hit controls only; buffer, monster AI and
    /// fairy are left unchanged.
    /// </summary>
    public void SetTarget(int target)
    {
        if (CMove != null)
        {
            CMove.Target = target;
        }
        if (CComAttack != null)
        {
            CComAttack.Target = target;
        }
        if (CSkill != null)
        {
            CSkill.Target = target;
        }
        if (CUnderAttack != null)
        {
            CUnderAttack.Target = target;
        }
        if (CAttack != null)
        {
            CAttack.Target = target;
        }
    }

    public void SetSendMsg(bool isSend)
    {
        if (CMove != null)
        {
            CMove.IsSendMsg = isSend;
        }
        if (CComAttack != null)
        {
            CComAttack.IsSendMsg = isSend;
        }
        if (CSkill != null)
        {
            CSkill.IsSendMsg = isSend;
        }
        // Uses UnityEngine.Object's bool conversion, which is false for both null and destroyed
        // components.
        if (CUnderAttack)
        {
            CUnderAttack.IsSendMsg = isSend;
        }
        if (CAttack != null)
        {
            CAttack.IsSendMsg = isSend;
        }
        if (CInit != null)
        {
            CInit.IsSendMsg = isSend;
        }
    }

    /// <summary>
    /// Destroys the fairy and drops the reference so Working, Display and ShowGameObject skip it
    /// afterwards; EmptyFairy below keeps the reference.
    /// </summary>
    public void DestroyFairy()
    {
        if(null != this.CFairy)
        {
            this.CFairy.DestoryAll();
            this.CFairy = null;
        }

    } // end public void DestroyFairy()

    public void EmptyFairy()
    {
        if (null != this.CFairy)
        {
            this.CFairy.EmptyFairy();
        }
    }

    #region
    /// <summary>
    /// Each control cleans up through DestoryAll and is nulled, so later calls to SetTarget or
    /// Working skip it; SceneOrderId is unusable afterwards.
    /// </summary>
    public void DestroyAll()
    {
        if (CMove != null)
        {
            CMove.DestoryAll();
            CMove = null;
        }
        if (CComAttack != null)
        {
            CComAttack.DestoryAll();
            CComAttack = null;
        }
        if (CSkill != null)
        {
            CSkill.DestoryAll();
            CSkill = null;
        }
        if (CBuffer != null)
        {
            CBuffer.DestoryAll();
            CBuffer = null;
        }
        if (CUnderAttack != null)
        {
            CUnderAttack.DestoryAll();
            CUnderAttack = null;
        }

        if (m_sAnimation != null)
        {
            m_sAnimation = null;
        }

        if (m_sRender != null)
        {
            m_sRender = null;
        }
        if (CAction != null)
        {
            CAction.DestoryAll();
            CAction = null;
        }
        if (CAttack != null)
        {
            CAttack.DestoryAll();
            CAttack = null;
        }
        if (m_cPlayer != null)
        {
            m_cPlayer.DestoryAll();
            m_cPlayer = null;
        }
        if (m_cCityPlayer != null)
        {
            m_cCityPlayer.DestoryAll();
            m_cCityPlayer = null;
        }

        // Name and rank labels live on their own game objects, so they are destroyed separately
        // from GObject.
        if (CName!=null)
        {
            GameObject.DestroyImmediate(CName.gameObject);
            this.CName = null;
        }
        if (RankVip != null)
        {
            GameObject.DestroyImmediate(RankVip.gameObject);
            this.RankVip = null;
        }
        if (CNpcName != null)
        {
            GameObject.DestroyImmediate(CNpcName.gameObject);
            this.CNpcName = null;
        }

        DestroyFairy ();
        
        
        // The root object and the effect object go last, after their controls have cleaned up.
        GameObject.DestroyImmediate(GObject);

        GameObject.DestroyImmediate(GObjectAttackEff);
    }  //END public void DestroyAll()
    #endregion

    /// <summary>
    /// Forwards to the hit control, so it needs CUnderAttack to be set by Init and not yet cleared
    /// by DestroyAll.
    /// </summary>
    public int SceneOrderId
    {
        get { return CUnderAttack.CurrOrderId; }
        set { CUnderAttack.CurrOrderId = value; }
    }

    /// <summary>
    /// Looks the camera control up fresh rather than using the cached CCamera field.
    /// </summary>
    public void UpdateCamera()
    {
		CameraControl cc = (CameraControl)GObject.GetComponent<CameraControl>();
        if (cc != null)
        {
            cc.InitCamera();
        }
    }

    /// <summary>
    /// The first show builds the effect object; later shows and hides only toggle its active state.
    /// </summary>
    public void PlayAttackEffect(bool bshow)
    {
        if (GObject == null)
            return;

        if (bshow == true)
        {
            if (GObjectAttackEff == null)
            {
                GameObject prefab = (GameObject)Resources.Load("Prefab/Player/CityAttackEffect", typeof(GameObject));
                if (prefab == null)
                    return;
                Transform tr = prefab.transform;
                GameObject effect_one = (GameObject)GameObject.Instantiate((GameObject)prefab, tr.position, tr.rotation);
                if (effect_one == null)
                    return;
                // The effect is placed 200 units above the character on the y axis.
                effect_one.transform.position = new Vector3(GObject.transform.position.x, GObject.transform.position.y + 200, GObject.transform.position.z);

                CityAttackEffect attackPrefab = effect_one.GetComponent<CityAttackEffect>();

                SpriteRenderer objectPrefab = GObject.GetComponent<SpriteRenderer>();
                SpriteRenderer effectPrefab = effect_one.GetComponent<SpriteRenderer>();
                if (attackPrefab != null)
                {
                    attackPrefab.Init(GObject, objectPrefab, effectPrefab);
                }

                // Stored before the download starts, so another call to show while the bundle
                // loads only reactivates this object.
                GObjectAttackEff = effect_one;

                string downloadPath = "Effects/UI/fx_ui_activity_01";
                downloadPath = BundleManager.GetDownLoadAssetPath(downloadPath);
                System.Collections.Generic.List<string> bundleName = new System.Collections.Generic.List<string>();
                bundleName.Add(downloadPath);

                //------------假裁剪
                SpriteAnimationClip clip1 = Resources.Load("DefaultAsset/weizhi/weizhi_stand") as SpriteAnimationClip;
                // A local clip plays at once as a placeholder until the downloaded clip replaces
                // it.
                this.InitClipEff(clip1, null, 1.0f);
                // Passes this instance as user data so the callback can reach it.
                Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(bundleName, InitAttackEffectCallback, this);
            }
            else
            {
                GObjectAttackEff.SetActiveRecursively(bshow);
            }
        }
        else
        {
            if (bshow == false && GObjectAttackEff != null)
            {
                GObjectAttackEff.SetActiveRecursively(bshow);
            }
        }
    }

    /// <summary>
    /// Loads the downloaded clip and restarts the effect animation with it, unless the game object
    /// is already gone.
    /// </summary>
    private void InitAttackEffectCallback(object userData)
    {
        if (this == null || GObject == null)
            return;
        // The instance passed at registration; the cast gives null for any other type, and then
        // nothing changes.
        ModelGameObject modelInfo = userData as ModelGameObject;
        string path = "Effects/UI/fx_ui_activity_01";
        path = BundleManager.GetDownLoadAssetPath(path);
        SpriteAnimationClip clip1 = Singleton<Client>.Instance.BundleManager.LoadBundleResource(path, string.Empty, true, null) as SpriteAnimationClip;

        if (modelInfo != null && clip1 != null)
        {
            modelInfo.InitClipEff(clip1, null, 1.0f);
        }
    }
}
