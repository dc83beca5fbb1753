/*
 * Drives a board screen where a boat moves around a ring of rooms after a server-decided roll,
 * with hit points, a buff flag and an automatic ride mode. Client events wired in Awake feed it:
 * EnterStoreHouse sets room, life and buff, SetHp redraws up to five hp icons, MoveBoat starts a
 * move, and AutoRideEnd closes an automatic batch. Each move plays the roll animation, then
 * MoveBoatStep tweens the boat one room at a time until it reaches the destination, where
 * ObtainAward shows a box or GreenTipsAward shows a green tip. While a move runs, the roll and
 * boat colliders are disabled; they are enabled again when the award finishes. In automatic mode
 * each hp update starts the next ride through ResetHp until isAutoEnd is set.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class StoreHouseUI : MonoBehaviour
{
    public GameObject m_boat;
    public GameObject m_bigBoat;
    public GameObject m_RuleTips;
    public GameObject m_LogUI;
    /// <summary>
    /// ResetHp reads exactly five entries, one icon per hit point.
    /// </summary>
    public GameObject[] m_HpSprite;
    /// <summary>
    /// Rooms in board order: room n (1-based) uses index n - 1 here and row n of the Treasure
    /// table.
    /// </summary>
    public UISprite[] m_RoomSprite;
    public BoultAnimation m_boult;
    public GameObject m_circle;
    public GameObject m_Buff;

    /// <summary>
    /// Local hit points, capped at 5 by ResetHp and lowered in MoveBoat by the roll's hpCount.
    /// </summary>
    private int hp;
    /// <summary>
    /// Current room, 1-based; 0 means no room yet, and InitBoat then leaves the boat where it is.
    /// </summary>
    private int boatPos;
    /// <summary>
    /// Room the current move ends in; MoveBoatStep keeps stepping until boatPos equals it.
    /// </summary>
    private int destPos;
    /// <summary>
    /// Award texts built in MoveBoat, shown when the boat arrives, then cleared.
    /// </summary>
    private string giftContent = string.Empty;
    private string hpContent = string.Empty;
    /// <summary>
    /// Passed to the award box; true when the move cost no hp.
    /// </summary>
    private bool isGreenColor;
    private bool isBuffStatus;
    /// <summary>
    /// Inclusive room range, set in Start, inside which ReverseBoat mirrors the boat sprite.
    /// </summary>
    private int[] reversPos;
    /// <summary>
    /// Automatic mode: isAutoRide is on during a batch, isAutoEnd marks that the batch stops after
    /// the current move, and rideCount counts moves toward maxRideCount.
    /// </summary>
    private bool isAutoRide;
    private bool isAutoBuyHp;
    private int rideCount;
    private bool isAutoEnd;

    /// <summary>
    /// Duration factor for the roll and for each step tween: 1 normally, 0.5 in automatic mode, so
    /// a step then takes half a second.
    /// </summary>
    private float speed = 1;
    /// <summary>
    /// int.MaxValue means no limit; OnAutoRideTen sets a configured count instead.
    /// </summary>
    private int maxRideCount = int.MaxValue;

    void Awake()
    {
        // OnDestroy removes these handlers with new delegate instances; that works because
        // delegates compare equal by target and method.
        Singleton<Client>.Instance.SetHp += new Client.OnSetHp(ResetHp);
        Singleton<Client>.Instance.MoveBoat += new Client.OnMoveBoat(MoveBoat);
        Singleton<Client>.Instance.EnterStoreHouse += new Client.OnEnterStoreHouse(RefreshUI);
        Singleton<Client>.Instance.AutoRideEnd += new Client.OnAutoRideEnd(ShowAutoRideAward);
    }

    void Start()
    {
        CClientSendMessage.SendStoreHouseRecovery();
        // Every room starts with its Icon1 sprite; Icon2 is used only for the room where a move
        // ends.
        InitRoom(false);
        BuildSpriteList_jump();
        m_circle.gameObject.SetActive(false);

        reversPos = new int[] { 6, 14 };

        BackMusic.Instance.Play("Assets/Resources/Music/background/sea.mp3", true);
    }

    void OnEnable()
    {
        m_LogUI.SetActiveRecursively(false);
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.SetHp -= new Client.OnSetHp(ResetHp);
        Singleton<Client>.Instance.MoveBoat -= new Client.OnMoveBoat(MoveBoat);
        Singleton<Client>.Instance.EnterStoreHouse -= new Client.OnEnterStoreHouse(RefreshUI);
        Singleton<Client>.Instance.AutoRideEnd -= new Client.OnAutoRideEnd(ShowAutoRideAward);
    }

    /// <summary>
    /// The recovery check runs after the buff branch, so a recovery above zero shows a system text
    /// and hides the buff icon even when buff is true.
    /// </summary>
    private void RefreshUI(bool buff, int life, int room, int recovery)
    {
        InitBoat(room);
        ResetHp(life);

        if (buff)
        {
            m_Buff.SetActiveRecursively(true);
        }
        else
        {
            m_Buff.SetActiveRecursively(false);
        }

        if (recovery > 0)
        {
            Client.ShowSystemText(EClientText.E_CT_3054);
            m_Buff.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Example: room 3 places the boat at m_RoomSprite[2]'s local position; a room of 0 or less
    /// only stores boatPos.
    /// </summary>
    private void InitBoat(int room)
    {
        boatPos = room;
        if (boatPos > 0)
        {
            m_boat.transform.localPosition = m_RoomSprite[boatPos - 1].transform.localPosition;
            ReverseBoat();
        }
    }

    /// <summary>
    /// With boatVisiable true, the boat's room gets Icon2, and the boat is hidden with the circle
    /// marker shown in its place; every other room, or every room when false, gets Icon1. Rooms
    /// without a Treasure row keep their sprite, and a name is assigned only when it differs.
    /// </summary>
    private void InitRoom(bool boatVisiable)
    {
        for (int i = 0; i < m_RoomSprite.Length; i++)
        {
            WDBSheetLine stData = CDataMgr.Treasure.GetData(i + 1);
            if (stData != null)
            {
                UISprite sprite = m_RoomSprite[i];

                if (boatPos == i + 1 && boatVisiable)
                {
                    SetVisiableBoat(false);
                    string tmpSpriteName = stData.GetData<string>(WDB_TreasureField.Icon2);
                    if (!sprite.spriteName.Equals(tmpSpriteName))
                    {
                        sprite.spriteName = tmpSpriteName;
                    }
                }
                else
                {
                    string tmpSpriteName = stData.GetData<string>(WDB_TreasureField.Icon1);
                    if (!sprite.spriteName.Equals(tmpSpriteName))
                    {
                        sprite.spriteName = tmpSpriteName;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Frame list with a per-frame offset, used outside automatic mode (Start and
    /// ShowAutoRideAward); every other entry is sezi_07.
    /// </summary>
    private void BuildSpriteList_jump()
    {
        m_boult.ClearSpriteList();
        m_boult.SetSpriteName("sezi_07", Vector3.zero);
        m_boult.SetSpriteName("sezi_01", new Vector3(0, 120));
        m_boult.SetSpriteName("sezi_07", new Vector3(0, 120));
        m_boult.SetSpriteName("sezi_02", new Vector3(0, -64));
        m_boult.SetSpriteName("sezi_07", new Vector3(0, -114));
        m_boult.SetSpriteName("sezi_03", new Vector3(0, -62));
        m_boult.SetSpriteName("sezi_07", new Vector3(0, 80));
        m_boult.SetSpriteName("sezi_04", new Vector3(0, -80));
        m_boult.SetSpriteName("sezi_07", new Vector3(0, 40));
        m_boult.SetSpriteName("sezi_05", new Vector3(0, -40));
        m_boult.SetSpriteName("sezi_07", Vector3.zero);
        m_boult.SetSpriteName("sezi_06", Vector3.zero);
        m_boult.SetSpriteName("sezi_07", Vector3.zero);
        m_boult.SetSpriteName("sezi_01", Vector3.zero);
        m_boult.SetSpriteName("sezi_07", Vector3.zero);
        m_boult.SetSpriteName("sezi_02", Vector3.zero);
        m_boult.SetSpriteName("sezi_07", Vector3.zero);
        m_boult.SetSpriteName("sezi_03", Vector3.zero);
        m_boult.SetSpriteName("sezi_07", Vector3.zero);
        m_boult.SetSpriteName("sezi_04", Vector3.zero);
        m_boult.SetSpriteName("sezi_07", Vector3.zero);
    }

    /// <summary>
    /// Same names without offsets, twelve entries, used by AutoRide. MoveBoat indexes with boultNum
    /// * 2 - 1, which in both lists lands on the entry carrying that number: boultNum 3 gives index
    /// 5, sezi_03.
    /// </summary>
    private void BuildSpriteList()
    {
        m_boult.ClearSpriteList();
        m_boult.SetSpriteName("sezi_07");
        m_boult.SetSpriteName("sezi_01");
        m_boult.SetSpriteName("sezi_07");
        m_boult.SetSpriteName("sezi_02");
        m_boult.SetSpriteName("sezi_07");
        m_boult.SetSpriteName("sezi_03");
        m_boult.SetSpriteName("sezi_07");
        m_boult.SetSpriteName("sezi_04");
        m_boult.SetSpriteName("sezi_07");
        m_boult.SetSpriteName("sezi_05");
        m_boult.SetSpriteName("sezi_07");
        m_boult.SetSpriteName("sezi_06");
    }

    void Update()
    {
        // The shared client's update is driven from this screen's frame loop.
        Singleton<Client>.Instance.Update();
    }

    private void OnViewRules()
    {
        // Opens the rules panel only when it is closed, closing the log panel first.
        if (!m_RuleTips.active)
        {
            m_LogUI.SetActiveRecursively(false);
            m_RuleTips.SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// With hp left, it requests a roll and locks the roll and boat colliders and the auto button
    /// until the award finishes. With none, it offers to buy hp at the configured diamond price.
    /// </summary>
    private void OnPlayBoult()
    {
        if (hp > 0)
        {
            CClientSendMessage.SendPlayBoult();
            m_boult.collider.enabled = false;
            m_bigBoat.collider.enabled = false;
            Client.DoAutoBtnOpen(false);
        }
        else
        {
            MessageBox msgBox = new MessageBox();
            msgBox.Show(string.Format(CDataMgr.GetText(EClientText.E_CT_3055), CPlayerConfig.DiamondForBuyBoatHp),
                gameObject, delegate()
                {
                    CClientSendMessage.SendBuyBoatHp();
                }, null);
        }
    }

    /// <summary>
    /// One automatic ride: it switches to the offset-free frames at half duration, locks input and
    /// requests a roll. With no hp it tries to buy hp instead.
    /// </summary>
    private void AutoRide()
    {
        if (hp > 0)
        {
            m_boult.Stop();
            BuildSpriteList();
            speed = 0.5f;
            m_boult.collider.enabled = false;
            m_bigBoat.collider.enabled = false;
            CClientSendMessage.SendPlayBoult();
        }
        else
        {
            AutoBuyHp();
        }
    }

    private void OnBuyHp()
    {
        // Buying is offered only below the cap of 5.
        if (hp < 5)
        {
            MessageBox msgBox = new MessageBox();
            msgBox.Show(string.Format(CDataMgr.GetText(EClientText.E_CT_3055), CPlayerConfig.DiamondForBuyBoatHp),
                gameObject, delegate()
                {
                    CClientSendMessage.SendBuyBoatHp();
                }, null);
        }
    }

    /// <summary>
    /// Buys without a prompt when the red diamond balance covers the price. Otherwise it turns
    /// auto-buy off, ends a running automatic batch and shows a message.
    /// </summary>
    private void AutoBuyHp()
    {
        if (Client.RedDiamond >= CPlayerConfig.DiamondForBuyBoatHp)
        {
            isAutoBuyHp = true;
            CClientSendMessage.SendBuyBoatHp();
        }
        else
        {
            isAutoBuyHp = false;
            if (isAutoRide)
            {
                CClientSendMessage.SendAutherEndBatch();
            }

            MessageBox msgBox = new MessageBox();
            msgBox.Show(CDataMgr.GetText(EClientText.E_CT_3093), gameObject, delegate() { }, null);
        }
    }

    private void ResetHp(int count)
    {
        // Computed from the stored hp before it is overwritten, so it is true only when the new
        // count is lower: stored 3 and count 2 give true; stored 0 and count 1 give false.
        bool isSucc = hp - count > 0;

        hp = count;
        // Counts above 5 are clamped so the five-icon loop stays in range; a count of 0 or less
        // hides every icon.
        if (hp > 5)
        {
            hp = 5;
        }

        for (int i = 0; i < 5; i++)
        {
            GameObject sp = m_HpSprite[i];
            if (i < hp)
            {
                sp.active = true;
            }
            else
            {
                sp.active = false;
            }
        }

        // With auto-buy on, a drop in hp triggers another purchase at once.
        if (isAutoBuyHp && isSucc)
        {
            AutoBuyHp();
        }

        // In automatic mode every hp update starts the next ride, until isAutoEnd is set.
        if (isAutoRide && !isAutoEnd)
        {
            AutoRide();
        }
    }

    /// <summary>
    /// Handles a roll result. It counts the ride, flags the batch end, prepares the award text (a
    /// short tip in automatic mode, full box text otherwise), subtracts the hp cost locally and
    /// plays the roll, whose callback starts MoveBoatStep.
    /// </summary>
    private void MoveBoat(int roomPos, int boultNum, int awardValue, int hpCount, int buff, int buffAward, int endBatch)
    {
        rideCount++;

        if (!isAutoEnd)
        {
            // Example: with maxRideCount 10, the tenth ride sets isAutoEnd; that move still plays,
            // and GreenTipsAward then sends the batch end.
            if (endBatch == 1 || rideCount >= maxRideCount)
            {
                isAutoEnd = true;
            }
        }

        // The boat is shown again and every room is reset to Icon1 before the boat leaves the
        // highlighted room.
        SetVisiableBoat(true);
        InitRoom(false);
        destPos = roomPos;
        if (isAutoRide)
        {
            buildAwardTips(awardValue, buffAward);
        }
        else
        {
            buildAwardText(awardValue, hpCount, buffAward);
        }

        if (hpCount != 0)
        {
            hp -= hpCount;
        }
        isBuffStatus = (buff == 1);

        NGUITools.PlaySound(Resources.Load("Music/scene/Dice") as AudioClip, Helper.GetMusicEffectVal());

        // boultNum 3 selects frame index 5, and speed scales the first argument, so automatic
        // rolls are half as long.
        m_boult.PlayOneMoment(1 * speed, boultNum * 2 - 1, delegate
        {
            MoveBoatStep();
        });
    }

    /// <summary>
    /// Each call moves one room forward and, until boatPos equals destPos, names itself as the
    /// tween's finish callback. Past m_RoomSprite.Length the position wraps to 1.
    /// </summary>
    private void MoveBoatStep()
    {
        // Runs before the increment, so the facing follows the room being left: a step from 6 to 7
        // is checked against room 6.
        ReverseBoat();

        boatPos ++;
        if (boatPos > m_RoomSprite.Length)
        {
            boatPos = 1;
        }

        Vector3 tmpV3 = m_RoomSprite[boatPos-1].transform.localPosition;

        TweenPosition tmpTP = TweenPosition.Begin(m_boat, 1 * speed, tmpV3);
        tmpTP.method = UITweener.Method.Linear;
        tmpTP.style = UITweener.Style.Once;
        // The tween calls the named method on this object, so renaming MoveBoatStep, ObtainAward
        // or GreenTipsAward breaks the chain.
        tmpTP.eventReceiver = gameObject;
        if (boatPos == destPos)
        {
            if (isAutoRide)
            {
                tmpTP.callWhenFinished = "GreenTipsAward";
            }
            else
            {
                tmpTP.callWhenFinished = "ObtainAward";
            }
        }
        else
        {
            tmpTP.callWhenFinished = "MoveBoatStep";
        }
    }

    /// <summary>
    /// Builds the box text from the destination's Treasure row, with Add_a as the format. With a
    /// buff the value appears as a product: awardValue 20 and buffAward 3 give "20X3=60". An
    /// hpCount above 0 picks Add_b, exactly 0 picks Add_c in green, and a negative one keeps the
    /// previous hp text and color.
    /// </summary>
    private void buildAwardText(int awardValue, int hpCount, int buffAward)
    {
        WDBSheetLine stData = CDataMgr.Treasure.GetData(destPos);
        if (stData != null)
        {
            if (awardValue == 0)
            {
                giftContent = stData.GetData<string>(WDB_TreasureField.Add_a);
            }
            else
            {
                if (buffAward > 0)
                {
                    string addStr = string.Format("{0}X{1}={2}", awardValue, buffAward, awardValue * buffAward);
                    giftContent = string.Format(stData.GetData<string>(WDB_TreasureField.Add_a), addStr);
                }
                else
                {
                    giftContent = string.Format(stData.GetData<string>(WDB_TreasureField.Add_a), awardValue);
                }
            }

            if (hpCount > 0)
            {
                isGreenColor = false;
                hpContent = stData.GetData<string>(WDB_TreasureField.Add_b);
            }
            if (hpCount == 0)
            {
                isGreenColor = true;
                hpContent = stData.GetData<string>(WDB_TreasureField.Add_c);
            }
        }
    }

    /// <summary>
    /// Short tip: Typename1 followed by the amount, multiplied by the buff, with an extra text
    /// appended to the format when a buff applies. Example: 20 and 3 give Typename1 X 60 plus that
    /// text. A total of zero or less shows X 1.
    /// </summary>
    private void buildAwardTips(int awardValue, int buffAward)
    {
        WDBSheetLine stData = CDataMgr.Treasure.GetData(destPos);
        if (stData != null)
        {
            string format = "{0} X {1}";

            if (buffAward > 0)
            {
                awardValue *= buffAward;
                format += CDataMgr.GetText(EClientText.E_CT_3095);
                Debug.Log("format=" + format);
            }

            if (awardValue > 0)
            {
                giftContent = string.Format(format, stData.GetData<string>(WDB_TreasureField.Typename1), awardValue);
            }
            else
            {
                giftContent = string.Format("{0} X 1", stData.GetData<string>(WDB_TreasureField.Typename1));
            }
        }
    }

    /// <summary>
    /// Starts an endlessly repeating 10-unit rise and return on sp, half a second each leg, then
    /// sets sp's position directly to a fixed point.
    /// </summary>
    private void BoatWaveEffect(GameObject sp)
    {
        Vector3 tmpV3 = sp.transform.localPosition;
        tmpV3.y += 10;
        TweenPosition tmpTP = TweenPosition.Begin(sp, 0.5f, tmpV3);
        tmpTP.method = UITweener.Method.Linear;
        tmpTP.style = UITweener.Style.PingPongLoop;

        sp.transform.localPosition = new Vector3(-135f, 30f, 0f);
    }

    /// <summary>
    /// Mirrors the boat's child sprite through the sign of its x scale and keeps the magnitude: the
    /// scale is negative inside rooms 6 to 14 and positive elsewhere. A hidden boat is left alone.
    /// </summary>
    private void ReverseBoat()
    {
        if (!m_boat.active)
        {
            return;
        }

        UISprite sp = m_boat.GetComponentInChildren<UISprite>();
        Vector3 v3 = sp.transform.localScale;

        if (boatPos >= reversPos[0] && boatPos <= reversPos[1])
        {
            if (v3.x > 0)
            {
                v3.x *= -1;
            }
        }
        else
        {
            if (v3.x < 0)
            {
                v3.x *= -1;
            }
        }
        sp.transform.localScale = v3;
    }

    /// <summary>
    /// Hiding the boat shows the circle marker at the boat's room, which indexes boatPos - 1, so
    /// boatPos must be at least 1.
    /// </summary>
    private void SetVisiableBoat(bool visiable)
    {
        m_boat.SetActiveRecursively(visiable);
        if (visiable)
        {
            m_circle.gameObject.SetActive(false);
        }
        else
        {
            Vector3 tmpV3 = m_RoomSprite[boatPos - 1].transform.localPosition;
            m_circle.transform.localPosition = tmpV3;
            m_circle.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// End of a manual move: it highlights the room and shows the award box. Closing the box
    /// redraws hp and clears the texts. A newly gained buff then gets a second box, and input and
    /// the auto button stay locked until the last box closes.
    /// </summary>
    private void ObtainAward()
    {
        InitRoom(true);

        StoreHouseBox box = new StoreHouseBox();
        string buffContent = string.Empty;
        box.Show(giftContent, hpContent, isGreenColor, gameObject, delegate()
        {
            ResetHp(hp);
            giftContent = string.Empty;
            hpContent = string.Empty;

            StoreHouseBox tmpbox = new StoreHouseBox();

            if (isBuffStatus)
            {
                // The buff box appears only when the buff icon was not already active.
                if (!m_Buff.active)
                {
                    WDBSheetLine stData = CDataMgr.Treasure.GetData(destPos);
                    buffContent = stData.GetData<string>(WDB_TreasureField.Add_d);

                    tmpbox.Show(buffContent, string.Empty, false, gameObject, delegate()
                    {
                        m_boult.collider.enabled = true;
                        m_bigBoat.collider.enabled = true;

                        m_Buff.SetActiveRecursively(true);

                        Client.DoAutoBtnOpen(true);
                    });
                }
                else
                {
                    m_boult.collider.enabled = true;
                    m_bigBoat.collider.enabled = true;
                    Client.DoAutoBtnOpen(true);
                }
            }
            else
            {
                m_Buff.SetActiveRecursively(false);

                m_boult.collider.enabled = true;
                m_bigBoat.collider.enabled = true;
                Client.DoAutoBtnOpen(true);
            }
        });
    }

    /// <summary>
    /// Arrival in automatic mode: a green floating tip instead of a box. ResetHp(hp) starts the
    /// next AutoRide unless isAutoEnd is set; in that case the batch end is sent below instead.
    /// </summary>
    private void GreenTipsAward()
    {
        InitRoom(true);
        ResetHp(hp);

        if (isBuffStatus)
        {
            if (!m_Buff.active)
            {
                m_Buff.SetActiveRecursively(true);
            }
        }
        else
        {
            m_Buff.SetActiveRecursively(false);
        }

        TextTip.Add("Prefab/UI/TextTipForStorehouse", gameObject, giftContent, Color.green, Vector3.zero, 24);
        giftContent = string.Empty;

        if (isAutoRide && isAutoEnd)
        {
            CClientSendMessage.SendAutherEndBatch();
        }
    }

    /// <summary>
    /// Both log handlers request data and open the log panel; OnEnable closes it again.
    /// </summary>
    private void OnViewLog()
    {
        CClientSendMessage.SendGetAutherAwardLog();
        m_LogUI.SetActiveRecursively(true);
    }

    private void OnViewSumLog()
    {
        CClientSendMessage.SendGetAutherSumAwardLog();
        m_LogUI.SetActiveRecursively(true);
    }

    /// <summary>
    /// Toggles auto-buy. Turning it on with no hp buys at once, or shows the not-enough message and
    /// stays off.
    /// </summary>
    private void OnAutoBuyHp()
    {
        if (isAutoBuyHp)
        {
            isAutoBuyHp = false;
        }
        else
        {
            if (hp > 0)
            {
                isAutoBuyHp = true;
            }
            else
            {
                AutoBuyHp();
            }
        }
    }

    /// <summary>
    /// Starts an unlimited batch with auto-buy on, only while the roll collider is enabled, that is
    /// when no move is running.
    /// </summary>
    private void OnStartAutoRide()
    {
        if (m_boult.collider.enabled)
        {
            CClientSendMessage.SendAutherStartBatch();

            isAutoRide = true;
            isAutoBuyHp = true;
            isAutoEnd = false;
            rideCount = 0;
            maxRideCount = int.MaxValue;

            AutoRide();
        }
    }

    /// <summary>
    /// Only sets the flag; the move in progress completes, and GreenTipsAward sends the batch end.
    /// </summary>
    private void OnEndAutoRide()
    {
        isAutoEnd = true;
    }

    /// <summary>
    /// Like OnStartAutoRide but limited to StoreHouseAutoRideNum rides, counted in MoveBoat.
    /// </summary>
    private void OnAutoRideTen()
    {
        if (m_boult.collider.enabled)
        {
            rideCount = 0;
            maxRideCount = CPlayerConfig.StoreHouseAutoRideNum;
            CClientSendMessage.SendAutherStartBatch();

            isAutoRide = true;
            isAutoBuyHp = true;
            isAutoEnd = false;

            AutoRide();
        }
    }

    /// <summary>
    /// Leaves automatic mode, restores the offset frame list and normal speed, and unlocks input
    /// and the auto button.
    /// </summary>
    private void ShowAutoRideAward(List<S2CAuthurMapAward> awards)
    {
        isAutoRide = false;
        isAutoEnd = false;

        m_boult.Stop();
        BuildSpriteList_jump();
        speed = 1;
        m_boult.collider.enabled = true;
        m_bigBoat.collider.enabled = true;

        Client.DoAutoBtnOpen(true);
    }
}

/// <summary>
/// Loops the object's position 10 units up and back, half a second each way, starting in Start.
/// </summary>
public class WaveEffect : MonoBehaviour
{
    private TweenPosition tp;

	void Start () 
    {
        Vector3 tmpV3 = transform.localPosition;
        tmpV3.y += 10;
        tp = TweenPosition.Begin(gameObject, 0.5f, tmpV3);
        tp.method = UITweener.Method.Linear;
        tp.style = UITweener.Style.PingPongLoop;
	}
	
	void Update () 
    {

	}
}
