/*
 * Floats a label to a target position while fading it to fully transparent green, then destroys
 * it. Both tweens use a fixed 50 units per second, so the 34-unit rise from AngelMainUI lasts 0.68
 * s.
 */
using UnityEngine;
using net_protocol;
/// <summary>
/// 神力图标飞过去的文字动画
/// </summary>
public class AngelmainShenLiLbL : MonoBehaviour
{

    public float Speed;

    Vector3 mFromPos;
    Vector3 mToPos;

    /// <param name="vFromPos">文本便宜位置的真正坐标位置</param>
    public void Init(Vector3 vFromPos, Vector3 vToPos)
    {
        mFromPos = vFromPos;
        mToPos = vToPos;

        float fDistance = Vector3.Distance(mFromPos, mToPos);
        TweenPosition tp = TweenPosition.Begin(this.gameObject, (fDistance / 50), mToPos);
        tp.callWhenFinished = "OnMoveFinished";
        TweenColor.Begin(this.gameObject, (fDistance / 50), new Color(0, 1, 0, 0));
    }


    private void OnMoveFinished()
    {
        Destroy(this.gameObject);
    }

}
