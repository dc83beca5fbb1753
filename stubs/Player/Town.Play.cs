// Stand-in for the town's PvE and PvP screens made in the editor: the portal's world map (battle pages, stage flags, the stage window, the sweep window) and the HUD buttons that load the boss rooms, the tower and the PvP scene.
using UnityEngine;

namespace PlayerStart
{
    public static partial class Town
    {
        // The world map's own templates (scene references, not Resources paths of the game).
        const string BattlePagePath = "Scene/Town/BattlePage";
        const string SceneFlagPath = "Scene/Town/SceneFlag";
        const string FlagGuidePath = "Scene/Town/FlagGuide";
        const string StageItemPath = "Scene/Town/StageItem";
        const string RankRowPath = "Scene/Town/RankRow";

        static partial void PlayScreens(Hud hud)
        {
            WorldMap(hud);
            // The boss rooms, the tower and the PvP rooms are scenes of their own, loaded as the game's OpenLevel loads a level.
            LoadsLevel(hud, "BossRooms", "PVEMore", EClientState.E_CS_PVEMulity);
            LoadsLevel(hud, "Tower", "TowerScene", EClientState.E_CS_Tower);
            LoadsLevel(hud, "PvP", "PVPUI", EClientState.E_CS_PVPUI);
            hud.Button(Bar.TopRight, "Rank").AddComponent<OpenPveRankUI>().m_UI = Leaderboards(hud);
        }

        /// <summary>
        /// The reward screen's PvP page: the daily peerage reward of the role's knight rank (PvPAwardUI) and
        /// the daily arena rank reward (PvaiAwardUI), each with its claim button and its reward's tip cell.
        /// </summary>
        static GameObject PvpAwardPage(GameObject page)
        {
            GameObject peerage = Kit.Node("Peerage", page);
            PvPAwardUI p = peerage.AddComponent<PvPAwardUI>();
            p.m_ObtainBtn = Kit.ImageTap("Obtain", peerage, peerage, "OnObtainPvPAward").gameObject;
            Kit.Label("Label", p.m_ObtainBtn);
            Kit.Add<PvPAwardCell>("Reward", peerage);
            GameObject arena = Kit.Node("Arena", page);
            PvaiAwardUI a = arena.AddComponent<PvaiAwardUI>();
            a.m_ObtainBtn = Kit.ImageTap("Obtain", arena, arena, "OnObtainPvaiAward").gameObject;
            Kit.Label("Label", a.m_ObtainBtn);
            Kit.Add<PvaiAwardCell>("Reward", arena);
            return page;
        }

        /// <summary>
        /// The leaderboards (OpenPveRankUI shows and hides them): a board a category (level, prestige,
        /// attack, recovery, life, companion) from its radio button, ten rows, the role's own place, the
        /// button to the rows around it, and the switches that show or hide the role's title.
        /// </summary>
        static GameObject Leaderboards(Hud hud)
        {
            GameObject ui = hud.Screen("PveRank");
            PveRankController c = ui.AddComponent<PveRankController>();
            c.ItemPrefab = (GameObject)Resources.Load(RankRowPath, typeof(GameObject));
            c.ItemParent = Kit.Add<PveRankList>("Rows", ui);
            GameObject boards = Kit.Node("Boards", ui);
            foreach (string board in new string[] { "Lever", "Credit", "Attack", "Recovery", "Life", "Fairy" })
            {
                RadioPveRankBtn radio = Kit.Add<RadioPveRankBtn>(board, boards);
                radio.NormalSprite = Kit.Add<UISprite>("Normal", radio.gameObject);
                radio.CheckSprite = Kit.Add<UISprite>("Check", radio.gameObject);
                radio.ReceiveTarget = ui;
                radio.BtnSendMessage = "On" + board + "Btn";
                if (c.FirstChooseBtn == null) c.FirstChooseBtn = radio.gameObject;
            }
            // Check[0] is the "show" switch: SetCheckBoxState checks it (SetEnable(false)) while the title shows.
            string[] checks = { "OnCheckBtnOn", "OnCheckBtnOff" };
            for (int i = 0; i < checks.Length; i++)
            {
                PveRankCheckBox check = Kit.Add<PveRankCheckBox>(checks[i].Substring(2), ui);
                check.normalSprite = Kit.Add<UISprite>("Normal", check.gameObject);
                check.checkSprite = Kit.Add<UISprite>("Check", check.gameObject);
                check.eventReceiver = ui;
                check.functionName = checks[i];
                c.Check[i] = check;
            }
            // The bottom button (to the rows around the role) carries its label.
            c.RankBottomBtnLabel = Kit.Label("Label", Kit.Tap("Around", ui, ui, "OnChooseLastBtn"));
            JobScenes.Wire(c);
            return ui;
        }

        static void LoadsLevel(Hud hud, string name, string level, EClientState state)
        {
            OpenLevel open = hud.Button(Bar.BottomVertical, name).AddComponent<OpenLevel>();
            open.async = true;
            open.levelName = level;
            open.state = state;
        }

        /// <summary>
        /// The world map that the town's portal opens (GuideViewController.OpenBattle taps the hidden
        /// portal switch, which shows it; coming back from a stage, the view controller taps it too):
        /// a page a battle, the stage window its flags open and the sweep window of a passed stage.
        /// </summary>
        static void WorldMap(Hud hud)
        {
            GameObject map = hud.Screen("BattleMap");
            GameBattleMap m = map.AddComponent<GameBattleMap>();
            GameObject frame = Kit.Node("Pages", map);
            m.m_BattlePagePanel = frame.AddComponent<UIPanel>();
            m.m_BattlePagePanel.clipping = UIDrawCall.Clipping.SoftClip;
            m.m_BattlePagePanel.clipRange = new Vector4(0, 0, 960, 640);
            m.m_UIPageController = Kit.Add<UIPageController>("Battles", frame);
            m.m_BattleUIPrefab = (GameObject)Resources.Load(BattlePagePath, typeof(GameObject));
            m.m_PreButton = Kit.Tap("Pre", map, map, "PreMap");
            m.m_NextButton = Kit.Tap("Next", map, map, "NextMap");
            // The map's exit (a quest's button closes the map through it, by this name).
            Kit.Switch("BattleMapExit", map, new GameObject[0], new GameObject[] { map });
            m.m_SceneUI = StageWindow(hud);

            // The portal: a hidden switch that shows the map (tapped by code only), through the prefab's fade in and out
            // on a screen effect of the HUD's (UIViewController.Awake turns the fade on after a stage).
            GameObject door = Kit.Hidden("OutDoor", hud.Panel);
            OpenMultiUI open = door.AddComponent<OpenMultiUI>();
            open.m_Reverses = new GameObject[0];
            open.m_Actives = new GameObject[] { map };
            open.m_UnActives = new GameObject[0];
            open.m_ScreenEffect = hud.Panel.AddComponent<ScreenEffect>();
            open.m_TransIn = open.m_TransOut = Fade();
            hud.Guide.m_GameHallOutDoor = door;
            hud.Guide.m_BattleMap = map;
            hud.View.GameHallOutDoor = open;
            hud.Guide.guideClick.m_BattleMap = map;
        }

        /// <summary>A fade of the screen (the art is not here: a blank one, over at once).</summary>
        static ScreenEffectAsset Fade()
        {
            ScreenEffectAsset fade = (ScreenEffectAsset)Resources.Load("ScreenEffect/Fade", typeof(ScreenEffectAsset));
            fade.m_Curve = new AnimationCurve { keys = new Keyframe[1] };
            return fade;
        }

        /// <summary>The stage window of a flag: texts, rewards, normal/hero choice, enter, sweep and buy buttons.</summary>
        static GameObject StageWindow(Hud hud)
        {
            GameObject ui = hud.Screen("SceneUI");
            SceneUI s = ui.AddComponent<SceneUI>();
            s.m_ItemPrefab = (GameObject)Resources.Load(StageItemPath, typeof(GameObject));
            s.m_Item = Kit.Node("Items", ui);
            s.m_EnterButton = Kit.Tap("Enter", ui, ui, "EnterScene");
            s.m_Enter = Kit.Label("Label", s.m_EnterButton);
            // The sweep button is an image button (SceneUI enables it for a passed stage) that shows the sweep window.
            s.m_AutoPlayButton = Kit.Node("AutoPlay", ui);
            Kit.Add<UISprite>("Background", s.m_AutoPlayButton);
            s.m_AutoPlayButton.AddComponent<UIImageButton>();
            s.m_AutoPlay = Kit.Label("Label", s.m_AutoPlayButton);
            s.m_BuyScene = Kit.Tap("BuyScene", ui, ui, "BuyScene");
            s.m_Buy = Kit.Label("Label", s.m_BuyScene);
            s.m_RaidoBtnList = new GameObject[2];
            string[] modes = { "Normal", "Hero" };
            for (int i = 0; i < modes.Length; i++)
            {
                GameObject b = Kit.Node(modes[i], ui);
                Kit.Add<UISprite>("Background", b);
                UIRadioButton radio = b.AddComponent<UIRadioButton>();
                radio.user_data_recvs = new GameObject[] { ui };
                s.m_RaidoBtnList[i] = b;
            }
            JobScenes.Wire(s);
            Kit.Close(ui);
            // The sweep window opens by name (Client.DoUINodeShow "AutoFight"); a sweep that ran on while the role was
            // away shows its runs there on the entry (HandleOfflineHangAction).
            GameObject sweep = SweepWindow(hud);
            GameObject nodes = Kit.Node("PlayNodes", hud.Camera);
            nodes.AddComponent<UINodeShow>().m_DisableNodes = new GameObject[] { sweep };
            nodes.AddComponent<HandleOfflineHangAction>().m_AutoFight = sweep;
            return ui;
        }

        /// <summary>The sweep window ("AutoFight", shown by the stage window's sweep button): run counts, start/speed-up, close, the runs' rewards.</summary>
        static GameObject SweepWindow(Hud hud)
        {
            GameObject ui = hud.Screen("AutoFight");
            AutoFightControl a = ui.AddComponent<AutoFightControl>();
            a.m_RaidoBtnList = new GameObject[3];
            for (int i = 0; i < a.m_RaidoBtnList.Length; i++)
            {
                GameObject b = Kit.Node("Count" + i, ui);
                Kit.Add<UISprite>("Background", b);
                b.AddComponent<UIRadioButton>().user_data_recvs = new GameObject[] { ui };
                Kit.Label("Label", b);
                a.m_RaidoBtnList[i] = b;
            }
            GameObject start = Kit.Tap("Start", ui, ui, "OnEnterAutoFight");
            a.m_LabelStartButton = Kit.Label("Label", start);
            Kit.Tap("Close", ui, ui, "OnAutoFightClose");
            a.m_FightResultList = Kit.Node("Results", ui);
            a.m_MonsterListController = Kit.Node("Monsters", ui);
            JobScenes.Wire(a);
            return ui;
        }

        static partial void PlayPrefab(string path, ref GameObject prefab)
        {
            switch (path)
            {
                case BattlePagePath: prefab = BattlePage(); break;
                case SceneFlagPath: prefab = SceneFlagPrefab(); break;
                case FlagGuidePath:
                    prefab = Kit.Node("FlagGuide", null);
                    Kit.Label("Label", prefab);
                    break;
                case StageItemPath: prefab = JobPrefabs.ItemCell(); break;
                // A leaderboard row: place, name, value and the mark of the role's own row.
                case RankRowPath:
                    prefab = Kit.Node("RankRow", null);
                    prefab.AddComponent<UIDragObject>();
                    JobScenes.Wire(prefab.AddComponent<PveRankItemInfo>());
                    break;
                // A run's rewards and a monster of the stage in the sweep window's lists.
                case "Prefab/UI/FightInfoCell":
                    prefab = Kit.Node("FightInfoCell", null);
                    JobScenes.Wire(prefab.AddComponent<FightInfoCellController>());
                    prefab.AddComponent<UIDragObject>();
                    break;
                case "Prefab/UI/MonsterItemCell":
                    prefab = Kit.Node("MonsterItemCell", null);
                    Kit.Label("Label", prefab);
                    prefab.AddComponent<UIDragObject>();
                    break;
                case "Prefab/UI/BattleStarAward": prefab = StarAwardWindow(); break;
                case "Prefab/UI/EnterHeroSceneBox": prefab = EnterHeroBox(); break;
            }
        }

        /// <summary>A battle's page of the world map: its picture, title, flags (from the flag template), the star count and the star chest.</summary>
        static GameObject BattlePage()
        {
            GameObject root = Kit.Node("BattlePage", null);
            BattleUI b = root.AddComponent<BattleUI>();
            b.m_BattleMap = Kit.Add<UITexture>("Map", root);
            b.m_FlagObject = Kit.Node("Flags", root);
            b.m_FlagPrefab = (GameObject)Resources.Load(SceneFlagPath, typeof(GameObject));
            b.m_FlagBossPrefab = b.m_FlagPrefab;
            b.m_AltaOsbj = Kit.Node("Atlas", root);
            b.m_AltaOsbj.AddComponent<UIAtlas>();
            b.m_Title = Kit.Label("Title", root);
            b.m_BattleAwardCtr = Kit.Add<BattleAwardSubController>("Award", root);
            b.m_BattleAwardCtr.StarNumLable = Kit.Label("Stars", b.m_BattleAwardCtr.gameObject);
            b.StarAwardBox = Kit.Tap("StarBox", root, root, "OnBattleStarAwardBtn").AddComponent<UISlicedSprite>();
            return root;
        }

        /// <summary>A stage's flag on a battle page (a tap opens the stage window): its three stars, flag and fire sprites, the guide mark's template.</summary>
        static GameObject SceneFlagPrefab()
        {
            GameObject root = Kit.Node("Flag", null);
            SceneFlag f = root.AddComponent<SceneFlag>();
            f.m_Stars = new GameObject[3];
            for (int i = 0; i < f.m_Stars.Length; i++) f.m_Stars[i] = Kit.Node("Star" + i, root);
            f.m_Flag = Kit.Add<UISprite>("FlagSprite", root);
            f.m_FireFlag = Kit.Node("Fire", root);
            f.m_GuidePrefab = (GameObject)Resources.Load(FlagGuidePath, typeof(GameObject));
            return root;
        }

        /// <summary>The star chest's window over a battle page: the rewards and the claim button.</summary>
        static GameObject StarAwardWindow()
        {
            GameObject root = Kit.Node("BattleStarAward", null);
            BattleStarAwardContorller c = root.AddComponent<BattleStarAwardContorller>();
            c.AwardLable = Kit.Label("Awards", root);
            Kit.Tap("Get", root, root, "OnGetAwardBtn");
            Kit.Close(root);
            return root;
        }

        /// <summary>The notice that a stage's hero mode opened: its text and OK.</summary>
        static GameObject EnterHeroBox()
        {
            GameObject root = Kit.Node("EnterHeroSceneBox", null);
            root.AddComponent<SimpleUIController>();
            UIEnterHeroScene e = root.AddComponent<UIEnterHeroScene>();
            e.m_SceneName = Kit.Label("Text", root);
            Kit.Tap("OK", root, root, "OnOKClicked");
            return root;
        }
    }
}
