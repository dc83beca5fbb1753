// Stand-in for the town's own screens made in the editor: the NPC dialog, the centre tips, the quest guide and quest screen, the activity list and the guide's hint box.
using UnityEngine;

namespace PlayerStart
{
    public static partial class Town
    {
        static partial void TownScreens(Hud hud)
        {
            CityControl city = hud.Hall.GetComponent<CityControl>();
            // The scene's own prefabs wait outside the running objects.
            GameObject prefabs = Kit.Hidden("TownPrefabs", null);

            // A tapped NPC opens the dialog prefab under NpcDlg (UIPrefabDummy); the guide opens the
            // same dialog in the discuss centre through the hall's discuss button (OnOpen with the NPC).
            city.NpcDlg = Kit.Node("NpcDlg", hud.Camera).AddComponent<UIPrefabDummy>();
            city.NpcDlg.prefab = NpcDialog("NpcDialog", prefabs).gameObject;
            hud.Guide.m_NpcDialog = NpcDialog("DiscussCentre", hud.Camera);
            hud.Guide.m_DiscussCenter = hud.Guide.m_NpcDialog.gameObject;
            hud.Guide.m_DiscussCenter.SetActive(false);
            hud.Guide.m_GameHallDiscuss = Kit.Switch("GameHallDiscuss", hud.Panel, new GameObject[] { hud.Guide.m_DiscussCenter }, new GameObject[0]);
            hud.Guide.m_GameHallDiscuss.GetComponent<OpenMultiUI>().m_strMethodName = "OnOpen";
            hud.Guide.m_GameHallDiscuss.SetActive(false);
            // The names over NPCs and the siege's monsters.
            UILabel npcName = Kit.Label("NpcName", prefabs);
            npcName.gameObject.AddComponent<NpcName>().UIName = npcName;
            city.NpcNamePrefab = npcName.gameObject;

            // The rolling notice of activities (PrettyTipsCentre) and the level-up notice's switch.
            hud.View.PrettyTipsCentre = RollTips("PrettyTips", hud.Panel);
            hud.View.LevelUp = Kit.Node("LevelUp", hud.Panel);

            // The guide's quest panel: the guide quest's NPC and name; a tap walks to its NPC.
            GameObject guide = Kit.Node("QuestGuide", hud.Panel);
            Kit.Add<UITexture>("Portrait", guide);
            Kit.Label("Label", guide);
            guide.AddComponent<QuestGuide>().m_GuideViewController = hud.Guide;

            // The guide's dialog (a tap shows its next line) and its pointer: a box over the pointed
            // button that passes a tap on to it, with the arrow and its text.
            JobScenes.Wire(hud.Guide.guideDialog);
            hud.Guide.guideDialog.gameObject.AddComponent<BoxCollider>();
            hud.Guide.guideClick.gameObject.AddComponent<BoxCollider>();
            GuideIcon icon = hud.Guide.guideClick.m_GuideIcon;
            icon.m_Trans = icon.transform;
            icon.m_RightObj = Kit.Hidden("Right", icon.gameObject);
            icon.m_RightLabel = Kit.Label("Label", icon.m_RightObj);
            icon.m_DownObj = Kit.Hidden("Down", icon.gameObject);
            icon.m_DownLabel = Kit.Label("Label", icon.m_DownObj);

            hud.Opens(Bar.BottomHorizontal, "Quest", QuestScreen(hud, prefabs));
            // The activity button opens with the guide (ButtonOpen "Activity"); its ring shows while activities run.
            GameObject activity = hud.Opens(Bar.BottomHorizontal, "Activity", ActivityScreen(hud), true);
            activity.AddComponent<ActivityCircleEffect>().mActivity = Kit.Hidden("Running", activity);
        }

        /// <summary>The quest screen: accepted, acceptable and daily tabs over one list of quest or daily cells.</summary>
        static GameObject QuestScreen(Hud hud, GameObject prefabs)
        {
            GameObject screen = hud.Screen("QuestUI");
            QuestUI quest = screen.AddComponent<QuestUI>();
            quest.m_GuideViewController = hud.Guide;
            GameObject tabs = Kit.Node("Tabs", screen);
            quest.m_AcceptedLabel = Tab("Accepted", tabs, screen, "OnAcceptedActive");
            Tab("Acceptable", tabs, screen, "OnAcceptableActive");
            quest.m_DailyLabel = Tab("Daily", tabs, screen, "OnDailyActive");
            GameObject frame = Kit.Node("List", screen);
            UIPanel clip = frame.AddComponent<UIPanel>();
            clip.clipping = UIDrawCall.Clipping.SoftClip;
            clip.clipRange = new Vector4(0, 0, 800, 400);
            quest.questTableView = Kit.Add<QuestTableView>("Table", frame);
            quest.questTableView.clipPanel = clip;
            quest.questTableView.tableType = LKUITableView.TableType.Advance;
            quest.questTableView.cachedCellCount = 4;

            // A quest cell: tapped it opens or closes; its button goes to the quest's NPC or fight.
            GameObject item = Kit.Node("QuestItem", prefabs);
            item.AddComponent<BoxCollider>();
            item.AddComponent<LKUITableViewCell>().cachedCellName = "QuestItem";
            QuestItem q = item.AddComponent<QuestItem>();
            q.m_Back = Kit.Add<UISlicedSprite>("m_Back", item);
            q.m_Button = Kit.Label("Label", Kit.Tap("Go", item, item, "OnButtonClick"));
            JobScenes.Wire(q);
            quest.m_QuestItemPreb = item;

            // A daily cell: its accept, refresh, full-star, paid-finish and abandon buttons.
            GameObject daily = Kit.Node("DailyItem", prefabs);
            daily.AddComponent<LKUITableViewCell>().cachedCellName = "DailyItem";
            QuestDailyItem d = daily.AddComponent<QuestDailyItem>();
            d.m_Back = Kit.Add<UISlicedSprite>("m_Back", daily);
            d.m_BackGround = Kit.Add<UISlicedSprite>("m_BackGround", daily);
            d.m_AcceptBtn = Kit.Tap("Accept", daily, daily, "OnAcceptBtnClick");
            // The refresh button finishes a finishable quest; its label says which.
            d.m_RefreshBtn = Kit.Tap("Refresh", daily, daily, "OnRefreshBtnClick");
            d.m_Button = Kit.Label("Label", d.m_RefreshBtn);
            d.m_FullBtn = Kit.Tap("Full", daily, daily, "OnFullBtnClick");
            d.m_DiamondBtn = Kit.Tap("Diamond", daily, daily, "OnDiamondBtnClick");
            d.m_AbandonBtn = Kit.Tap("Abandon", daily, daily, "OnAbandonBtnClick");
            d.m_QuestUI = screen;
            JobScenes.Wire(d);
            quest.m_DailyQuestCountPreb = daily;
            Kit.Close(screen);
            return screen;
        }

        /// <summary>A tab of a screen: checked, it sends its message to the screen.</summary>
        static GameObject Tab(string name, GameObject parent, GameObject screen, string message)
        {
            UIRadioButton tab = Kit.Add<UIRadioButton>(name, parent);
            tab.user_data_recvs = new GameObject[] { screen };
            tab.user_data_send_name = message;
            return tab.gameObject;
        }

        /// <summary>The activity list: pages of four activities; a tapped one shows its time, text and award.</summary>
        static GameObject ActivityScreen(Hud hud)
        {
            GameObject screen = hud.Screen("ActivityUI");
            ActivityUI ui = screen.AddComponent<ActivityUI>();
            ui.pageContoler = Kit.Add<UIPageController>("Pages", screen);
            ui.pageContoler.pageSize = 800;
            ui.pageContoler.pages = new GameObject[2];
            ui.itemCells = new ActivityItemCell[8];
            for (int p = 0; p < ui.pageContoler.pages.Length; p++)
            {
                GameObject page = Kit.Node("Page" + p, ui.pageContoler.gameObject);
                page.AddComponent<ActivityPageControl>().page = p;
                for (int i = 0; i < 4; i++)
                {
                    ActivityItemCell cell = Kit.Add<ActivityItemCell>("Item" + i, page);
                    cell.m_Name = Kit.Label("Name", cell.gameObject);
                    cell.m_Icon = Kit.Add<UISprite>("Icon", cell.gameObject);
                    cell.m_Select = Kit.Node("Select", cell.gameObject);
                    ui.itemCells[p * 4 + i] = cell;
                }
                ui.pageContoler.pages[p] = page;
            }
            ui.EnterBtn = Kit.Tap("Enter", screen, screen, "OnEnter");
            ui.LeftBtn = Kit.Tap("Left", screen, screen, "OnArrowLeft");
            ui.RightBtn = Kit.Tap("Right", screen, screen, "OnArrowRight");
            JobScenes.Wire(ui);
            Kit.Close(screen);
            return screen;
        }

        /// <summary>The NPC dialog: name, line, portrait and three boxes (a quest, a shop or the next line each).</summary>
        static NpcDialog NpcDialog(string name, GameObject parent)
        {
            GameObject g = Kit.Node(name, parent);
            NpcDialog d = g.AddComponent<NpcDialog>();
            d.npcNameLabel = Kit.Label("Name", g);
            d.npcDialogLabel = Kit.Label("Text", g);
            d.npcTexture = Kit.Add<UITexture>("Portrait", g);
            d.dialogBoxes = new DialogBox[3];
            for (int i = 0; i < d.dialogBoxes.Length; i++)
            {
                GameObject box = Kit.Node("Box" + i, g);
                box.AddComponent<BoxCollider>();
                d.dialogBoxes[i] = box.AddComponent<DialogBox>();
                d.dialogBoxes[i].label = Kit.Label("Label", box);
                d.dialogBoxes[i].dialog = d;
            }
            Kit.Close(g);
            return d;
        }

        /// <summary>The rolling notice: two labels that take turns crossing the bar, each moved by its tween.</summary>
        static TishiCentreUIController RollTips(string name, GameObject parent)
        {
            GameObject g = Kit.Hidden(name, parent);
            TishiCentreUIController t = g.AddComponent<TishiCentreUIController>();
            t.useforRoll = true;
            t.tips = Kit.Label("Text", g);
            t.bg = Kit.Add<UISprite>("Background", g);
            t.bg.transform.localScale = new Vector3(600, 40, 1);
            t.m_PrettyWidget = new GameObject[0];
            t.labelA = RollLabel("LabelA", g);
            t.labelB = RollLabel("LabelB", g);
            return t;
        }

        static UILabel RollLabel(string name, GameObject parent)
        {
            UILabel l = Kit.Label(name, parent);
            TweenTransform tween = l.gameObject.AddComponent<TweenTransform>();
            tween.from = Kit.Node(name + "From", parent).transform;
            tween.to = Kit.Node(name + "To", parent).transform;
            return l;
        }

        static partial void TownPrefab(string path, ref GameObject prefab)
        {
            switch (path)
            {
                // A star of a daily quest's level: full or empty.
                case "prefab/UI/QuestStar":
                    prefab = Kit.Node("QuestStar", null);
                    JobScenes.Wire(prefab.AddComponent<QuestStarDisplay>());
                    break;
                // The guide's hint (a level-up's advice): title, text, icon; its button opens the linked screens.
                case "Prefab/UI/GuideHintBox":
                    prefab = Kit.Node("GuideHintBox", null);
                    prefab.tag = "GuideHintBox";
                    prefab.AddComponent<UIFade>();
                    JobScenes.Wire(prefab.AddComponent<UIGuideHintBox>());
                    Kit.Tap("Go", prefab, prefab, "OnLinkButtonClick");
                    break;
            }
        }
    }
}
