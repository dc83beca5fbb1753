/*
 * Turns itself off in Awake; a click asks the client to show the FairyBassiveUI node.
 */
using UnityEngine;

public class FairyUIOpenBassive : MonoBehaviour {

    void Awake()
    {
        enabled = false;
    }

    void OnClick()
    {
        Client.DoUINodeShow("FairyBassiveUI", true);
    }
}
