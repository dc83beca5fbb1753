// Stand-in for the town's options screen made in the editor: its main form (log out, switch role, quit, GM and forum), the account security page, the system settings with the language list, and the update notes.
using UnityEngine;

namespace PlayerStart
{
    public static partial class Town
    {
        /// <summary>
        /// The options screen (OptionsControler) behind the top-right "Options" button: the main form
        /// opens one form at a time and each form's Back returns to it.
        /// </summary>
        static partial void SystemScreens(Hud hud)
        {
            GameObject options = hud.Screen("Options");
            OptionsControler oc = options.AddComponent<OptionsControler>();
            // The language list reads the scene's Localization: one language file, not in the repository (a blank text).
            Localization languages = options.AddComponent<Localization>();
            TextAsset english = new TextAsset();
            english.name = "English";
            languages.languages = new TextAsset[] { english };
            Kit.Close(options);

            // The main form: the platform buttons (shown by platform), log out, switch role, quit, GM and forum.
            GameObject main = Kit.Node("Main", options);
            oc.MainForm = main;
            OptionsMainUIController om = main.AddComponent<OptionsMainUIController>();
            main.AddComponent<SystemSet>();
            om.BtnAcount = Kit.Tap("Account", main, options, "OnOpenAcount");
            om.Btn91 = Kit.Tap("UserCenter", main, options, "OnOpen91");
            Kit.Label("Label", om.Btn91);
            om.KakaoLogoutBtn = Kit.Tap("SdkLogout", main, main, "OnKakaoLogout");
            om.BtnLogout = Kit.Tap("ExitGame", main, main, "GoLogin");
            Kit.Tap("Logout", main, hud.Panel, "GoLogin");
            Kit.Tap("ChangeRole", main, main, "OnChangePlayer");
            Kit.Tap("Quit", main, main, "OnExitGame");
            Kit.Tap("System", main, options, "OnOpenSystem");
            Kit.Tap("UpdateInfo", main, options, "OnOpenUpdateInfo");
            GameObject gm = Kit.Node("GmInfo", main);
            GmInfoController g = gm.AddComponent<GmInfoController>();
            g.BtnGm = Kit.Node("GM", gm);
            g.BtnDisCuss = Kit.Node("Forum", gm);
            Kit.Label("Label", g.BtnDisCuss);
            g.KakaoUserIDLabel = Kit.Label("UserID", gm);
            Kit.Tap("DeleteAccount", gm, gm, "OnClearRole");

            // The account security page: role, server and account names; bind, change password, the safety web page.
            GameObject account = Kit.Hidden("Security", options);
            oc.AcountForm = account;
            AcountManagerController am = account.AddComponent<AcountManagerController>();
            am.lblName = Kit.Label("RoleName", account);
            am.lblServerNumber = Kit.Label("Server", account);
            am.lblBendName = Kit.Label("AccountName", account);
            am.lblBind = Kit.Label("Label", Kit.Tap("Bind", account, account, "ShowBindUI"));
            Kit.Tap("ChangePassword", account, account, "ShowPwdUI");
            Kit.Tap("SafeAccount", account, account, "OnSafeAccount");
            Kit.Tap("Back", account, options, "OnBackToMain");
            // The pages it opens by name (Client.DoUINodeShow) lie outside the options, which open their forms recursively.
            UINodeShow pages = Kit.Add<UINodeShow>("SecurityPages", hud.Camera);
            pages.m_DisableNodes = new GameObject[] { Prefabs.AccountUI(hud.Camera, null), Prefabs.PasswordUI(hud.Camera) };

            // The system settings: volumes, mute, shake, hiding other players, and the language list.
            GameObject system = Kit.Hidden("SystemSetting", options);
            oc.SystemForm = system;
            SystemSettingUIController ss = system.AddComponent<SystemSettingUIController>();
            ss.VolumeUI = Slider("Volume", system, options, "OnChangeVolume");
            ss.BackMusicUI = Slider("BackMusic", system, options, "OnChangeBackMusic");
            ss.CheckMute = CheckBox("Mute", system, options, "OnCheckMute");
            ss.CheckShake = CheckBox("Shake", system, options, "OnCheckShake");
            ss.CheckHidePlayers = CheckBox("HidePlayers", system, options, "OnCheckHidePlayers");
            GameObject language = Kit.Node("Language", system);
            Kit.Label("Label", language);
            language.AddComponent<LanguageSelection>();
            Kit.Tap("Back", system, options, "OnBackToMain");

            // The update notes of the server list's update info address.
            GameObject notes = Kit.Hidden("UpdateInfo", options);
            oc.UpdateInfoForm = notes;
            notes.AddComponent<UpdateInfoControler>().info = Kit.Label("Info", notes);
            Kit.Tap("Back", notes, options, "OnBackToMain");

            hud.Opens(Bar.TopRight, "Options", options);
        }

        static UISlider Slider(string name, GameObject parent, GameObject receiver, string message)
        {
            UISlider s = Kit.Slider(name, "Bar", parent);
            s.eventReceiver = receiver;
            s.functionName = message;
            return s;
        }

        static GameObject CheckBox(string name, GameObject parent, GameObject receiver, string message)
        {
            GameObject g = Kit.Node(name, parent);
            UICheckBox_Ex c = g.AddComponent<UICheckBox_Ex>();
            c.normalSprite = Kit.Add<UISprite>("Normal", g);
            c.checkSprite = Kit.Add<UISprite>("Checked", g);
            c.eventReceiver = receiver;
            c.functionName = message;
            return g;
        }

        /// <summary>The update notes that the town shows by itself after an update (MessageBox.ShowSingleForm): closing destroys them.</summary>
        static partial void SystemPrefab(string path, ref GameObject prefab)
        {
            if (path != "Prefab/UI/UpdateInfo") return;
            prefab = Kit.Node("UpdateInfo", null);
            prefab.AddComponent<UpdateInfoControler>().info = Kit.Label("Info", prefab);
            Kit.Tap("Close", prefab, prefab, "OnDestroySelf");
        }
    }
}
