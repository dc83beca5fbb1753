/*
 * Serializable pairing of a layout child transform with a centering flag.
 */
using UnityEngine;
using System;

[Serializable]
public class UILineFlowLayoutChild
{
    public Transform tran;
    public bool isCenter;
}
