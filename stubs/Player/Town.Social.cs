// Stand-in for the town's gang, social and economy screens made in the editor (gang, friends, chat, shop, markets, stamina, alchemy, VIP and pay, rewards, slot machine, achievements): only the objects, scripts and fields their code looks up.
using UnityEngine;

namespace PlayerStart
{
    public static partial class Town
    {
        static partial void SocialScreens(Hud hud)
        {
            // The screens that Client.DoUINodeShow opens by name.
            UINodeShow nodes = Kit.Node("SocialNodes", hud.Camera).AddComponent<UINodeShow>();
            System.Collections.Generic.List<GameObject> shown = new System.Collections.Generic.List<GameObject>();
            s_Templates = Kit.Hidden("SocialTemplates", null);
            RoleInfo(hud);
            Vip(hud, shown);
            Gang(hud);
            GameObject shop = Shop(hud, shown);
            Markets(hud, shop);
            Friends(hud, shown);
            Chat(hud, shown);
            Awards(hud);
            SlotMachine(hud, shown);
            Achievements(hud);
            nodes.m_DisableNodes = shown.ToArray();
        }

        static partial void SocialPrefab(string path, ref GameObject prefab)
        {
            switch (path)
            {
                // The territory war's city on its map, a line of the bids, the box to support a bidder.
                case "Prefab/UI/GangCity/GangCity":
                    prefab = Kit.Node("GangCity", null);
                    JobScenes.Wire(prefab.AddComponent<GangCity>());
                    prefab.AddComponent<UIRadioButton>();
                    break;
                case "Prefab/UI/GangCity/AuctionRanking":
                    prefab = Kit.Node("AuctionRanking", null);
                    JobScenes.Wire(prefab.AddComponent<AuctionRanking>());
                    prefab.AddComponent<UIDragObject>();
                    break;
                // The reward screen's cells: a VIP level's gift row, a waiting award, the gift code.
                case "Prefab/UI/Award/VipItem":
                    prefab = Kit.Node("VipItem", null);
                    prefab.AddComponent<UIDragObject>();
                    VipAwardCell vip = prefab.AddComponent<VipAwardCell>();
                    vip.m_Vip01 = Kit.Add<UISprite>("Vip01", prefab);
                    vip.m_Vip02 = Kit.Add<UISprite>("Vip02", prefab);
                    vip.m_ObtainGiftBtn = Kit.ImageTap("ObtainGift", prefab, prefab, "OnObtainVipGift").gameObject.AddComponent<UIButtonText>();
                    vip.m_ObtainGiftBtn.lable = Kit.Label("Label", vip.m_ObtainGiftBtn.gameObject);
                    // The gift cell's template waits under a hidden holder of the row.
                    vip.m_RightPrefab = GiftIcon(Kit.Node("VipGift", Kit.Hidden("Templates", prefab)));
                    break;
                case "Prefab/UI/Award/GiftItem":
                    prefab = Kit.Node("GiftItem", null);
                    prefab.AddComponent<UIDragObject>();
                    GiftItemCell gift = JobScenes.Wire(prefab.AddComponent<GiftItemCell>());
                    gift.m_ObtainBtn = Kit.ImageTap("Obtain", prefab, prefab, "OnObtainBtn");
                    break;
                case "Prefab/UI/Award/GiftCodeItem":
                    prefab = Kit.Node("GiftCodeItem", null);
                    prefab.AddComponent<UIDragObject>();
                    GiftCodeItemCell code = prefab.AddComponent<GiftCodeItemCell>();
                    code.m_InputText = Kit.Label("Code", prefab);
                    code.m_ObtainBtn = Kit.ImageTap("Obtain", prefab, prefab, "OnObtainBtn");
                    JobScenes.Wire(code);
                    break;
                // A line of the slot machine's and the storehouse's award logs.
                case "Prefab/UI/AwardLogCell":
                    prefab = Kit.Node("AwardLogCell", null);
                    prefab.AddComponent<UIDragObject>();
                    JobScenes.Wire(prefab.AddComponent<AwardLogCell>());
                    break;
                // The storehouse's award box: the room's award and the lives' line, OK goes on.
                case "Prefab/UI/StoreHouseBox":
                    prefab = Kit.Node("StoreHouseBox", null);
                    JobScenes.Wire(prefab.AddComponent<StoreHouseBoxController>());
                    Kit.Tap("OK", prefab, prefab, "OnOKClicked");
                    break;
                case "Prefab/UI/GangCity/GangSupport":
                    prefab = Kit.Node("GangSupport", null);
                    JobScenes.Wire(prefab.AddComponent<GangSupport>());
                    Kit.Tap("Support", prefab, prefab, "OnSendSupportBtn");
                    Kit.Tap("Close", prefab, prefab, "Hide");
                    break;
            }
        }

        /// <summary>The screens' own prefabs (list rows, cells): templates outside the scene's running objects.</summary>
        static GameObject s_Templates;

        static GameObject Template(string name)
        {
            return Kit.Node(name, s_Templates);
        }

        /// <summary>
        /// A sliding list (UISliderPage) whose rows come from a template made by row(), filled by
        /// target's function; the choice frame is the first child of the rows' parent.
        /// </summary>
        static UISliderPage Slider(string name, GameObject parent, Component target, string function, System.Func<GameObject, Component> row)
        {
            UISliderPage page = Kit.Node(name, parent).AddComponent<UISliderPage>();
            page.SlideNodeParent = Kit.Node("Rows", page.gameObject);
            page.chooseFrame = Kit.Node("Chosen", page.SlideNodeParent);
            page.m_InfoPrefab = Template(name + "Row");
            page.m_InfoPrefab.AddComponent<BoxCollider>().size = new Vector3(400, 40, 1);
            Kit.Add<UIDragObject>("Drag", page.m_InfoPrefab);
            JobScenes.WireAll(row(page.m_InfoPrefab), 1, 1);
            page.targetComm = target;
            page.FunctionName = function;
            return page;
        }

        /// <summary>A gold or diamond figure (Gold) with its label.</summary>
        static Gold Figure(string name, GameObject parent)
        {
            Gold g = Kit.Node(name, parent).AddComponent<Gold>();
            g.Lbl_Gold = Kit.Label("Label", g.gameObject);
            return g;
        }

        // ---- The role's bar: gold, diamonds, stamina (its buy button) and VIP level; alchemy opens from the gold ----
        static void RoleInfo(Hud hud)
        {
            GameObject bar = Kit.Node("RoleInfo", hud.Panel);
            // The widgets are wired before the bar's script wakes (it shows the role at once).
            bar.SetActive(false);
            RoleInfoHall info = bar.AddComponent<RoleInfoHall>();
            info.m_SprLVNum = Kit.Add<UISprite>("Vip1", bar);
            info.m_SprLVNum2 = Kit.Add<UISprite>("Vip2", bar);
            info.m_LabelStamina = Kit.Label("Stamina", bar);
            info.m_MoneyWidget = Figure("Gold", bar);
            info.m_DymondWidget = Figure("Diamond", bar);
            info.m_RedDymondWidget = Figure("RedDiamond", bar);
            Kit.Tap("BuyStamina", bar, bar, "OnBuyStaminaClick");
            bar.SetActive(true);

            // Alchemy: the diamonds it costs and the gold it gives (Dymond2Money), opened by the "+" beside the gold.
            GameObject alchemy = hud.Screen("AlchemyUI");
            Dymond2Money d = alchemy.AddComponent<Dymond2Money>();
            d.m_Dymond = Figure("Diamond", alchemy);
            d.m_Moneny = Figure("Gold", alchemy);
            Kit.Tap("OK", alchemy, alchemy, "OnClickOK");
            Kit.Close(alchemy);
            Kit.Node("AddGold", bar).AddComponent<OpenUICommon>().m_UI = alchemy;
        }

        // ---- VIP: the level pages, the progress to the next level, the recharge button and the pay page ----
        static void Vip(Hud hud, System.Collections.Generic.List<GameObject> shown)
        {
            GameObject vip = hud.Screen("VipUI");
            VipUI vipUI = vip.AddComponent<VipUI>();
            vipUI.m_UIPageController = Kit.Add<UIPageController>("Pages", vip);
            // The screen's prefabs (the level page, the privilege line, the gift cell) wait outside the scene's running objects.
            GameObject prefabs = Kit.Hidden("VipPrefabs", null);
            GameObject page = Kit.Node("VipPage", prefabs);
            VipPageUI pageUI = page.AddComponent<VipPageUI>();
            pageUI.m_LeftTitle = Kit.Label("LeftTitle", page);
            pageUI.m_RightTitle = Kit.Label("RightTitle", page);
            pageUI.m_CostLabel = Kit.Label("Cost", page);
            pageUI.m_ObtainGiftBtn = Kit.ImageTap("ObtainGift", page, page, "OnObtainVipGift").gameObject.AddComponent<UIButtonText>();
            pageUI.m_ObtainGiftBtn.lable = Kit.Label("Label", pageUI.m_ObtainGiftBtn.gameObject);
            // The privilege lines (one a franchise entry of the level) under Info, the gifts under Gifts.
            pageUI.m_VipInfoCon = Kit.Node("Info", page);
            pageUI.m_LeftPrefab = Kit.Node("VipInfoLine", prefabs);
            Kit.Label("Label", pageUI.m_LeftPrefab);
            Kit.Add<UISprite>("Icon", pageUI.m_LeftPrefab);
            pageUI.m_RightPage = Kit.Node("Gifts", page);
            pageUI.m_RightPrefab = Kit.Node("VipGift", prefabs);
            pageUI.m_RightPrefab.AddComponent<VipGiftCell>();
            Kit.Add<UITexture>("Icon", pageUI.m_RightPrefab);
            Kit.Label("Count", pageUI.m_RightPrefab);
            vipUI.m_VipPagePrefab = page;
            vipUI.m_PreButton = Kit.ImageTap("Pre", vip, vip, "OnPrePage").gameObject;
            vipUI.m_NextButton = Kit.ImageTap("Next", vip, vip, "OnNextPage").gameObject;
            vipUI.m_VipText = Kit.Node("VipText", vip);
            vipUI.m_NextVipLevel = Kit.Label("NextVipLevel", vipUI.m_VipText);
            vipUI.m_CrashDiamond = Kit.Label("CrashDiamond", vipUI.m_VipText);
            vipUI.m_expBar = Kit.Slider("Exp", "Bar", vip);
            vipUI.m_ExpLabel = Kit.Label("ExpLabel", vip);
            vipUI.m_VipLevel = Kit.Label("VipLevel", vip);
            Kit.Tap("Cash", vip, vip, "OnCashBtn");
            Kit.Close(vip);
            hud.Opens(Bar.TopRight, "Vip", vip);
            // The pay page that an SDK platform's recharge order opens (Client.DoUINodeShow "PayUI"): the
            // product cells (amount and price labels) and the tips.
            GameObject pay = hud.Screen("PayUI");
            miPayUI payUI = pay.AddComponent<miPayUI>();
            payUI.m_TipsLabel = Kit.Label("Tips", pay);
            GameObject payCell = Kit.Node("Pay0", pay);
            Kit.Label("Amount", payCell);
            Kit.Label("Price", payCell);
            payUI.m_PayCells = new GameObject[] { payCell };
            shown.Add(pay);
        }
    

        // ---- Gang: the gang screen (GangSenceController) with its enter, home, contribute, pray, shop and building screens ----
        static void Gang(Hud hud)
        {
            GameObject ui = hud.Screen("GangUI");
            GangSenceController scene = ui.AddComponent<GangSenceController>();
            GameObject enter = Kit.Node("GangEnter", ui);
            GameObject main = Kit.Node("GangMain", ui);
            scene.GangUIs = new GameObject[] { enter, main, Kit.Node("GangFight", ui), Kit.Node("GangContribute", ui),
                Kit.Node("GangPray", ui), Kit.Node("GangShop", ui), Kit.Node("GangBuilding", ui) };
            Kit.Close(ui);
            hud.Opens(Bar.BottomHorizontal, "Gang", ui);

            // Without a gang: create one (the name typed into CreateGang/Name) or join one from the list.
            GangEnterController e = JobScenes.Wire(enter.AddComponent<GangEnterController>());
            CreatGangUIController create = e.CreateGangUI.AddComponent<CreatGangUIController>();
            create.Inputtext = Kit.Label("Name", e.CreateGangUI).gameObject;
            create.BtnCreate = Kit.Node("OK", e.CreateGangUI);
            e.CreateGangUI.name = "CreateGang";
            GangInfoGetControler list = e.GangInfoPage.AddComponent<GangInfoGetControler>();
            e.GangInfoPage.name = "GangList";
            list.GangJoinButton = Kit.Node("Join", e.GangInfoPage);
            list.gangSelectedBgSprite = Kit.Node("Selected", e.GangInfoPage);
            list.gangTableView = JobScenes.Table<GangTableView>("Gangs", e.GangInfoPage);
            list.gangTableView.eventReceiver = e.GangInfoPage;
            list.gangInfoPerfab = Template("GangItem");
            LKUITableViewCell cell = list.gangInfoPerfab.AddComponent<LKUITableViewCell>();
            cell.cachedCellName = "GangItem";
            cell.cellSize = new Vector2(380, 40);
            JobScenes.Wire(list.gangInfoPerfab.AddComponent<GangInfoController>());
            e.BtnJoin.AddComponent<OpenUICommon>().m_UI = e.GangInfoPage;

            GangHome(main, scene.GangUIs[1]);
            GangContribute(scene.GangUIs[3], main);
            GangPray(scene.GangUIs[4], main);
            GangShop(scene.GangUIs[5]);
            GangBuildings(scene.GangUIs[6], main);
        }

        /// <summary>A switch back to the gang's home screen (its member list is asked again).</summary>
        static void BackHome(GameObject screen, GameObject main)
        {
            Kit.Switch("Back", screen, new GameObject[] { main }, new GameObject[] { screen });
        }

        static void GangHome(GameObject main, GameObject screen)
        {
            GangMainUIcontroller c = main.AddComponent<GangMainUIcontroller>();
            // 0 pray, 1 level up, 2 manage, 3 contribute, 4 other gangs, 5 disband or quit, 6 shop, 7 buildings.
            string[] buttons = { "Pray", "LevelUp", "Manage", "Contribute", "OtherGangs", "Quit", "Shop", "Buildings" };
            c.Btns = new GameObject[buttons.Length];
            for (int i = 0; i < buttons.Length; i++) c.Btns[i] = Kit.Node(buttons[i], main);
            c.QuitOrDisBand = Kit.Label("Label", c.Btns[5]);
            GameObject notice = Kit.Node("Notice", main);
            c.GongGaoInput = notice.AddComponent<UIInput>();
            Kit.Label("Label", notice);
            notice.AddComponent<GangIntroController>().input = c.GongGaoInput;
            // Manage, other gangs and quit drop down from the "More" button.
            c.ChooseBtn = Kit.Node("More", main).AddComponent<GangButtonPopList>();
            c.ChooseBtn.chooseButton = new GameObject[] { c.Btns[2], c.Btns[4], c.Btns[5] };
            c.ChooseBtn.scale_backgroud = Kit.Node("Back", c.ChooseBtn.gameObject).transform;
            c.ChooseBtn.scale_backgroud_back = Kit.Node("BackShadow", c.ChooseBtn.gameObject).transform;
            c.ChooseBtn.init_scale = 1;
            c.ChooseBtn.selectedLabelText = Kit.Label("Label", c.ChooseBtn.gameObject);
            GangMemberInfosGetController members = main.AddComponent<GangMemberInfosGetController>();
            c.MemberInfoUI = Slider("Members", main, members, "GetMemberDataInSliderPage", r => r.AddComponent<GangMemberInfoController>()).gameObject;
            c.PopBtn = Kit.Node("Applicants", main);
            JobScenes.Wire(c);

            // Management: the applicants (approve, reject), the members (kick) and, for the leader, handing the gang over.
            GameObject manage = c.ManagerUI;
            manage.name = "Manage";
            GangManageUIController m = manage.AddComponent<GangManageUIController>();
            GangMessageInfosGetController applicants = manage.AddComponent<GangMessageInfosGetController>();
            m.ApplyUI = Slider("ApplyList", manage, applicants, "OnMessageDataInSliderPage", r => r.AddComponent<GangMessageInfoController>()).gameObject;
            m.GroupUI = Kit.Node("Group", manage);
            GangGroupmainUIController group = m.GroupUI.AddComponent<GangGroupmainUIController>();
            group.BtnKick = Kit.Node("Kick", m.GroupUI);
            GangGroupInfosGetController groupList = m.GroupUI.AddComponent<GangGroupInfosGetController>();
            groupList.GoupMainUI = group;
            groupList.page = Slider("GroupList", m.GroupUI, groupList, "OnGangDataInSliderPage", r => r.AddComponent<GangGroupInfoController>());
            m.GiveUpUI = Kit.Node("GiveUp", manage);
            GangGiveUplistGetController giveUp = m.GiveUpUI.AddComponent<GangGiveUplistGetController>();
            giveUp.GoupMainUI = group;
            giveUp.page = Slider("GiveUpList", m.GiveUpUI, giveUp, "OnGangDataInSliderPage", r => r.AddComponent<GangGiveupInfoController>());
            m.RadioApply = Tab("ApplyTab", manage, m.ApplyUI, m.GroupUI, m.GiveUpUI);
            m.RadioGroup = Tab("GroupTab", manage, m.GroupUI, m.ApplyUI, m.GiveUpUI);
            m.RadioGiveup = Tab("GiveUpTab", manage, m.GiveUpUI, m.ApplyUI, m.GroupUI);
            Kit.Close(manage);
        }

        /// <summary>A tab (radio button) that shows its page and hides the others.</summary>
        static UIRadioButton Tab(string name, GameObject parent, GameObject page, params GameObject[] others)
        {
            GameObject g = Kit.Switch(name, parent, new GameObject[] { page }, others);
            return g.AddComponent<UIRadioButton>();
        }

        static void GangContribute(GameObject screen, GameObject main)
        {
            JobScenes.Wire(screen.AddComponent<GangContributeController>());
            // The last seven donations, one line each.
            GangContriInfosGetControllerr donors = screen.AddComponent<GangContriInfosGetControllerr>();
            donors.infos = new GangContributeInfoController[7];
            for (int i = 0; i < donors.infos.Length; i++) donors.infos[i] = JobScenes.Wire(Kit.Add<GangContributeInfoController>("Donation" + i, screen));
            BackHome(screen, main);
        }

        static void GangPray(GameObject screen, GameObject main)
        {
            GangPrayUIController p = JobScenes.WireAll(screen.AddComponent<GangPrayUIController>(), 1, 7);
            for (int i = 0; i < p.lblPrayInfos.Length; i++) p.lblPrayInfos[i].name = "Prayer" + i;
            p.LightAniUI.AddComponent<TweenScale>().enabled = false;
            BackHome(screen, main);
        }

        static void GangShop(GameObject screen)
        {
            GemBusinessUI shop = screen.AddComponent<GemBusinessUI>();
            // The goods (cells of the exchange, three a row) and the paid refresh.
            shop.m_ShopCellPrefab = Template("GangShopItem");
            JobScenes.Wire(shop.m_ShopCellPrefab.AddComponent<GangShopItemCell>());
            shop.m_RefreshBtn = Kit.Tap("Refresh", screen, screen, "OnRefreshBtn");
            JobScenes.Wire(shop);
            Kit.Close(screen);
        }

        /// <summary>The four buildings a page, each with its skills and the result panel of the chosen one.</summary>
        static void GangBuildings(GameObject screen, GameObject main)
        {
            GangSkillController c = screen.AddComponent<GangSkillController>();
            c.pageController = Kit.Add<UIPageController>("Pages", screen);
            c.pages = new GangSkillPageController[4];
            GameObject[] tabs = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                GangSkillPageController page = Kit.Node("Building" + (i + 1), c.pageController.gameObject).AddComponent<GangSkillPageController>();
                page.pageTab = Kit.Label("Tab", page.gameObject);
                // The skills a building teaches are the Skills rows of its type (11 the hall, which teaches none, to 14).
                page.skill_type = 10 + i + 1;
                // The page's result panel shows its building or the chosen skill, with the upgrade button.
                GangSkillResultController result = JobScenes.WireAll(Kit.Add<GangSkillResultController>("Result", page.gameObject), 1, 1);
                result.ok_btn = Kit.ImageTap("Upgrade", result.gameObject, null, null).gameObject.AddComponent<UIButtonText>();
                result.ok_btn.lable = Kit.Label("Label", result.ok_btn.gameObject);
                page.building = Kit.Node("Building", page.gameObject).AddComponent<GangBuildingController>();
                page.building.building_parts = new GangBuildingNodeDisable[] { Kit.Add<GangBuildingNodeDisable>("Part", page.building.gameObject) };
                page.building.result = result;
                page.skills = new GangSkillIconController[i == 0 ? 0 : 1];
                for (int k = 0; k < page.skills.Length; k++)
                {
                    page.skills[k] = JobScenes.Wire(Kit.Add<GangSkillIconController>("Skill" + k, page.gameObject));
                    page.skills[k].result = result;
                }
                c.pages[i] = page;
                tabs[i] = Kit.Node("Tab" + (i + 1), screen);
                UIRadioLableButton tab = tabs[i].AddComponent<UIRadioLableButton>();
                tab.lable = Kit.Label("Label", tabs[i]);
            }
            c.pageController.pages = System.Array.ConvertAll(c.pages, p => p.gameObject);
            c.pageController.pageBtns = tabs;
            BackHome(screen, main);
        }
    

        // ---- NPC shop (ShopUI): opened by a shop NPC's dialog box (Client.DoUINodeShow "ShopUI"), pages of nine cells whose tap opens the item tool tip with the buy order;
        // one screen, shown and hidden, whose pages ShopUI builds again at each OpenShop ----
        static GameObject Shop(Hud hud, System.Collections.Generic.List<GameObject> shown)
        {
            GameObject ui = hud.Screen("ShopUI");
            GameObject page = Template("ShopPage");
            page.AddComponent<UIDragXPage>();
            GameObject cell = Cell<ShopItemCell>("ShopItem", s_Templates).gameObject;
            JobScenes.Wire(cell.GetComponent<ShopItemCell>());
            ShopUI shop = ui.AddComponent<ShopUI>();
            shop.m_UIPageController = Kit.Add<UIPageController>("Pages", ui);
            shop.m_ShopPagePrefab = page;
            shop.m_ShopCellPrefab = cell;
            shop.m_PreButton = Kit.ImageTap("Pre", ui, ui, "OnPrePage").gameObject;
            shop.m_NextButton = Kit.ImageTap("Next", ui, ui, "OnNextPage").gameObject;
            shop.m_ShopLabel = Kit.Label("ShopLabel", ui);
            shop.m_TitleLabel = Kit.Label("Title", ui);
            Kit.Close(ui);
            shown.Add(ui);
            return ui;
        }
    

        /// <summary>A gift's icon with its count (VipGiftCell shows its content in the tool tip when tapped).</summary>
        static GameObject GiftIcon(GameObject g)
        {
            g.AddComponent<VipGiftCell>();
            Kit.Add<UITexture>("Icon", g);
            Kit.Label("Count", g);
            return g;
        }

        /// <summary>The menu over a player's name (in the friends list or a chat line): add or remove, details, private chat.</summary>
        static GameObject PlayerMenu(GameObject parent)
        {
            GameObject g = Kit.Node("SmallMenu", parent);
            SmallMenuControler m = g.AddComponent<SmallMenuControler>();
            g.AddComponent<CloseExpectTouchThis>();
            GameObject add = Kit.Tap("AddOrDel", g, g, "AddOrDelFriend");
            add.AddComponent<BoxCollider>();
            m.m_AddAndDel = Kit.Label("Label", add);
            GameObject detail = Kit.Tap("Detail", g, g, "ShowFriendDetail");
            detail.AddComponent<BoxCollider>();
            m.m_ShowDetial = Kit.Label("Label", detail);
            Kit.Tap("Chat", g, g, "OnChat");
            return g;
        }

        // ---- J64 friends: the list (a row's tap opens the player menu), a player's details (Client.DoUINodeShow "Playerdetial") ----
        static void Friends(Hud hud, System.Collections.Generic.List<GameObject> shown)
        {
            GameObject ui = hud.Screen("FriendUI");
            FrinedsUIController c = ui.AddComponent<FrinedsUIController>();
            c.ItemHeight = 40;
            c.chatNodeParent = Kit.Node("Friends", ui);
            // The choice frame is the list's first child (the list clears the rows after it).
            c.chooseFrame = Kit.Node("Chosen", c.chatNodeParent);
            c.m_FriendInfoPrefab = Template("FriendRow");
            JobScenes.Wire(c.m_FriendInfoPrefab.AddComponent<FriendInfoController>());
            Kit.Add<UIDragObject>("Drag", c.m_FriendInfoPrefab);
            c.SmallMenuWhenClick = Kit.Node("Menu", ui);
            PlayerMenu(c.SmallMenuWhenClick);
            c.InputNameBox = Kit.Node("InputName", ui);
            Kit.Close(ui);
            hud.Opens(Bar.BottomVertical, "Friends", ui);

            GameObject detail = hud.Screen("Playerdetial");
            JobScenes.Wire(detail.AddComponent<OnePlayerDetailController>());
            Kit.Close(detail);
            shown.Add(detail);
        }

        // ---- J65 chat (ChatMain, "ChatRoomUI"): channel tabs, the lines, the input and send; the GM ticker over it ----
        static void Chat(Hud hud, System.Collections.Generic.List<GameObject> shown)
        {
            GameObject ui = hud.Screen("ChatRoomUI");
            ChatMain chat = ui.AddComponent<ChatMain>();
            chat.input = Kit.Node("Input", ui).AddComponent<UIInput>();
            Kit.Label("Label", chat.input.gameObject);
            Kit.Tap("Send", ui, ui, "OnSend");
            chat.cellRoot = Kit.Node("Lines", ui).transform;
            chat.cellPrefab = Template("ChatLine");
            chat.cellPrefab.AddComponent<BoxCollider>();
            chat.friendPrefab = PlayerMenu(Template("ChatMenu"));
            ChatCellController line = chat.cellPrefab.AddComponent<ChatCellController>();
            line.friendPrefab = chat.friendPrefab;
            JobScenes.Wire(line);
            chat.privateTarget = Kit.Label("PrivateTarget", ui);
            EChannel[] channels = { EChannel.E_CT_World, EChannel.E_CT_Kinght, EChannel.E_CT_Personal };
            chat.pages = new ChatPageRadioData[channels.Length];
            for (int i = 0; i < channels.Length; i++)
            {
                GameObject tab = Kit.Node(channels[i].ToString().Substring(5), ui);
                chat.pages[i] = new ChatPageRadioData();
                chat.pages[i].pageEnum = channels[i];
                chat.pages[i].labelButton = tab.AddComponent<UIRadioLableButton>();
                chat.pages[i].labelButton.lable = Kit.Label("Label", tab);
            }
            // The GM ticker: the title and the scrolling message.
            GameObject ticker = Kit.Node("GMTicker", ui);
            ChatGMTween gm = ticker.AddComponent<ChatGMTween>();
            gm.m_Title = Kit.Label("Title", ticker);
            gm.m_Message = Kit.Label("Message", ticker);
            chat.gmMessage = gm.m_Message;
            Kit.Close(ui);
            GameObject button = hud.Opens(Bar.BottomVertical, "Chat", ui);
            // New lines while the chat is closed light the mark on its button.
            chat.messageEffect = Kit.Hidden("NewMessage", button);
            shown.Add(ui);
        }

        // ---- J66, J72-J75 the reward screen (AwardUI): daily login, PvP, VIP gifts, first recharge, recharge rewards, waiting awards and the gift code, presents ----
        static void Awards(Hud hud)
        {
            GameObject ui = hud.Screen("AwardUI");
            AwardUI award = ui.AddComponent<AwardUI>();
            award.m_UIPageController = Kit.Add<UIPageController>("AwardPageTurnController", ui);
            GameObject pages = award.m_UIPageController.gameObject;
            award.m_PreButton = Kit.ImageTap("Pre", ui, ui, "OnPrePage").gameObject;
            award.m_NextButton = Kit.ImageTap("Next", ui, ui, "OnNextPage").gameObject;
            award.m_LoginLabel = Kit.Node("LoginLabel", ui);

            // Daily login: a button a day of the week, the last one the VIP daily reward.
            GameObject login = AwardPage("LoginPage", pages);
            LoginAwardUI l = login.AddComponent<LoginAwardUI>();
            l.m_ObtainBtns = new GameObject[8];
            for (int i = 0; i < l.m_ObtainBtns.Length; i++)
            {
                GameObject day = Kit.Node(i < 7 ? "Day" + (i + 1) : "VipDay", login);
                if (i < 7) day.AddComponent<LoginAwardCell>().m_BtnIndex = i;
                Kit.Label("Label", Kit.ImageTap("Obtain", day, login, i < 7 ? "OnObtainAward" : "OnVipAward").gameObject);
                l.m_ObtainBtns[i] = day;
            }
            GameObject vip = AwardPage("VipPage", pages);
            VipAwardUI v = vip.AddComponent<VipAwardUI>();
            v.m_ItemList = Kit.Node("Items", vip);
            v.m_upBtn = Kit.ImageTap("Up", vip, vip, "OnScrollUp");
            GameObject recharge = AwardPage("RechargePage", pages);
            GiftAwardUI r = recharge.AddComponent<GiftAwardUI>();
            r.m_type = GiftType.CRASH;
            r.m_ItemList = Kit.Node("Items", recharge);
            GameObject gifts = AwardPage("GiftPage", pages);
            GiftAwardUI g = gifts.AddComponent<GiftAwardUI>();
            g.m_type = GiftType.GIFT;
            g.m_ItemList = Kit.Node("Items", gifts);
            GameObject present = AwardPage("PresentPage", pages);
            PresentAwardUI p = present.AddComponent<PresentAwardUI>();
            p.friendGrid = Kit.Add<UIGrid>("Friends", present).gameObject;
            p.presentGrid = Kit.Add<UIGrid>("Presents", present).gameObject;
            p.friendItemPrefab = Template("PresentFriend");
            p.friendItemPrefab.AddComponent<UIDragObject>();
            JobScenes.Wire(p.friendItemPrefab.AddComponent<FriendItemController>());
            p.presentItemPrefab = Template("Present");
            p.presentItemPrefab.AddComponent<UIDragObject>();
            JobScenes.Wire(p.presentItemPrefab.AddComponent<PresentItemController>());
            present.AddComponent<PresentAwardSwitch>().presentAwardUI = p;
            // Pages in the order AwardUI's tabs turn to (0 login ... 5 gift code), the presents after.
            award.m_UIPageController.pages = new GameObject[] { login, PvpAwardPage(AwardPage("PvPPage", pages)), vip, AwardPage("FirstPage", pages), recharge, gifts, present };
            string[] tabs = { "OnLoginBtnActive", "OnPvPBtnActive", "OnVipBtnActive", "OnFirstBtnActive", "OnGiftBtnActive", "OnPresentBtnActive" };
            System.Collections.Generic.List<GameObject> buttons = new System.Collections.Generic.List<GameObject>();
            foreach (string tab in tabs) buttons.Add(Kit.Tap(tab.Substring(2, tab.Length - 11) + "Tab", ui, ui, tab));
            buttons.Add(Kit.Switch("PresentBtn", ui, new GameObject[] { present }, new GameObject[0]));
            award.m_UIPageController.pageBtns = buttons.ToArray();
            Kit.Close(ui);
            hud.Opens(Bar.TopRight, "Award", ui);
        }

        static GameObject AwardPage(string name, GameObject parent)
        {
            GameObject page = Kit.Node(name, parent);
            page.AddComponent<UIDragXPage>();
            return page;
        }
    

        /// <summary>A sprite animation (BoultAnimation) on its sprite.</summary>
        static BoultAnimation Animation(string name, GameObject parent)
        {
            GameObject g = Kit.Node(name, parent);
            g.AddComponent<UISprite>();
            return g.AddComponent<BoultAnimation>();
        }

        // ---- J76 slot machine ("HappyTigerUI", opened by the activity list): four reels stopped by the handle, three doublings, the VIP quick spin and the award log ----
        static void SlotMachine(Hud hud, System.Collections.Generic.List<GameObject> shown)
        {
            GameObject ui = hud.Screen("HappyTigerUI");
            TigerMachine m = ui.AddComponent<TigerMachine>();
            m.Times = Kit.Node("Times", ui);
            Kit.Label("Label", m.Times);
            m.Award = Kit.Label("Award", ui);
            m.CossBlueDiamondy = Kit.Node("CostDiamonds", ui);
            m.TigerTips = Kit.Add<UIPanel>("Tips", ui);
            // The reels: three cells each, drawn from the Lucky_item rows.
            m.Groups = new GroupMoving[4];
            for (int i = 0; i < m.Groups.Length; i++)
            {
                GameObject reel = Kit.Node("Reel" + i, ui);
                GroupMoving g = reel.AddComponent<GroupMoving>();
                // Its speed up and down a frame, and the slowest it rolls into its last cell.
                g.ASpeed = 50;
                g.DesSpeed = 50;
                g.LimitEnd = 100;
                for (int k = 0; k < g.mImages.Length; k++)
                {
                    g.mImages[k] = Kit.Node("Cell" + k, reel);
                    JobScenes.Wire(g.mImages[k].AddComponent<TigerSpriteController>());
                }
                m.Groups[i] = g;
            }
            m.mTriangle = Kit.Add<SpeedTriangle>("Lights", ui);
            m.mTriangle.left = new UISprite[4];
            m.mTriangle.right = new UISprite[4];
            for (int i = 0; i < 4; i++)
            {
                m.mTriangle.left[i] = Kit.Add<UISprite>("Left" + i, m.mTriangle.gameObject);
                m.mTriangle.right[i] = Kit.Add<UISprite>("Right" + i, m.mTriangle.gameObject);
            }
            // The handle stops the rolling reel; it takes taps only while a reel rolls.
            m.Trigger = Kit.Tap("Handle", ui, ui, "OnStopGroupMove").AddComponent<BoxCollider>();
            m.StartBtnController = Kit.Add<TigerStartBtnController>("Start", ui);
            m.StartBtnController.Target = ui;
            m.StartBtnController.SpriteAnimation = Animation("Animation", m.StartBtnController.gameObject);
            JobScenes.Wire(m.StartBtnController);
            // The three doublings, one after each of the first three reels.
            m.Check = new TigerMachineButtonClick[3];
            for (int i = 0; i < m.Check.Length; i++)
            {
                TigerMachineButtonClick c = Kit.Add<TigerMachineButtonClick>("Double" + i, ui);
                c.transform.localPosition = new Vector3(100 * i, 0, 0);
                c.SpriteAnimation = Animation("Animation", c.gameObject);
                c.eventReceiver = ui;
                m.Check[i] = JobScenes.Wire(c);
            }
            TigerVipStart vip = Kit.Add<TigerVipStart>("VipStart", ui);
            vip.gameObject.AddComponent<UIImageButton>();
            Kit.Label("Label", vip.gameObject);
            vip.Target = m;
            vip.m_Block = Kit.Node("Block", ui).AddComponent<BoxCollider>();
            m.StartBtnController.VipBtn = vip.GetComponent<UIImageButton>();
            TigerAwardLog log = Kit.Add<TigerAwardLog>("Log", ui);
            log.m_CellList = Kit.Node("Lines", log.gameObject);
            Kit.Tap("CloseLog", log.gameObject, log.gameObject, "OnCloseLog");
            Kit.Node("ShowLog", ui).AddComponent<LogClickBtn>().m_Logs = log.gameObject;
            Kit.Close(ui);
            shown.Add(ui);
        }
    

        // ---- J78 achievements (AchiUIController): the first-level types fold out their second-level types, one of which lists its achievements ----
        static void Achievements(Hud hud)
        {
            GameObject ui = hud.Screen("AchiUI");
            AchiUIController c = ui.AddComponent<AchiUIController>();
            c.m_List = Kit.Node("List", ui).transform;
            c.m_AchiPrefab = Template("Achi");
            JobScenes.Wire(c.m_AchiPrefab.AddComponent<AchiOneController>());
            // A second-level type's button: it sends its type to the screen when chosen.
            GameObject type2 = Template("AchiType2");
            type2.AddComponent<UIDragObject>();
            Kit.Add<UISprite>("Background", type2);
            type2.AddComponent<UIRadioLableButton>().lable = Kit.Label("Label", type2);
            c.m_Types = new AchiType1Controller[2];
            for (int i = 0; i < c.m_Types.Length; i++)
            {
                GameObject g = Kit.Node("Type" + (i + 1), ui);
                AchiType1Controller t = g.AddComponent<AchiType1Controller>();
                t.main = c;
                t.bg = Kit.Add<UISprite>("Background", g);
                t.type_collect = Kit.Node("Types", g);
                t.movePanleObject = t.type_collect.transform;
                t.panel = g.AddComponent<UIPanel>();
                t.type2_prefeb = type2;
                t.type2_choosed_data_recv = ui;
                t.type1_space = -60;
                t.type2_start_postion = -40;
                t.type2_space = -40;
                c.m_Types[i] = t;
            }
            Kit.Close(ui);
            hud.Opens(Bar.TopRight, "Achievements", ui);
        }
    

        // ---- J68 the market buttons (MarketBtnController): the treasure market's always, the limited-time and lottery markets' when the server opens them ----
        static void Markets(Hud hud, GameObject shop)
        {
            GameObject bar = Kit.Node("Markets", hud.Panel);
            MarketBtnController c = bar.AddComponent<MarketBtnController>();
            // The limited-time market is the shop's goods of type 5: its button opens the shop with that type.
            GameObject opener = Kit.Node("LimitedOpener", bar);
            OpenMultiUI open = opener.AddComponent<OpenMultiUI>();
            open.m_Reverses = new GameObject[0];
            open.m_Actives = new GameObject[] { shop };
            open.m_UnActives = new GameObject[0];
            open.m_strMethodName = "RefreshUI";
            UIRadioLableButton limited = Kit.Add<UIRadioLableButton>("Limited", bar);
            limited.lable = Kit.Label("Label", limited.gameObject);
            limited.userData = 5;
            limited.userDataRecv_Order = new GameObject[] { opener };
            limited.sendName = "OnClickWithData";
            c.Btns = new GameObject[] { Kit.Node("Treasure", bar), limited.gameObject, Kit.Node("Lottery", bar) };
        }
    }
}
