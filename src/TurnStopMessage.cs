/*
 * Passes an OnTurnStop message and its argument on to functionName on target, when both are set.
 */
using UnityEngine;

public class TurnStopMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnTurnStop(object obj)
    {
        if (target != null && !string.IsNullOrEmpty(functionName))
        {
            target.SendMessage(functionName, obj, SendMessageOptions.DontRequireReceiver);
        }
    }
}
