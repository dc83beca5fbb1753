/*
 * MonoBehaviour that drives the client's Update every frame and, while enabled, responds to a
 * network disconnect by opening the "disconnect" UI and unloading unused assets.
 */
using UnityEngine;
using net_protocol;

public class Disconnect : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        Client.Instance.Update();
	}

    void OnEnable()
    {
        Client.Instance.NetDisconnect += CloseOnDisconnect;
    }

    private void OnDisable()
    {
        Client.Instance.NetDisconnect -= CloseOnDisconnect;
    }

    void CloseOnDisconnect()
    {
        Client.DoOpenUI(null, "disconnect");
        Resources.UnloadUnusedAssets();
    }
}
