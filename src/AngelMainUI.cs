/*
 * Drives the angel main panel. Awake binds the angel buttons to the manager's angels and hides
 * every slot button. While the panel is enabled, it listens to the client's god-power events and
 * refreshes on each one. Refresh updates the currency displays, spawns flying icons for picked-up
 * slots or rising price labels for sold slots, re-shows each slot that holds an item, and re-syncs
 * the angel buttons. Spawned effects stay in Effects until DestroyEffects removes them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// AngelMain界面
/// </summary>
public class AngelMainUI : MonoBehaviour
{
    public Gold Ctrl_Gold;
    public Coin Ctrl_Coin;
    public Coin Ctrl_redCoin;
    public Chip Ctrl_Chip;
    public UIImageButton GodPowerBtn;

    public GameObject btnCallUp;

    public Transform GodChipTo;

    public AngelMainAngelBtn[] Btns;

    public AngelMainShenLiBtn[] ShenLiBtn;

    public GameObject PrefabSprSheni;

    public GameObject PrefabLblSheni;

    public GameObject MoveToObject;

    public AngelBlessMovePanel PanelMove;

    /// <summary>
    /// Collects every spawned icon and label so that DestroyEffects can destroy them together and
    /// empty the list.
    /// </summary>
    private ArrayList Effects = new ArrayList();
    void Awake()
    {
        Init();
    }

    /// <summary>
    /// Sets up the fourth angel button (index 3). When the VIP check allows buying or that angel is
    /// already active, the call-up button shows and the price and name hide; otherwise the reverse.
    /// </summary>
    void InitBtn4()
    {
        AngelMainAngelBtn btn = Btns[3];

        //判断vip特权是否可以购买
        if (Client.VipMgr.CanBuyVocation() || btn.Active == 1)
        {
            btnCallUp.gameObject.SetActiveRecursively(true);
            btn.mMoney.gameObject.SetActiveRecursively(false);

            btn.mLblName.gameObject.SetActiveRecursively(false);
        }
        else
        {
            btnCallUp.gameObject.SetActiveRecursively(false);
            btn.mMoney.gameObject.SetActiveRecursively(true);

            btn.mLblName.gameObject.SetActiveRecursively(true);
        }
    }

    void OnEnable()
    {
        Client pClient = Singleton<Client>.Instance;
        pClient.GodPowerUpdate += new Client.OnGodPowerUpdate(OnGodPowerUpdate);
        pClient.GodPowerChanged += new Client.OnGodPowerChanged(ChangeGodPower);
        // A null sequence skips the effects, so enabling only redraws the current state.
        Refresh(null,ENUM_ANGEL_OPERATE.ENUM_ANGEL_OPEARTE_NONE);

        // Btns must hold at least four entries, since index 3 is read directly here and in
        // InitBtn4.
        if (Btns[3] != null)
        {
            Btns[3].HideName();
        }

        for (int i = 0; i < Btns.Length; ++i)
        {
            UIRadioUnactiveButton btn = Btns[i].gameObject.GetComponent<UIRadioUnactiveButton>();
            if (btn != null)
            {
                btn.InitCheck(false);
            }
        }

        InitBtn4();
    }

    void OnDisable()
    {
        Client pClient = Singleton<Client>.Instance;
        // A new delegate on the same method and target compares equal, so this detaches the
        // handler that OnEnable added.
        pClient.GodPowerUpdate -= new Client.OnGodPowerUpdate(OnGodPowerUpdate);
        pClient.GodPowerChanged -= new Client.OnGodPowerChanged(ChangeGodPower);
    }

    void Init()
    {
        for (int i = 0; i < Btns.Length; i++)
        {
            // Any angel the manager doesn't return leaves its button uninitialized.
            if (Client.AngelMgr != null)
            {
                Angel mAgnle = Client.AngelMgr.GetAngel(i);
                if (mAgnle != null)
                {
                    Btns[i].Init(mAgnle, i);
                }
            }
        }


        for (int i = 0; i < ShenLiBtn.Length; i++)
        {
            ShenLiBtn[i].Init();
            // Every slot starts hidden; Refresh shows only the slots that hold an item.
            ShenLiBtn[i].gameObject.SetActiveRecursively(false);
        }
    }

    void OnGodPowerUpdate(List<int> Seq, ENUM_ANGEL_OPERATE op)
    {            
        Refresh(Seq, op);
    }

    public void RefreshMoney()
    {
        Ctrl_Coin.Money = Client.BlueDiamond;
        Ctrl_Gold.Money = Client.ClientRole.money;
        Ctrl_redCoin.Money = Client.RedDiamond;
        ChangeGodPower();
    }

    /// <summary>
    /// Spawns a flying copy of slot SeqId's animation under PanelMove, starting at the slot's world
    /// position. It copies the slot's animation only when the two prefixes differ.
    /// </summary>
    void CreateSpr(int SeqId)
    {
        Vector3 vFromPos = ShenLiBtn[SeqId].gameObject.transform.position;
        GameObject go = GameObject.Instantiate(PrefabSprSheni, vFromPos, Quaternion.identity) as GameObject;
        Transform tsf = go.transform;
        tsf.parent = PanelMove.gameObject.transform;
        tsf.position = vFromPos;
        // Assigning a parent keeps the world scale, so scale is reset to one relative to
        // PanelMove.
        tsf.localScale = Vector3.one;
        AngelMainShenLiSpr spr = go.GetComponent<AngelMainShenLiSpr>();

        UISpriteAnimation_Ex sourceSpr = ShenLiBtn[SeqId].GetSpriteAnimation();
        UISpriteAnimation_Ex newSpr = go.GetComponent<UISpriteAnimation_Ex>();
        if (newSpr.namePrefix != sourceSpr.namePrefix)
        {
            newSpr.SetAnim(sourceSpr.namePrefix, sourceSpr.ColorSeq, sourceSpr.Fps);
        }
        


        Vector3 vFromPos2 = go.transform.localPosition;
        // The target adds MoveToObject's local position to its parent's, so (10,0,0) plus
        // (200,50,0) gives (210,50,0). A quality-2 slot flies to GodChipTo instead.
        Vector3 vToPos = MoveToObject.transform.localPosition + MoveToObject.transform.parent.localPosition;

        if (ShenLiBtn[SeqId].Quality == 2)
        {
            spr.Init(vFromPos2, GodChipTo.localPosition);
        }
        else
        {
            spr.Init(vFromPos2, vToPos);
        }
        Effects.Add(go);
    }

    /// <summary>
    /// Spawns a price label on the slot's parent at scale 20, rising 34 units: a slot at y=100
    /// sends it from y=100 to y=134. Its text is text row 5206 formatted with the item price;
    /// without an item or that row, the prefab's text stays.
    /// </summary>
    void CreateLbL(int SeqId)
    {
        Vector3 vFromPos = ShenLiBtn[SeqId].gameObject.transform.localPosition;
        GameObject go = GameObject.Instantiate(PrefabLblSheni, vFromPos, Quaternion.identity) as GameObject;
        Transform tsf = go.transform;
        tsf.parent = ShenLiBtn[SeqId].transform.parent;
        tsf.localPosition = vFromPos;
        tsf.localScale = 20*Vector3.one;
        AngelmainShenLiLbL lbl = go.GetComponent<AngelmainShenLiLbL>();

        Vector3 vFromPos2 = new Vector3(vFromPos.x, vFromPos.y, vFromPos.z);
        Vector3 vToPos = new Vector3(vFromPos2.x, vFromPos2.y + 34, vFromPos2.z);

        lbl.Init(vFromPos2, vToPos);

        UILabel labl = go.GetComponent<UILabel>();
        CItemData item = ShenLiBtn[SeqId].GetItem();
        if (item != null)
        {
            WDBSheetLine line = CDataMgr.Text.GetData((uint)5206);
            if (line != null)
            {
                labl.text = string.Format((string)line.GetData(CClientTextTableField.m_nText), item.GetPrice());
            }
        }
        Effects.Add(go);
    }

    void ShenLiEffect(List<int> Seq, ENUM_ANGEL_OPERATE op)
    {
        // Only pickup and sell operations spawn effects, one per listed slot index.
        if (Seq == null) return;
        foreach (int i in Seq)
        {
            if (op == ENUM_ANGEL_OPERATE.ENUM_ANGEL_OPEARTE_PICKUP)
            {
                CreateSpr(i);
            }
            else if (op == ENUM_ANGEL_OPERATE.ENUM_ANGEL_OPEARTE_SELL)
            {
                CreateLbL(i);
            }
        }
    }

    void Refresh(List<int> Seq, ENUM_ANGEL_OPERATE op)
    {
        if (Client.AngelMgr == null)
        {
            return;
        }
        if (Client.ClientRole == null)
        {
            return;
        }
        Ctrl_Coin.Money = Client.BlueDiamond;
        Ctrl_Gold.Money = Client.ClientRole.money;
        Ctrl_redCoin.Money = Client.RedDiamond;
        ChangeGodPower();

        // Effects are spawned before the slots are re-read, so CreateSpr and CreateLbL still see
        // each slot's previous item, quality and animation.
        ShenLiEffect(Seq,op);

        for (int i = 0; i < ShenLiBtn.Length; i++)
        {
            // Each slot is hidden first, so a slot whose item is gone stays hidden.
            ShenLiBtn[i].gameObject.SetActiveRecursively(false);

            CItemData item = Client.AngelMgr.GetItem(i);
            if (item != null)
            {
                ShenLiBtn[i].Index = i;
                ShenLiBtn[i].Quality = item.GetQuality();
                ShenLiBtn[i].gameObject.SetActiveRecursively(true);
                ShenLiBtn[i].SetItem(item);
                UISpriteAnimation_Ex spr = ShenLiBtn[i].GetSpriteAnimation();
                // The animation is reset only when the effect name changes, which avoids
                // rebuilding the sprite list on every refresh.
                if (spr.namePrefix != item.GodPowerData.GetEffectName())
                {
                    spr.SetAnim(item.GodPowerData.GetEffectName(), item.GodPowerData.GetColorSeq(), item.GodPowerData.GetSpeed());
                }
            }
        }

        for (int i = 0; i < Btns.Length; i++)
        {
            Angel mAgnle = Client.AngelMgr.GetAngel(i);
            if (mAgnle != null)
            {
                Btns[i].SetActive(mAgnle.Active);
            }
        }
    }

    void ChangeGodPower()
    {
        // Needs Client.ClientRole to be set; RefreshMoney reaches here without Refresh's null
        // checks.
        Ctrl_Chip.Money = Client.ClientRole.godpower_piece;
    }

    public void DestroyEffects()
    {
        for (int i = 0; i < this.Effects.Count; ++i)
        {
            if (Effects[i] != null)
            {
                GameObject.DestroyObject(Effects[i] as GameObject);
            }
        }
        Effects.Clear();
    }
}
