/*
 * Holds the rank row items; its OnEnable has no body.
 */
using UnityEngine;
using net_protocol;

public class PVPRank : MonoBehaviour
{
    public PVPRankItem[] items;

    void OnEnable()
    {
    }
}
