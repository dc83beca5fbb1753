/*
 * Serializable holder of two GameObject references, M_A and M_B.
 */
using System;
using UnityEngine;

[Serializable]
public class Mutex2UIOpen
{
    public GameObject M_A;
    public GameObject M_B;
}
