/*
 * Shows a daily-quest marker. On enable it stays visible only if some daily quest is finishable.
 * The finishable event shows it again when mDaily is active, and finishing or abandoning any quest
 * hides it.
 */
using UnityEngine;

public class DailyQuestEffect : MonoBehaviour 
{	
    public GameObject mDaily;

    void Awake()
    {
        Client.Instance.DailyQuestFinishable += new Client.OnDailyQuestFinishable(OpenUI);
        Client.Instance.DailyQuestFinished += new Client.OnDailyQuestFinished(CloseUI);
        Client.Instance.DailyQuestAbandon += new Client.OnDailyQuestAbandon(CloseUI);
    }

    void OnDestroy()
    {        
        Client.Instance.DailyQuestFinishable -= new Client.OnDailyQuestFinishable(OpenUI);
        Client.Instance.DailyQuestFinished -= new Client.OnDailyQuestFinished(CloseUI);
        Client.Instance.DailyQuestAbandon -= new Client.OnDailyQuestAbandon(CloseUI);
    }

	// Use this for initialization
	void OnEnable ()
    {
        // Starts as "hide" and switches to "keep shown" at the first finishable daily quest, so
        // with no daily quests the object is hidden.
        bool isActive = true;
        foreach (int id in Client.QuestMgr.DailyQuests)
        {
            Quest quest = Client.QuestMgr.GetQuest(id);
            if(quest.State == QuestState.QS_Finishable)
            {
                isActive = false;
                break;
            }
        }
        if (isActive)
        {
            gameObject.active = false;
        }
    }


    void OpenUI(int questId)
    {
        if (mDaily.active)
        {
            this.gameObject.active = true;
        }
        else
        {
            this.gameObject.active = false;
        }
    }

    /// <summary>
    /// Hides at once, even if other daily quests are still finishable.
    /// </summary>
    void CloseUI(int questId)
    {
        gameObject.active = false;
    }


	// Update is called once per frame
	void Update ()
    {	
	}
}
