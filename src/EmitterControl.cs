///
/// 发射类的控制类，客户端负责渲染，此类负责发射类的发射管理  
public class EmitterControl
{
    /// <summary>
    /// Set by CreatEmitter; CreateBullet reads its offsets, angles and speed, and GetMEmitter
    /// reuses it for a repeated id.
    /// </summary>
    private ModelEmitter m_mCurrEmitter;                               //当前子弹组
    /// <summary>
    /// Separate one-entry caches for the two bullet slots, so a repeated id in either slot skips
    /// the scene lookup.
    /// </summary>
    private ModelBullet m_mCurrBullet1 = null;                         //当前子弹1
    private ModelBullet m_mCurrBullet2 = null;                         //当前子弹2
    private SceneControl m_sSceneControl;

    public EmitterControl()
    {
     
    }

    /// <summary>
    /// Must be called before CreatEmitter, because the constructor leaves the scene reference null.
    /// </summary>
    public void Init()
    {

        m_sSceneControl = SceneControl.mSelf;
    }


    #region 普通发射方法

    /// <summary>
    /// 后台触发发射子弹方法
    /// </summary>
    public void CreatEmitter(long attackSession, int attackTarget, int attackType, int dir, int emitterId, float x, float y, float depth, int level, float damage, float addDamage, float uaMoveDis, bool attackCheck, AttackControl cattack, ModelGameObject targetObj)
    {
        // An id of 0 or less fires nothing; bullet group 2 is created 20 depth units off group 1,
        // so the groups layer apart.
        if (emitterId > 0)
        {
            m_mCurrEmitter = GetMEmitter(emitterId);
            if (m_mCurrEmitter != null)
            {

                ModelBullet bullet1 = GetMBullet1(m_mCurrEmitter.Bullet_Id_1);
                CreateBullet(attackSession, bullet1, depth, m_mCurrEmitter.Count_1, attackTarget, attackType, dir, x, y, level, damage, addDamage, uaMoveDis, attackCheck, cattack, targetObj);
                ModelBullet bullet2 = GetMBullet2(m_mCurrEmitter.Bullet_Id_2);
                CreateBullet(attackSession, bullet2, depth + 20, m_mCurrEmitter.Count_2, attackTarget, attackType, dir, x, y, level, damage, addDamage, uaMoveDis, attackCheck, cattack, targetObj);
            }
        }
    }

    private void CreateBullet(long attackSession, ModelBullet model, float depth, int count, int attackTarget, int attackType, int dir, float x, float y, int level, float damage, float addDamage, float uaMoveDis, bool attackCheck, AttackControl cattack, ModelGameObject targetObj)
    {
        if (model != null)
        {
            // The X offset is scaled by dir, so a negative dir mirrors it to the other side.
            x += dir * m_mCurrEmitter.X_Dis;
            y += m_mCurrEmitter.Y_Dis;


            float angle = m_mCurrEmitter.Angle;

            ModelBufferParams buffer1 = new ModelBufferParams();
            buffer1.EffectId = model.Buffer_1;
            buffer1.Param1 = model.Param_1_1;
            buffer1.Param2 = model.Param_1_2;
            buffer1.Param3 = model.Param_1_3;
            buffer1.Level = level;


            ModelBufferParams buffer2 = new ModelBufferParams();
            buffer2.EffectId = model.Buffer_2;
            buffer2.Param1 = model.Param_2_1;
            buffer2.Param2 = model.Param_2_2;
            buffer2.Param3 = model.Param_2_3;
            buffer2.Level = level;

            ModelBufferParams buffer3 = new ModelBufferParams();
            buffer3.EffectId = model.Buffer_3;
            buffer3.Param1 = model.Param_3_1;
            buffer3.Param2 = model.Param_3_2;
            buffer3.Param3 = model.Param_3_3;
            buffer3.Level = level;

            // The effect name is looked up once from Effect_Id and stored on the model, so later
            // calls reuse it.
            if (model.Effect_Name == null || model.Effect_Name == string.Empty)
            {
                if ((model.Effect_Id > 0) && m_sSceneControl != null)
                {
                    model.Effect_Name = m_sSceneControl.GetEffectModelById(model.Effect_Id).Name;
                }
            }

            // Each later bullet is rotated by Angle_Reduce and moved 5 depth units: count 3, Angle
            // 30, Angle_Reduce 15 and depth 100 give angles 30, 15, 0 at depths 100, 95, 90; a
            // negative Angle_Reduce steps depth up instead.
            int dis = -5;
            if (m_mCurrEmitter.Angle_Reduce < 0)
            {
                dis = 5;
            }

            for (int i = 0; i < count; i++)
            {
                // An Is_Act of 0 is passed as true.
                m_sSceneControl.GetCBullet(model.Effect_Name).CreateBullet(attackSession, attackTarget, attackType, level, dir, x, y, depth + i * dis, attackCheck, damage, addDamage, model.Effect_Id, m_mCurrEmitter.Speed, angle, model.Period, model.Check_Time, model.Check_Count, model.Interval, model.Area_Id, model.Check_Clear, model.End_Effect_Id, model.UA_Effect_Id, uaMoveDis, model.Dead_Id, model.Next, model.Is_Act == 0,targetObj, model.Move_Type, model.Stop_Time, model.Add_Speed, buffer1, buffer2, buffer3, cattack);
                angle = angle - m_mCurrEmitter.Angle_Reduce;
            }
        }
    }

    #endregion

    /// <summary>
    /// 从后台数据字典中获取发射类信息
    /// </summary>
    /// <param name="emitterId">发射类id</param>
    /// <returns></returns>
    public ModelEmitter GetMEmitter(int emitterId)
    {
        // Returns the cached emitter for a repeated id; a fresh lookup is not stored here,
        // CreatEmitter stores it.
        if (m_mCurrEmitter != null && m_mCurrEmitter.Id == emitterId)
        {
            return m_mCurrEmitter;
        }
        else
        {
            return m_sSceneControl.GetMEmitter(emitterId);
        }
    }

    /// <summary>
    /// 根据id获取子弹类信息
    /// </summary>
    /// <param name="bulletId">子弹类id</param>
    /// <returns></returns>
    public ModelBullet GetMBullet1(int bulletId)
    {
        // A different id replaces this slot's cache with the scene's result, even when that result
        // is null.
        if (m_mCurrBullet1 != null && m_mCurrBullet1.Id == bulletId)
        {
            return m_mCurrBullet1;
        }
        else
        {
            m_mCurrBullet1 = m_sSceneControl.GetMBullet(bulletId);
            return m_mCurrBullet1;
        }
    }


    public ModelBullet GetMBullet2(int bulletId)
    {
        if (m_mCurrBullet2 != null && m_mCurrBullet2.Id == bulletId)
        {
            return m_mCurrBullet2;
        }
        else
        {
            m_mCurrBullet2 = m_sSceneControl.GetMBullet(bulletId);
            return m_mCurrBullet2;
        }
    }


    /// <summary>
    /// Init must run again before this instance creates more bullets.
    /// </summary>
    public void DestoryAll()
    {
        m_mCurrEmitter = null;
        m_mCurrBullet1 = null;
        m_mCurrBullet2 = null;
        m_sSceneControl = null;
    }


}
