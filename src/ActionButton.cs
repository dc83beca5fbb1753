/*
 * Empty MonoBehaviour whose Start and Update hooks do nothing at all.
 */
using UnityEngine;

public class ActionButton : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
