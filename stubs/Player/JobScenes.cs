// Stand-in for the scenes made in the editor that the jobs after the town load by name (battle, boss rooms, tower rooms, PvP rooms, storehouse, gang battle, angel, soul, self-update): only the objects, scripts and fields that the game's code looks up there.
using System;
using System.Reflection;
using UnityEngine;

namespace PlayerStart
{
    public static class JobScenes
    {
        /// <summary>The roots of the named scene (inactive; the caller wakes them), or null for a scene the start does not know.</summary>
        public static GameObject[] Build(string name)
        {
            switch (name)
            {
                case "PVPScene": case "PvPScene": return Battle();
                case "PVEMore": return PVEMore();
                case "RoomScene": return RoomScene();
                case "TowerScene": return TowerScene();
                case "PVPUI": case "PvPUI": return PvpUI();
                case "StoreHouse": return StoreHouse();
                case "Angel": return Angel();
                case "SelfUpdate": return SelfUpdate();
                case "GangBattle": return GangBattle();
                case "GangCity": return GangCity();
                case "Soul": return Soul();
                default: return null;
            }
        }

        /// <summary>
        /// The editor's wiring of a panel script's widgets: each empty public field of a widget
        /// type gets a child object of the field's name carrying that widget.
        /// </summary>
        public static T Wire<T>(T script) where T : Component
        {
            foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(script) != null) continue;
                if (f.FieldType == typeof(UILabel)) f.SetValue(script, Kit.Label(f.Name, script.gameObject));
                else if (f.FieldType == typeof(UISprite)) f.SetValue(script, Kit.Add<UISprite>(f.Name, script.gameObject));
                else if (f.FieldType == typeof(UITexture)) f.SetValue(script, Kit.Add<UITexture>(f.Name, script.gameObject));
                else if (f.FieldType == typeof(GameObject)) f.SetValue(script, Kit.Node(f.Name, script.gameObject));
                else if (f.FieldType == typeof(Transform)) f.SetValue(script, Kit.Node(f.Name, script.gameObject).transform);
            }
            return script;
        }

        /// <summary>
        /// Wire, one level deeper: an empty public field of another game script (or an array of
        /// widgets or scripts, made with count elements) also gets children of the field's name
        /// carrying it, wired the same way down to depth levels.
        /// </summary>
        public static T WireAll<T>(T script, int depth, int count) where T : Component
        {
            Wire(script);
            if (depth <= 0) return script;
            foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(script) != null) continue;
                Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                if (!typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject)) continue;
                if (t.IsAbstract || t == typeof(Transform) || t.Assembly == typeof(GameObject).Assembly && t != typeof(GameObject)) continue;
                if (!f.FieldType.IsArray)
                {
                    if (t == typeof(GameObject)) continue;
                    f.SetValue(script, Deeper(Kit.Node(f.Name, script.gameObject).AddComponent(t), depth - 1, count));
                    continue;
                }
                Array items = Array.CreateInstance(t, count);
                for (int i = 0; i < count; i++)
                {
                    GameObject g = Kit.Node(f.Name + i, script.gameObject);
                    items.SetValue(t == typeof(GameObject) ? (object)g : Deeper(g.AddComponent(t), depth - 1, count), i);
                }
                f.SetValue(script, items);
            }
            return script;
        }

        /// <summary>A game script is wired further; a widget of the kit is left as it is.</summary>
        static Component Deeper(Component c, int depth, int count)
        {
            return c.GetType().Assembly == typeof(SceneControl).Assembly ? WireAll(c, depth, count) : c;
        }

        /// <summary>A scene's own prefab (a template that is not in the scene).</summary>
        static GameObject Template(string path)
        {
            return (GameObject)Resources.Load(path, typeof(GameObject));
        }

        /// <summary>A UI root "UIRoot" with its camera "Camera" (the parent of the screens).</summary>
        static GameObject UI(out GameObject camera)
        {
            GameObject root = Kit.Hidden("UIRoot", null);
            root.AddComponent<UIRoot>();
            camera = Kit.Node("Camera", root);
            camera.AddComponent<Camera>();
            camera.AddComponent<UICamera>();
            return root;
        }

        /// <summary>A scene's view controller (the town's, or a scene's own where the town's is not there), with its centre notice of the server's answers.</summary>
        internal static UIViewController View(GameObject at)
        {
            UIViewController v = at.AddComponent<UIViewController>();
            v.indirects = new IndirectUIOpen[0];
            v.coexists = new CoexistUIConfig[0];
            v.mutexs = new MutexUIOpen[0];
            v.mutexs2UI = new Mutex2UIOpen[0];
            v.TipsCentre = Kit.Tips("Tips", at);
            v.TipsCentre.gameObject.SetActive(false);
            return v;
        }

        /// <summary>A list that makes its rows from a data source, clipped by its panel.</summary>
        internal static T Table<T>(string name, GameObject parent) where T : LKUITableView
        {
            GameObject frame = Kit.Node(name, parent);
            UIPanel panel = frame.AddComponent<UIPanel>();
            panel.clipping = UIDrawCall.Clipping.SoftClip;
            panel.clipRange = new Vector4(0, 0, 400, 400);
            T table = Kit.Add<T>("Table", frame);
            table.clipPanel = panel;
            table.tableType = LKUITableView.TableType.Advance;
            table.cachedCellCount = 4;
            return table;
        }

        // ---- PVPScene: the battle of stages, siege, tower, boss rooms, PvP and arena ----
        static GameObject[] Battle()
        {
            GameObject main = Kit.Hidden("MainControl", null);
            SceneControl c = main.AddComponent<SceneControl>();
            main.AddComponent<TotalDamageControl>();
            // The start flash over the stage: a clip that plays on its own when the battle starts and, at its end,
            // tells the battle (an event on the clip) that the stage is shown (ShowStartFlash).
            EasyMotion2D.SpriteAnimation flash = main.AddComponent<EasyMotion2D.SpriteAnimation>();
            flash.clip = new EasyMotion2D.SpriteAnimationClip();
            flash.clip.name = "StartFlash";
            flash.clip.length = 0.5f;
            EasyMotion2D.SpriteAnimationEvent shown = new EasyMotion2D.SpriteAnimationEvent();
            shown.time = 0.5f;
            shown.functionName = "ShowStartFlash";
            flash.clip.events = new EasyMotion2D.SpriteAnimationEvent[] { shown };

            GameObject camera2D = Kit.Hidden("Camera2D", null);
            camera2D.AddComponent<Camera>();
            c.m_Camera2D = camera2D.AddComponent<EasyMotion2D.Camera2D>();
            camera2D.AddComponent<ScreenShake>();
            c.mCamera2D = camera2D.GetComponent<Camera>();

            GameObject camera;
            GameObject ui = UI(out camera);
            c.mUICamera = camera.GetComponent<Camera>();
            // The centre notice of the server's refusals (a revive that can't be paid).
            View(camera);
            c.CenterObj = Kit.Node("Center", camera);
            c.LeftBottom = Kit.Node("LeftBottom", camera);
            Kit.Node("LeftInfo", camera);
            Kit.Node("MainUI", camera);
            // The sticks draw through the stick painter, which lays them out in the 2D camera's screen;
            // each stick's place on the screen (AlignMode) is where the painter draws it: the stick at the
            // lower left, the attack button at the lower right with the four skill buttons around it.
            camera2D.AddComponent<CameraSetting>();
            DrawStick draw = camera2D.AddComponent<DrawStick>();
            Stick(Kit.Node("joystick", camera), LayoutType.Layout_bottom_left, 35, 25, 194, 194).AddComponent<Joystick>().GLDrawStick = draw;
            Button(Stick(Kit.Node("Attackstick", camera), LayoutType.Layout_bottom_right, 5, 6, 142, 142), draw);
            int[,] skills = { { 5, 157 }, { 120, 124 }, { 162, 6 }, { 284, 6 } };
            for (int i = 0; i < 4; i++)
                Button(Stick(Kit.Node("AttackSkill" + i, camera), LayoutType.Layout_bottom_right, skills[i, 0], skills[i, 1], 118, 116), draw);
            c.uiExitButton = Kit.Node("Exit", camera);
            c.uiExitButton.AddComponent<UIExitButton>();
            c.UIRoleInfo = JobPrefabs.InfoBox("RoleInfo", camera);
            c.UILPlayerPanel = Kit.Add<UIPlayerPanel>("LeftPlayers", camera);
            c.UIRPlayerPanel = Kit.Add<UIPlayerPanel>("RightPlayers", camera);
            foreach (UIPlayerPanel panel in new UIPlayerPanel[] { c.UILPlayerPanel, c.UIRPlayerPanel })
            {
                panel.BigPrefab = Template(JobPrefabs.BigInfo);
                panel.SmallPrefab = Template(JobPrefabs.SmallInfo);
            }
            c.NamePrefab = Template(JobPrefabs.Name);
            c.MonsterNamePrefab = Template(JobPrefabs.MonsterName);

            // The "go on" arrow shown when a wave is cleared: a bitmap text with its one-second animation.
            GameObject go = Kit.Hidden("Go", camera2D);
            go.AddComponent<EasyMotion2D.BitmapFontTextRenderer>();
            Animation arrow = go.AddComponent<Animation>();
            arrow.clip = new AnimationClip();
            arrow.clip.name = "go";
            arrow.clip.length = 1f;
            c.GoEffect = go.AddComponent<GoEffect>();

            // The numbers that fly off a hit, drawn in the 2D camera.
            GameObject effects = Kit.Node("Effects", camera2D);
            c.DamageEffect = effects.AddComponent<DamageEffect>();
            c.DamageEffect.m_DamgePrefab = Template(JobPrefabs.DamageNumber);
            // The combo counter: its number and its text.
            c.CombEffect = Kit.Add<ComboEffect>("Combo", effects);
            c.CombEffect.m_NumRenderer = Kit.Add<EasyMotion2D.BitmapFontTextRenderer>("Number", c.CombEffect.gameObject);
            c.CombEffect.m_TextRenderer = Kit.Add<EasyMotion2D.BitmapFontTextRenderer>("Text", c.CombEffect.gameObject);

            GameObject players = Kit.Hidden("Players", null);
            return new GameObject[] { main, camera2D, ui, players };
        }

        /// <summary>A stick's place: its edge offsets and size in points of the 960x640 layout (AlignMode).</summary>
        static GameObject Stick(GameObject g, LayoutType type, int x, int y, int w, int h)
        {
            AlignMode a = g.AddComponent<AlignMode>();
            a.m_Type = type;
            a.LayoutOffsetX = x;
            a.LayoutOffsetY = y;
            a.CustomWidth = w;
            a.CustomHeight = h;
            return g;
        }

        /// <summary>A button of the fight: its round background (blank art of the button's size) is what a finger hits.</summary>
        static void Button(GameObject g, DrawStick draw)
        {
            Attackstick a = g.AddComponent<Attackstick>();
            a.GLDrawStick = draw;
            AlignMode at = g.GetComponent<AlignMode>();
            a.BackTexture = new Texture2D(at.CustomWidth, at.CustomHeight);
        }

        // ---- PVEMore: the multi-player boss rooms (hall of rooms, room creation, one room's seats) ----
        static GameObject[] PVEMore()
        {
            GameObject camera;
            GameObject root = UI(out camera);
            GameObject pve = Kit.Node("PVEMove", camera);
            PVEMoreControl c = pve.AddComponent<PVEMoreControl>();
            c.Label = Kit.Label("RoomLabel", pve);
            c.TipsCentre = Kit.Tips("TipsCentre", pve);
            c.TipsCentre.gameObject.SetActive(false);
            Kit.Tap("Close", pve, pve, "OnClose");
            Kit.Tap("CreateRoom", pve, pve, "OnCreateRoom");

            GameObject hall = Kit.Node("Hall", pve);
            HallControl h = hall.AddComponent<HallControl>();
            h.ImgNames = new string[] { "head0", "head1", "head2", "head3" };
            h.roomTableView = Table<PVEMoreRoomTableView>("Rooms", hall);
            h.RoomPrefab = Template(JobPrefabs.BossRoomItem);
            Wire(h);
            c.hallControl = h;

            GameObject create = Kit.Hidden("Create", pve);
            CreateControl cc = create.AddComponent<CreateControl>();
            cc.SceneItemPrefab = Template(JobPrefabs.SceneItem);
            cc.awardItems = new AwardItemControl[0];
            Wire(cc);
            Kit.Tap("OK", create, create, "OnCreate");
            Kit.Tap("Cancel", create, create, "OnCancel");
            c.createControl = cc;

            GameObject room = Kit.Hidden("Room", pve);
            RoomControl rc = room.AddComponent<RoomControl>();
            rc.CRoomSeats = new RoomSeatControl[4];
            for (int i = 0; i < rc.CRoomSeats.Length; i++)
            {
                rc.CRoomSeats[i] = Wire(Kit.Add<RoomSeatControl>("Seat" + i, room));
                rc.CRoomSeats[i].ImgNames = h.ImgNames;
            }
            rc.BeginButton = Kit.Tap("Begin", room, room, "OnClickBegin");
            rc.ButtonLabel = Kit.Label("Label", rc.BeginButton);
            Wire(rc);
            c.roomControl = rc;
            return new GameObject[] { root };
        }

        // ---- RoomScene: the tower's team rooms ----
        static GameObject[] RoomScene()
        {
            GameObject camera;
            GameObject root = UI(out camera);
            GameObject scene = Kit.Node("Room", camera);
            RoomSceneController c = scene.AddComponent<RoomSceneController>();
            c.Label = Kit.Label("RoomLabel", scene);
            c.countlabel = Kit.Label("Count", scene);
            c.TipsCentre = Kit.Tips("TipsCentre", scene);
            c.TipsCentre.gameObject.SetActive(false);
            Kit.Tap("Close", scene, scene, "OnClose");
            Kit.Tap("CreateRoom", scene, scene, "OnCreateRoom");
            Kit.Tap("FastEnter", scene, scene, "OnFastEnter");

            GameObject hall = Kit.Node("Hall", scene);
            HallController h = hall.AddComponent<HallController>();
            h.ImgNames = new string[] { "head0", "head1", "head2", "head3" };
            h.RoomListGird = Kit.Node("Grid", hall).transform;
            h.RoomListGird.gameObject.AddComponent<UIGrid>();
            h.RoomPrefab = Template(JobPrefabs.TowerRoomItem);
            Wire(h);
            c.hallControl = h;

            GameObject room = Kit.Hidden("Seats", scene);
            RoomController rc = room.AddComponent<RoomController>();
            rc.CRoomSeats = new RoomSeatController[3];
            for (int i = 0; i < rc.CRoomSeats.Length; i++)
            {
                rc.CRoomSeats[i] = Wire(Kit.Add<RoomSeatController>("Seat" + i, room));
                rc.CRoomSeats[i].index = i;
                rc.CRoomSeats[i].ImgNames = h.ImgNames;
            }
            rc.BeginButton = Kit.Tap("Begin", room, room, "OnClickBegin");
            rc.ButtonLabel = Kit.Label("Label", rc.BeginButton);
            c.roomControl = rc;
            return new GameObject[] { root };
        }

        // ---- TowerScene: the list of towers (its buttons come from the prefab Prefab/UI/Tower/Tower) ----
        static GameObject[] TowerScene()
        {
            GameObject camera;
            GameObject root = UI(out camera);
            Kit.Node("Towers", camera).AddComponent<TowerUI>();
            OpenLevel back = Kit.Node("Back", camera).AddComponent<OpenLevel>();
            back.async = true;
            back.levelName = "GameHall";
            back.state = EClientState.E_CS_Hall;
            return new GameObject[] { root };
        }
    
        // ---- PVPUI / PvPUI: the PvP rooms (the picker, the hall of rooms, room creation, one room, the arena, the duel's search) ----
        static GameObject[] PvpUI()
        {
            GameObject camera;
            GameObject root = UI(out camera);
            GameObject node = Kit.Node("PVP", camera);
            PVPController c = node.AddComponent<PVPController>();
            c.m_Effect = node.AddComponent<ScreenEffect>();
            // The centre notice of the room's refusals (PVPReady, PVPCreate).
            View(node);
            c.m_PvpBack = Kit.Hidden("PVPBack", node);
            c.m_PvpRoleInfo = Kit.Hidden("PVPRoleInfo", node);
            c.m_PvpMain = Kit.Hidden("PVPMain", node);
            c.m_PvpHall = Kit.Hidden("PVPHall", node);
            c.m_PvpAsync = Kit.Hidden("PVPAsync", node);

            // The hall: its rooms (from the room template), the role's texts, create, fast enter, the duel and buying entries.
            c.m_Hall = c.m_PvpHall.AddComponent<PVPHall>();
            c.m_Hall.m_RoomPrefab = Template(JobPrefabs.PvpRoomItem);
            c.m_Hall.m_UIGrid = Kit.Add<UIGrid>("Grid", c.m_PvpHall);
            c.m_Hall.VipAddNumBtn = Kit.Tap("AddCount", c.m_PvpHall, c.m_PvpHall, "AddPvpCount");
            Wire(c.m_Hall);
            Kit.Add<PVPFastEnterRoom>("FastEnter", c.m_PvpHall);
            PVPOpenZSZZ duel = Kit.Add<PVPOpenZSZZ>("Duel", c.m_PvpHall);
            duel.NormalSprite = Kit.Node("Normal", duel.gameObject);
            duel.CheckSprite = Kit.Node("Check", duel.gameObject);

            // Room creation: 1v1 or 2v2, the mode, the level limit; OK (PVPCreate) opens the room.
            GameObject create = Kit.Hidden("PVPCreate", node);
            PVPCreate ok = Kit.Add<PVPCreate>("OK", create);
            ok.pvpHall = c.m_Hall;
            ok.m_InputName = Kit.Label("Name", create);
            ok.m_Limit = Kit.Label("Limit", create);
            foreach (string m in new string[] { "OnPVP1V1", "OnPVP2V2", "OnPVPModeMelee", "OnPVPModeArena", "OnLimitLeft", "OnLimitRight" })
                Kit.Tap(m.Substring(2), create, ok.gameObject, m);
            Kit.Close(create);
            Kit.Switch("Create", c.m_PvpHall, new GameObject[] { create }, new GameObject[0]);

            // One room: its seats (from the seat template), name, ready/start and the friends' button.
            c.m_Room = Kit.Hidden("PVPRoom", node).AddComponent<PVPRoom>();
            c.m_Room.m_PlayerPrefab = Template(JobPrefabs.PvpRoomPlayer);
            c.m_Room.m_RoomName = Kit.Label("Name", c.m_Room.gameObject);
            PVPReady ready = Kit.Add<PVPReady>("Ready", c.m_Room.gameObject);
            ready.m_Ready = c.m_Room.m_PvpReady = Kit.Label("Label", ready.gameObject);
            c.m_Room.kakaoFriBtn = Kit.Node("KakaoFriends", c.m_Room.gameObject);
            c.m_Room.kakaoFriCon = Kit.Node("KakaoFriendList", c.m_Room.gameObject);
            c.m_Room.m_PvpBack = c.m_PvpBack;
            c.m_Room.m_PvpHall = c.m_PvpHall;
            c.m_Room.m_PvpRoleInfo = c.m_PvpRoleInfo;
            c.m_Room.m_PvpCreate = create;
            c.m_Hall.pvpRoom = c.m_Room;

            // The arena against offline roles: five challengers (each with its fight button), five records.
            c.m_Async = c.m_PvpAsync.AddComponent<PVPAsync>();
            c.m_Async.roles = new PVPAsyncRoleInfo[5];
            c.m_Async.battleInfos = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                c.m_Async.roles[i] = Wire(Kit.Add<PVPAsyncRoleInfo>("Rival" + i, c.m_PvpAsync));
                Kit.Tap("Fight", c.m_Async.roles[i].gameObject, c.m_Async.roles[i].gameObject, "OnEnter");
                c.m_Async.battleInfos[i] = Kit.Node("Record" + i, c.m_PvpAsync);
                Kit.Label("Label", c.m_Async.battleInfos[i]);
            }
            c.m_Async.VipAddNumBtn = Kit.Tap("AddCount", c.m_PvpAsync, c.m_PvpAsync, "AddArenaCount");
            Wire(c.m_Async);

            // The duel's search: both cards (from the seat template) and the search time.
            c.mPvpZSZZ = Kit.Hidden("PVPZSZZ", node).AddComponent<PVPZSZZController>();
            c.mPvpZSZZ.mPvpBack = c.m_PvpBack;
            c.mPvpZSZZ.mPvpHall = c.m_PvpHall;
            c.mPvpZSZZ.mPvpRoleInfo = c.m_PvpRoleInfo;
            c.mPvpZSZZ.mPlayerPrefab = c.m_Room.m_PlayerPrefab;
            Wire(c.mPvpZSZZ);
            duel.TargetUI = c.mPvpZSZZ.gameObject;

            // The picker: a tap below the screen's diagonal (lower right) opens the rooms, above it the arena.
            PVPMain main = c.m_PvpMain.AddComponent<PVPMain>();
            main.PvpBack = c.m_PvpBack;
            main.PvpRoleInfo = c.m_PvpRoleInfo;
            main.PvpHall = c.m_PvpHall;
            main.PvpAsync = c.m_PvpAsync;
            main.PvpZSZZBtn = duel;
            Kit.Add<UISprite>("Background", c.m_PvpMain);

            // The back button: leaves the room or the duel's search, else goes back to the picker.
            PVPClose close = Kit.Add<PVPClose>("Close", c.m_PvpBack);
            close.m_PvpRoom = c.m_Room.gameObject;
            close.m_PvpMain = c.m_PvpMain;
            close.m_PvpBack = c.m_PvpBack;
            close.m_PvpRoleInfo = c.m_PvpRoleInfo;
            close.m_PvpHall = c.m_PvpHall;
            close.m_PvpAsync = c.m_PvpAsync;
            close.mPvpZSZZ = c.mPvpZSZZ.gameObject;
            // Back to the town.
            OpenLevel town = Kit.Add<OpenLevel>("Town", c.m_PvpMain);
            town.async = true;
            town.levelName = "GameHall";
            town.state = EClientState.E_CS_Hall;
            return new GameObject[] { root };
        }

        /// <summary>The boat's lives (StoreHouseUI counts five).</summary>
        const int GameServerLives = 5;

        // ---- StoreHouse: the storehouse boat treasure hunt (entered from the activity list): a room a treasure_arthur row, the dice, lives, logs ----
        static GameObject[] StoreHouse()
        {
            GameObject camera;
            GameObject root = UI(out camera);
            StoreHouseUI s = WireAll(Kit.Add<StoreHouseUI>("StoreHouse", camera), 1, 20);
            GameObject house = s.gameObject;
            // The boat's five lives, shown as the server counts them.
            foreach (GameObject life in s.m_HpSprite) UnityEngine.Object.DestroyImmediate(life);
            s.m_HpSprite = new GameObject[GameServerLives];
            for (int i = 0; i < s.m_HpSprite.Length; i++) s.m_HpSprite[i] = Kit.Hidden("Life" + i, house);
            // The dice and the big boat roll (their colliders are off while the boat sails).
            s.m_boult.gameObject.AddComponent<UISprite>();
            s.m_boult.gameObject.AddComponent<BoxCollider>();
            s.m_boult.gameObject.AddComponent<SceneButton>().target = house;
            s.m_boult.GetComponent<SceneButton>().message = "OnPlayBoult";
            s.m_bigBoat.AddComponent<BoxCollider>();
            s.m_bigBoat.AddComponent<SceneButton>().target = house;
            s.m_bigBoat.GetComponent<SceneButton>().message = "OnPlayBoult";
            Kit.Add<UISprite>("Sprite", s.m_boat);
            Kit.Tap("BuyHp", house, house, "OnBuyHp");
            Kit.Tap("Rules", house, house, "OnViewRules");
            Kit.Tap("Log", house, house, "OnViewLog");
            Kit.Tap("SumLog", house, house, "OnViewSumLog");
            // The award log (AwardLog) and the auto rides (on, off; ten).
            AwardLog log = s.m_LogUI.AddComponent<AwardLog>();
            log.m_CellList = Kit.Node("Lines", s.m_LogUI);
            Kit.Tap("CloseLog", s.m_LogUI, s.m_LogUI, "OnCloseLog");
            AutoRideClick auto = Wire(Kit.Add<AutoRideClick>("AutoRide", house));
            auto.m_AutoRideBtn = Kit.ImageTap("On", auto.gameObject, auto.gameObject, "OnClick");
            // The ten rides: shown from the VIP level that allows them (Vip's Storehouseseries).
            GameObject tenBtn = Kit.Node("Ten", house);
            Kit.Add<UISprite>("Background", tenBtn);
            Kit.Label("Label", tenBtn);
            auto.m_AutoRideTenBtn = tenBtn.AddComponent<UIImageButton>();
            AutoRideTenClick ten = tenBtn.AddComponent<AutoRideTenClick>();
            ten.m_AutoRideBtn = auto.m_AutoRideBtn;
            ten.m_AutoRideTenBtn = auto.m_AutoRideTenBtn;
            ten.target = house;
            ten.functionName = "OnAutoRideTen";
            auto.target = house;
            auto.functionName1 = "OnStartAutoRide";
            auto.functionName2 = "OnEndAutoRide";
            OpenLevel exit = Kit.Node("Exit", house).AddComponent<OpenLevel>();
            exit.async = true;
            exit.levelName = "GameHall";
            exit.state = EClientState.E_CS_Hall;
            return new GameObject[] { root };
        }

        // ---- Angel: the angel summons and god powers (opened from the ghost screen's ViewGod): the angels,
        // the field of god powers with pick-up-all and sell-all, summon all, the chip exchange and the way back ----
        static GameObject[] Angel()
        {
            GameObject camera;
            GameObject root = UI(out camera);
            // The scene's own driver of the client (the town's GameHall is not here).
            root.AddComponent<AngelUIControl>();
            AngelMainUI a = Kit.Add<AngelMainUI>("AngelMain", camera);
            // A picked-up power flies off as its animation, a sold one as the gold it made.
            a.PrefabSprSheni = Template(JobPrefabs.AngelPowerSprite);
            a.PrefabLblSheni = Template(JobPrefabs.AngelPowerLabel);
            WireAll(a, 2, 4);
            // A god power slot shows its animation and its name.
            foreach (AngelMainShenLiBtn b in a.ShenLiBtn)
            {
                Kit.Add<UISpriteAnimation_Ex>("Animation", b.gameObject);
                Kit.Label("Name", b.gameObject);
            }
            a.btnCallUp.AddComponent<AngelMainCallupBtn>();
            Kit.Node("PickUp", a.gameObject).AddComponent<AngelmainPickupBtn>();
            Kit.Node("Sell", a.gameObject).AddComponent<AngelMainSellBtn>();
            Kit.Node("SummonAll", a.gameObject).AddComponent<AngelMainLowbierBtn>();
            AngelMainChipCash cash = Kit.Node("ChipCash", a.gameObject).AddComponent<AngelMainChipCash>();
            cash.AngelUI = camera;
            cash.AngelChipPrefab = Template(JobPrefabs.AngelChips);
            OpenLevel back = Kit.Node("Back", a.gameObject).AddComponent<OpenLevel>();
            back.async = true;
            back.levelName = "GameHall";
            back.state = EClientState.E_CS_Hall;
            AngelMainBlessBtn bless = Kit.Node("Bless", a.gameObject).AddComponent<AngelMainBlessBtn>();
            bless.MainUI = a;
            bless.BlessUI = AngelBless(camera, a);
            // The god power under the pointer while it is dragged.
            UICursor cursor = Kit.Add<UICursor>("Cursor", camera);
            cursor.m_Anim = Kit.Add<UISpriteAnimation_Ex>("Animation", cursor.gameObject);
            // A god power's tool tip (its equip, unload and sale buttons) is the town's.
            View(camera).ToolTips = Town.ToolTips(camera);
            return new GameObject[] { root };
        }

        /// <summary>
        /// The bless page (AngelBlessUI, shown by the main page's Bless button, or at once on the ghost's
        /// page when the ghost screen opened the realm): a page of worn god powers for the hero, the
        /// companion and the ghost, the god power bag, the lock switch, merge all and the way back.
        /// </summary>
        static GameObject AngelBless(GameObject camera, AngelMainUI main)
        {
            GameObject g = Kit.Hidden("AngelBless", camera);
            AngelBlessUI b = g.AddComponent<AngelBlessUI>();
            b.Avatar = Kit.Add<RoleAvatar>("Avatar", g);
            b.Avatar.target_animation = b.Avatar.gameObject.AddComponent<EasyMotion2D.SpriteAnimation>();
            b.ghostAvatar = Kit.Add<GhostAvatar>("GhostAvatar", g);
            b.ghostAvatar.target_animation = b.ghostAvatar.gameObject.AddComponent<EasyMotion2D.SpriteAnimation>();
            b.AngelSpriteAnimObj = Kit.Node("Companion", g);
            b.AngelSpriteAnimObj.AddComponent<EasyMotion2D.SpriteAnimation>();
            b.PageControl = Kit.Add<UIPageController>("Pages", g);
            b.PageControl.eventReceiver = g;
            b.PageControl.pageSize = 600;
            string[] pages = { "Role", "Companion", "Ghost" };
            AngelBlessItemCell[][] worn = new AngelBlessItemCell[pages.Length][];
            b.PageControl.pages = new GameObject[pages.Length];
            for (int p = 0; p < pages.Length; p++)
            {
                b.PageControl.pages[p] = Kit.Node(pages[p], b.PageControl.gameObject);
                // A cell a position, each opening at its level (AngelBlessItemCell counts ten).
                worn[p] = new AngelBlessItemCell[10];
                for (int i = 0; i < worn[p].Length; i++) worn[p][i] = BlessCell(b.PageControl.pages[p], b, true, i);
                UIRadioButton tab = Kit.Add<UIRadioButton>(pages[p] + "Tab", g);
                tab.user_data = p;
                tab.user_data_recvs = new GameObject[] { b.PageControl.gameObject };
                tab.user_data_send_name = "OnTurnToPage";
            }
            b.RoleItemCells = worn[0];
            b.FairyItemCells = worn[1];
            b.GhostItemCells = worn[2];
            // The bag: one page of its cells (their slots are given as it fills them).
            GameObject bag = Kit.Node("Bag", g);
            bag.AddComponent<AngelBlessBagControl>();
            for (int i = 0; i < AngelBlessBagControl.perPageSize; i++) BlessCell(bag, b, false, -1);
            // While the lock switch is on, a tap on a bagged god power locks or unlocks it.
            b.ChecBox = Kit.Add<UICheckBox_Ex>("Lock", g);
            b.ChecBox.normalSprite = Kit.Add<UISprite>("Normal", b.ChecBox.gameObject);
            b.ChecBox.checkSprite = Kit.Add<UISprite>("Check", b.ChecBox.gameObject);
            Kit.Node("Merge", g).AddComponent<AngelBlessMergeBtn>();
            AngelBlessColse close = Kit.Add<AngelBlessColse>("Close", g);
            close.BlessUI = b;
            close.MainUI = main;
            // A god power dropped beside the cells goes nowhere.
            Kit.Add<AngelDargDrop>("Background", g).BlessUI = b;
            return Wire(b).gameObject;
        }

        static AngelBlessItemCell BlessCell(GameObject parent, AngelBlessUI ui, bool left, int index)
        {
            AngelBlessItemCell c = Wire(Kit.Add<AngelBlessItemCell>("Cell" + parent.transform.childCount, parent));
            c.m_SpriteAnim = Kit.Add<UISpriteAnimation_Ex>("Animation", c.gameObject);
            c.mSpriteLock = Kit.Add<AngelBlessLockSprite>("Locked", c.gameObject);
            c.BlessUI = ui;
            c.Left = left;
            c.Index = index;
            return c;
        }

        // ---- SelfUpdate: the download of a new package ----
        static GameObject[] SelfUpdate()
        {
            GameObject camera;
            GameObject root = UI(out camera);
            SelfUpdateController c = WireAll(Kit.Add<SelfUpdateController>("SelfUpdate", camera), 0, 0);
            c.progressBar = Kit.Slider("Progress", "Bar", c.gameObject);
            return new GameObject[] { root };
        }
        // ---- GangBattle: the gang battlefield, a town whose controller is GangBattleControl ----
        static GameObject[] GangBattle()
        {
            GameObject hall = Kit.Hidden("GangBattle", null);
            // The hall ticks the client as the town's does.
            hall.AddComponent<ChatWindow>();
            hall.AddComponent<ScreenEffect>();
            hall.AddComponent<GameHall>();
            GangBattleControl c = hall.AddComponent<GangBattleControl>();
            GameObject camera2D = Kit.Hidden("Camera2D", null);
            camera2D.AddComponent<Camera>();
            camera2D.AddComponent<EasyMotion2D.Camera2D>();
            camera2D.AddComponent<ScreenShake>();
            c.mCamera2D = camera2D.GetComponent<Camera>();

            GameObject ui = Kit.Hidden("GameHallUI", null);
            ui.AddComponent<UIRoot>();
            GameObject camera = Kit.Node("Camera", ui);
            camera.AddComponent<Camera>();
            camera.AddComponent<UICamera>();
            c.mUICamera = camera.GetComponent<Camera>();
            GameObject panel = Kit.Node("MainUIPanel", camera);
            c.LeftBottom = Kit.Node("LeftBottom", camera);
            c.RankVipPrefab = Template(Prefabs.RankVip);
            GameObject mouse = Kit.Node("MouseEffect", hall);
            mouse.AddComponent<EasyMotion2D.SpriteRenderer>();
            mouse.AddComponent<EasyMotion2D.SpriteAnimation>();
            c.MouseEffect = mouse.AddComponent<CityObject>();
            c.mPlayerInfo = JobPrefabs.InfoBox("PlayerInfo", panel);
            // The lives: a ball a life, made from the ball template (outside the scene).
            c.BallControl = Kit.Add<LifeBallControl>("Lives", panel);
            c.BallControl.Parent = c.BallControl.gameObject;
            c.BallControl.LBPrefab = Template(JobPrefabs.LifeBall);
            c.LeaveFriends = Wire(Kit.Add<GangLeave>("Friends", panel));
            c.LeaveEnemys = Wire(Kit.Add<GangLeave>("Enemies", panel));
            c.KillNum = Kit.Add<EasyMotion2D.BitmapFontTextRenderer>("KillNum", camera2D);
            // The leader's list of its members on the field (a kick a line), shown by its button.
            MemberUI members = WireAll(Kit.Hidden("MemberUI", panel).AddComponent<MemberUI>(), 1, 10);
            foreach (MemberLine line in members.Lines) Kit.Tap("Kick", line.gameObject, line.gameObject, "OnKillOff");
            Kit.Close(members.gameObject);
            c.MemeberBtn = Kit.Switch("Members", panel, new GameObject[] { members.gameObject }, new GameObject[0]);
            // The reminder's frame is shown and hidden through the label's parent.
            GameObject remind = Kit.Node("Remind", panel);
            c.RemindLblTitle = Kit.Label("Title", remind);
            c.RemindLbl = Kit.Label("Time", remind);
            c.BattleSummary = Wire(Kit.Hidden("Summary", panel).AddComponent<GangBattleSummary>());
            Kit.Tap("Exit", panel, hall, "OnExit");
            Kit.Node("NPC", hall);
            Kit.Node("Monster", hall);
            Kit.Node("Trigger", hall);
            return new GameObject[] { hall, camera2D, ui };
        }

        // ---- GangCity: the territory war (GangCityUI makes a city a territory; a city opens its bidding or its holder's award) ----
        static GameObject[] GangCity()
        {
            GameObject camera;
            GameObject root = UI(out camera);
            GameObject map = Kit.Node("GangCityUI", camera);
            GameObject occupy = Kit.Hidden("Occupy", map);
            GangOccupy o = Wire(occupy.AddComponent<GangOccupy>());
            Kit.Tap("Award", occupy, occupy, "OnAwardBtn");
            Kit.Tap("Close", occupy, occupy, "Hide");
            GameObject auction = Kit.Hidden("Auction", map);
            GangAuction a = Wire(auction.AddComponent<GangAuction>());
            // The two bidding gangs a member may support; a tap opens the support box.
            a.gIcons = new GangIcon[2];
            for (int i = 0; i < a.gIcons.Length; i++)
            {
                a.gIcons[i] = Wire(Kit.Add<GangIcon>("Gang" + i, auction));
                a.gIcons[i].gameObject.AddComponent<BoxCollider>();
                a.gIcons[i].gAuction = a;
            }
            Kit.Tap("Bid", auction, auction, "OnSendAuction");
            a.IntoFightBtn.AddComponent<SceneButton>().target = auction;
            a.IntoFightBtn.GetComponent<SceneButton>().message = "OnIntoFightBtn";
            Kit.Tap("Close", auction, auction, "Hide");
            GameObject award = Kit.Hidden("SupportAward", map);
            GangAwardController aw = Wire(award.AddComponent<GangAwardController>());
            aw.OKBtn = Kit.ImageTap("OK", award, award, "OnOKBtn");
            aw.CloseBtn = Kit.ImageTap("CloseAward", award, award, "OnCloseBtn");
            // The support award's button shows as on (normal) once a territory is held.
            GameObject support = Kit.Tap("SupportAwardBtn", map, map, "OnGetSupportAwardBtn");
            GangCityUI c = map.AddComponent<GangCityUI>();
            c.GangOccupyObj = occupy;
            c.GangAuctionObj = auction;
            c.GangSupportAwardUI = award;
            c.normalSprite = Kit.Add<UISprite>("Normal", support);
            c.checkSprite = Kit.Add<UISprite>("Check", support);
            // The centre notice of the awards and refusals.
            View(map);
            OpenLevel exit = Kit.Node("Exit", map).AddComponent<OpenLevel>();
            exit.async = true;
            exit.levelName = "GameHall";
            exit.state = EClientState.E_CS_Hall;
            return new GameObject[] { root };
        }

        // ---- Soul: the soul area, a town map of the Soul_City table whose controller is SoulControl: the soul NPC
        // (its tap opens the soul dialog), a soul monster a soul position (a tap on the chosen one offers its
        // challenge), the collected souls listed by their best quality, the way back to the town ----
        static GameObject[] Soul()
        {
            GameObject hall = Kit.Hidden("Soul", null);
            // The hall ticks the client as the town's does.
            hall.AddComponent<ChatWindow>();
            hall.AddComponent<ScreenEffect>();
            hall.AddComponent<GameHall>();
            SoulControl c = hall.AddComponent<SoulControl>();
            GameObject camera2D = Kit.Hidden("Camera2D", null);
            camera2D.AddComponent<Camera>();
            camera2D.AddComponent<EasyMotion2D.Camera2D>();
            c.mCamera2D = camera2D.GetComponent<Camera>();
            GameObject camera;
            GameObject ui = UI(out camera);
            c.mUICamera = camera.GetComponent<Camera>();
            c.LeftBottom = Kit.Node("LeftBottom", camera);
            c.RankVipPrefab = Template(Prefabs.RankVip);
            // The names over the soul monsters.
            UILabel name = Kit.Label("NpcName", Kit.Hidden("Templates", hall));
            name.gameObject.AddComponent<NpcName>().UIName = name;
            c.NpcNamePrefab = name.gameObject;
            GameObject mouse = Kit.Node("MouseEffect", hall);
            mouse.AddComponent<EasyMotion2D.SpriteRenderer>();
            mouse.AddComponent<EasyMotion2D.SpriteAnimation>();
            c.MouseEffect = mouse.AddComponent<CityObject>();
            Kit.Node("NPC", hall);
            Kit.Node("Monster", hall);
            Kit.Node("Trigger", hall);
            // The soul monsters' questions show on the panel (SoulMonster finds it by name).
            GameObject panel = Kit.Node("MainUIPanel", camera);
            c.SoulDialog = Kit.Hidden("SoulDialog", panel);
            c.SoulDialog.AddComponent<SoulDialog>();
            SoulUI list = Kit.Add<SoulUI>("Souls", panel);
            list.TranParent = Kit.Node("Lines", list.gameObject).transform;
            list.SoulLinePrefab = Template(JobPrefabs.SoulLine);
            OpenLevel back = Kit.Node("Back", panel).AddComponent<OpenLevel>();
            back.async = true;
            back.levelName = "GameHall";
            back.state = EClientState.E_CS_Hall;
            return new GameObject[] { hall, camera2D, ui };
        }
    }
}
