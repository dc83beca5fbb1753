/*
 * Plain record for one soul entry: card id, name and highest quality.
 */
using UnityEngine;

public class SoulInfo
{
    public int CardID;
    public string Name;
    public int MaxQuality;
}
