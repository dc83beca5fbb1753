/*
 * Shows or hides the daily-quest button depending on whether any daily quest is still open. The
 * button hides itself on enable, and after a daily quest is finished or abandoned, when none
 * remain. It shows itself on a level-up reaching CPlayerConfig.CanDoDailyQuestLV while its parent
 * is active. A click opens the Quest UI on the daily list.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestButtonOpen : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        if (GuideDailyQuest())
        {
            gameObject.SetActiveRecursively(false);
        }
    }

    void OnDisable()
    {
        
    }

    void Awake()
    {
        Client.Instance.ExpLevelChanged += BtnOpen;
        Client.Instance.DailyQuestFinished += BtnClose;
        Client.Instance.DailyQuestAbandon += BtnClose;
    }

    void OnDestroy()
    {
        Client.Instance.ExpLevelChanged -= BtnOpen;
        Client.Instance.DailyQuestFinished -= BtnClose;
        Client.Instance.DailyQuestAbandon -= BtnClose;
    }

    void OnClick()
    {
        Client.DoUINodeShow("Quest", true);
        Client.DoShowDailyQuest();
    }

    bool GuideDailyQuest()
    {
        // Returns true when every daily quest is finished or cannot be accepted; an empty daily
        // list also gives true and hides the button.
        List<int> canAcceptDaily = new List<int>();
        foreach (int id in Client.QuestMgr.DailyQuests)
        {
            Quest quest = Client.QuestMgr.GetQuest(id);
            if (quest.State == QuestState.QS_Finished || quest.State == QuestState.QS_CanotAccept)
                continue;
            canAcceptDaily.Add(id);
        }
        return canAcceptDaily.Count == 0;
    }

    void BtnOpen(bool levelup)
    {
        // All three conditions must hold; the levelup flag screens out level changes that report
        // false.
        if (levelup && Client.ClientRole.level >= CPlayerConfig.CanDoDailyQuestLV && gameObject.transform.parent.gameObject.active)
        {
            gameObject.SetActiveRecursively(true);
        }
    }

    void BtnClose(int id)
    {
        // The quest id is ignored; the whole daily list is checked again.
        if (GuideDailyQuest())
        {
            gameObject.SetActiveRecursively(false);
        }
    }
}
