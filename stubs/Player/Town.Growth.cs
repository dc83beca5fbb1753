// Stand-in for the town's growth screens made in the editor: the item tool tip, the hero and bag, strengthening, crafting, gems, skills, cooldown tips, runes, stars, the companion, the angel realm, the ghosts and the soul area's button, each opened as the game's code opens it.
using System;
using UnityEngine;

namespace PlayerStart
{
    public static partial class Town
    {
        // The growth screens' own templates (scene references, not Resources paths of the game).
        const string TipButton = "Scene/Town/TooltipsButton";
        const string RolePage = "Scene/Town/RolePage";
        const string StrPage = "Scene/Town/StrEquipPage";
        const string TurnLabel = "Scene/Town/TurnLabel";
        const string SpritePage = "Scene/Town/SpritePage";
        const string CraftMaterial = "Scene/Town/CraftMaterial";
        const string SmallStar = "Scene/Town/SmallStar";
        const string BigStar = "Scene/Town/BigStar";
        const string GhostAvatarPrefab = "Scene/Town/GhostAvatar";
        const string GhostMergeRow = "Scene/Town/GhostMergeCell";
        const string GhostSelectRow = "Scene/Town/GhostSelectCell";
        const string StarLine = "Scene/Town/StarLine";

        static partial void GrowthScreens(Hud hud)
        {
            hud.View.ToolTips = ToolTips(hud.Camera);
            GameObject role = RoleScreen(hud);
            RoleUIMainController roleUI = role.GetComponent<RoleUIMainController>();
            hud.Opens(Bar.BottomHorizontal, "Role", role);
            hud.Indirect("Role", role);
            hud.Opens(Bar.BottomHorizontal, "Bag", roleUI.bagUI);
            SystemCDTipsUI cdTips = CooldownTips(hud);
            CooldownButton(hud, "Strengthen", SystemCD2.equip_str, StrEquipScreen(hud), cdTips);
            hud.Indirect("EquipCraft", EquipCraftScreen(hud));
            hud.Opens(Bar.BottomHorizontal, "Gem", GemScreen(hud));
            GameObject skills = SkillScreen(hud);
            CooldownButton(hud, "Skill", SystemCD2.skill_lv_up, skills, cdTips);
            hud.Indirect("SkillPassive", skills);
            hud.Opens(Bar.BottomHorizontal2, "Rune", RuneScreen(hud));
            hud.Opens(Bar.BottomHorizontal2, "Star", StarScreen(hud));
            GameObject fairy = FairyScreen(hud, roleUI.bagUI);
            hud.Opens(Bar.BottomHorizontal2, "Fairy", fairy);
            // A companion page's training button on the hero screen opens the companion screen.
            roleUI.CultivateSprite = fairy;
            hud.Indirect("FairyUI", fairy);
            hud.Opens(Bar.BottomHorizontal2, "Ghost", GhostScreen(hud));
            // The soul area is a scene of its own, loaded by a scene button (OpenLevel) as the editor makes one.
            OpenLevel soul = hud.Button(Bar.BottomHorizontal2, "Soul").AddComponent<OpenLevel>();
            soul.async = true;
            soul.levelName = "Soul";
            soul.state = EClientState.E_CS_Soul;
        }

        static partial void GrowthPrefab(string path, ref GameObject prefab)
        {
            switch (path)
            {
                case TipButton: prefab = TooltipsButton(); break;
                case RolePage: prefab = RolePagePrefab(); break;
                case StrPage: prefab = StrEquipPagePrefab(); break;
                case TurnLabel: prefab = TurnLabelButton(); break;
                case SpritePage: prefab = SpriteGear("SpritePage", null).gameObject; break;
                case CraftMaterial: prefab = CraftMaterialRow(); break;
                case SmallStar: prefab = StarPointPrefab("SmallStar"); break;
                case BigStar: prefab = StarPointPrefab("BigStar"); break;
                case StarLine: prefab = Kit.Add<UISprite>("StarLine", null).gameObject; break;
                case "Prefab/UI/SpriteFoodCell": prefab = Cell<ItemCell>("SpriteFoodCell", null).gameObject; prefab.AddComponent<UIDragObject>(); break;
                case GhostAvatarPrefab: prefab = Kit.Node("GhostAvatar", null); Kit.Add<EasyMotion2D.SpriteAnimation>("Animation", prefab); prefab.AddComponent<GhostAvatar>(); break;
                case GhostMergeRow: prefab = JobScenes.Wire(Kit.Add<GhostMergeCell>("GhostMergeCell", null)).gameObject; prefab.AddComponent<UIDragObject>(); break;
                case GhostSelectRow: prefab = JobScenes.Wire(Kit.Add<GhostSelectCell>("GhostSelectCell", null)).gameObject; prefab.AddComponent<UIDragObject>(); break;
                case "Prefab/UI/Ghost/GhostMergeUI": prefab = GhostMergeWindow(); break;
                case "Prefab/UI/Ghost/GhostTameUI": prefab = GhostTameWindow(); break;
                case "Prefab/UI/Ghost/GhostDetailUI": prefab = Kit.Add<GhostDetailUIController>("GhostDetailUI", null).gameObject; break;
                case "Prefab/UI/Ghost/GhostAccretaUI": prefab = Kit.Add<GhostAccretaUIController>("GhostAccretaUI", null).gameObject; break;
                case "Prefab/UI/Ghost/GhostTameRuleCell": prefab = JobScenes.Wire(Kit.Add<GhostTameRuleCell>("GhostTameRuleCell", null)).gameObject; prefab.AddComponent<UIDragObject>(); break;
                case "Prefab/UI/FairyQualityCell": prefab = JobScenes.Wire(Kit.Add<FairyQualityCell>("FairyQualityCell", null)).gameObject; prefab.AddComponent<UIDragObject>(); break;
                case "Prefab/UI/GemSpritePage": prefab = GemEquipPage("GemSpritePage", null).gameObject.AddComponent<GemSpritePageControl>().gameObject; break;
                case "Prefab/UI/CompseLabel": prefab = Kit.Label("Label", Kit.Node("CompseLabel", null)).transform.parent.gameObject; break;
            }
        }

        /// <summary>An item cell: its back sprite, the icon and the count label (the cell's first label).</summary>
        static T Cell<T>(string name, GameObject parent) where T : ItemCellProto
        {
            GameObject g = Kit.Node(name, parent);
            g.AddComponent<UISprite>();
            Kit.Add<UISprite>("Icon", g).gameObject.AddComponent<ItemCellImageData>();
            Kit.Label("Count", g);
            return g.AddComponent<T>();
        }

        // ---- the item tool tip (UIViewController.ToolTips, the town's and the angel realm's): rows and buttons built from the item's tool tip text ----
        internal static GameObject ToolTips(GameObject camera)
        {
            GameObject tips = Kit.Hidden("Tooltips", camera);
            ToolTipsCtrl c = tips.AddComponent<ToolTipsCtrl>();
            // A tap outside the tool tip closes it.
            tips.AddComponent<CloseExpectTouchThis>();
            c.ui_camera = camera.GetComponent<Camera>();
            c.root = camera.transform.parent;
            c.moveObj = Kit.Node("Box", tips);
            c.moveObj.AddComponent<BoxCollider>();
            c.backgroud = Kit.Add<UISprite>("Background", c.moveObj).gameObject;
            c.m_Collector = Kit.Node("Rows", c.moveObj);
            c.m_Font = Kit.Node("Font", tips);
            c.m_Font.AddComponent<UIFont>();
            c.m_Font24 = Kit.Node("Font24", tips);
            c.m_Font24.AddComponent<UIFont>();
            c.m_ButtonPrefab = (GameObject)Resources.Load(TipButton, typeof(GameObject));
            return tips;
        }

        /// <summary>A tool tip button (TooltipsButton&lt;order&gt;): its sprite, its text and the order it runs.</summary>
        static GameObject TooltipsButton()
        {
            GameObject g = Kit.Node("TooltipsButton", null);
            Kit.Add<UISprite>("Background", g);
            Kit.Label("Label", g);
            g.AddComponent<UIImageButton>();
            g.AddComponent<ToolTipsBtnResp>();
            return g;
        }

        // ---- J35/J36 the hero: its page (gear, stats), the details and the bag ----
        static GameObject RoleScreen(Hud hud)
        {
            GameObject ui = hud.Screen("RoleUI");
            RoleUIMainController c = ui.AddComponent<RoleUIMainController>();
            c.pageControl = Kit.Add<UIPageController>("Pages", ui);
            c.rolePagePrefeb = (GameObject)Resources.Load(RolePage, typeof(GameObject));
            // A page a companion after the hero's, each with its turn button.
            c.spritePagePrefeb = (GameObject)Resources.Load(SpritePage, typeof(GameObject));
            c.turnPrefeb = (GameObject)Resources.Load(TurnLabel, typeof(GameObject));
            c.turnButtonSpace = 80;
            c.sprite_avatar = Kit.Node("SpriteAvatar", ui);
            c.sprite_avatar.AddComponent<EasyMotion2D.SpriteAnimation>();
            c.sprite_avatar.AddComponent<EasyMotion2D.SpriteRenderer>();
            c.pageSize = 600;
            c.turnRoot = Kit.Node("Turns", ui).transform;
            c.role_avatar = Kit.Add<RoleAvatar>("Avatar", ui);
            c.role_avatar.target_animation = c.role_avatar.gameObject.AddComponent<EasyMotion2D.SpriteAnimation>();
            c.role_avatar.gameObject.AddComponent<EasyMotion2D.SpriteRenderer>();
            // The details and the bag are screens of their own beside it (the page's buttons show and hide them).
            c.detailUI = JobScenes.Wire(hud.Screen("RoleDetail").AddComponent<RoleDetailUIController>()).gameObject;
            Kit.Close(c.detailUI);
            c.bagUI = Bag(hud);
            Kit.Close(ui);
            return ui;
        }

        /// <summary>The hero page: experience, name, class, honour and stats, a cell a gear part, their craft buttons and the detail and bag buttons.</summary>
        static GameObject RolePagePrefab()
        {
            GameObject page = Kit.Node("RolePage", null);
            RoleEquipController c = page.AddComponent<RoleEquipController>();
            c.expBar = Kit.Slider("Exp", "Bar", page);
            JobScenes.Wire(c);
            c.craftCells = new EquipDeCraftCellController[EquipSlot.MAX];
            for (int i = 0; i < EquipSlot.MAX; i++)
            {
                Cell<ItemCell>("Equip" + i, page);
                c.craftCells[i] = Kit.Hidden("Craft" + i, page).AddComponent<EquipDeCraftCellController>();
            }
            c.OpenDetail = Kit.Node("Details", page).AddComponent<OpenUICommon>();
            c.OpenBag = Kit.Node("OpenBag", page).AddComponent<OpenUICommon>();
            return page;
        }

        /// <summary>The bag: pages of 16 cells (ItemCell00 ...) and their turn buttons (TurnPage0 ...).</summary>
        static GameObject Bag(Hud hud)
        {
            GameObject bag = hud.Screen("Bag");
            UIPageController pages = Kit.Add<UIPageController>("Pages", bag);
            pages.pageSize = 400;
            const int count = 3;
            pages.pages = new GameObject[count];
            pages.pageBtns = new GameObject[count];
            for (int p = 0; p < count; p++)
            {
                GameObject page = Kit.Node("Page" + p, pages.gameObject);
                page.AddComponent<BagPageController>().page = p;
                for (int i = 0; i < BagPageController.perPageSize; i++)
                    Cell<ItemCell>(string.Format("ItemCell{0:D2}", i), page).gameObject.AddComponent<UIDragXPage>();
                pages.pages[p] = page;
                UIRadioButton turn = Kit.Add<UIRadioButton>("TurnPage" + p, bag);
                turn.user_data = p;
                turn.user_data_recvs = new GameObject[] { pages.gameObject };
                turn.user_data_send_name = "OnTurnToPage";
                pages.pageBtns[p] = turn.gameObject;
            }
            Kit.Close(bag);
            return bag;
        }

        /// <summary>A page's turn button that shows a name (the hero's or a companion's).</summary>
        static GameObject TurnLabelButton()
        {
            GameObject g = Kit.Node("Turn", null);
            g.AddComponent<UIRadioLableButton>().lable = Kit.Label("Label", g);
            return g;
        }

        // ---- J41 the cooldown tip: a bar button of a cooled action opens it instead of the action's screen while the cooldown forbids the action ----
        static SystemCDTipsUI CooldownTips(Hud hud)
        {
            GameObject ui = hud.Screen("SystemCDTips");
            ui.AddComponent<CloseExpectTouchThis>();
            SystemCDTipsUI c = ui.AddComponent<SystemCDTipsUI>();
            c.move_object = Kit.Node("Box", ui);
            c.cdPostions = new Vector3[SystemCD2.type_max];
            c.time_text = Kit.Label("Time", c.move_object);
            Kit.Tap("Unfreeze", c.move_object, ui, "OnUnfreeze");
            Kit.Tap("Close", c.move_object, ui, "Close");
            return c;
        }

        static void CooldownButton(Hud hud, string name, int type, GameObject screen, SystemCDTipsUI tips)
        {
            OpenSystemCDTips open = hud.Button(Bar.BottomHorizontal, name).AddComponent<OpenSystemCDTips>();
            open.type = type;
            open.false_open = screen;
            open.tips = tips;
        }

        // ---- J37 strengthening: a page a gear bag (the hero's, then each companion's), the gear list and the result with its button ----
        static GameObject StrEquipScreen(Hud hud)
        {
            GameObject ui = hud.Screen("StrEquipUI");
            StrEquipUIController c = ui.AddComponent<StrEquipUIController>();
            c.pageControl = Kit.Add<UIPageController>("Pages", ui);
            c.strPagePrefeb = (GameObject)Resources.Load(StrPage, typeof(GameObject));
            c.turnPrefeb = (GameObject)Resources.Load(TurnLabel, typeof(GameObject));
            c.turnRoot = Kit.Node("Turns", ui).transform;
            c.pageSize = 600;
            c.turnButtonSpace = 80;
            c.mFariyTips = Kit.Label("FairyTips", ui);
            Kit.Close(ui);
            return ui;
        }

        /// <summary>A strengthen page: a slot a gear part (choosing one shows it in the result) and the result with the strengthen button.</summary>
        static GameObject StrEquipPagePrefab()
        {
            GameObject page = Kit.Node("StrEquipPage", null);
            StrEquipPageMain main = page.AddComponent<StrEquipPageMain>();
            main.result = JobScenes.Wire(Kit.Add<StrEquipResultController>("Result", page));
            main.result.btn = Kit.Tap("Strengthen", main.result.gameObject, main.result.gameObject, "StrEquipOK").AddComponent<UIButtonText>();
            main.result.btn.lable = Kit.Label("Label", main.result.btn.gameObject);
            main.list = Kit.Add<StrEquipListController>("List", page);
            main.list.Items = new StrEquipSlotController[EquipSlot.MAX];
            for (int i = 0; i < EquipSlot.MAX; i++)
            {
                StrEquipSlotController slot = JobScenes.Wire(Kit.Add<StrEquipSlotController>("Slot" + i, main.list.gameObject));
                slot.radio = slot.gameObject.AddComponent<UIRadioButton>();
                slot.radio.user_data_recvs = new GameObject[] { main.result.gameObject };
                slot.radio.user_data_send_name = "OnChooseEquip";
                main.list.Items[i] = slot;
            }
            return page;
        }

        // ---- J38 crafting (DoOpenUI "EquipCraft": the hero page's craft button beside a part whose plan is in the bag) ----
        static GameObject EquipCraftScreen(Hud hud)
        {
            GameObject ui = hud.Screen("EquipCraftUI");
            EquipCraftUIController c = ui.AddComponent<EquipCraftUIController>();
            c.result_item_icon = Cell<ItemCellProto>("Result", ui);
            c.result_item_desc = Kit.Label("ResultDesc", ui);
            c.m_materialList = Kit.Node("Materials", ui).transform;
            c.m_MaterialPrefab = (GameObject)Resources.Load(CraftMaterial, typeof(GameObject));
            c.m_MaterialCellY = 60;
            c.m_MaterialSpaceY = 10;
            c.CraftBtn = Kit.Tap("Craft", ui, ui, "DoCraftBtn");
            c.MakeBtn = Kit.Tap("Make", ui, ui, "DoVipMakeBtn");
            Kit.Tap("Close", ui, ui, "CloseSelf");
            return ui;
        }

        /// <summary>A row of the craft page: the equipment or a material, its name and how many of the needed the bags hold.</summary>
        static GameObject CraftMaterialRow()
        {
            GameObject row = Kit.Node("Material", null);
            EquipCraftMaterialCellController c = row.AddComponent<EquipCraftMaterialCellController>();
            c.m_Icon = Cell<ItemCellProto>("Icon", row);
            c.m_Name = Kit.Label("Name", row);
            c.m_Count = Kit.Label("Count", row);
            return row;
        }

        // ---- J39 gems (GemStoneUI, found by name): the socket page (gear pages, the chosen gear's sockets, remove all) and the merge page, and the gem bag with its sort button ----
        static GameObject GemScreen(Hud hud)
        {
            GameObject ui = hud.Screen("GemStoneUI");
            GemStoneUI gem = ui.AddComponent<GemStoneUI>();
            gem.LayInPageController = Kit.Add<UIPageController>("Pages", ui);
            GameObject pages = gem.LayInPageController.gameObject;

            gem.LP = Kit.Add<LayInPageControl>("LayIn", pages);
            GameObject layIn = gem.LP.gameObject;
            gem.LP.WeaponPageControler = Kit.Add<UIPageController>("Gear", layIn);
            GameObject role = GemEquipPage("Role", gem.LP.WeaponPageControler.gameObject);
            role.AddComponent<GemRolePageControl>();
            gem.LP.WeaponPageControler.pages = new GameObject[] { role };
            gem.LP.WeaponItemCell = Cell<ItemCell>("Chosen", layIn);
            gem.LP.GemItemCells = new LayInItemCell[3];
            for (int i = 0; i < gem.LP.GemItemCells.Length; i++)
            {
                gem.LP.GemItemCells[i] = Cell<LayInItemCell>("Socket" + i, layIn);
                gem.LP.GemItemCells[i].index = i;
            }
            RemoveAllGemFromEquip remove = Kit.Add<RemoveAllGemFromEquip>("RemoveAll", layIn);
            remove.cells = gem.LP.GemItemCells;
            remove.WeaponItemCell = gem.LP.WeaponItemCell;
            gem.LP.DeleteBtn = remove.gameObject;

            gem.CP = Kit.Add<ComposePageControl>("Merge", pages);
            GameObject merge = gem.CP.gameObject;
            gem.CP.ItemCell1 = Cell<GemItemCell>("Gem1", merge);
            gem.CP.ItemCell2 = Cell<GemItemCell>("Gem2", merge);
            gem.CP.ComposeItemCell = Cell<GemItemCell>("Result", merge);
            gem.CP.lbl_Name = Kit.Label("Name", merge);
            gem.CP.lbl_attr = Kit.Label("Attributes", merge);
            Kit.Tap("OK", merge, merge, "OnCompose");
            gem.LayInPageController.pages = new GameObject[] { layIn, merge };
            gem.LayInPageController.pageSize = 600;
            string[] tabs = { "LayInTab", "MergeTab" };
            for (int i = 0; i < tabs.Length; i++)
            {
                UIRadioButton tab = Kit.Add<UIRadioButton>(tabs[i], ui);
                tab.user_data = i;
                tab.user_data_recvs = new GameObject[] { pages };
                tab.user_data_send_name = "OnTurnToPage";
            }

            // The gem bag: one page of its 24 slots.
            GameObject bag = Kit.Node("GemBag", ui);
            bag.AddComponent<BagPageController>().bag = GemBagUIController.UIBagEnum;
            for (int i = 0; i < 24; i++)
                Cell<ItemCell>(string.Format("ItemCell{0:D2}", i), bag);
            Kit.Node("Sort", bag).AddComponent<GemBagRearrangeBtn>();
            Kit.Close(ui);
            return ui;
        }

        /// <summary>A gear page of the socket page: a cell a part (LayInEquipItemCell), a tap chooses the part's gear.</summary>
        static GameObject GemEquipPage(string name, GameObject parent)
        {
            GameObject page = Kit.Node(name, parent);
            for (int i = 0; i < EquipSlot.MAX; i++)
                Cell<LayInEquipItemCell>("Equip" + i, page);
            return page;
        }

        // ---- J40 skills: the active page (the profession's skills, the four equipped positions) and the passive page, each with its detail panel; DoOpenUI "SkillPassive" turns to the passive page ----
        static GameObject SkillScreen(Hud hud)
        {
            GameObject ui = hud.Screen("SkillUI");
            GameObject active = Kit.Node("Active", ui);
            SkillPageController page = active.AddComponent<SkillPageController>();
            SkillUpResultController result = SkillResult(active, true);
            page.skills = SkillIcons("Skill", SkillList.MAX_SKILL_COUNT, active, result);
            page.skillPassives = new SkillIconController[0];
            page.equipSkills = SkillIcons("Equipped", 4, active, result);
            foreach (SkillIconController icon in page.equipSkills)
                icon.gameObject.AddComponent<BoxCollider>();

            GameObject passive = Kit.Hidden("Passive", ui);
            SkillPassivePageController passives = passive.AddComponent<SkillPassivePageController>();
            SkillUpResultController passiveResult = SkillResult(passive, false);
            passives.skills = new SkillPassiveCollectGroup[SkillList.MAX_SKILLPASSIVES_GROUPS];
            for (int g = 0; g < passives.skills.Length; g++)
            {
                passives.skills[g] = new SkillPassiveCollectGroup();
                passives.skills[g].skill_line = new OneSkillCollect[SkillList.MAX_SKILLPASSIVES_PERCOUNT];
                SkillIconController[] line = SkillIcons("Passive" + g + "_", SkillList.MAX_SKILLPASSIVES_PERCOUNT, passive, passiveResult);
                for (int i = 0; i < line.Length; i++)
                {
                    passives.skills[g].skill_line[i] = new OneSkillCollect();
                    passives.skills[g].skill_line[i].icon = line[i];
                    passives.skills[g].skill_line[i].arrow = Kit.Add<UISprite>("Arrow", line[i].gameObject);
                }
            }
            Kit.Switch("ActiveTab", ui, new GameObject[] { active }, new GameObject[] { passive });
            ui.AddComponent<SkillController>().mSkillPassive = Kit.Switch("PassiveTab", ui, new GameObject[] { passive }, new GameObject[] { active });
            Kit.Close(ui);
            return ui;
        }

        /// <summary>A skill's detail panel: its texts, what the next level needs, the cooldown and the level (or learn) button, the equip button on the active page.</summary>
        static SkillUpResultController SkillResult(GameObject page, bool equip)
        {
            GameObject panel = Kit.Node("Result", page);
            SkillUpResultController r = panel.AddComponent<SkillUpResultController>();
            r.upgrade_btn = Kit.ImageTap("Upgrade", panel, panel, "OnSkillUpBtnPress").gameObject.AddComponent<UIButtonText>();
            r.upgrade_btn.lable = Kit.Label("Label", r.upgrade_btn.gameObject);
            if (equip)
            {
                r.updown_btn = Kit.ImageTap("Equip", panel, panel, "OnSkillEquipBtnPress").gameObject.AddComponent<UIButtonText>();
                r.updown_btn.lable = Kit.Label("Label", r.updown_btn.gameObject);
            }
            return JobScenes.Wire(r);
        }

        static SkillIconController[] SkillIcons(string name, int count, GameObject parent, SkillUpResultController result)
        {
            SkillIconController[] icons = new SkillIconController[count];
            for (int i = 0; i < count; i++)
            {
                icons[i] = JobScenes.Wire(Kit.Add<SkillIconController>(name + i, parent));
                icons[i].result = result;
            }
            return icons;
        }

        // ---- J42 the rune bag: pages of nine RuneItemCell (a locked one buys a slot) and their turn buttons; the hero's
        // equipment to choose and its runes; J43 the refining and heritage pages ----
        static GameObject RuneScreen(Hud hud)
        {
            GameObject ui = hud.Screen("RuneBagUI");
            ui.AddComponent<RuneBagUIController>();
            RuneBagPages(ui, true);
            RuneUIController rune = ui.AddComponent<RuneUIController>();
            rune.EquipCells = new ItemCellData[EquipSlot.MAX];
            for (int i = 0; i < EquipSlot.MAX; i++)
            {
                rune.EquipCells[i] = Cell<ItemCellData>("Equip" + i, ui);
                UIRadioButton choose = rune.EquipCells[i].gameObject.AddComponent<UIRadioButton>();
                choose.user_data = i;
                choose.user_data_recvs = new GameObject[] { ui };
                choose.user_data_send_name = "OnChooseEquip";
            }
            rune.RuneCells = new ItemCellData[6];
            for (int i = 0; i < rune.RuneCells.Length; i++)
                rune.RuneCells[i] = Cell<RuneLayInItemCell>("Rune" + i, ui);
            rune.XiLian = XiLianPage(hud);
            rune.HeritagePage = hud.Screen("HeritageUI");
            RuneBagPages(rune.HeritagePage, false);
            Kit.Node("OK", rune.HeritagePage).AddComponent<HeritageBtn>();
            Kit.Close(rune.HeritagePage);
            Kit.Close(ui);
            return ui;
        }

        /// <summary>The rune bag's pages; on the heritage page a tap on a rune chooses it (RuneItemCellActive) and shows no tool tip.</summary>
        static void RuneBagPages(GameObject ui, bool toolTip)
        {
            UIPageController pages = Kit.Add<UIPageController>("Pages", ui);
            pages.pageSize = 400;
            const int count = 2;
            pages.pages = new GameObject[count];
            for (int p = 0; p < count; p++)
            {
                RuneBagPageController page = Kit.Add<RuneBagPageController>("Page" + p, pages.gameObject);
                page.page = p;
                page.pageMain = pages;
                for (int i = 0; i < page.perPageSize; i++)
                {
                    RuneItemCell cell = Cell<RuneItemCell>("Cell" + i, page.gameObject);
                    cell.bToolTip = toolTip;
                    if (!toolTip) cell.gameObject.AddComponent<RuneItemCellActive>();
                }
                pages.pages[p] = page.gameObject;
                UIRadioButton turn = Kit.Add<UIRadioButton>("TurnPage" + p, ui);
                turn.user_data = p;
                turn.user_data_recvs = new GameObject[] { pages.gameObject };
                turn.user_data_send_name = "OnTurnToPage";
            }
        }

        /// <summary>The refining page: the rune, its name, six attribute rows (the first closed one's button opens it: XiLianUnLockBtn), the hint, the three suit bonuses.</summary>
        static XiLianUI XiLianPage(Hud hud)
        {
            XiLianUI x = hud.Screen("XiLianUI").AddComponent<XiLianUI>();
            x.XiLianCell = Cell<RuneLayInItemCell>("Rune", x.gameObject);
            x.lbl_name = Kit.Label("Name", x.gameObject);
            x.lbl_Remind = Kit.Label("Remind", x.gameObject);
            x.mXiLianBtn = Kit.Label("Refine", x.gameObject);
            x.Attribs = new XiLianAttrib[6];
            for (int i = 0; i < x.Attribs.Length; i++)
            {
                XiLianAttrib a = x.Attribs[i] = Kit.Add<XiLianAttrib>("Attr" + i, x.gameObject);
                a.Index = i;
                a.m_Label = Kit.Label("Value", a.gameObject);
                a.m_ActiveBtn = Kit.Node("Active", a.gameObject);
                a.m_ActiveBtn.AddComponent<XiLianUnLockBtn>().Attr = a;
                a.m_LockBtn = Kit.Node("Lock", a.gameObject);
            }
            x.RuneEffects = new GameObject[3];
            for (int i = 0; i < x.RuneEffects.Length; i++)
                x.RuneEffects[i] = Kit.Label("Label", Kit.Node("Suit" + (2 * i + 2), x.gameObject)).transform.parent.gameObject;
            Kit.Close(x.gameObject);
            return x;
        }

        // ---- J44 stars: a constellation page of star points and lines on the wheel, the open button and the upgrade panel ----
        static GameObject StarScreen(Hud hud)
        {
            GameObject ui = hud.Screen("StarUI");
            StarUI star = ui.AddComponent<StarUI>();
            star.pageController = Kit.Add<UIPageController>("Pages", ui);
            GameObject page = Kit.Node("Page0", star.pageController.gameObject);
            UIDragXPage drag = page.AddComponent<UIDragXPage>();
            drag.pageSize = 600;
            drag.pageCount = 1;
            star.pageController.pages = new GameObject[] { page };
            star.PagePanel = Kit.Add<UIPanel>("View", ui);
            star.PagePanel.clipRange = new Vector4(0, 0, 600, 400);
            star.Panel_pan = Kit.Node("Wheel", ui);
            star.PrefabSmaller = (GameObject)Resources.Load(SmallStar, typeof(GameObject));
            star.PrefabBigStar = (GameObject)Resources.Load(BigStar, typeof(GameObject));
            star.PrefabLine = (GameObject)Resources.Load(StarLine, typeof(GameObject));
            // The open button shows while the page has a star left to open.
            star.StarBtn = Kit.Node("StarBtn", ui);
            star.StarBtn.AddComponent<StarActiveBtn>().starUI = star;
            StarUpgradeUIController up = Kit.Add<StarUpgradeUIController>("Upgrade", ui);
            up.UI = star;
            up.UpZTishiLbl = Kit.Label("Hint", up.gameObject);
            up.UpgradeBtn = Kit.ImageTap("UpgradeBtn", up.gameObject, up.gameObject, "OnStarUpgradeBtn");
            up.UpNextBtn = Kit.ImageTap("NextBtn", up.gameObject, up.gameObject, "OnStarNextBtn");
            up.normalLbl = new UILabel[16];
            up.UpgradeLbl = new UILabel[16];
            for (int i = 0; i < 16; i++)
            {
                up.normalLbl[i] = Kit.Label("Normal" + i, up.gameObject);
                up.UpgradeLbl[i] = Kit.Label("Group" + i, up.gameObject);
            }
            star.mUpContro = up;
            JobScenes.Wire(star);
            Kit.Close(ui);
            return ui;
        }

        /// <summary>A star point: its sprite and its lit effect (an animation), a tap chooses it once its page is lit; dragging it turns the pages.</summary>
        static GameObject StarPointPrefab(string name)
        {
            GameObject g = Kit.Node(name, null);
            Kit.Add<UISprite>("Sprite", g);
            UISprite effect = Kit.Add<UISprite>("Effect", g);
            effect.gameObject.AddComponent<BoultAnimation>();
            g.AddComponent<StarPointClickController>().AnimGo = effect.gameObject;
            g.AddComponent<BoxCollider>();
            g.AddComponent<UIDragXPage>();
            return g;
        }

        // ---- J45-J49 the companion (FairyUI): its pages (gear and attributes, training, feeding and
        // breakthrough, evolving, active and passive skills), the race chooser and the quality rules ----
        static GameObject FairyScreen(Hud hud, GameObject bag)
        {
            GameObject ui = hud.Screen("FairyUI");
            FairyMainUIController main = ui.AddComponent<FairyMainUIController>();
            FairyUIOpenotherpage open = ui.AddComponent<FairyUIOpenotherpage>();
            open.BagUI = bag;
            // The companion's picture, found by name.
            GameObject avatar = Kit.Node("SpriteAvatar", ui);
            avatar.AddComponent<EasyMotion2D.SpriteAnimation>();
            avatar.AddComponent<EasyMotion2D.SpriteRenderer>();
            open.sprite_avatar = avatar;
            main.sprite_avatar = avatar;
            main.QualityContro = Kit.Hidden("QualityRules", ui).AddComponent<FairyQualityRuleController>();
            main.QualityContro.ParentGo = Kit.Node("Rows", main.QualityContro.gameObject);
            Kit.Tap("Close", main.QualityContro.gameObject, main.QualityContro.gameObject, "OnCloseRule");
            main.pageControl = Kit.Add<UIPageController>("Pages", ui);
            GameObject pages = main.pageControl.gameObject;

            SpriteEquipController gear = SpriteGear("FairyPage", pages);
            gear.sprite_avatar = avatar;
            main.m_FairyPage = gear.gameObject;

            GameObject cultivate = CultivatePage(pages, main.QualityContro);
            gear.OpenCultivateSprite.m_UI = cultivate;
            open.FairyEnvolve = RaceChooser(ui);
            GameObject evolve = EvolvePage(pages, open.FairyEnvolve, avatar);
            GameObject heart = HeartPage(pages);
            GameObject active = FairySkillPage<FairyActiveSkillUI, FairyActiveSkillBtn, FairyActiveSkillGradeBtn>("ActiveSkills", pages, 5);
            GameObject passive = FairySkillPage<FairyPassiveUI, FairyPassiveSkillBtn, FairyPassiveUpGradeBtn>("PassiveSkills", pages, 8);
            hud.Indirect("FairyPassive", passive);
            main.pageControl.pages = new GameObject[] { gear.gameObject, cultivate, evolve, heart, active, passive };
            main.pageControl.pageSize = 600;
            for (int i = 0; i < main.pageControl.pages.Length; i++)
            {
                UIRadioButton tab = Kit.Add<UIRadioButton>(main.pageControl.pages[i].name + "Tab", ui);
                tab.user_data = i;
                tab.user_data_recvs = new GameObject[] { pages };
                tab.user_data_send_name = "OnTurnToPage";
            }
            Kit.Close(ui);
            return ui;
        }

        /// <summary>A companion's gear page: its experience and attributes, a cell a gear part, their craft buttons, the bag and training buttons.</summary>
        static SpriteEquipController SpriteGear(string name, GameObject parent)
        {
            SpriteEquipController gear = Kit.Add<SpriteEquipController>(name, parent);
            JobScenes.Wire(gear);
            gear.expBar = Kit.Slider("Exp", "Bar", gear.gameObject);
            gear.m_Items = new ItemCell[EquipSlot.MAX];
            gear.craftCells = new EquipDeCraftCellController[EquipSlot.MAX];
            for (int i = 0; i < EquipSlot.MAX; i++)
            {
                gear.m_Items[i] = Cell<ItemCell>("Equip" + i, gear.gameObject);
                gear.craftCells[i] = Kit.Hidden("Craft" + i, gear.gameObject).AddComponent<EquipDeCraftCellController>();
            }
            gear.OpenBag = Kit.Node("OpenBag", gear.gameObject).AddComponent<OpenUICommon>();
            gear.OpenCultivateSprite = Kit.Node("Train", gear.gameObject).AddComponent<OpenUICommon>();
            return gear;
        }

        /// <summary>Training: the kept and offered attributes, the tiers (the first for gold, the others for diamonds at their VIP level), train, save, cancel and the quality rules.</summary>
        static GameObject CultivatePage(GameObject pages, FairyQualityRuleController rules)
        {
            CultivateFairyUI c = Kit.Add<CultivateFairyUI>("CultivateUI", pages);
            GameObject page = c.gameObject;
            c.CultivateBtn = Kit.Node("Train", page);
            CultivateBtnControl train = c.CultivateBtn.AddComponent<CultivateBtnControl>();
            c.SaveBtn = Kit.Node("Save", page);
            c.SaveBtn.AddComponent<SaveBtnControl>();
            c.CancelBtn = Kit.Tap("Cancel", page, page, "OnChangeToCultimate");
            c.RuleBtn = Kit.Tap("Rules", page, page, "OnRuleBtn");
            c.QualityContro = rules;
            for (int option = 1; option <= 4; option++)
            {
                GameObject o = Kit.Node("Option" + option, page);
                o.AddComponent<UIRadioButton>();
                FairyOptionControl choose = o.AddComponent<FairyOptionControl>();
                choose.CultivateBtn = train;
                choose.OptionID = option;
                if (option > 1)
                    o.AddComponent<FairyOptionForVip>().m_number = option;
                if (option == 1)
                    c.Option1Btn = o;
            }
            return JobScenes.Wire(c).gameObject;
        }

        /// <summary>Feeding and breakthrough (the page FairyUIOpenotherpage finds by its name's end, SpriteEvolveUI): the food strip, the hunger bar, the wish and the evolve buttons.</summary>
        static GameObject EvolvePage(GameObject pages, GameObject chooser, GameObject avatar)
        {
            SpriteEvolveController c = Kit.Add<SpriteEvolveController>("SpriteEvolveUI", pages);
            GameObject page = c.gameObject;
            c.m_EvolveChooseGO = chooser;
            c.sprite_avatar = avatar;
            c.m_DragTarget = Kit.Node("Food", page);
            c.m_EvolveBtnGO = Kit.Tap("Evolve", page, page, "OnEvolveClick");
            Kit.Label("Label", c.m_EvolveBtnGO);
            Kit.Tap("Wish", page, page, "OnUseWish");
            c.hungerBar = Kit.Slider("Hunger", "Bar", page);
            c.m_FoodCellWidth = 80;
            c.m_FoodCellSpace = 10;
            return JobScenes.Wire(c).gameObject;
        }

        /// <summary>The race chooser of the first breakthrough: the three races, OK and Cancel.</summary>
        static GameObject RaceChooser(GameObject ui)
        {
            GameObject g = Kit.Hidden("RaceChooser", ui);
            SpriteEvolveChooseController c = g.AddComponent<SpriteEvolveChooseController>();
            string[] races = { "Fire", "Lake", "Dark" };
            c.m_FairyList = new UIRadioButton[races.Length];
            for (int i = 0; i < races.Length; i++)
            {
                c.m_FairyList[i] = Kit.Add<UIRadioButton>(races[i], g);
                c.m_FairyList[i].user_data_recvs = new GameObject[] { g };
                c.m_FairyList[i].user_data_send_name = "OnChoosedButton";
            }
            Kit.Tap("OK", g, g, "OnOKClick");
            Kit.Tap("Cancel", g, g, "OnCancelClick");
            return g;
        }

        /// <summary>Evolving: the next form's gains, the level it needs, its material cells and the evolve button.</summary>
        static GameObject HeartPage(GameObject pages)
        {
            FairyHeartUI c = Kit.Add<FairyHeartUI>("FairyHeartUI", pages);
            c.ItemCells = new FairyMaterialItemCellController[4];
            for (int i = 0; i < c.ItemCells.Length; i++)
                c.ItemCells[i] = JobScenes.Wire(Kit.Add<FairyMaterialItemCellController>("Material" + i, c.gameObject));
            Kit.Node("Evolve", c.gameObject).AddComponent<FairyHeartComposeBtn>();
            return JobScenes.Wire(c).gameObject;
        }

        /// <summary>A companion skill page: its skill buttons (a tap chooses one), the chosen skill's texts and the level-up button.</summary>
        static GameObject FairySkillPage<TPage, TButton, TUp>(string name, GameObject pages, int count) where TPage : MonoBehaviour where TButton : MonoBehaviour where TUp : MonoBehaviour
        {
            TPage page = JobScenes.Wire(Kit.Add<TPage>(name, pages));
            MonoBehaviour[] buttons = (MonoBehaviour[])Array.CreateInstance(typeof(TButton), count);
            for (int i = 0; i < count; i++)
            {
                TButton b = JobScenes.Wire(Kit.Add<TButton>("Skill" + i, page.gameObject));
                UIRadioButton choose = b.gameObject.AddComponent<UIRadioButton>();
                choose.user_data = b.gameObject;
                choose.user_data_recvs = new GameObject[] { page.gameObject };
                choose.user_data_send_name = "OnSelectSkill";
                buttons[i] = b;
            }
            typeof(TPage).GetField("SkillBtn").SetValue(page, buttons);
            GameObject up = (GameObject)typeof(TPage).GetField("UpGradBtn").GetValue(page);
            TUp upgrade = up.AddComponent<TUp>();
            UIButtonText text = up.AddComponent<UIButtonText>();
            text.lable = Kit.Label("Label", up);
            typeof(TUp).GetField("upgrade_btn").SetValue(upgrade, text);
            foreach (System.Reflection.FieldInfo f in typeof(TUp).GetFields())
                if (f.FieldType == typeof(TPage)) f.SetValue(upgrade, page);
            return page.gameObject;
        }

        // ---- J53 ghosts (GhostUI): the worn ghost, the window (GhostInfoUI) that holds the detail,
        // merge, tame and accreta windows, the ghost picker, the accreta award and the way to the angel realm ----
        static GameObject GhostScreen(Hud hud)
        {
            GameObject ui = hud.Screen("GhostUI");
            GhostUI g = ui.AddComponent<GhostUI>();
            g.m_AvatarPrefab = (GameObject)Resources.Load(GhostAvatarPrefab, typeof(GameObject));
            g.info = Kit.Hidden("Info", ui);
            GhostInfoUI info = Kit.Add<GhostInfoUI>("GhostInfo", g.info);
            info.m_AvatarPrefab = g.m_AvatarPrefab;
            info.RedBtn = Kit.ImageTap("Red", info.gameObject, info.gameObject, "OnRedBtnClick");
            info.BlueBtn = Kit.ImageTap("Blue", info.gameObject, info.gameObject, "OnBlueBtnClick");
            Kit.Tap("Close", info.gameObject, info.gameObject, "CloseGhostInfo");
            JobScenes.Wire(info);
            g.AccretAwardUI = Kit.Hidden("AccretaAward", ui);
            g.AccretAwardUI.AddComponent<GhostAccretaAwardUIController>();
            Kit.Tap("Close", g.AccretAwardUI, g.AccretAwardUI, "OnClose");
            JobScenes.Wire(g);
            foreach (string open in new string[] { "OpenGhostMergeUI", "OpenGhostTameUI", "OpenGhostAccretaUI", "OnViewGod" })
                Kit.Tap(open.Replace("Open", string.Empty).Replace("UI", string.Empty).Replace("On", string.Empty), ui, ui, open);
            // A tap on the worn ghost opens its detail (ClickEquipGhost names it as the ghost viewed).
            Kit.Node("GhostDetail", ui).AddComponent<ClickEquipGhost>().m_GhostUI = ui;
            // The picker of the ghosts a merge eats (Client.DoUINodeShow "GhostSelectUI").
            GameObject select = Kit.Hidden("GhostSelectUI", ui);
            GhostSelectUI picker = select.AddComponent<GhostSelectUI>();
            picker.m_OKBtn = Kit.ImageTap("OK", select, select, "OnOkBtnPress");
            picker.m_CancelBtn = Kit.ImageTap("Cancel", select, select, "OnCancelBtnPress");
            picker.m_GhostList = Kit.Node("List", select);
            picker.m_CellPrefab = (GameObject)Resources.Load(GhostSelectRow, typeof(GameObject));
            ui.AddComponent<UINodeShow>().m_DisableNodes = new GameObject[] { select };
            Kit.Close(ui);
            return ui;
        }

        /// <summary>The merge window: the chosen ghosts' rows, their gold and experience and the worn ghost's experience bar.</summary>
        static GameObject GhostMergeWindow()
        {
            GhostMergeUI m = Kit.Add<GhostMergeUI>("GhostMergeUI", null);
            m.m_Slider = Kit.Slider("Exp", "Bar", m.gameObject);
            // The gain shows as the bar's middle ground.
            m.m_Slider.gameObject.AddComponent<UISliderExt>().m_middleGround = Kit.Add<UISlicedSprite>("Middle", m.m_Slider.gameObject).gameObject;
            m.m_CellPrefab = (GameObject)Resources.Load(GhostMergeRow, typeof(GameObject));
            return JobScenes.Wire(m).gameObject;
        }

        /// <summary>The tame window: the tame stones of the worn ghost's quality, the chances and the rules list.</summary>
        static GameObject GhostTameWindow()
        {
            GhostTameUIController t = Kit.Add<GhostTameUIController>("GhostTameUI", null);
            t.TameCell = Cell<ItemCell>("TameCell", t.gameObject);
            t.RuleContro = Kit.Add<GhostTameRuleController>("Rules", t.gameObject);
            t.RuleContro.ParentGo = Kit.Node("Rows", t.RuleContro.gameObject);
            t.RuleContro.panel = t.RuleContro.gameObject.AddComponent<UIPanel>();
            return JobScenes.Wire(t).gameObject;
        }
    }
}
