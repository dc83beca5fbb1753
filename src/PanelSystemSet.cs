/*
 * Declares the shared award type and battle type codes, plus the animation-trigger and auto-battle
 * AI delegates.
 */
using UnityEngine;
public enum AwardType
{
    /// <summary>
    /// AT_None uses -1, outside the 1 to 9 range of the real award types.
    /// </summary>
    AT_None = -1,
    AT_EXP = 1,
    AT_Money = 2,
    AT_Item = 3,
    AT_Honour = 4,
    AT_StarStone = 5,
    AT_Diamond = 6,
    AT_Prestige = 7,
    AT_Tili = 8,
    AT_Luck = 9,
};
public delegate void AnimationTrigger();
//自动战斗得到AI操作的一个委托函数
public delegate bool AutoAiDelegate();
public enum BattleTypes
{
    BT_PVEMore = 500,
    BT_PVP = 800,
}
