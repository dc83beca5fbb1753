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
            Kit.Switch("Close", g, new GameObject[0], new GameObject[] { g });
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
        }
    }
}
