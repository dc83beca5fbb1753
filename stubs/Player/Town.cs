// Stand-in for the town's HUD made in the editor (GameHallUI/Camera/MainUIPanel): the guide's button bars, each button opening its job's screen as the game's code opens it; the screens of each part of the game are in Town.*.cs.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PlayerStart
{
    /// <summary>
    /// The town's HUD. The guide (GuideViewController on MainUIPanel) holds four button bars; a bar
    /// button opens an in-scene screen (OpenUICommon.m_UI, hidden under the camera until then) or
    /// loads Prefab/UI/&lt;WidgetName&gt; under the camera (UIDynamic). A button that a guide step
    /// opens is named as the ButtonOpen table's OpenName and starts disabled on its bar.
    /// </summary>
    public static partial class Town
    {
        public enum Bar { BottomHorizontal, BottomHorizontal2, BottomVertical, TopRight }

        /// <summary>What the parts' screens are built into: the town's roots and the HUD's bars and view controller.</summary>
        public class Hud
        {
            public GameObject Hall, Camera, Panel;
            public GuideViewController Guide;
            public UIViewController View;
            readonly Dictionary<Bar, GameObject> bars = new Dictionary<Bar, GameObject>();
            readonly Dictionary<Bar, List<KeyValuePair<GameObject, bool>>> buttons = new Dictionary<Bar, List<KeyValuePair<GameObject, bool>>>();
            readonly List<IndirectUIOpen> indirects = new List<IndirectUIOpen>();

            public Hud(GameObject hall, GameObject camera, GameObject panel)
            {
                Hall = hall;
                Camera = camera;
                Panel = panel;
                foreach (Bar b in Enum.GetValues(typeof(Bar)))
                {
                    bars[b] = Kit.Node(b.ToString(), panel);
                    buttons[b] = new List<KeyValuePair<GameObject, bool>>();
                }
            }

            /// <summary>A hidden screen under the camera.</summary>
            public GameObject Screen(string name)
            {
                return Kit.Hidden(name, Camera);
            }

            /// <summary>A bar button; a locked one (a ButtonOpen OpenName) waits for the guide.</summary>
            public GameObject Button(Bar bar, string name, bool locked = false)
            {
                GameObject g = Kit.Node(name, bars[bar]);
                Kit.Add<UISprite>("Background", g);
                buttons[bar].Add(new KeyValuePair<GameObject, bool>(g, !locked));
                return g;
            }

            /// <summary>A bar button that shows and hides the in-scene screen ui (OpenUICommon).</summary>
            public GameObject Opens(Bar bar, string name, GameObject ui, bool locked = false)
            {
                GameObject g = Button(bar, name, locked);
                g.AddComponent<OpenUICommon>().m_UI = ui;
                return g;
            }

            /// <summary>A bar button that loads Prefab/UI/widget under the camera and, tapped again, destroys it (UIDynamic).</summary>
            public GameObject Loads(Bar bar, string name, string widget, bool locked = false)
            {
                GameObject g = Button(bar, name, locked);
                UIDynamic d = g.AddComponent<UIDynamic>();
                d.Root = Camera;
                d.WidgetName = widget;
                return g;
            }

            /// <summary>A screen that Client.DoOpenUI(parms, description) opens (UIViewController.indirects).</summary>
            public void Indirect(string description, GameObject ui)
            {
                IndirectUIOpen open = new IndirectUIOpen();
                open.description = description;
                open.ui = ui;
                indirects.Add(open);
            }

            /// <summary>Lays the bars out with their buttons, once every part has added its own.</summary>
            internal void Finish()
            {
                // The area where a bar hides its buttons lies far off, so every opened button shows.
                Transform hide = Kit.Node("HideArea", Panel).transform;
                hide.localPosition = new Vector3(100000, -100000, 0);
                foreach (Bar b in new Bar[] { Bar.BottomHorizontal, Bar.BottomHorizontal2, Bar.BottomVertical })
                {
                    MainFunctionButtonController c = bars[b].AddComponent<MainFunctionButtonController>();
                    c.m_HideArea = hide;
                    c.dir = b == Bar.BottomVertical ? MainFunctionButtonController.Direction.E_D_Vertical : MainFunctionButtonController.Direction.E_D_Horizonta;
                    c.btn_objects = buttons[b].ConvertAll(p => new MainButtonObject { btn = p.Key, enable = p.Value }).ToArray();
                }
                SimpleButtonController top = bars[Bar.TopRight].AddComponent<SimpleButtonController>();
                top.btn_objects = buttons[Bar.TopRight].ConvertAll(p => new SimpleButtonObject { btn = p.Key, enable = p.Value, btnSize = 40, btnSpace = 10 }).ToArray();
                // A locked top-right button hides itself until the guide has opened it.
                foreach (KeyValuePair<GameObject, bool> p in buttons[Bar.TopRight])
                    if (!p.Value) p.Key.AddComponent<ButtonOpen>();
                Guide.m_BottomHorizontal = bars[Bar.BottomHorizontal].GetComponent<MainFunctionButtonController>();
                Guide.m_BottomHorizontal2 = bars[Bar.BottomHorizontal2].GetComponent<MainFunctionButtonController>();
                Guide.m_BottomVertical = bars[Bar.BottomVertical].GetComponent<MainFunctionButtonController>();
                Guide.m_TopRightHorizontal = top;
                View.indirects = indirects.ToArray();
            }
        }

        /// <summary>Builds the HUD on the town's MainUIPanel: the guide with its dialog and pointer, the parts' screens and the bars.</summary>
        public static void Build(GameObject hall, GameObject camera, GameObject panel, UIViewController view)
        {
            Hud hud = new Hud(hall, camera, panel);
            hud.View = view;
            // The guide on the panel ticks the guide manager and opens the buttons that a guide step unlocks.
            hud.Guide = panel.AddComponent<GuideViewController>();
            hud.Guide.guideDialog = Kit.Hidden("GuideDialog", camera).AddComponent<GuideDialog>();
            hud.Guide.guideClick = Kit.Hidden("GuideClick", camera).AddComponent<GuideClick>();
            hud.Guide.guideClick.m_GuideIcon = Kit.Hidden("GuideIcon", camera).AddComponent<GuideIcon>();
            // ButtonOpen row 4 (opened by the first quest's guide step) on the top-right bar.
            hud.Button(Bar.TopRight, "ButtonOpen 4", true);
            SystemScreens(hud);
            TownScreens(hud);
            PlayScreens(hud);
            GrowthScreens(hud);
            SocialScreens(hud);
            hud.Finish();
        }

        static partial void SystemScreens(Hud hud);
        static partial void TownScreens(Hud hud);
        static partial void PlayScreens(Hud hud);
        static partial void GrowthScreens(Hud hud);
        static partial void SocialScreens(Hud hud);

        /// <summary>The town's prefabs that the game loads by path (Prefab/UI/...), or null.</summary>
        public static GameObject Prefab(string path)
        {
            GameObject found = null;
            switch (path)
            {
                // The floating text of a success (TextTip.Add): a label that rises and fades.
                case "Prefab/UI/TextTip":
                case "Prefab/UI/TextTipForStorehouse":
                    found = Kit.Label("TextTip", null).gameObject;
                    found.AddComponent<TextTip>();
                    return found;
            }
            SystemPrefab(path, ref found);
            if (found == null) TownPrefab(path, ref found);
            if (found == null) PlayPrefab(path, ref found);
            if (found == null) GrowthPrefab(path, ref found);
            if (found == null) SocialPrefab(path, ref found);
            return found;
        }

        static partial void SystemPrefab(string path, ref GameObject prefab);
        static partial void TownPrefab(string path, ref GameObject prefab);
        static partial void PlayPrefab(string path, ref GameObject prefab);
        static partial void GrowthPrefab(string path, ref GameObject prefab);
        static partial void SocialPrefab(string path, ref GameObject prefab);
    }
}
