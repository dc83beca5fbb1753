/*
 * Drives the panel for the equipped ghost. The equip event either fills the labels, avatar and
 * tinted background from the ghost manager's equipped item, or resets them to an empty state. The
 * buttons open the detail, tame, accreta and merge sub-windows by loading a prefab under the
 * shared info window and routing that window's button clicks into it. The avatar is created once
 * under m_AvatarParent and reused for later ghosts.
 */
using UnityEngine;

public class GhostUI : MonoBehaviour {

    public GameObject info;

    public UILabel m_GhostName;
    public GameObject m_GhostLevelLabel;
    public GameObject m_GhostQualityLabel;
    public UILabel m_GhostLevel;
    public UILabel m_GhostQuality;

    public GameObject m_AvatarParent;

    public GameObject m_AvatarPrefab;

    /// <summary>
    /// Created lazily by InitGhost and reused; null until the first ghost with a model is shown.
    /// </summary>
    GhostAvatar avatar;

    public GameObject AccretAwardUI;

    public UISprite m_BackGround;

    public UITexture m_texture;

    void Awake()
    {
        Client.Instance.EquipGhost += new Client.OnEquipGhost(EquipGhost);
    }

    /// <summary>
    /// Message name sent to a loaded sub-window when the info window reports a button index.
    /// </summary>
    private string FuncName = "BtnClick";
    // Use this for initialization
    void Start()
    {

    }

    void OnDestroy()
    {
        Client.Instance.EquipGhost -= new Client.OnEquipGhost(EquipGhost);
    }

    void RefreshUI()
    {
        CItem item = Client.GhostMar.GetEquipGhostItem();
        if (item != null)
        {
            InitGhost(item);

            m_GhostName.text = item.ConstGhost.GetName();

            m_GhostLevelLabel.SetActiveRecursively(true);
            m_GhostQualityLabel.SetActiveRecursively(true);

            m_GhostLevel.text = item.MutableGhost.Level.ToString();

            var levelColor = WDB_GhostColor.GetGhostTameColor(item.ConstGhost.GetQualityLevel());
            Color color = NGUITools.ParseColor(levelColor, 0);
            m_GhostQuality.text = GhostManager.FormatQuality(item.MutableGhost.QualityValue);
            m_GhostQuality.color = color;

            // Background opacity grows with quality level: level 3 gives 60 and alpha 0.6, while
            // level 8 gives 110, which is capped at 100 for alpha 1.0.
            int alpha = item.ConstGhost.GetQualityLevel() * 10 + 30;
            if (alpha > 100)
            {
                alpha = 100;
            }
            color.a = alpha / 100f;
            m_BackGround.color = color;
        }
        else
        {
            ClearUI();
        }

    }

    void InitGhost(CItem item)
    {
        ModelPlayer model = Client.GhostMar.GetMonsterModel(item.ConstGhost.GetMonsterID());
        // With no model for the ghost's monster id, the previous avatar animation is left
        // unchanged.
        if (model != null)
        {
            string ClipName = Client.GhostMar.GetActorClipByID(model.Actor);
            if (avatar == null)
            {
                GameObject obj = NGUITools.AddChild(m_AvatarParent, m_AvatarPrefab);
                avatar = obj.GetComponent<GhostAvatar>();
                avatar.m_avatarTexture = m_texture;
            }
            avatar.PlayAnimation(item.ConstGhost.GetID(), ClipName, model.Before, model.After, item.ConstGhost.GetShow());
        }
    }

    void EquipGhost(bool equipFlag)
    {
        if (equipFlag)
        {
            RefreshUI();
        }
        else
        {
            ClearUI();
        }
    }

    void ClearUI()
    {
        if (avatar != null)
        {
            avatar.ClearAnimation();
        }
        // Text 7139 replaces the ghost name in the empty state, and the background turns gray.
        m_GhostName.text = CDataMgr.GetText(7139); ;
        m_GhostLevel.text = string.Empty;
        m_GhostQuality.text = string.Empty;
        m_GhostLevelLabel.SetActiveRecursively(false);
        m_GhostQualityLabel.SetActiveRecursively(false);
        m_BackGround.color = Color.gray;
    }
    void Update()
    {
        // Drives the client's update from this component every frame.
        Client.Instance.Update();
    }

    public void OpenGhostDetailUI()
    {
        OpenGhostPrefab("GhostDetailUI", SUI_SelectUIType.SUI_GhostDetailUI);
    }

    void OpenGhostTameUI()
    {
        OpenGhostPrefab("GhostTameUI", SUI_SelectUIType.SUI_GhostTameUI);
    }

    void OpenGhostAccretaUI()
    {
        OpenGhostPrefab("GhostAccretaUI", SUI_SelectUIType.SUI_GhostAccretaUI);
    }

    void OpenGhostMergeUI()
    {
        OpenGhostPrefab("GhostMergeUI", SUI_SelectUIType.SUI_GhostMergeUI);
    }

    void OpenGhostPrefab(string prefabName, SUI_SelectUIType type)
    {
        // Every sub-window except accreta needs an equipped ghost; without one, only a log line is
        // written and nothing opens.
        if (type != SUI_SelectUIType.SUI_GhostAccretaUI && Client.GhostMar.GetEquipGhostItem() == null)
        {
            Debug.Log("None EquipGhost!!!");
            return;
        }

        info.SetActiveRecursively(true);

        GameObject obj = Resources.Load("Prefab/UI/Ghost/" + prefabName) as GameObject;
        if (obj != null)
        {
            GhostInfoUI uiInfo = info.GetComponentInChildren<GhostInfoUI>();
            if (uiInfo != null)
            {
                // The delegate captures the variable obj, which is reassigned to the instantiated
                // child below, so clicks reach the instance rather than the loaded prefab asset.
                uiInfo.InitUIData(type, delegate(int idx)
                {
                    obj.SendMessage(FuncName, idx, SendMessageOptions.DontRequireReceiver);
                });
                obj = NGUITools.AddChild(uiInfo.gameObject, obj);

                if (type == SUI_SelectUIType.SUI_GhostAccretaUI)
                {
                    uiInfo.BlueBtn.gameObject.SetActiveRecursively(false);
                    uiInfo.RedBtn.gameObject.SetActiveRecursively(false);

                    GhostAccretaUIController accretaCtrl = obj.GetComponent<GhostAccretaUIController>();
                    if (accretaCtrl != null)
                    {
                        accretaCtrl.AwardUI = AccretAwardUI.GetComponent<GhostAccretaAwardUIController>();
                    }
                }
                // Toggling off and then on makes the new child's components run their disable and
                // enable handlers.
                obj.SetActiveRecursively(false);
                obj.SetActiveRecursively(true);
            }
        }
    }

    //查看神界
    void OnViewGod()
    {
        // The flag is set first so it is already in place when the Angel scene loads.
        Client.AngelMgr.IsOpenGodBag = true;
        Client.Instance.AsyncLoadLevel("Angel", EClientState.E_CS_Angel);
    }
}
