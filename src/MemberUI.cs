/*
 * Keeps the battle member list current. Start hides every row, asks the server for the player list
 * at once and then every second. Each reply, handled only while enabled, hides all rows and
 * refills them in order.
 */
using UnityEngine;
using net_protocol;

public class MemberUI : MonoBehaviour {

    public GameObject MemberPrefab;
    public GameObject MemberParent;

    public MemberLine[] Lines;

    void OnEnable()
    {
        Singleton<Client>.Instance.GangBattlePlayerList += new Client.OnGangBattlePlayerList(OnGangBattlePlayerList);
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.GangBattlePlayerList -= new Client.OnGangBattlePlayerList(OnGangBattlePlayerList);
    }

    void Start()
    {
        HideAllLine();
        SendRefreshListCommand();
        InvokeRepeating("SendRefreshListCommand", 0, 1.0f);        
    }

    void OnDestroy()
    {
        CancelInvoke("RefreshList");
    }

    void HideAllLine()
    {
        for (int n = 0; n < Lines.Length; n++)
        {
            Lines[n].gameObject.SetActiveRecursively(false);
        }
    }

    void SendRefreshListCommand()
    {
        CClientSendMessage.SendGangBattlePlayerList();
    }

    void OnGangBattlePlayerList(S2CGangBattlePlayerList list)
    {
        // Hiding everything first makes rows left over from a longer previous list disappear when
        // the new one is shorter.
        HideAllLine();

        // Entry i fills Lines[i]; players beyond the Lines elements are not shown, and
        // null entries leave their line hidden.
        for (int i = 0; i < list.player.Count && i < Lines.Length; i++)
        {
            PlayerAttr p = list.player[i];
            if (p == null) continue;

            Lines[i].gameObject.SetActiveRecursively(true);
            Lines[i].Init(p);
        }
    }

}
