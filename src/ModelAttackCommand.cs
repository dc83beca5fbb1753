/*
 * Bundles the parameters of one attack request with two callbacks: AttackStartHandler takes a
 * distance, a state name and a direction, and AttackEndHandler takes nothing. It does not derive
 * from ModelBase, so no reflection loader fills it.
 */
using System;
using UnityEngine;

public class ModelAttackCommand
{
    public string Action;                               //名字
    public int EmitterId;                               //发射器ID
    public int AttackStatus;                            //攻击状态(通用的调用发射器)  0--普通攻击,后期扩充技能攻击类型
    public int AttackType;                              //（用于调用不同btl文件，并且发射攻击，例如输赢动作免费送一组技能）
    public int EndEffectId;                             //结束特效ID
    public bool AttackCheck;                            //攻击检测
    public int Level;                                   //技能等级
    public bool IsMove;                                 //action是否有自动移动，若果有，performer
    public float MoveDis;                               //这里是有正负的
    public bool IsPause;
    public float PauseTime;
    public Vector3 Dir;
    public ModelBufferParams Buffer1;
    public ModelBufferParams Buffer2;
    public ModelBufferParams Buffer3; 


    public delegate void DHandler(float dis, string state,Vector3 dir);
    /// <summary>
    /// Delegate fields start out null, and invoking a null delegate throws a
    /// NullReferenceException, so a caller has to check before calling either handler.
    /// </summary>
    public DHandler AttackStartHandler;

    public delegate void DHandlerVoid();
    public DHandlerVoid AttackEndHandler;
}
