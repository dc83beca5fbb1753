/*
 * Takes hits, healing, death and revival for one combat character, and keeps its life total, hit
 * flash, spawn protection and on-screen life bars in step. A local hit enters through UnderAttack,
 * which computes the damage, updates life, UI, combo and buffs, and, if IsSendMsg is set, sends
 * the same event to other clients. Those clients replay it through the matching ...Msg methods,
 * which apply the received values without recomputing them. UnderAttack must run before
 * UnderAttackMove, UnderAttackFly or the private Death, because it stores the direction,
 * knock-back distance and death id those methods read. Update uses m_fCurrentTime and m_fBeginTime
 * to time both the red flash and the protection window, and it restores Time.timeScale after a
 * boss-death slowdown.
 */
using UnityEngine;
using EasyMotion2D;

public class UnderAttackControl : ControlActionBase {

    #region 私有
    /// <summary>
    /// Fetched in Awake and fetched again in UnderAttack if still null, before buffs are applied.
    /// </summary>
    private BufferControl   m_cBuffer;
    /// <summary>
    /// One-entry cache for GetMDeath, kept while the requested death id matches.
    /// </summary>
    private ModelDeath      m_mDeath;//死亡状态
    /// <summary>
    /// Current life, read as an int through (int) casts throughout; it is clamped to 0 after damage
    /// and to Data.Life after healing.
    /// </summary>
    private SafeInteger     m_lLife;                //Life
    /// <summary>
    /// Life before the latest change; the UI bars take old and new percentages so they can show the
    /// step between them.
    /// </summary>
    private SafeInteger     m_lOldLife;             //老的Life

    private EffectControl   m_cUnderEffect;             //被攻击特效
    /// <summary>
    /// Set while a heal effect plays; Update moves it with the character, and
    /// PlayAddLifeEffectHandler clears it when the effect ends.
    /// </summary>
    private EffectControl   m_cAddLifeEffect;           //加血特效
    private ModelEffect     m_MEffect;
    private SpriteTransform m_EffectRoot;
    private ComAttackControl m_cComAttack;
    private Point           m_pStopPoint;
    /// <summary>
    /// Direction of the last hit, stored by UnderAttack and used as the push direction for
    /// knock-back, flying and death.
    /// </summary>
    private int             m_iAttackDir;
    /// <summary>
    /// Knock-back distance from the last UnderAttack; UnderAttackMove adds its own moveDis to it.
    /// </summary>
    private float           m_fMoveDis;
    private float           m_fDamageTotal;
    private int             m_iDeadId;
    /// <summary>
    /// Set by BossDeathOperate so that Update knows it must return Time.timeScale to 1.
    /// </summary>
    private bool            m_bTimeScale;
    /// <summary>
    /// Server time in milliseconds when the boss slowdown began; Update compares it with
    /// m_lEndTime.
    /// </summary>
    private long            m_lBeginTime;
    
    //受击牵联时间
    private long            m_lEndTime = 2000;
    private string          UAClip = "under_attack";
    private string          DeadClip = "dead";
    private string          UAFlyClip = "fly";
    /// <summary>
    /// Set on every UnderAttack call, even one that returns early; only InitLife clears it.
    /// </summary>
    public bool             Attacked;
    private int             m_iDir;
    private MonsterAIControl m_MonsterAi;
    public int              CurrOrderId;

    public int              PlayerType = 1; //1为主角和守护者，2为其他，3为附体，4为特殊
    #endregion

    #region 私有变量

    /// <summary>
    /// True while the red hit tint is shown; Update clears it after m_fTotalTime.
    /// </summary>
    private bool            m_bUnderAttackColor;
    /// <summary>
    /// Seconds the red tint lasts, measured on m_fCurrentTime.
    /// </summary>
    private float           m_fTotalTime = 0.4f;
    /// <summary>
    /// Seconds added up from Time.deltaTime in Update; the timer both m_fBeginTime checks compare
    /// against.
    /// </summary>
    private float           m_fCurrentTime;
    /// <summary>
    /// Start time of the red tint or of the protection window; the two share this field.
    /// </summary>
    private float           m_fBeginTime;
    private Camera2D        m_Camera2D;
    /// <summary>
    /// Extra fraction added to stunt defence: a value of 0.25 makes GetDefence multiply by 1.25.
    /// ClearAddedData zeroes it.
    /// </summary>
    public float            m_fStuntPer;
    public float            m_fMagicPer;
    public float            m_fPhysicsPer;
    /// <summary>
    /// While true, UnderAttack ignores hits and Update skips the tint reset and combo decay; Relive
    /// sets it and Update clears it after CPlayerConfig.ProtectTime.
    /// </summary>
    public bool             Protecting;

    /// <summary>
    /// True when the local player dealt the last hit; DeathEndHandler uses it to decide whether to
    /// drop money in scene type 1.
    /// </summary>
    private bool            m_bDiaoqian;
    #endregion

    private EventControl    m_cEvent;
    private ModelGameObject m_mAttackObj;
    private MoveControl     m_CMove;

    //逃跑不受特效
    public bool             m_bUnderAttackNoEffect;

    #region Main

    /// <summary>
    /// Runs base.Start() before the component lookups, so base setup is done before this class
    /// caches its sibling components.
    /// </summary>
    private void Awake() {
        Attacked = false;
        base.Start();
        m_cBuffer       = GetComponent<BufferControl>();
        m_aActionControl= GetComponent<ActionControl>();
        m_cComAttack    = GetComponent<ComAttackControl>();
        m_Camera2D      = SceneControl.mSelf.m_Camera2D;
        m_cEvent        = GetComponent<EventControl>();
        m_CMove         = GetComponent<MoveControl>();
        m_fCurrentTime  = 0;
        // Reseeds UnityEngine.Random, which is shared by the whole game, with a value taken from
        // its own stream.
        Random.seed     = Random.Range(100000, 10000000);
        // Makes the hit effect instance at startup so the first hit does not have to create it.
        SetUnderEffectC();
    }

    private void Update() {
        m_fCurrentTime += Time.deltaTime;
        
        // Checks elapsed server time, not scaled time, so the 0.2 slowdown ends after m_lEndTime
        // real milliseconds.
        if(m_bTimeScale&&Time.timeScale!=1) {
            if(Client.GetServerTimeMills()-m_lBeginTime>m_lEndTime) {
                Time.timeScale = 1;
            }
        }
        if(m_cAddLifeEffect!=null&&m_cAddLifeEffect.Visible) {
            m_cAddLifeEffect.transform.position = transform.position;
        }
        // The early return means the red tint is never reset and the combo never decays while
        // protection lasts.
        if(Protecting) {
            if(m_fCurrentTime-m_fBeginTime>CPlayerConfig.ProtectTime) {
                Protecting = false;
                // Sets blending back from the additive mode Relive set, ending the protected look.
                m_aActionControl.SpriteRender.renderMode = RRenderModelAsset.RenderMode.m_AlphaBlend;
            }
            return;
        } else {
            if(m_bUnderAttackColor) {
                if(m_fCurrentTime - m_fBeginTime > m_fTotalTime) {
                    m_bUnderAttackColor                 = false;
                    // Puts the tint back to white, undoing the pure red UnderAttackColor set.
                    m_aActionControl.SpriteRender.color.a = 1;
                    m_aActionControl.SpriteRender.color.r = 1;
                    m_aActionControl.SpriteRender.color.g = 1;
                    m_aActionControl.SpriteRender.color.b = 1;
                }
            }
        }
        // Local player only: the combo drops once CPlayerConfig.ComboTime seconds (times 1000 for
        // milliseconds) pass since the scene's BeginComboTime.
        if(SessionId == Client.ClientRole.role_id) {
            if(m_sSceneControl.m_iCombo>0&&Client.GetServerTimeMills()-m_sSceneControl.BeginComboTime>CPlayerConfig.ComboTime*1000) {
                m_sSceneControl.ReduceCombo();
            }
        }
    }

    /// <summary>
    /// Plays the hit effect at the "xiong" sprite bone, in world position; an id of 0 or less, a
    /// missing effect or a missing bone plays nothing.
    /// </summary>
    private void PlayUnderAttackEffect(int EffectId) {
        if(EffectId > 0) {
            if(m_cUnderEffect == null) {
                SetUnderEffectC();
            }
            if(m_cUnderEffect != null) {
                m_EffectRoot = SpriteRender.GetSpriteTransform("xiong");
                if(m_EffectRoot != null) {
                    m_cUnderEffect.PlayEffect(EffectId, m_iDir,transform.position.x + m_EffectRoot.position.x, transform.position.y + m_EffectRoot.position.y);
                }
            }
        }
    }

    //判断特效状态
    public bool GetUnderTypeAffect(int attackType) {
        // This flag wins over every Under_Type rule.
        if(m_bUnderAttackNoEffect) {
            return true;
        }
        // Under_Type 0 never resists; a value outside 0 to 3 ends at the final return false.
        if(Data.Under_Type==0) {
            return false;
        } else if(Data.Under_Type==1) {
            // Type 1: attack type 3 always gets through; otherwise resists unless the monster AI
            // is in state 3.
            if(attackType==3) {
                return false;
            } else {
                if(m_MonsterAi==null) {
                    m_MonsterAi = GetComponent<MonsterAIControl>();
                }
                if(m_MonsterAi!=null&&m_MonsterAi.CurrState==3) {
                    return false;
                } else {
                    return true;
                }
            }
        } else if(Data.Under_Type==2) {
            // The MonsterAIControl lookup is done lazily and cached; with no AI component, types 1
            // and 3 resist and type 2 does not.
            if(m_MonsterAi == null) {
                m_MonsterAi = GetComponent<MonsterAIControl>();
            }
            // Type 2 resists only while the AI is in state 1 and its attack state is 2.
            if(m_MonsterAi!=null&&m_MonsterAi.CurrState == 1&&m_MonsterAi.CurrAttackState==2) {
                return true;
            } else {
                return false;
            }
        } else if(Data.Under_Type == 3) {
            if(m_MonsterAi == null) {
                m_MonsterAi = GetComponent<MonsterAIControl>();
            }
            if(m_MonsterAi!=null&&m_MonsterAi.CurrState == 3) {
                return false;
            } else {
                return true;
            }
        }
        return false;
    }

    // 被攻击后扣血
    public void UnderAttack(long attackSession, int attackType,bool critical, float damage,float addDouble,
                            float minDamage, int dir, int underEffectId, float uaMoveDis, int deadId,bool isUnderAction,ModelBufferParams[] bufferParams) {
        // Set before the guard, so a blocked hit still marks the character as attacked.
        Attacked = true;
        //死亡状态或正在传送不受攻击
        if(m_aActionControl.CurrStatus==7||m_aActionControl.CurrStatus==8||Protecting) {
            return;
        }
        m_iDir = dir;
        PlayUnderAttackEffect(underEffectId);
        // Example: physics damage 200, defence 50, addDouble 1 gives Floor(200 - 50) = 150, which
        // is kept unless it is below minDamage.
        float defence = GetDefence(attackType)*addDouble;
        m_fDamageTotal = Mathf.Floor(damage - defence);
        if(m_fDamageTotal<minDamage) {
            m_fDamageTotal = minDamage;
        }
        
        m_mAttackObj = GetAttackGamObj(attackSession);
        // Either way the old life ends up equal to the current life, so it holds the value from
        // before this hit.
        if((int)m_lOldLife!=(int)m_lLife) {
            m_lOldLife = m_lLife;
        }
        // With a known attacker the damage is scaled to 95 to 105 percent, then a critical
        // multiplies it by 1.75: 150 becomes 262.5.
        m_fDamageTotal  = DamageTotal(m_fDamageTotal);
        if(critical)
        {
             m_fDamageTotal *=1.75f;
        }
        // Life is cut to whole units: 1000 - 262.5 gives (int)737.5 = 737.
        m_lLife         = (int)((int)m_lLife - m_fDamageTotal);
        // Logs the damage for the scene totals before life is clamped at 0.
        UpdateDamageTotalData(m_fDamageTotal,attackType);
        if((int)m_lLife<0) {
            m_lLife     = 0;
        }

        //记录数据
        if(m_cEvent!=null) {
            m_cEvent.m_lLife            = GetLifePer();
            m_cEvent.m_iUnderAttackCount++;
        }
        // Stored for UnderAttackMove, UnderAttackFly and Death, which the caller may run after
        // this method.
        m_iAttackDir        = dir;
        m_fMoveDis          = uaMoveDis;
        m_iDeadId           = deadId;
        m_sSceneControl     = SceneControl.mSelf;
        m_bDiaoqian = false;
        // The local player dealt this hit: combo goes up, and m_bDiaoqian lets DeathEndHandler
        // drop money.
        if(attackSession==Client.ClientRole.role_id) {
            m_sSceneControl.AddCombo();
            if(m_sSceneControl.SceneType==2) {
                m_sSceneControl.IsAttack = true;
            }
            m_bDiaoqian = true;
        }
        // The local player took this hit: combo is reduced and red-on-white numbers are shown,
        // while other targets get yellow-on-red.
        if(SessionId==Client.ClientRole.role_id) {
            m_sSceneControl.ReduceCombo();
            m_sSceneControl.AddUnderCount();
            if(m_sSceneControl.DamageEffect!=null) {
                m_sSceneControl.DamageEffect.Play((int)m_fDamageTotal, gameObject, Color.red, Color.white);
            }
        } else {
            if(m_sSceneControl.DamageEffect!=null) {
                m_sSceneControl.DamageEffect.Play((int)m_fDamageTotal, gameObject, Color.yellow, Color.red);
            }
        }
        DisplayUIInfo();

        if(IsSendMsg) {
            CClientSendMessage.SendUnderAttack(SessionId, attackSession, (int)m_fDamageTotal, dir, underEffectId, transform.position);
        }
        m_CMove.Display();
        // Buffs and the red tint only apply while life stays above 0; at 0 the character goes into
        // Death.
        if((int)m_lLife>0) {
            bool iscolor = true;
            //Buff
            if(bufferParams != null) {
                if(m_cBuffer == null) {
                    m_cBuffer = GetComponent<BufferControl>();
                }
                // Sized to the input, so skipped or null entries leave null slots at the end of
                // the array sent by SendBuffers.
                ModelBufferParams[] mbp = new ModelBufferParams[bufferParams.Length];
                int index = 0;
                bool isUnderState = true;
                // A stun lands only when the character does not resist it and the hit is meant to
                // cause a hit reaction.
                if(GetUnderTypeAffect(attackType) || !isUnderAction) {
                    isUnderState = false;
                }
                foreach(ModelBufferParams m in bufferParams) {
                    if(m != null) {
                        // The ids the inline comment marks as stun; an applied stun replaces the
                        // red tint.
                        if(m.EffectId == 12000 || m.EffectId == 13000) {
                            //眩晕状态
                            if(!isUnderState) {
                                continue;
                            }
                            iscolor = false;

                        }
                        m_cBuffer.CreateBuffer(m);
                        mbp[index] = m;
                        index++;


                    }
                }
                if(IsSendMsg) {
                    CClientSendMessage.SendBuffers(SessionId, mbp);
                }
            }
            
            //受击转红
            if(iscolor) {
                UnderAttackColor();
                if(IsSendMsg) {
                    CClientSendMessage.SendUnderAttackColor(SessionId);
                }
            }
        } else {
            Death(attackSession);
        }
    }

    /// <summary>
    /// Adds the damage as an int to the scene totals: type 2 magic, 1 physics, any other stunt,
    /// kept in separate OneSelf counters when the local player is the target.
    /// </summary>
    private void UpdateDamageTotalData(float damage,int attackType) {
        if(m_sSceneControl.CTotalDamage != null) {
            if(SessionId == Client.ClientRole.role_id) {
                if(attackType == 2) {
                    m_sSceneControl.CTotalDamage.OneSelfMagicDamage += (int)damage;
                } else if(attackType == 1) {
                    m_sSceneControl.CTotalDamage.OneSelfPhysicsDamage += (int)damage;
                } else {
                    m_sSceneControl.CTotalDamage.OneSelfStuntDamage += (int)damage;
                }
            } else {
                if(attackType == 2) {
                    m_sSceneControl.CTotalDamage.MagicDamage += (int)damage;
                } else if(attackType == 1) {
                    m_sSceneControl.CTotalDamage.PhysicsDamage += (int)damage;
                } else {
                    m_sSceneControl.CTotalDamage.StuntDamage += (int)damage;
                }
            }
        }
    }

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so the factor is 0.95 to 1.05 in steps of
    /// 0.01; with no attacker object the damage stays unchanged.
    /// </summary>
    private float DamageTotal(float damage) {
        float ret = damage;
        if(m_mAttackObj!=null) {
            ret = damage * (Random.Range(95, 106) / 100.0f);
        }
        return ret;

    }

    // 被攻击后扣血
    public void UnderAttackMsg(long attackSession,float damage, int dir, int underEffectId, Vector3 position) {
        //死亡状态或正在传送不受攻击
        if(m_aActionControl.CurrStatus == 7 || m_aActionControl.CurrStatus == 8) {
            return;
        }
        if(underEffectId>0) {
            if(m_cUnderEffect==null) {
                SetUnderEffectC();
            }
            if(m_cUnderEffect!=null) {
                m_EffectRoot = SpriteRender.GetSpriteTransform("xiong");
                if(m_EffectRoot!=null) {
                    m_cUnderEffect.PlayEffect(underEffectId,dir,transform.position.x + m_EffectRoot.position.x, transform.position.y + m_EffectRoot.position.y);
                }
            }
        }
        m_mAttackObj = GetAttackGamObj(attackSession);
        m_fDamageTotal = damage;

        if((int)m_lOldLife!=(int)m_lLife) {
            m_lOldLife  = m_lLife;
        }
        // Same whole-unit cut and clamp at 0 as UnderAttack.
        m_lLife     = (int)((int)m_lLife - m_fDamageTotal);
        if((int) m_lLife<0) {
            m_lLife = 0;
        }
        DisplayUIInfo();

        //记录数据
        if(m_cEvent!=null) {
            m_cEvent.m_lLife            = GetLifePer();
            m_cEvent.m_iUnderAttackCount++;
        }

        m_sSceneControl = SceneControl.mSelf;
        if(attackSession==Client.ClientRole.role_id) {
            m_sSceneControl.AddCombo();
        }
        if(SessionId==Client.ClientRole.role_id) {
            m_sSceneControl.ReduceCombo();
            // DamageEffect is null-checked here, as in UnderAttack.
            if(m_sSceneControl.DamageEffect!=null) {
                m_sSceneControl.DamageEffect.Play((int)m_fDamageTotal, gameObject, Color.red, Color.white);
            }
            m_CMove.Display();
        } else {
            if(m_sSceneControl.DamageEffect!=null) {
                m_sSceneControl.DamageEffect.Play((int)m_fDamageTotal, gameObject, Color.yellow, Color.red);
            }
        }
    }

    /// <summary>
    /// Shows life on screen: the local player's bar animates from the old to the new percentage,
    /// and at 0 percent the death display picks DeathCha for scene types 1 and 4, Death for the
    /// others.
    /// </summary>
    public void DisplayUIInfo() {
        if(m_sSceneControl!=null) {
            if(SessionId==Client.ClientRole.role_id) {
                if(GetLifePer()>0) {
                    m_sSceneControl.UIRoleInfo.SetLife(GetOldLifePer(), GetLifePer());
                } else {
                    if(m_sSceneControl.SceneType==1) {
                        m_sSceneControl.UIRoleInfo.DeathCha(GetOldLifePer());
                    } else if(m_sSceneControl.SceneType==4) {
                        m_sSceneControl.UIRoleInfo.DeathCha(GetOldLifePer());
                    } else {
                        m_sSceneControl.UIRoleInfo.Death(GetOldLifePer());
                    }
                }
                //gangbattle
                if(Client.GangMgr.BattleState != 0) {
                    Client.GangMgr.Life = (int)m_lLife;
                }
            } else {
                UIPlayerInfo pinfo = null;
                // Target 2 reads the left player panel; otherwise the right panel is used only in
                // scene types 1 to 4, and with no panel entry nothing is updated.
                if(Target==2) {
                    pinfo = m_sSceneControl.UILPlayerPanel.GetPlayerInfo(SessionId);
                } else {
                    if(m_sSceneControl.SceneType==2||m_sSceneControl.SceneType == 3 || m_sSceneControl.SceneType == 4 || m_sSceneControl.SceneType==1) {
                        pinfo = m_sSceneControl.UIRPlayerPanel.GetPlayerInfo(SessionId);
                    }
                }
                if(pinfo!=null) {
                    if(GetLifePer()>0) {
                        pinfo.SetLife(GetOldLifePer(), GetLifePer());
                    } else {
                        if(m_sSceneControl.SceneType == 1&&Target==2) {
                            pinfo.DeathCha(GetLifePer());
                        } else if(m_sSceneControl.SceneType == 4 && Target == 2) {
                            pinfo.DeathCha(GetLifePer());
                        } else {
                            pinfo.Death(GetOldLifePer());
                        }
                    }
                }
            }
        }
    }
    #endregion

    #region 生命

    /// <summary>
    /// Life as a fraction of Data.Life, such as 737 / 1000 = 0.737; gives 0 when Data is missing or
    /// its Life is 0 or below.
    /// </summary>
    public float GetLifePer() {
        if(Data!=null&&Data.Life>0) {
            return ((int)m_lLife)/(float)Data.Life;
        }
        return 0;
    }

    public float GetOldLifePer() {
        if(Data!=null&&Data.Life>0) {
            return ((int)m_lOldLife)/(float)Data.Life;
        }
        return 0;
    }

    #endregion

    #region 防御值

    /// <summary>
    /// Defence for an attack type: base plus added value, times 1 plus the matching percentage.
    /// Stunt defence is also multiplied by 1.5, so 40 with 0.25 gives 40 * 1.5 * 1.25 = 75. Gives 0
    /// without Data.
    /// </summary>
    public float GetDefence(int attackType) {
        float defence = 0;
        if(Data!=null) {
            if(attackType==2) {
                defence = (Data.Magic_Defence + Data.AddedMagic_Defence) * (1 + m_fMagicPer);
            } else if(attackType==1) {
                defence = (Data.Physics_Defence + Data.AddedPhysics_Defence)*(1+ m_fPhysicsPer);
            } else {
                defence = ((Data.Stunt_Defence + Data.AddedStunt_Defence)*1.5f)*(1+m_fStuntPer);
            }
        }
        return defence;
    }
    #endregion

    #region 被攻击后的移动

    /// <summary>
    /// The dir argument is not used: it is replaced by the direction UnderAttack stored, so
    /// UnderAttack must run first.
    /// </summary>
    public void UnderAttackMove(int dir,float speed,float moveDis) {
        if(m_aActionControl.CurrStatus==7||m_aActionControl.CurrStatus==8||m_aActionControl.CurrStatus==5) {
            return;
        }
        dir = m_iAttackDir;
        if (dir==0) {
            dir = m_iAttackDir*-1;
        }
        Vector3 vEndPoint = transform.position;
        // Under_Move 2 keeps the character in place while the hit animation still plays.
        if(Data.Under_Move!=2) {//2不受击
            vEndPoint.x+= dir*(m_fMoveDis + moveDis);
        }
        
        bool bChangeDir = true;
        // The main character (PlayerType 1) and models with Under_Change_Dir 0 keep their facing
        // when pushed.
        if(PlayerType == 1||Data.Under_Change_Dir==0) {
            bChangeDir = false;
        }
        if(IsSendMsg) {
            // Sends the distance rather than the end point; the receiver adds it to its own
            // position.
            CClientSendMessage.SendUnderAttackMove(SessionId,dir,bChangeDir,speed,m_fMoveDis + moveDis,
                transform.position);
        }
        m_aActionControl.ClearCommands();
        m_aActionControl.UnderAttack(UAClip, speed,dir,vEndPoint, bChangeDir, null);
    }

    /// <summary>
    /// Replays a remote push; when the character is in status 5, 7 or 8 it only reports a stop so
    /// the sender can settle its position.
    /// </summary>
    public void UnderAttackMoveMsg(int dir,bool changeDir,float speed, float dis, Vector3 position) {
        //死亡状态或正在传送不受攻击
        if(m_aActionControl.CurrStatus == 7 || m_aActionControl.CurrStatus == 8 || m_aActionControl.CurrStatus == 5) {
            UnderEndHandler();
            return;
        }
        // Snaps to the sender's position when it is within 50 units, then pushes from there.
        if(IsOnceLocation(position)) {
            m_aActionControl.SetLocation(position);
        }
        if(m_cComAttack == null) {
            m_cComAttack = GetComponent<ComAttackControl>();
        }
        if(m_cComAttack!=null) {
            m_cComAttack.ClearVectors();
        }
        Vector3 vEndPoint = transform.position;
        if(Data.Under_Move != 2) {//2不受击
            vEndPoint.x += dir * dis;
        }
        m_aActionControl.ClearCommands();
        // Unlike the local path, ends with UnderEndHandler so that a stop with the final position
        // is sent once the push ends.
        m_aActionControl.UnderAttack(UAClip, speed, dir, vEndPoint, changeDir, new ActionControl.DHandler(UnderEndHandler));
    }

    public void UnderEndHandler() {
        if(IsSendMsg) {
            CClientSendMessage.SendWalkStop(SessionId,transform.position,m_aActionControl.CurrDir());
        }
    }

    /// <summary>
    /// True when the given point is less than 50 units away from this character.
    /// </summary>
    public bool IsOnceLocation(Vector3 vLocation) {
        float dis = AreaMath.getDis(vLocation,transform.position);
        if (dis<50) {
            return true;
        }
        return false;
    }
    #endregion

    #region 被攻击飞起来

    /// <summary>
    /// Launches the character: the x distance follows projectile range v² · sin(2θ) / 10, so speed
    /// 20 at 45° lands 400 · 1 / 10 = 40 units along the stored hit direction.
    /// </summary>
    public void UnderAttackFly(float speed, float angle,int effectId) {
        if (m_aActionControl.CurrStatus == 7 || m_aActionControl.CurrStatus == 8 || m_aActionControl.CurrStatus == 5) {
            return;
        }
        Vector3 vEndPoint = transform.position;
        if(Data.Under_Move != 2) {//2不受击
            vEndPoint.x += m_iAttackDir * speed * speed * Mathf.Sin(2 * angle * Mathf.Deg2Rad) / 10;
        }
        bool bChangeDir = true;
        // Keeps the facing only when the character is not the main one and Under_Change_Dir is 0.
        if(PlayerType != 1 && Data.Under_Change_Dir==0) {
            bChangeDir = false;
        }
        if(IsSendMsg) {
            // Sends the end point and angle but not the speed; UnderAttackFlyMsg works the speed
            // back out from these.
            CClientSendMessage.SendUnderAttackFly(SessionId,m_iAttackDir,bChangeDir,angle,
                transform.position,
                vEndPoint);
        }

        if(m_aActionControl.CurrStatus!=5) {
            m_aActionControl.FlyUnderAttack(UAFlyClip, m_fDamageTotal, angle, speed, 15, m_iAttackDir, bChangeDir, vEndPoint,null);
        }
        if(m_cEvent!=null) {
            // Counts knock-downs in the event record; DeathEndHandler and Relive set it back to 0.
            m_cEvent.m_iFellDown++;
        }
    }

    public void UnderAttackFlyMsg(int dir,int changeDir,float angle,Vector3 position, Vector3 stopPoint) {
        //死亡状态或正在传送不受攻击
        if(m_aActionControl.CurrStatus == 7 || m_aActionControl.CurrStatus == 8 || m_aActionControl.CurrStatus == 5) {
            UnderEndHandler();
            return;
        }
        // Distance is measured in the push direction, so it comes out positive for either facing.
        float dis = 0;
        if(dir>0) {
            dis = stopPoint.x - position.x;
        } else {
            dis = position.x - stopPoint.x;
        }
        // Reverses the range formula: 40 units at 45° gives √(10 · 40 / 1) = 20, which matches the
        // sender's launch.
        float speed = Mathf.Sqrt(10 * dis / Mathf.Sin(2 * angle * Mathf.Deg2Rad));
        if(m_cComAttack == null) {
            m_cComAttack = GetComponent<ComAttackControl>();
        }
        if(m_cComAttack != null) {
            m_cComAttack.ClearVectors();
        }
        m_aActionControl.ClearCommands();
        m_aActionControl.FlyUnderAttack(UAFlyClip, m_fDamageTotal, angle, speed, 15, dir, changeDir == 1, stopPoint, new ActionControl.DHandler(UnderEndHandler));
        if(m_cEvent != null) {
            m_cEvent.m_iFellDown++;
        }
    }


    /// <summary>
    /// Finds the attacker's scene object: Target 2 looks in the enemy table, Target 1 in the friend
    /// table; a session of 0 or less, any other Target or an unknown key gives null.
    /// </summary>
    public ModelGameObject GetAttackGamObj(long session) {
        if(m_sSceneControl==null) {
            m_sSceneControl = SceneControl.mSelf;
        }
        if(session>0&&m_sSceneControl!=null) {
            if(Target==2 && m_sSceneControl.EnemyGamObjs.ContainsKey(session)) {
                return m_sSceneControl.EnemyGamObjs[session];
            } else if(Target == 1 &&m_sSceneControl.FriendGamObjs.ContainsKey(session)) {
                return m_sSceneControl.FriendGamObjs[session];
            }
        }
        return null;
    }
    #endregion

    #region 死亡
    /// <summary>
    /// Local death after a lethal UnderAttack; does nothing when already in status 8 or when no
    /// death id was stored.
    /// </summary>
    private void Death(long attackSession )
    {
        if (m_aActionControl.CurrStatus == 8)
        {
            return;
        }
        
        if(m_iDeadId>0) {
            ModelDeath mdeath       = GetMDeath(m_iDeadId);
            Vector3 vEndPosition    = transform.position;
            bool isTransform = false;
            //死亡向XY同时运动
            if(m_Camera2D != null && Data != null && Data.Type == 3 && Data.Under_Change_Dir != 0) {
                isTransform = true;
            }
            if(!isTransform) {
                vEndPosition.x += m_iAttackDir * mdeath.Speed * mdeath.Speed * Mathf.Sin(2 * mdeath.Angle * Mathf.Deg2Rad) / 10;
            }
            if(IsSendMsg) {
                CClientSendMessage.SendDeath (SessionId, m_iAttackDir, m_iDeadId, vEndPosition,attackSession);
            }
            bool b = false;
            // Flag b is set for the local player and for type 3 models.
            if (SessionId==Client.ClientRole.role_id||Data!=null&&Data.Type==3) {
                b = true;
            }
            m_aActionControl.DeathFly(DeadClip,mdeath.Angle,mdeath.Speed,mdeath.Add_Speed,m_iAttackDir,vEndPosition,b,isTransform, Data.Under_Change_Dir == 1, new ActionControl.DHandler(DeathEndHandler));
            // Enemies (Target 1) that die in scene types 0, 1 and 4 go to BossDeathOperate, which
            // acts only on type 3 models.
            if(m_sSceneControl.SceneType==0||m_sSceneControl.SceneType==1||m_sSceneControl.SceneType==4) {
                if (Target==1) {
                    BossDeathOperate(attackSession);
                }
            }
            // In PvP (scene type 2), a kill by the local player is also reported to the server.
            if (m_sSceneControl.SceneType == 2 && attackSession==Client.ClientRole.role_id)
            {
                CClientSendMessage.SendPvpDeath(SessionId);
            }
        }
    }

    /// <summary>
    /// Death driven from outside without a prior hit: the body flies away from attackPosition (left
    /// when the attacker is to the right) and no message is sent.
    /// </summary>
    public void Death(int deathId,Vector3 attackPosition, long attackSession) {
        if(deathId>0) {
            ModelDeath mdeath       = GetMDeath(deathId);
            Vector3 vEndPosition    = transform.position;
            int dir = 1;
            if(attackPosition.x > transform.position.x) {
                dir = -1;
            }
            vEndPosition.x += dir * mdeath.Speed * mdeath.Speed * Mathf.Sin(2 * mdeath.Angle * Mathf.Deg2Rad) / 10;
            
            m_aActionControl.DeathFly(DeadClip, mdeath.Angle, mdeath.Speed,mdeath.Add_Speed, dir, vEndPosition,false,true, Data.Under_Change_Dir == 1, new ActionControl.DHandler(DeathEndHandler));
        }
    }
    
    /// <summary>
    /// On a type 3 death, slows the game to 0.2 speed for m_lEndTime server milliseconds, marks the
    /// scene's boss as dead and, with a known attacker, kills all scene monsters from the
    /// attacker's position and shakes the screen.
    /// </summary>
    public void BossDeathOperate(long attackSession) {
        if(Data!=null&&Data.Type==3) {
            m_lBeginTime = Client.GetServerTimeMills();
            Time.timeScale = 0.2f;
            m_bTimeScale = true;
            if(m_sSceneControl!=null) {
                m_sSceneControl.BossDeath = true;
                m_sSceneControl.m_iBossId = Data.Id;
            }
            if(m_mAttackObj!=null) {
                Vector3 v = m_mAttackObj.GObject.transform.position;
                m_sSceneControl.DeathAllSceneMonster (m_iDeadId, v, attackSession);
                m_aActionControl.ScreenShake("shakeDeath");
            }
        }
    }
    
                    

    /// <summary>
    /// Replays a remote death at the sender's stop point; boss handling here covers scene types 0
    /// and 1 only, and life is set to 0 so the bars show the death.
    /// </summary>
    public void DeathMsg(int deathId,int dir,Vector3 vStopPoint, long attackSession) {
        //死亡状态或正在传送不受攻击
        if(m_aActionControl.CurrStatus == 8) {
            return;
        }
        if(deathId>0) {
            m_iDeadId               = deathId;
            ModelDeath mdeath       = GetMDeath(deathId);
            
            //死亡向XY同时运动
            bool isTransform = false;
            // Unlike the local Death, this check does not look at Under_Change_Dir.
            if(m_Camera2D != null && Data != null && Data.Type == 3) {
                isTransform = true;
            }
            if(mdeath != null) {
                m_aActionControl.DeathFly(DeadClip, mdeath.Angle,mdeath.Speed,mdeath.Add_Speed,dir, vStopPoint, false, isTransform, Data.Under_Change_Dir == 1, new ActionControl.DHandler(DeathEndHandler));
            }
            if(m_sSceneControl.SceneType==0||m_sSceneControl.SceneType==1) {
                if(Target==1) {
                    BossDeathOperate(attackSession);

                }
            } 
            m_lLife=0;
            DisplayUIInfo();
        }
    }

    /// <summary>
    /// Makes a new copy of the scene's effect prefab and stops it at once, so it only plays when
    /// PlayEffect is called.
    /// </summary>
    public void SetUnderEffectC() {
        m_sSceneControl = SceneControl.mSelf;
        GameObject effectPrefab = m_sSceneControl.GetEffectPrefab();
        if(effectPrefab!=null) {
            Transform t     = effectPrefab.transform;
            GameObject temp = (GameObject)Instantiate(effectPrefab, t.position, t.rotation);
            m_cUnderEffect = temp.GetComponent<EffectControl>();
            m_cUnderEffect.Stop();
        }
    }
    #endregion

    //死亡结束的回调
    #region 死亡结束的回调/复活
    public void DeathEndHandler() {
        // Resets the event record to full life with zero hits and knock-downs.
        if(m_cEvent!=null) {
            m_cEvent.m_lLife = 1;
            m_cEvent.m_iUnderAttackCount = 0;
            m_cEvent.m_iFellDown = 0;
        }
        if(SessionId==Client.ClientRole.role_id&&m_sSceneControl!=null) {
            //练级复活 pve玩家复活复活时如果被启动了玩家自动挂机则开始挂机;
            //pvp停止玩家自动挂机
            if(m_sSceneControl.SceneType==0||m_sSceneControl.SceneType == 1 || m_sSceneControl.SceneType == 4) {
                // IsSendDeadMsg makes the dead report go out only once per scene.
                if(!m_sSceneControl.IsSendDeadMsg) {
                    m_sSceneControl.SendPlayerDead();
                    if(IsSendMsg) {
                        CClientSendMessage.SendPvePlayerDead(Client.CurrentScene.RoomId);
                    }
                    m_sSceneControl.IsSendDeadMsg = true;
                }

                // Scene type 0 pauses the scene, opens the relive dialog with the auto-play state
                // and returns, which skips the drop, speech and stun cleanup and ClearAction;
                // ReliveHandler picks up from there.
                if(m_sSceneControl.SceneType == 0) {
                    m_sSceneControl.m_bBegin = false;
                    PlayerAutoAIControl pac = GetComponent<PlayerAutoAIControl>();
                    if(pac != null && pac.IsAuto()) {
                        m_sSceneControl.UIRelive(ReliveHandler, true);
                    } else {
                        m_sSceneControl.UIRelive(ReliveHandler, false);
                    }
                    return;
                } else if(m_sSceneControl.SceneType==1) {
                    //在多人野外PVE里面，自动找目标
                    if(Client.CurrentScene.IsPveMoreServer && m_sSceneControl.FriendGamObjs.Count > 1) {
                        m_sSceneControl.PveMoreMainAi(0, m_sSceneControl.CurrAttackOrder);
                    }
                    m_sSceneControl.UIReliveSmall (ReliveHandler, false);
                } else if(m_sSceneControl.SceneType == 4) {
                    PlayerAutoAIControl pac = GetComponent<PlayerAutoAIControl>();
                    if(pac != null && pac.IsAuto()) {
                        m_sSceneControl.UIReliveSmall(ReliveHandler, true);
                    } else {
                        m_sSceneControl.UIReliveSmall(ReliveHandler, false);
                    }
                }
            }
        }
        // Enemies drop money in scene type 0, and in scene type 1 only when the local player dealt
        // the last hit.
        if(m_sSceneControl.SceneType == 0 || (m_sSceneControl.SceneType == 1 && m_bDiaoqian)) {
            if(Target==1) {
                m_sSceneControl.DiaoQian(transform.position);
            }
        }
        if(m_sSceneControl.SceneType == 0 || m_sSceneControl.SceneType == 1) {
            if(m_sSceneControl.CSpeekPanel != null) {
                MonsterAIControl mai = GetComponent<MonsterAIControl>();
                if(mai != null) {
                    m_sSceneControl.CSpeekPanel.UnVisible(mai.SpeekId);
                }
            }
        }
        //怪物死亡，眩晕也停止
        BufferControl bc = GetComponent<BufferControl>();
        if(bc != null) {
            if(bc.m_cSwoonEffect != null) {
                if(bc.m_cSwoonEffect.Working) {
                    bc.m_cSwoonEffect.Stop();
                }
            }
        }
        // Plays the "clear" action; ClearEndHandler then takes the body out of the scene.
        ClearAction();
    }

    /// <summary>
    /// 复活
    /// </summary>
    /// <param name="type">0为取消复活，1为复活</param>
    public void ReliveHandler(int type) {
        if(type == 1 && m_aActionControl != null) {
            Relive(m_aActionControl.CurrDir(),transform.position);
            //多人PVE玩家复活通知其他玩家
            if(m_sSceneControl.SceneType == 1 && IsSendMsg) {
                int dir = 1;
                // The facing vector is reduced to -1 or 1 for the message.
                if(m_aActionControl.CurrDir().x < 0) {
                    dir = -1;
                }
                CClientSendMessage.SendRelive(SessionId,dir,transform.position);

                CClientSendMessage.SendPvePlayerReliveServer(Client.CurrentScene.RoomId);
            }
            
        } else {
            ClearAction();
        }
        m_sSceneControl.m_bBegin = true;
    }
    /// <summary>
    /// Revives at the given spot with full life, zeroed bonus stats and refreshed cooldowns; it
    /// sets Protecting and the start time, so Update ends protection after
    /// CPlayerConfig.ProtectTime.
    /// </summary>
    public void Relive(Vector3 vdir,Vector3 position) {

        Protecting = true;
        ModelGameObject fgobj = m_sSceneControl.GetFriendGamObj(SessionId);
        if(fgobj != null) {
            fgobj.Working = true;
            // Makes the friend entry valid and working again so the scene treats it as alive.
            if(!fgobj.Valid) {

                fgobj.Valid = true;
            }
            if(m_sSceneControl!=null&&m_sSceneControl.SceneType == 1 && fgobj.CName != null) {
                fgobj.CName.Visible = true;
            }
        }

        if(m_sSceneControl!=null) {
            if(SessionId==Client.ClientRole.role_id) {
                m_sSceneControl.InitPlayerInfo(m_sSceneControl.UIRoleInfo,Data,SessionId);
            } else {
                UIPlayerInfo pinfo = null;
                if(Target==2) {
                    pinfo = m_sSceneControl.UILPlayerPanel.GetPlayerInfo(SessionId);
                } else {
                    pinfo = m_sSceneControl.UIRPlayerPanel.GetPlayerInfo(SessionId);
                }
                m_sSceneControl.InitPlayerInfo(pinfo, Data, SessionId);
            }
        }
        //复活
        ClearAddedData();
        InitLife();
        m_fBeginTime = m_fCurrentTime;
        SkillControl sc = GetComponent<SkillControl>();
        if(sc != null) {
            sc.m_iCurrId = -1;
            sc.BrushAllCd();
        }
        PlayerControl pc = GetComponent<PlayerControl>();
        if(pc != null) {
            pc.m_iCurrSkill = -1;
            pc.BrushAllCdStick();
        }
        // Additive blending marks the protected state until Update switches it back to alpha
        // blend.
        m_aActionControl.SpriteRender.renderMode = RRenderModelAsset.RenderMode.m_Additive;
        transform.position      = position;
        m_aActionControl.Stand("stand",vdir);

        if(m_cEvent!=null) {
            m_cEvent.m_lLife = GetLifePer();
            m_cEvent.m_iUnderAttackCount = 0;
            m_cEvent.m_iFellDown = 0;
        }
    }
    #endregion

    #region 结束后回调
    /// <summary>
    /// Type 3 models with a camera turn on camera checks for the length of the clear action.
    /// </summary>
    private void ClearAction() {
        if(m_aActionControl!=null) {
            m_aActionControl.PlayAction("clear", null, ClearEndHandler);
            if(m_Camera2D!=null&&Data!=null&&Data.Type==3) {
                m_aActionControl.m_bCheckCamera = true;
            }
        }
    }
    /// <summary>
    /// Ends the boss slowdown at once, and removes the character from the scene when its status is
    /// 8: Target 2 from the friends, Target 1 from the enemies.
    /// </summary>
    private void ClearEndHandler() {
        m_aActionControl.m_bCheckCamera = false;
        if(Data!=null&&Data.Type==3) {
            Time.timeScale = 1;
        }
        if(m_aActionControl.CurrStatus == 8) {
            if(Target == 2) {
                m_sSceneControl.RemoveFriend(SessionId,false);
            } else if (Target==1) {
                m_sSceneControl.RemoveEnemy(SessionId);
            }
        }
        
    }

    #endregion

    #region 私有方法
    /// <summary>
    /// Returns the cached record when the id matches, otherwise fetches and caches a new one; an id
    /// of 0 or less gives null.
    /// </summary>
    private ModelDeath GetMDeath(int deadId) {
        if(deadId>0) {
            if (m_mDeath !=null && m_mDeath.Id == deadId) {
                return m_mDeath;
            }
            m_mDeath = m_sSceneControl.GetMDeath(deadId);
            return m_mDeath;
        }
        return null;
    }
    #endregion

    #region 协议数据赋值
    /// <summary>
    /// Setting a non-null model fills current and old life to full; setting null leaves life as it
    /// was.
    /// </summary>
    public ModelPlayer Data {
        get { return ez; }
        set 
        { 
            ez = value;

            if (ez != null) {
                m_lLife         = ez.Life;
                m_lOldLife      = m_lLife;
            }
        }
    }
    #endregion

    #region 刷新数据
    public int Life{
        get { return m_lLife; }
        set { 
            m_lLife = value;
        }
    }

    /// <summary>
    /// Heals a percentage of max life: 25 with Life 1000 heals 250; 0, a negative value or missing
    /// Data does nothing.
    /// </summary>
    public void AddLife(float percent, int effectId) {
        if(percent>0&&Data!=null) {
            AddLife((int)(percent / 100 * Data.Life), effectId);
        }
    }
    public void AddLife(int life, int effectId) {
        // Healing is capped at Data.Life; the UI is refreshed before old life is updated, so the
        // bar grows from the earlier value.
        m_lLife = m_lLife + life;

        if((int)m_lLife > Data.Life) {
            m_lLife = Data.Life;
        }
        DisplayUIInfo();
        m_lOldLife = m_lLife;
        if(effectId > 0) {
            m_sSceneControl = SceneControl.mSelf;
            // The effect is taken from the scene; its end callback clears the reference so Update
            // stops moving it.
            m_cAddLifeEffect = m_sSceneControl.GetEffect();
            if(m_cAddLifeEffect != null) {
                m_cAddLifeEffect.PlayEffect(effectId, 1, transform.position.x, transform.position.y, PlayAddLifeEffectHandler);
            }
        }
    }

    // 变红一会儿
    public void UnderAttackColor() {
        if (m_aActionControl != null){
            // With percent 0 each channel is just Color.red, giving pure red (1, 0, 0, 1) until
            // Update resets it.
            float percent = 0;
            m_aActionControl.SpriteRender.color.a = Color.red.a + percent * (1 - Color.red.a);
            m_aActionControl.SpriteRender.color.r = Color.red.r + percent * (1 - Color.red.r);
            m_aActionControl.SpriteRender.color.g = Color.red.g + percent * (1 - Color.red.g);
            m_aActionControl.SpriteRender.color.b = Color.red.b + percent * (1 - Color.red.b);
            // Writes the start time shared with the protection timer.
            m_fBeginTime    = m_fCurrentTime;
            m_bUnderAttackColor = true;
        }
    }

    private void OnDisable() {
        m_bUnderAttackNoEffect = false;
    }

    private void OnDestroy() {
        m_bUnderAttackNoEffect = false;
        // Puts time back to normal so a destroyed boss does not leave the game slowed down.
        Time.timeScale = 1;
        m_bTimeScale = false;
    }

    public void PlayAddLifeEffectHandler() {
        m_cAddLifeEffect = null;
    }

    #endregion

    #region 逃跑用

    /// <summary>
    /// Returns max life minus current life, such as 1000 - 737 = 263.
    /// </summary>
    public long GetRemainLife() {
        return Data.Life - m_lLife;
    }

    #endregion

    #region 初始化数据

    //字段清理
    public void ClearAddedData() {
        //各种增加值
        Data.AddedBrokenArmour  = 0;
        // Zeroes every added stat, so GetDefence falls back to base values after revival.
        Data.AddedCrt           = 0;
        Data.AddedDuck          = 0;
        Data.AddedHit           = 0;
        Data.AddedInt           = 0;
        Data.AddedMagic_Attack  = 0;
        Data.AddedMagic_Defence = 0;
        Data.AddedPhysics_Attack= 0;
        Data.AddedPhysics_Defence=0;
        Data.AddedStr           = 0;
        Data.AddedStunt         = 0;
        Data.AddedStunt_Attack  = 0;
        Data.AddedStunt_Defence = 0;
        Data.AddedTenacity      = 0;
        Data.AddedWard          = 0;

        //特别增加值
        m_fPhysicsPer           = 0;
        m_fStuntPer             = 0;
        m_fMagicPer             = 0;
        // The same percentage bonuses on AttackControl are zeroed too.
        AttackControl attackControl = GetComponent<AttackControl>();
        if(attackControl!=null) {
            attackControl.m_fMagicPer        = 0;
            attackControl.m_fPhysicsPer      = 0;
            attackControl.m_fStuntPer        = 0;
        }
    }

    /// <summary>
    /// Does nothing when Data is missing or its Life is 0 or below; Attacked is cleared only on
    /// success.
    /// </summary>
    public void InitLife() {
        if(Data!=null&&Data.Life>0) {
            m_lLife         = Data.Life;
            m_lOldLife      = m_lLife;
            Attacked        = false;
        }
    }
    #endregion

    /// <summary>
    /// Only drops these references; the objects themselves are not destroyed.
    /// </summary>
    public void DestoryAll() {
        if(m_cBuffer!=null) {
            m_cBuffer = null;
        }
        if(m_mDeath!=null) {
            m_mDeath = null;
        }
        if(m_cUnderEffect!=null) {
            m_cUnderEffect = null;
        }
        if(m_EffectRoot!=null) {
            m_EffectRoot = null;
        }
        if(m_cComAttack!=null) {
            m_cComAttack = null;
        }
        if(m_pStopPoint!=null) {
            m_pStopPoint = null;
        }
    }

    #region 帮战
    /// <summary>
    /// Sets both life values directly, without clamping or a UI refresh.
    /// </summary>
    public void SetGangBattleLife(int life,int OldLife) {
        m_lLife = life;
        m_lOldLife = OldLife;
    }
    #endregion
}
