/*
 * Unity component that runs the client's update once per frame.
 */
using UnityEngine;
using ProtoBuf;


public class FairyUIControl : MonoBehaviour
{
    private void Start()
    {
        
    }

    private void Update()
    {
    	Client.Instance.Update();
    }
}
