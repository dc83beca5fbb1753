/*
 * Unity component that runs the client's update once per frame.
 */
using UnityEngine;
using ProtoBuf;


public class AngelUIControl : MonoBehaviour
{
    private void Update()
    {
        Client.Instance.Update();
    }
}
