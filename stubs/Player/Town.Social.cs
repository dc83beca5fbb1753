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
            RoleInfo(hud);
            Vip(hud, shown);
            nodes.m_DisableNodes = shown.ToArray();
        }

        static partial void SocialPrefab(string path, ref GameObject prefab)
        {
        }

        /// <summary>A button that hides its screen (the editor's close button).</summary>
        static GameObject Close(GameObject screen)
        {
            return Kit.Switch("Close", screen, new GameObject[0], new GameObject[] { screen });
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
            Close(alchemy);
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
            Close(vip);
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
    }
}
