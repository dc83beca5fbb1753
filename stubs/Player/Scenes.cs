// Stand-in for the scenes made in the editor (LoginUI, LoadingScene, GameHall): only the objects, scripts and fields that the game's code looks up there.
using System;
using UnityEngine;

namespace PlayerStart
{
    public static class Scenes
    {
        /// <summary>PlayerLoop.BuildScene: builds the named scene; false for a scene the start does not know.</summary>
        public static bool Build(string name)
        {
            GameObject[] roots;
            switch (name)
            {
                case "LoginUI": case "1": roots = LoginUI(); break;
                case "LoadingScene": roots = LoadingScene(); break;
                case "GameHall": roots = GameHall(); break;
                default: roots = JobScenes.Build(name); if (roots == null) return false; break;
            }
            // The editor's objects wake together once the whole scene is in place.
            foreach (GameObject r in roots) r.SetActive(true);
            return true;
        }

        /// <summary>An inactive root: its scripts wake only when the scene is complete.</summary>
        static GameObject Root(string name)
        {
            return Kit.Hidden(name, null);
        }

        /// <summary>The UI root with its camera; "Main" under the camera is the parent of message boxes.</summary>
        static GameObject UI(out GameObject main)
        {
            GameObject root = Root("UIRoot");
            root.AddComponent<UIRoot>();
            GameObject camera = Kit.Node("Camera", root);
            camera.AddComponent<Camera>();
            camera.AddComponent<UICamera>();
            main = Kit.Node("Main", camera);
            return root;
        }

        // ---- LoginUI: start-up, update check, server list, log in, roles ----
        static GameObject[] LoginUI()
        {
            GameObject main;
            GameObject root = UI(out main);

            // Start-up and update screen.
            GameObject initObj = Kit.Node("ClientInit", main);
            ClientInitController init = initObj.AddComponent<ClientInitController>();
            initObj.AddComponent<ChatWindow>();
            init.progressbar = Kit.Slider("UpdateProgress", "Bar", initObj);
            init.progresstxt = Kit.Label("Text", init.progressbar.transform.parent.gameObject);
            init.versiontxt = Kit.Label("Version", initObj);
            init.backwall = Kit.Node("Backwall", initObj);
            init.ServerList = Kit.Node("ServerList", initObj);

            // Login screen: server buttons, role list, account button.
            GameObject login = Kit.Node("LoginUI", main);
            LoginUIController lc = login.AddComponent<LoginUIController>();
            init.OldLogin = Kit.Tap("OldLogin", initObj, login, "OnOldLogin");
            init.BtnLoginLabel = Kit.Label("Label", init.OldLogin);

            lc.serverlist = new UIRadioButton[2];
            for (int i = 0; i < 2; i++)
            {
                lc.serverlist[i] = Kit.Add<UIRadioButton>("Server" + i, login);
                Kit.Label("Label", lc.serverlist[i].gameObject);
            }
            lc.moreServer = Kit.ImageTap("MoreServer", login, login, "OnOpenServerView");
            lc.serverNotice = Kit.Node("ServerNotice", login);
            lc.noticeLbl = Kit.Label("Label", lc.serverNotice);

            GameObject roles = Kit.Node("Roles", login);
            lc.roleList = new RoleListNode[4];
            for (int i = 0; i < lc.roleList.Length; i++)
            {
                GameObject r = Kit.Node("Role" + i, roles);
                r.AddComponent<UIRadioButton>();
                RoleListNode node = r.AddComponent<RoleListNode>();
                node.roleicon = new string[] { "icon0", "icon1", "icon2", "icon3", "empty" };
                node.icon = Kit.Add<UISprite>("Icon", r);
                node.roleName = Kit.Label("Name", r);
                node.lv = Kit.Label("Level", r);
                node.empty = Kit.Label("Empty", r);
                lc.roleList[i] = node;
            }
            lc.avatar = Kit.Add<UITexture>("Avatar", login);
            lc.goonGame = Kit.Tap("EnterGame", login, login, "OnContinue");
            lc.delRole = Kit.ImageTap("DeleteRole", login, login, "OnDelRole");
            lc.accountLoginBtn = Kit.ImageTap("AccountLogin", login, login, "OnOldLogin");
            lc.version = Kit.Label("Version", login);
            lc.progressbar = Kit.Slider("Progress", "Bar", login);
            lc.backwall = Kit.Node("Backwall", login);
            lc.TipsCentre = Kit.Tips("TipsCentre", login);
            lc.BtnExit = Kit.Node("Exit", login);

            // Role creation, opened by the start button of an empty role slot.
            GameObject create = CreateRole(login);
            lc.startGame = Kit.Switch("StartGame", login, new GameObject[] { create }, new GameObject[0]);

            ViewController(main, login);

            // The music player: it keeps itself across scene loads (a later copy destroys itself).
            GameObject music = Root("BackMusic");
            music.AddComponent<BackMusic>();
            return new GameObject[] { root, music };
        }

        static GameObject CreateRole(GameObject parent)
        {
            GameObject panel = Kit.Hidden("CreateRole", parent);
            CreateRoleUIController c = panel.AddComponent<CreateRoleUIController>();
            c.professionColor = new Color[] { Color.white, Color.white, Color.white };
            c.professionFlag = new string[] { "flag0", "flag1", "flag2" };
            c.professionName = new string[] { "name0", "name1", "name2" };
            c.avatar_resource = new string[] { "avatar0", "avatar1", "avatar2" };
            c.chooseProfession = new UIRadioScaleButton[3];
            for (int i = 0; i < 3; i++) c.chooseProfession[i] = Kit.Add<UIRadioScaleButton>("Profession" + i, panel);
            c.flag = Kit.Add<UITexture>("Flag", panel);
            c.input = Kit.Add<UISprite>("NameFrame", panel);
            c.input_data = Kit.Input("Name", panel);
            c.avatar = Kit.Add<UISprite>("Avatar", panel);
            c.profession_name_label = Kit.Label("ProfessionName", panel);
            c.profession_desc_lable = Kit.Label("ProfessionDesc", panel);
            c.professionClip = new AudioClip[] { new AudioClip(), new AudioClip(), new AudioClip() };
            c.speak = panel.AddComponent<AudioSource>();
            c.RandomName = Kit.Node("RandomName", panel);
            Kit.Tap("OK", panel, panel, "OnCreateRole");
            c.back = Kit.Switch("Back", panel, new GameObject[0], new GameObject[] { panel });
            return panel;
        }

        /// <summary>The scene's UI view controller: routes "Login" (server list) to the login screen and shows the centre notice.</summary>
        static void ViewController(GameObject main, GameObject login)
        {
            UIViewController v = main.AddComponent<UIViewController>();
            IndirectUIOpen open = new IndirectUIOpen();
            open.description = "Login";
            open.ui = login;
            v.indirects = new IndirectUIOpen[] { open };
            v.coexists = new CoexistUIConfig[0];
            v.mutexs = new MutexUIOpen[0];
            v.mutexs2UI = new Mutex2UIOpen[0];
            v.TipsCentre = Kit.Tips("Tips", main);
            v.TipsCentre.gameObject.SetActive(false);
        }

        // ---- LoadingScene: the loading bar between scenes ----
        static GameObject[] LoadingScene()
        {
            GameObject main;
            GameObject root = UI(out main);
            GameObject loader = Kit.Node("Loader", main);
            LoaderControl l = loader.AddComponent<LoaderControl>();
            l.UIJingDu = Kit.Slider("Progress", "Bar", loader);
            l.UIText = Kit.Label("Tip", loader);
            l.LoadingText = Kit.Label("Text", loader);
            l.SpriteLeft = Kit.Add<UISprite>("Left", loader);
            l.SpriteRight = Kit.Add<UISprite>("Right", loader);
            l.SpriteStar = Kit.Add<UISprite>("Star", loader);
            return new GameObject[] { root };
        }

        // ---- GameHall: the town ----
        static GameObject[] GameHall()
        {
            // The UI root and its panel come first, so their scripts start before the hall's (the
            // scene's script order): UIViewController subscribes to the notices that CityControl's Start rolls.
            GameObject ui = Root("GameHallUI");
            ui.AddComponent<UIRoot>();
            // The phone's back key taps the close button of the screen shown last.
            ui.AddComponent<PhoneButtonEvent>();
            GameObject camera = Kit.Node("Camera", ui);
            camera.AddComponent<Camera>();
            camera.AddComponent<UICamera>();
            GameObject panel = Kit.Node("MainUIPanel", camera);

            GameObject hall = Root("GameHall");
            hall.AddComponent<ChatWindow>();
            hall.AddComponent<ScreenEffect>();
            hall.AddComponent<GameHall>();
            hall.AddComponent<CityControl>();

            GameObject camera2D = Root("Camera2D");
            camera2D.AddComponent<Camera>();
            camera2D.AddComponent<EasyMotion2D.Camera2D>();
            camera2D.AddComponent<ScreenShake>();
            // The town's names over the heads (rank, VIP and "Lvl. n name") sit in the lower-left panel.
            CityControl city = hall.GetComponent<CityControl>();
            city.mCamera2D = camera2D.GetComponent<Camera>();
            city.mUICamera = camera.GetComponent<Camera>();
            city.LeftBottom = Kit.Node("LeftBottom", camera);
            city.RankVipPrefab = (GameObject)Resources.Load(Prefabs.RankVip, typeof(GameObject));
            // The mark where a tap on the ground sends the player.
            GameObject mouse = Kit.Node("MouseEffect", hall);
            mouse.AddComponent<EasyMotion2D.SpriteRenderer>();
            mouse.AddComponent<EasyMotion2D.SpriteAnimation>();
            city.MouseEffect = mouse.AddComponent<CityObject>();
            UIViewController v = JobScenes.View(panel);
            panel.AddComponent<GoLoginForUI>();
            // The HUD: the guide with its button bars and the screens they open.
            Town.Build(hall, camera, panel, v);
            Kit.Node("NPC", hall);
            Kit.Node("Monster", hall);
            Kit.Node("Trigger", hall);
            return new GameObject[] { hall, camera2D, ui };
        }
    }
}
