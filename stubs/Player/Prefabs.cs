// Stand-in for the prefabs made in the editor that the start path loads with Resources.Load: only the objects, scripts and fields that the code looks up.
using System;
using UnityEngine;

namespace PlayerStart
{
    public static class Prefabs
    {
        /// <summary>PlayerLoop.ResourceProvider: the prefab at path, or null (Resources then gives a blank placeholder).</summary>
        public static UnityEngine.Object Load(string path, Type type)
        {
            UnityEngine.Object job = JobPrefabs.Load(path, type);
            if (job != null) return job;
            GameObject town = Town.Prefab(path);
            if (town != null) return town;
            if (type == typeof(AnimationTreeAsset)) return AnimationTree();
            // Sprite clips are asked for without a type (the stand-in shape while a figure's art loads,
            // the main asset of a clip's bundle: actors, NPCs, effects): a blank clip named as asked.
            if (type == typeof(UnityEngine.Object) && IsClip(path))
            {
                EasyMotion2D.SpriteAnimationClip c = new EasyMotion2D.SpriteAnimationClip();
                c.name = path.Substring(path.LastIndexOf('/') + 1);
                return c;
            }
            // A gear piece of the hero preview (RoleAvatar, "Equip/<class>/..."): its sprites are art, not here.
            if (type == typeof(UnityEngine.Object) && path.StartsWith("Equip/", StringComparison.Ordinal))
            {
                EquipAsset e = new EquipAsset();
                e.m_Sprites = new EasyMotion2D.Sprite[0];
                return e;
            }
            if (type != typeof(GameObject) && type != typeof(UnityEngine.Object)) return null;
            // A map's bundle (City/GangTower/Soul_City BackGround "Map/...") is built from its level prefab.
            if (path.StartsWith("Map/", StringComparison.Ordinal)) return Level(path.Substring(4));
            // A companion's prefab (Fairys' Prefab column "Fairy/...").
            if (path.StartsWith("Prefab/Fairy/", StringComparison.Ordinal)) return Fairy(path.Substring(13));
            switch (path)
            {
                case "Prefab/UI/LoginPrefab": return LoginPrefab();
                case "Prefab/UI/MessageBox": return MessageBox();
                case "Prefab/UI/ServerViewUI": return ServerViewUI();
                case RankVip: return RankVipPrefab();
                case "Prefab/Player/CityPlayer": return CityPlayer();
                case "Prefab/Player/NPC": return CityNpc();
                case "Prefab/Player/Trigger": return CityTriggerPrefab();
                case "Prefab/Player/CityMonster": return CityMonsterPrefab();
                default: return null;
            }
        }

        /// <summary>The folders of the sprite clips asked for without a type: the stand-in shape, effects, the clips the tables name (Clips/...) and the hero preview's (Animations/...).</summary>
        static bool IsClip(string path)
        {
            foreach (string folder in new string[] { "DefaultAsset/", "Effects/", "Clips/", "Animations/" })
                if (path.StartsWith(folder, StringComparison.Ordinal)) return true;
            return false;
        }

        /// <summary>The town scene's own prefab of the names over a player's head (a scene reference, not a Resources path of the game).</summary>
        public const string RankVip = "Player/City/RankVip";

        static GameObject RankVipPrefab()
        {
            GameObject root = Kit.Node("RankVip", null);
            DisplayRankAndVip d = root.AddComponent<DisplayRankAndVip>();
            GameObject name = Kit.Node("Name", null);
            Kit.Label("Label", name);
            d.m_NamePrefab = name;
            return root;
        }

        /// <summary>An action tree made in the editor is not here: only the two states the town asks for (Stand, Run), each playing the actor's clip of that name, looped.</summary>
        static AnimationTreeAsset AnimationTree()
        {
            AnimationTree tree = new AnimationTree();
            foreach (string state in new string[] { "Stand", "Run" })
            {
                AnimationStatus s = new AnimationStatus();
                s.m_Name = state;
                s.m_AnimationName = state;
                s.m_bLoop = true;
                tree.m_AnimationNodes.Add(s);
            }
            AnimationTreeAsset a = new AnimationTreeAsset();
            a.Serialize(tree);
            return a;
        }

        /// <summary>A player in the town: the sprite, its animation, moves and actions, and its footstep sound.</summary>
        static GameObject CityPlayer()
        {
            GameObject root = Kit.Node("CityPlayer", null);
            root.AddComponent<EasyMotion2D.SpriteRenderer>();
            root.AddComponent<EasyMotion2D.SpriteAnimation>();
            root.AddComponent<AudioSource>();
            root.AddComponent<ActionControl>();
            root.AddComponent<MoveControl>();
            root.AddComponent<CityPlayerControl>();
            return root;
        }

        /// <summary>
        /// A level (town map): the root with its three layers, as LevelMgr and CameraControl find them by
        /// name: Near holds the move bounds (MoveRange) and depth range (NearRange), Middle its
        /// scroll factors, Far the far background. The art on the layers is not here.
        /// </summary>
        static GameObject Level(string name)
        {
            GameObject root = Kit.Node(name, null);
            root.AddComponent<DepthModify>();
            GameObject near = Kit.Node("Near", root);
            MoveRange range = near.AddComponent<MoveRange>();
            range.left = 0;
            range.right = 2000;
            near.AddComponent<NearRange>();
            Scroll scroll = Kit.Add<Scroll>("Middle", root);
            scroll.m_ScrollSpeedX = 0.8f;
            scroll.m_ScrollSpeedY = 0.1f;
            Kit.Node("Far", root);
            return root;
        }

        /// <summary>A town NPC: its sprite and animation, the quest mark over it (one sprite shown at a time) and the shop title it may show.</summary>
        static GameObject CityNpc()
        {
            GameObject root = Kit.Node("NPC", null);
            root.AddComponent<EasyMotion2D.SpriteRenderer>();
            root.AddComponent<EasyMotion2D.SpriteAnimation>();
            Npc npc = root.AddComponent<Npc>();
            npc.spriteRenderer = Kit.Add<EasyMotion2D.SpriteRenderer>("QuestMark", root);
            npc.finishableSprite = new EasyMotion2D.Sprite();
            npc.acceptableSprite = new EasyMotion2D.Sprite();
            npc.acceptedSprite = new EasyMotion2D.Sprite();
            npc.spriteRenderer.AttachSprite(npc.acceptableSprite);
            GameObject title = Kit.Node("NpcTitle", null);
            UILabel label = title.AddComponent<UILabel>();
            label.font = title.AddComponent<UIFont>();
            title.AddComponent<NpcTitle>();
            npc.titlePrefab = title;
            return root;
        }

        /// <summary>A town trigger (the way to another map or a battle): sprite, animation and the trigger script.</summary>
        static GameObject CityTriggerPrefab()
        {
            GameObject root = Kit.Node("Trigger", null);
            root.AddComponent<EasyMotion2D.SpriteRenderer>();
            root.AddComponent<EasyMotion2D.SpriteAnimation>();
            root.AddComponent<CityTrigger>();
            return root;
        }

        /// <summary>A monster of the town's siege: sprite, animation, the monster (a tap offers its stage) and its wandering.</summary>
        static GameObject CityMonsterPrefab()
        {
            GameObject root = Kit.Node("CityMonster", null);
            root.AddComponent<EasyMotion2D.SpriteRenderer>();
            root.AddComponent<EasyMotion2D.SpriteAnimation>();
            root.AddComponent<CityMonster>();
            root.AddComponent<CityMonsterAIControl>();
            return root;
        }

        /// <summary>A companion floating beside its owner.</summary>
        static GameObject Fairy(string name)
        {
            GameObject root = Kit.Node(name, null);
            root.AddComponent<EasyMotion2D.SpriteRenderer>();
            root.AddComponent<EasyMotion2D.SpriteAnimation>();
            root.AddComponent<FairyControl>();
            return root;
        }

        /// <summary>Log in, register and change password: three pages, one shown at a time.</summary>
        static GameObject LoginPrefab()
        {
            GameObject root = Kit.Node("LoginPrefab", null);
            GameObject page = Kit.Node("LoginPage", root);
            LoginPageUI l = page.AddComponent<LoginPageUI>();
            l.UserNameInput = Kit.Input("UserName", page);
            l.PasswordInput = Kit.Input("Password", page);
            l.UserNameLable = Kit.Label("UserNameLabel", page);
            l.PasswordLable = Kit.Label("PasswordLabel", page);
            Kit.Tap("OK", page, page, "OnLoginOK");

            GameObject account = AccountUI(root, page);
            // The password page opens over the login page, which stays open beneath it.
            GameObject password = PasswordUI(root);

            Kit.Switch("Register", page, new GameObject[] { account }, new GameObject[] { page });
            Kit.Switch("ChangePassword", page, new GameObject[] { password }, new GameObject[0]);
            // Client.DoUINodeShow("PasswordUI", false) closes the password page when the change is done.
            UINodeShow nodes = root.AddComponent<UINodeShow>();
            nodes.m_DisableNodes = new GameObject[] { password };
            return root;
        }

        /// <summary>The account page (register, or bind on the town's security page): its Back shows back instead.</summary>
        internal static GameObject AccountUI(GameObject parent, GameObject back)
        {
            GameObject account = Kit.Hidden("AccountUI", parent);
            AccountUIController a = account.AddComponent<AccountUIController>();
            a.account = Kit.Input("Account", account);
            a.pwd = Kit.Input("Password", account);
            a.pwd_again = Kit.Input("PasswordAgain", account);
            a.mail = Kit.Input("Mail", account);
            Kit.Tap("OK", account, account, "OnDoAccount");
            Kit.Switch("Back", account, back == null ? new GameObject[0] : new GameObject[] { back }, new GameObject[] { account });
            return account;
        }

        /// <summary>The change password page, over the page that opened it.</summary>
        internal static GameObject PasswordUI(GameObject parent)
        {
            GameObject password = Kit.Hidden("PasswordUI", parent);
            ModifyPwdUI m = password.AddComponent<ModifyPwdUI>();
            m.oldPwd = Kit.Input("OldPassword", password);
            m.newPwd = Kit.Input("NewPassword", password);
            m.newPwdAgain = Kit.Input("NewPasswordAgain", password);
            Kit.Tap("OK", password, password, "OnModifyPwd");
            Kit.Switch("Back", password, new GameObject[0], new GameObject[] { password });
            return password;
        }

        /// <summary>A message with OK and Cancel.</summary>
        static GameObject MessageBox()
        {
            GameObject root = Kit.Node("MessageBox", null);
            UIMessageBoxController c = root.AddComponent<UIMessageBoxController>();
            c.m_LabelMessage = Kit.Label("Message", root);
            // The buttons' own labels show unless the caller gives its texts (MessageBox.SetImageBtnLabel).
            c.m_OkBtn = Kit.ImageTap("OK", root, root, "OnClickOK");
            Kit.Label("Label", c.m_OkBtn.gameObject).text = "OK";
            c.m_CancelBtn = Kit.ImageTap("Cancel", root, root, "OnClickCancel");
            Kit.Label("Label", c.m_CancelBtn.gameObject).text = "Cancel";
            return root;
        }

        /// <summary>The full server list: pages of server buttons.</summary>
        static GameObject ServerViewUI()
        {
            GameObject root = Kit.Node("ServerViewUI", null);
            ServerView v = root.AddComponent<ServerView>();
            v.pageController = Kit.Add<UIPageController>("Pages", root);
            v.m_PreButton = Kit.ImageTap("Previous", root, root, "OnPrePage").gameObject;
            v.m_NextButton = Kit.ImageTap("Next", root, root, "OnNextPage").gameObject;
            Kit.Tap("Close", root, root, "OnClose");

            GameObject page = Kit.Node("ServerPage", null);
            ServerPage p = page.AddComponent<ServerPage>();
            page.AddComponent<UIDragXPage>();
            p.serverLocat = Kit.Node("Servers", page).transform;
            GameObject button = Kit.Node("Server", null);
            button.AddComponent<UIRadioButton>();
            Kit.Label("Label", button);
            p.serverBtn = button;
            GameObject notice = Kit.Node("Notice", null);
            Kit.Label("Label", notice);
            p.serverNotic = notice;
            v.serverPage = page;
            return root;
        }
    }
}
