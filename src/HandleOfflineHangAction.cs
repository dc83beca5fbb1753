/*
 * Relays the client singleton's offline-hang event to an auto-fight panel. It subscribes in Awake
 * and unsubscribes in OnDestroy, so the singleton never keeps a handler for a destroyed object.
 * Each event passes all of its arguments unchanged.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class HandleOfflineHangAction : MonoBehaviour
{
    public GameObject m_AutoFight;

	void Start ()
    {

    }

	void Update () 
    {

	}

    void Awake()
    {
        Singleton<Client>.Instance.HangOfflineAction += OnOfflineAction;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.HangOfflineAction -= OnOfflineAction;
    }

    void OnOfflineAction(int sceneid, int totalcount, int actioncount, 
            int interval, int lefttime, List<PBHangAward> awards, List<PBMonsterCount> monsters)
    {
        // The panel is activated before the lookup because GetComponentInChildren without
        // includeInactive skips inactive objects.
        m_AutoFight.SetActiveRecursively(true);
        AutoFightControl autoFightControl = m_AutoFight.GetComponentInChildren<AutoFightControl>();
        autoFightControl.HandleOfflineAction( sceneid,  totalcount,  actioncount,
             interval,  lefttime,  awards, monsters);
    }
}
