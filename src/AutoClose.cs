/*
 * Hides or destroys its GameObject after a delay. The delay runs as a coroutine, started either
 * from Start when CanAutoClose is set or by calling EnableClose, and DisableClose cancels a
 * pending close.
 */
using UnityEngine;
using System.Collections;

public class AutoClose : MonoBehaviour
{
    public float CloseTime = 1f;
    public bool CanAutoClose = false;
    public bool AutoDestroy = false;

    private bool mClosing = false;
    private bool mDestroy = false;

    public void EnableClose(float time, bool destroy)
    {
        // A second EnableClose while a close is pending is ignored, so the first delay and destroy
        // choice are kept.
        if (mClosing == false)
        {
            StartCoroutine("Closing", time);
            mClosing = true;
            mDestroy = destroy;
        }
    }

    public void DisableClose()
    {
        if (mClosing)
        {
            StopCoroutine("Closing");
            mClosing = false;
        }
    }

    IEnumerator Closing(float time)
    {
        yield return new WaitForSeconds(time);

        if (mDestroy)
        {
            Destroy(gameObject);
        }
        else
        {
            gameObject.SetActiveRecursively(false);
        }
    }

    void Start()
    {
        if (CanAutoClose)
        {
            EnableClose(CloseTime, AutoDestroy);
        }
    }

    void OnDestroy()
    {
        DisableClose();
    }
}
