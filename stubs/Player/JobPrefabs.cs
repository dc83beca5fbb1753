// Stand-in for the prefabs made in the editor that the jobs after the town load with Resources.Load, and for the job scenes' own templates: only the objects, scripts and fields that the code looks up.
using System;
using UnityEngine;

namespace PlayerStart
{
    public static class JobPrefabs
    {
        // The job scenes' own templates (scene references, not Resources paths of the game).
        public const string BigInfo = "Scene/Battle/BigInfo";
        public const string SmallInfo = "Scene/Battle/SmallInfo";
        public const string Name = "Scene/Battle/Name";
        public const string MonsterName = "Scene/Battle/MonsterName";
        public const string DamageNumber = "Scene/Battle/DamageNumber";
        public const string BossRoomItem = "Scene/PVEMore/RoomItem";
        public const string SceneItem = "Scene/PVEMore/SceneItem";
        public const string TowerRoomItem = "Scene/RoomScene/RoomItem";
        public const string SoulLine = "Scene/Soul/SoulLine";
        public const string LifeBall = "Scene/GangBattle/LifeBall";
        public const string AngelPowerSprite = "Scene/Angel/PowerSprite";
        public const string AngelPowerLabel = "Scene/Angel/PowerLabel";
        public const string AngelChips = "Scene/Angel/Chips";
        public const string AngelChipItem = "Scene/Angel/ChipItem";
        public const string PvpRoomItem = "Scene/PVPUI/RoomItem";
        public const string PvpRoomPlayer = "Scene/PVPUI/RoomPlayer";

        /// <summary>The prefab at path, or null (the start's other prefabs, else a blank placeholder).</summary>
        public static UnityEngine.Object Load(string path, Type type)
        {
            // The ready text's clip: a second long (the ready effect tells the battle to begin when it ends).
            if (path == ReadyEffect.m_effectName && type == typeof(UnityEngine.Object))
            {
                EasyMotion2D.SpriteAnimationClip clip = new EasyMotion2D.SpriteAnimationClip();
                clip.name = "fx_ui_ready";
                clip.length = 1f;
                return clip;
            }
            // A fighter's action tree (Players' and Monsters' Animation_Tree column).
            if (type == typeof(AnimationTreeAsset) && path.StartsWith("AnimationTree/", StringComparison.Ordinal)) return FighterTree();
            // A fighter's action clip (an Actor column's value, the main asset of its bundle).
            if (type == typeof(UnityEngine.Object) && ActorNode(path) != null) return ActionClip(path);
            if (type != typeof(GameObject) && type != typeof(UnityEngine.Object)) return null;
            switch (path)
            {
                case BigInfo: return InfoBox("BigInfo", null).gameObject;
                case SmallInfo: return InfoBox("SmallInfo", null).gameObject;
                case Name: return NameTag();
                // The name over a soul battle's soul (NpcName, the label on its object).
                case MonsterName: { UILabel l = Kit.Label("MonsterName", null); l.gameObject.AddComponent<NpcName>().UIName = l; return l.gameObject; }
                case DamageNumber: return Number();
                case BossRoomItem: return BossRoom();
                case SceneItem: return StageItem();
                case TowerRoomItem: return TowerRoom();
                case SoulLine: return SoulLineRow();
                case LifeBall: return JobScenes.Wire(Kit.Node("LifeBall", null).AddComponent<LifeBall>()).gameObject;
                case "Prefab/Player/SoulNpc": return CityFigure<SoulNpc>("SoulNpc");
                case "Prefab/Player/SoulMonster": return CityFigure<SoulMonster>("SoulMonster");
                // The mark over a player (the attack on the town, the gang battlefield): its clip plays in its renderer.
                case "Prefab/Player/CityAttackEffect": return CityFigure<CityAttackEffect>("CityAttackEffect");
                case AngelPowerSprite: return Kit.Add<AngelMainShenLiSpr>("PowerSprite", null).gameObject.AddComponent<UISpriteAnimation_Ex>().gameObject;
                case AngelPowerLabel: return Kit.Label("PowerLabel", null).gameObject.AddComponent<AngelmainShenLiLbL>().gameObject;
                case AngelChips: return AngelChipWindow();
                case AngelChipItem: return AngelChipRow();
                case PvpRoomItem: return PvpRoom();
                case PvpRoomPlayer: return PvpSeat();
                case "Prefab/UI/PVPSummarys": return PvpSummary();
                case "Prefab/TextEffect/Ready": return Sprite("Ready").AddComponent<ReadyEffect>().gameObject;
                // The countdown before a PvP fight: 1, 2, 3, fight in the 2D camera (a bitmap text with its sound).
                case "Prefab/TextEffect/Fight":
                    GameObject fight = Kit.Node("Fight", null);
                    fight.AddComponent<EasyMotion2D.BitmapFontTextRenderer>();
                    fight.AddComponent<AudioSource>();
                    fight.AddComponent<FightUI>();
                    return fight;
                case "Prefab/Scene/SceneMessage": return SceneMessage();
                case "Prefab/UI/SummaryUI": return Summary();
                case "Prefab/Scene/Relive": return Relive();
                case "Prefab/Scene/ReliveAddUI": return ReliveAddUI();
                case "Prefab/Scene/ReliveSmall": return ReliveSmall();
                case "Prefab/UI/Tower/Tower": return TowerButton();
                case "Prefab/UI/Tower/TowerAward": return TowerAwardWindow();
                // The floor's number, from the first (TowerNumber counts on), anchored to the UI camera.
                case "Prefab/UI/Tower/TowerNumberFlag":
                    GameObject flag = Kit.Node("TowerNumberFlag", null);
                    Kit.Label("Number", flag).text = "1";
                    flag.AddComponent<UIAnchor>();
                    flag.AddComponent<TowerNumber>();
                    return flag;
                case "Prefab/Player/Fighter": return Fighter(false);
                case "Prefab/Monster/Monster": return Fighter(true);
                case "Prefab/Effects/Effects": return Sprite("Effects").AddComponent<EffectControl>().gameObject;
                case "Prefab/Bullets/Bullet": return Bullet();
                case "RenderModeSetting/RenderMode": return RenderModes();
                default: return null;
            }
        }

        /// <summary>The actions of the Actor table (its clip columns), in its column order; the tree starts in the first.</summary>
        static readonly string[] Actions = { "Stand", "Run", "Win", "Swim", "Enter", "Interim", "Ready", "Intermission", "Walk", "Flash", "Fast", "Dead", "Fly", "Wound",
            "Attack_01", "Attack_02", "Attack_03", "Attack_04", "Cast_01", "Cast_02", "Cast_03", "Cast_04", "Cast_05", "Cast_06", "Cast_07", "Cast_08", "Cast_09" };

        static readonly string[] Combo = { "Attack_01", "Attack_02", "Attack_03" };

        /// <summary>The message (and clip name) of an action node: its name in lower case without the underscore ("Attack_01" plays "attack01").</summary>
        static string Message(string node)
        {
            return node.Replace("_", string.Empty).ToLowerInvariant();
        }

        /// <summary>The Actor column whose clips are named clip, or null.</summary>
        static string ActorNode(string clip)
        {
            foreach (string node in Actions)
                if (Message(node) == clip) return node;
            return null;
        }

        static bool Looped(string node)
        {
            return node == "Stand" || node == "Run" || node == "Walk" || node == "Swim";
        }

        /// <summary>
        /// An action tree made in the editor is not here: a state a clip column of the Actor table, each
        /// playing the actor's clip of that column, every state going to every other at once on its
        /// message, and the common attack's message through the combo; standing, running, walking and swimming loop, the others end (their end handlers).
        /// </summary>
        static AnimationTreeAsset FighterTree()
        {
            AnimationTree tree = new AnimationTree();
            foreach (string node in Actions)
            {
                AnimationStatus s = new AnimationStatus();
                s.m_Name = node;
                s.m_AnimationName = Message(node);
                s.m_bLoop = Looped(node);
                tree.m_AnimationNodes.Add(s);
            }
            // After a death the fighter is cleared ("clear", UnderAttackControl.ClearAction): no Actor column, half a second fading out.
            AnimationStatus clear = new AnimationStatus();
            clear.m_Name = "Clear";
            clear.m_fCustomTime = 0.5f;
            clear.m_eFadeColorMode = FadeColorMode.E_FCM_Out;
            clear.m_FadeColorA = 0f;
            clear.m_FadeColorR = clear.m_FadeColorG = clear.m_FadeColorB = 1f;
            tree.m_AnimationNodes.Add(clear);
            foreach (AnimationNode from in tree.m_AnimationNodes)
            {
                foreach (AnimationNode to in tree.m_AnimationNodes)
                    from.m_Connects[Message(to.m_Name)] = new AnimationConnect { m_ConnectNode = to };
                // The common attack ("attack", ComAttackControl.AttackClip) goes through the combo: Attack_01, then 02, 03, then 01 again.
                int step = Array.IndexOf(Combo, from.m_Name);
                from.m_Connects["attack"] = new AnimationConnect { m_ConnectNode = tree.m_AnimationNodes[Array.IndexOf(Actions, Combo[(step + 1) % Combo.Length])] };
            }
            AnimationTreeAsset a = new AnimationTreeAsset();
            a.Serialize(tree);
            return a;
        }

        /// <summary>
        /// A fighter's action clip: half a second (a looped one a second, looping); an attack or cast
        /// clip sends AttackHandler (ActionControl: the attack's emitter fires, intParameter 0 keeps the
        /// attack row's emitter) at its middle, the frame where the hit lands.
        /// </summary>
        static EasyMotion2D.SpriteAnimationClip ActionClip(string name)
        {
            string node = ActorNode(name);
            EasyMotion2D.SpriteAnimationClip clip = new EasyMotion2D.SpriteAnimationClip();
            clip.name = name;
            clip.length = Looped(node) ? 1f : 0.5f;
            clip.wrapMode = Looped(node) ? WrapMode.Loop : WrapMode.Default;
            if (node.StartsWith("Attack_", StringComparison.Ordinal) || node.StartsWith("Cast_", StringComparison.Ordinal))
            {
                EasyMotion2D.SpriteAnimationEvent hit = new EasyMotion2D.SpriteAnimationEvent();
                hit.time = 0.25f;
                hit.functionName = "AttackHandler";
                clip.events = new EasyMotion2D.SpriteAnimationEvent[] { hit };
            }
            return clip;
        }

        /// <summary>A player-info box of the battle (head, name, VIP, experience, life bar, auto-fight button).</summary>
        public static UIPlayerInfo InfoBox(string name, GameObject parent)
        {
            GameObject box = Kit.Node(name, parent);
            UIPlayerInfo info = box.AddComponent<UIPlayerInfo>();
            info.RoleHeads = new string[] { "head0", "head1", "head2", "head3" };
            info.ExpBar = Kit.Slider("Exp", "Bar", box);
            info.LifeBar = Kit.Add<UISliderAnimation>("Life", box);
            JobScenes.Wire(info);
            // The auto-fight button shows its state in its sprite; a tap toggles the fight.
            Kit.Add<UISprite>("Background", info.AutoFightButton);
            SceneButton tap = info.AutoFightButton.AddComponent<SceneButton>();
            tap.target = box;
            tap.message = "AutoFight";
            return info;
        }

        static GameObject NameTag()
        {
            // The name tag is its own label (DisplayName takes the label on its object).
            UILabel label = Kit.Label("Name", null);
            label.gameObject.AddComponent<DisplayName>();
            return label.gameObject;
        }

        static GameObject Number()
        {
            GameObject root = Kit.Node("DamageNumber", null);
            root.AddComponent<EasyMotion2D.BitmapFontTextRenderer>();
            return root;
        }

        /// <summary>A row of the boss-room list: a reusable table cell.</summary>
        static GameObject BossRoom()
        {
            GameObject root = Kit.Node("RoomItem", null);
            LKUITableViewCell cell = root.AddComponent<LKUITableViewCell>();
            cell.cachedCellName = "RoomItem";
            cell.cellSize = new Vector2(380, 80);
            JobScenes.Wire(root.AddComponent<RoomItemControl>());
            return root;
        }

        static GameObject StageItem()
        {
            GameObject root = Kit.Node("SceneItem", null);
            // The icon's material is made from the item's shared material (a blank one).
            JobScenes.Wire(root.AddComponent<SceneItemControl>()).PublicMaterial = new Material(Shader.Find("Unlit/Transparent Colored"));
            root.AddComponent<UIDragObject>();
            return root;
        }

        static GameObject TowerRoom()
        {
            GameObject root = Kit.Node("RoomItem", null);
            JobScenes.Wire(root.AddComponent<RoomItemController>());
            root.AddComponent<UIDragObject>();
            return root;
        }

        /// <summary>A room of the PvP hall's list: its number, name, level limit, state and players; a tap enters it.</summary>
        static GameObject PvpRoom()
        {
            GameObject root = Kit.Node("RoomItem", null);
            root.AddComponent<UIDragObject>();
            JobScenes.Wire(root.AddComponent<PVPRoomItem>());
            return root;
        }

        /// <summary>A seat of a PvP room (and a card of the duel's search): the player's texts and sprites; a tap on the seat moves there or kicks its player.</summary>
        static GameObject PvpSeat()
        {
            GameObject root = Kit.Node("Seat", null);
            JobScenes.Wire(root.AddComponent<PVPRoomPlayer>());
            Kit.Tap("Sit", root, root, "OnSeatClick");
            return root;
        }

        /// <summary>
        /// The end of a PvP fight: the result (prestige and honour won; a tap or five seconds go on)
        /// and the reward cards whose chosen card is paid. The summary is the root: the game
        /// shows it by activating the summary alone (in the Unity the game was made for, an object
        /// showed without its parent, which this engine stand-in does not do); so the cards, which it
        /// shows as it hides itself, move beside it when it first shows (CardsBeside).
        /// </summary>
        static GameObject PvpSummary()
        {
            GameObject root = Kit.Node("PVPSummarys", null);
            PVPSummary s = root.AddComponent<PVPSummary>();
            s.m_Pvp = Kit.Node("Pvp", root);
            s.m_PrestigeLabelSPR = Kit.Label("PrestigeTitle", s.m_Pvp);
            s.m_PrestigeLabel = Kit.Label("Prestige", s.m_Pvp);
            s.m_RongYuSPR = Kit.Label("HonourTitle", s.m_Pvp);
            s.m_RongYu = Kit.Label("Honour", s.m_Pvp);
            s.m_Async = Kit.Node("Async", root);
            s.m_MoneyLabel = Kit.Label("Gold", s.m_Async);
            s.m_StarStoneLabel = Kit.Label("StarStones", s.m_Async);
            s.m_Sole = Kit.Node("Sole", root);
            s.m_SoulRemind = Kit.Label("Soul", s.m_Sole);
            JobScenes.Wire(s);
            s.m_PVPEncouragement = Kit.Hidden("Cards", root);
            PVPEncouragement e = s.m_PVPEncouragement.AddComponent<PVPEncouragement>();
            e.m_Cells = new PVPEncouragementCell[3];
            e.m_Labels = new UILabel[3];
            for (int i = 0; i < e.m_Cells.Length; i++)
            {
                e.m_Cells[i] = Kit.Add<PVPEncouragementCell>("Card" + i, e.gameObject);
                e.m_Cells[i].index = i;
                e.m_Cells[i].Encouragement = e.gameObject;
                e.m_Labels[i] = Kit.Label("Label", e.m_Cells[i].gameObject);
            }
            e.m_ItemPrefab = ItemCell();
            e.m_TimeLabel = Kit.Label("Time", e.gameObject);
            // The button back to the PvP scene.
            OpenLevel back = Kit.Add<OpenLevel>("Back", e.gameObject);
            back.async = true;
            back.levelName = "PvPUI";
            back.state = EClientState.E_CS_PVPUI;
            e.m_Button = back.gameObject;
            e.m_kakaoStoryBtn = Kit.Node("KakaoStory", e.gameObject);
            root.AddComponent<CardsBeside>().Cards = e.transform;
            return root;
        }

        /// <summary>The PvP summary's cards, moved beside the summary (in its parent) when it first shows.</summary>
        public class CardsBeside : MonoBehaviour
        {
            public Transform Cards;
            void Start() { Cards.parent = transform.parent; }
        }

        /// <summary>A figure of the 2D world (the soul area's NPC and monsters, a player's mark): sprite, animation and its script, which a tap reaches.</summary>
        static GameObject CityFigure<T>(string name) where T : Component
        {
            GameObject root = Kit.Node(name, null);
            root.AddComponent<EasyMotion2D.SpriteRenderer>();
            root.AddComponent<EasyMotion2D.SpriteAnimation>();
            root.AddComponent<T>();
            return root;
        }

        static GameObject SoulLineRow()
        {
            GameObject root = Kit.Node("SoulLine", null);
            JobScenes.Wire(root.AddComponent<SoulLine>());
            root.AddComponent<UIDragObject>();
            return root;
        }

        /// <summary>The chip exchange window: a row an exchange of the GogExchange table, the chips held and its close button.</summary>
        static GameObject AngelChipWindow()
        {
            AngelChipControl c = Kit.Add<AngelChipControl>("AngelChips", null);
            c.Grid = Kit.Add<UIGrid>("Grid", c.gameObject).gameObject;
            c.Count = Kit.Label("Count", c.gameObject);
            c.ChipItemPrefab = (GameObject)Resources.Load(AngelChipItem, typeof(GameObject));
            Kit.Tap("Close", c.gameObject, c.gameObject, "OnClose");
            return c.gameObject;
        }

        /// <summary>An exchange row: its name, explanation and chip price, and the exchange button (asked first).</summary>
        static GameObject AngelChipRow()
        {
            AngelChipCashItem row = Kit.Add<AngelChipCashItem>("ChipItem", null);
            row.CashButton = Kit.ImageTap("Cash", row.gameObject, row.gameObject, "OnCash");
            row.gameObject.AddComponent<UIDragObject>();
            JobScenes.Wire(row);
            // Its labels are the templates that Init and CostChip format the row's values into.
            row.Name.text = row.Explain.text = row.Value.text = "{0}";
            return row.gameObject;
        }

        /// <summary>A message line shown over the battle.</summary>
        static GameObject SceneMessage()
        {
            GameObject root = Kit.Node("SceneMessage", null);
            JobScenes.Wire(root.AddComponent<SceneMessage>());
            return root;
        }

        /// <summary>
        /// A stage's summary. Won: the grade (difficulty, time, combo, kills) whose opening tween draws
        /// the stars (AddStar), then the rewards whose opening tween drops their items (OnAddItem) and
        /// the exit button; lost: the lost panel with its own exit.
        /// </summary>
        static GameObject Summary()
        {
            GameObject root = Kit.Node("SummaryUI", null);
            SummaryUI s = root.AddComponent<SummaryUI>();
            s.m_WinBack = Kit.Node("WinBack", root);
            s.m_Grade = Kit.Node("Grade", s.m_WinBack);
            foreach (string label in new string[] { "m_HardTitle", "m_TimeTitle", "m_ComboTitle", "m_KillTitle", "m_Hard", "m_Time", "m_Combo", "m_Kill" })
                typeof(SummaryUI).GetField(label).SetValue(s, Kit.Label(label.Substring(2), s.m_Grade));
            s.m_GradeLine = Kit.Node("GradeLine", s.m_WinBack);
            s.m_Booty = Kit.Node("Booty", s.m_WinBack);
            foreach (string label in new string[] { "m_RoleName", "m_SpiritName", "m_Money", "m_RoleExp", "m_SpiritExp", "m_MoneyLabel", "m_lblNoneItem" })
                typeof(SummaryUI).GetField(label).SetValue(s, Kit.Label(label.Substring(2), s.m_Booty));
            s.m_BootySprite = Kit.Node("BootySprite", s.m_WinBack);
            s.m_GradeStart = Opening("GradeStart", root, "AddStar");
            s.m_BootyStart = Opening("BootyStart", root, "OnAddItem");
            s.m_BootyButton = Kit.Node("Exit", root);
            s.m_Lost = Kit.Node("Lost", root);
            Kit.Tap("Exit", s.m_Lost, root, "OnLost");
            s.m_LastEffect = Kit.Node("LastEffect", root);
            s.m_LevelUpObj = Kit.Node("LevelUp", root);
            s.m_KakaostoryBtn = Kit.Node("Kakaostory", root);
            s.m_Effects = new GameObject[3];
            for (int i = 0; i < s.m_Effects.Length; i++) s.m_Effects[i] = Kit.Node("Effect" + i, root);
            s.m_AtlasPrefab = Kit.Node("Atlas", root);
            s.m_AtlasPrefab.AddComponent<UIAtlas>();
            s.m_Shake = root.AddComponent<UIShake>();
            s.m_ItemPrefab = ItemCell();
            return root;
        }

        /// <summary>An item's cell (its icon and count), the template of a reward list (built beside the prefab that uses it).</summary>
        public static GameObject ItemCell()
        {
            GameObject cell = Kit.Node("Item", null);
            cell.AddComponent<ItemCellProto>();
            Kit.Add<UISprite>("Icon", cell).gameObject.AddComponent<ItemCellImageData>();
            Kit.Label("Count", cell);
            return cell;
        }

        /// <summary>An opening of a summary phase: a short tween that, when it has played, calls the summary's next step.</summary>
        static GameObject Opening(string name, GameObject summary, string next)
        {
            GameObject g = Kit.Node(name, summary);
            TweenScale t = g.AddComponent<TweenScale>();
            t.from = t.to = Vector3.one;
            t.duration = 0.5f;
            t.eventReceiver = summary;
            t.callWhenFinished = next;
            return g;
        }

        /// <summary>The revive window: cost, revive and auto-revive texts, OK (revive) and Exit.</summary>
        static GameObject Relive()
        {
            GameObject root = Kit.Node("Relive", null);
            UIRelive r = JobScenes.Wire(root.AddComponent<UIRelive>());
            // What the window's labels hold: the revive's price in diamonds (the ReLiveCoin setting, which the server charges) and its words.
            r.MoneyText.text = CPlayerConfig.ReLiveCoin.ToString();
            r.ReliveText.text = "to revive";
            Kit.Tap("OK", root, root, "OnClickOk");
            Kit.Tap("Exit", root, root, "OnClickExit");
            return root;
        }

        /// <summary>The three comparison bars under the revive window.</summary>
        static GameObject ReliveAddUI()
        {
            GameObject root = Kit.Node("ReliveAddUI", null);
            UIReliveAddUIContro c = root.AddComponent<UIReliveAddUIContro>();
            for (int i = 0; i < c.ReliveBar.Length; i++)
            {
                UIReliveProgressBar bar = JobScenes.Wire(Kit.Add<UIReliveProgressBar>("Bar" + i, root));
                bar.ProgressBar = Kit.Slider("Progress", "Bar", bar.gameObject);
                // The bar's colour is its foreground's sliced sprite.
                bar.ProgressBar.foreground.gameObject.AddComponent<UISlicedSprite>();
                c.ReliveBar[i] = bar;
            }
            JobScenes.Wire(c);
            return root;
        }

        static GameObject ReliveSmall()
        {
            GameObject root = Kit.Node("ReliveSmall", null);
            JobScenes.Wire(root.AddComponent<UISmallRelive>());
            return root;
        }

        /// <summary>A tower floor's award window: each of the two first fighters' name, experience and gold, and the exit.</summary>
        static GameObject TowerAwardWindow()
        {
            GameObject root = Kit.Node("TowerAward", null);
            TowerAward a = root.AddComponent<TowerAward>();
            foreach (string field in new string[] { "Player1Name", "Player1AwardExp", "Player1AwardLable", "Player2Name", "Player2AwardExp", "Player2AwardLable" })
                typeof(TowerAward).GetField(field).SetValue(a, Kit.Label(field, root).gameObject);
            a.exitButton = Kit.Node("Exit", root);
            return root;
        }

        /// <summary>A tower's button on the tower screen.</summary>
        static GameObject TowerButton()
        {
            GameObject root = Kit.Node("Tower", null);
            root.AddComponent<UIRadioButton>();
            JobScenes.Wire(root.AddComponent<Tower>());
            return root;
        }
    
        /// <summary>A fighter of the battle (Players' and Monsters' Prefab column): sprite, animation, sound and the fight components that ModelGameObject.Init looks up; a monster also thinks (MonsterAIControl) and enters its wave at its place (InitControl), a player is steered (PlayerControl).</summary>
        static GameObject Fighter(bool monster)
        {
            GameObject root = Kit.Node(monster ? "Monster" : "Fighter", null);
            root.AddComponent<EasyMotion2D.SpriteRenderer>();
            root.AddComponent<EasyMotion2D.SpriteAnimation>();
            root.AddComponent<AudioSource>();
            root.AddComponent<ActionControl>();
            root.AddComponent<MoveControl>();
            root.AddComponent<ComAttackControl>();
            root.AddComponent<SkillControl>();
            root.AddComponent<UnderAttackControl>();
            root.AddComponent<BufferControl>();
            root.AddComponent<AttackControl>();
            // A player's fighter plays its win at the end of a won stage, which then shows the summary.
            if (!monster) root.AddComponent<WinControl>();
            if (monster) root.AddComponent<MonsterAIControl>();
            // A monster enters its wave at its place (a grid cell or beside the screen).
            if (monster) root.AddComponent<InitControl>();
            // A player's fighter takes the sticks and, on its first frame, tells the battle that it is drawn (the ready text follows).
            else root.AddComponent<PlayerControl>();
            return root;
        }
    
        /// <summary>An object that shows a sprite clip (renderer and animation).</summary>
        static GameObject Sprite(string name)
        {
            GameObject root = Kit.Node(name, null);
            root.AddComponent<EasyMotion2D.SpriteRenderer>();
            root.AddComponent<EasyMotion2D.SpriteAnimation>();
            return root;
        }

        /// <summary>The sprites' render modes (a ghost monster is drawn additive).</summary>
        static RenderModeAsset RenderModes()
        {
            RenderModeAsset modes = new RenderModeAsset();
            modes.m_Additive = new EasyMotion2D.SpriteRenderModeSetting();
            modes.m_AlphaBlend = new EasyMotion2D.SpriteRenderModeSetting();
            return modes;
        }

        /// <summary>A bullet of the battle: its sprite, the bullet script and the hit and attack parts a bullet carries.</summary>
        static GameObject Bullet()
        {
            GameObject root = Sprite("Bullet");
            root.AddComponent<BulletControl>();
            return root;
        }
    }
}
