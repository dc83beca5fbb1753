/*
 * Holds two paired UI panels whose moving parts are animated with TweenPosition. DoMove slides
 * both toward firstTo and secondTo at once. Each reset method either tweens one moving part back
 * to the shared centre point or snaps it there and disables its tween.
 */
using System;
using UnityEngine;

[Serializable]
public class CoexistUIConfig
{
    /// <summary>
    /// Evaluates to (0, 0, -5) in local space; it is static, so all instances share it.
    /// </summary>
    private static Vector3 centre = Vector3.back * 5f;
    //开1关2
    public GameObject firstOpen;
    public GameObject firstOpenMove;
    public Vector3 firstTo;
    //开2关1
    public GameObject secondOpen;
    public GameObject secondOpenMove;
    public Vector3 secondTo;

    /// <summary>
    /// Passed as the duration argument of every TweenPosition.Begin call below.
    /// </summary>
    public float ui_move_speed = 0.2f;
    /// <summary>
    /// Unlike the reset methods, this does not check for null, so both moving objects must be
    /// assigned.
    /// </summary>
    public void DoMove()
    {
        TweenPosition.Begin(firstOpenMove, ui_move_speed, firstTo).method = UITweener.Method.Linear;
        TweenPosition.Begin(secondOpenMove, ui_move_speed, secondTo).method = UITweener.Method.Linear;
    }
    public void DoReset1Move()
    {
        if (firstOpenMove != null)
            TweenPosition.Begin(firstOpenMove, ui_move_speed, centre).method = UITweener.Method.Linear;
    }
    /// <summary>
    /// Snaps instead of tweening; disabling the TweenPosition stops a running tween from moving the
    /// object off centre again on later frames.
    /// </summary>
    public void DoReset1()
    {
        if (firstOpenMove != null)
        {
            firstOpenMove.transform.localPosition = centre;
            TweenPosition tp = firstOpenMove.GetComponent<TweenPosition>();
            if (tp != null)
                tp.enabled = false;
        }
    }
    public void DoReset2()
    {
        if (secondOpenMove != null)
        {
            secondOpenMove.transform.localPosition = centre;
            TweenPosition tp = secondOpenMove.GetComponent<TweenPosition>();
            if (tp != null)
                tp.enabled = false;
        }
    }
    public void DoReset2Move()
    {
        if (secondOpenMove != null)
            TweenPosition.Begin(secondOpenMove, ui_move_speed, centre).method = UITweener.Method.Linear;
    }
}
