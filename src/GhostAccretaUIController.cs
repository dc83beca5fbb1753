using UnityEngine;

/// <summary>
/// The ghost accreta window (opened by GhostUI): while enabled it passes the server's accreta award
/// to its award panel (AwardUI).
/// </summary>
public class GhostAccretaUIController : MonoBehaviour
{
    public GhostAccretaAwardUIController AwardUI;

    void OnEnable()
    {
        Singleton<Client>.Instance.GhostAccretaAward += OnAward;
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.GhostAccretaAward -= OnAward;
    }

    void OnAward(net_protocol.S2CSoulPossess data)
    {
        if (AwardUI != null)
            AwardUI.Show(data);
    }
}
