/*
 * Flies this object to a target at constant speed, then destroys it on arrival. The tween lasts
 * distance divided by Speed, so 300 units at Speed 600 takes 0.5 s.
 */
using UnityEngine;
using net_protocol;
/// <summary>
/// 神力精灵飞过去的动画
/// </summary>
public class AngelMainShenLiSpr : MonoBehaviour
{
    public float Speed;

    Vector3  mFromPos;
    Vector3  mToPos;

    public void Init(Vector3 vFromPos,Vector3 vToPos)
    {
        mFromPos = vFromPos;
        mToPos = vToPos;

        float fDistance = Vector3.Distance(mFromPos, mToPos);
        TweenPosition tp = TweenPosition.Begin(this.gameObject,(fDistance / Speed), mToPos);
        tp.callWhenFinished = "OnMoveFinished";
    }
    

    private void OnMoveFinished()
    {
        Destroy(this.gameObject);

    }

}
