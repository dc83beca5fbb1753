using System;
using net_protocol;
using UnityEngine;
using Xunit;

/// <summary>The town's jobs from the town's HUD and scene as the start builds them: other players, travel, NPCs, quests, guide, activities, siege.</summary>
public class TownJobTests
{
    static Client Game { get { return Singleton<Client>.Instance; } }

    /// <summary>Runs body in the town once it has started (its players, NPCs and triggers are in).</summary>
    static void InTown(Action body)
    {
        SceneJobTests.InTown(delegate
        {
            Assert.True(Harness.Pump(() => CityControl.mSelf != null && CityControl.mSelf.IsAwake));
            Harness.Pump(() => false, 0.3f);
            body();
        });
    }

    static void Tap(string path)
    {
        SceneJobTests.Tap(path);
    }

    /// <summary>The NPC dialog that a tapped NPC opens (under NpcDlg), once it is open.</summary>
    static NpcDialog OpenedDialog(string under = "NpcDlg")
    {
        NpcDialog dialog = null;
        Assert.True(Harness.Pump(delegate
        {
            GameObject holder = GameObject.Find("GameHallUI/Camera/" + under);
            dialog = holder != null ? holder.GetComponentInChildren<NpcDialog>() : null;
            return dialog != null && dialog.gameObject.activeInHierarchy;
        }, 20f), "no dialog under " + under);
        return dialog;
    }

    [Fact]
    public void J14_TappingAnNpcOpensItsDialogWithItsQuest()
    {
        InTown(delegate
        {
            Tap("GameHall/NPC/NPC(Clone)");
            NpcDialog dialog = OpenedDialog();
            Assert.Equal("Elder", dialog.npcNameLabel.text);
            Assert.Contains("First steps", dialog.dialogBoxes[0].label.text);
        });
    }

    [Fact]
    public void J15_J17_TheGuidedFirstQuestIsAcceptedTalkedAndFinishedAndOpensItsButton()
    {
        InTown(delegate
        {
            GameObject button = GameObject.Find("GameHallUI").transform.Find("Camera/MainUIPanel/TopRight/ButtonOpen 4").gameObject;
            Assert.False(button.activeSelf);
            // The guide walks to the elder, whose dialog offers the quest.
            Tap("MainUIPanel/QuestGuide");
            OpenedDialog();
            Tap("NpcDlg/NpcDialog/Box0");
            Tap("NpcDlg/NpcDialog/Box0");
            Assert.True(Harness.Pump(() => Client.QuestMgr.GetQuest(1).State == QuestState.QS_Accepted));
            // Finishing before the talk is refused by the server.
            Client.QuestMgr.FinishQuest(1);
            Assert.False(Harness.Pump(() => Client.QuestMgr.GetQuest(1).State == QuestState.QS_Finished, 0.5f));
            // The guide opens the herbalist's talk; heard to its end, it makes the quest finishable.
            Tap("MainUIPanel/QuestGuide");
            OpenedDialog("DiscussCentre");
            Tap("DiscussCentre/Box0");
            Assert.True(Harness.Pump(() => Client.QuestMgr.FinishableQuests.Contains(1)));
            // Back at the elder the quest is finished, which opens the guide's button.
            Tap("MainUIPanel/QuestGuide");
            OpenedDialog();
            Tap("NpcDlg/NpcDialog/Box0");
            Tap("NpcDlg/NpcDialog/Box0");
            Assert.True(Harness.Pump(() => Client.QuestMgr.FinishedQuests.Contains(1)));
            Assert.True(Harness.Pump(() => button.activeSelf));
            Assert.Equal(QuestState.QS_Acceptable, Client.QuestMgr.GetQuest(4).State);
        });
    }
}
