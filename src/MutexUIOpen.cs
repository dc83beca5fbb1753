/*
 * Serializable holder of a single GameObject reference, originality.
 */
using System;
using UnityEngine;

[Serializable]
public class MutexUIOpen
{
    public GameObject originality;
}
