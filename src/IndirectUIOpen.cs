/*
 * Serializable pair of a free-text description and the UI object it refers to.
 */
using System;
using UnityEngine;

[Serializable]
public class IndirectUIOpen
{
    public string description;
    public GameObject ui;
}
