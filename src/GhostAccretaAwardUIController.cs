using UnityEngine;

/// <summary>
/// The ghost accreta award panel: shown when the server sends the accreta award, closed by its
/// close button.
/// </summary>
public class GhostAccretaAwardUIController : MonoBehaviour
{
    public void Show(net_protocol.S2CSoulPossess data)
    {
        gameObject.SetActiveRecursively(true);
    }

    void OnClose()
    {
        gameObject.SetActiveRecursively(false);
    }
}
