/*
 * Controls the star upgrade panel for the star selected by UI.CurAnimpoint. It shows either a
 * normal view (level, attribute bonuses, success rate and cost) or a resonance view (upgrade
 * progress and two award attributes). An upgrade click sends a level-up request to the server
 * unless the star is already at full level. The server's StarUpgrade reply, handled only while the
 * panel is enabled, updates the client's cached upgrade list and star level and can start the
 * full-upgrade animation. Each view's labels are filled at the moment SetNomalVisible or
 * SetResanceVisible turns that view on.
 */
using System;
using System.Linq;
using UnityEngine;

public class StarUpgradeUIController : MonoBehaviour {

    public UILabel UpZTishiLbl; //升阶提示文字 //

    public UIImageButton UpgradeBtn;
    public UIImageButton UpNextBtn;

    public UILabel[] normalLbl;
    public UILabel[] UpgradeLbl;

    public delegate void OnNextBtnClick();

    private OnNextBtnClick mCallBack;

    public StarUI UI;

    /// <summary>
    /// Forces the root active and hides every active child, so the panel starts with neither view
    /// shown.
    /// </summary>
    void Awake() {
        if (!gameObject.active) {
            gameObject.SetActiveRecursively(true);
        }

        for (int i = 0; i < transform.GetChildCount(); i++) {
            if (transform.GetChild(i).gameObject.active) {
                transform.GetChild(i).gameObject.SetActiveRecursively(false);
            }
        }
    }

    // Use this for initialization
    void OnEnable() {
        // The handler is subscribed per enable and removed on disable, so replies that arrive
        // while the panel is disabled are not applied.
        Singleton<Client>.Instance.StarUpgrade += OnStarUpgrade;
    }

    void OnDisable() {
        Singleton<Client>.Instance.StarUpgrade -= OnStarUpgrade;
    }

    // Update is called once per frame
    void Update() {



    }


    public void SetNextBtnHandle(OnNextBtnClick callback) {
        mCallBack = callback;
    }

    void OnStarUpgrade(net_protocol.PBStar data) {

        // count reaches the list length only when no entry matches star_id. In that case the reply
        // is appended; otherwise it replaces the matching entry in place.
        int count = 0;
        for (int i = 0; i < Client.StarMgr.StarUpgradeList.Count; i++) {
            if (Client.StarMgr.StarUpgradeList[i].star_id == data.star_id) {
                Client.StarMgr.StarUpgradeList[i] = data;
                break;
            }
            count++;
        }

        if (count == Client.StarMgr.StarUpgradeList.Count) {
            Client.StarMgr.StarUpgradeList.Add(data);
        }

        // starlist is indexed up to the star table's record count, so it needs at least that many
        // entries.
        int index = CDataMgr.Star.GetRecordCount();
        System.Collections.ArrayList starlist = Client.StarMgr.GetStarList();
        for (int i = 0; i < index; i++) {
            Star star = (Star)starlist[i];
            // A reply whose level equals the level already held, for a star at full level, means the
            // star could not rise any further, so the "already full" tip is shown before the level is stored.
            if (data != null && star.GetNumber() == data.star_id) {
                //触发全满 //
                if (star.StarLevel == data.level && Client.StarMgr.BeFullLevel(data.star_id)) {
                    //已经满级了 不能升阶 //
                    Client.DoTishiCentre(0, CDataMgr.GetText(7063), 1);
                }

                star.StarLevel = data.level;
                break;
            }
        }

        // The animation plays only when the reply concerns the star currently shown and that star
        // is now at full level.
        if (UI.CurAnimpoint == data.star_id && Client.StarMgr.BeFullLevel(data.star_id)) {
            UI.PlayFullUpgradeAnimation(data.star_id);
        }
    }

    void OnStarUpgradeBtn() {

        //判断是否已经达到满级 //
        if (Client.StarMgr.BeFullLevel(UI.CurAnimpoint)) {
            Client.DoTishiCentre(0, CDataMgr.GetText(7062), 2);
            return;
        }

        // The request carries only the star id. The new level arrives later through OnStarUpgrade.
        net_protocol.PBInt data = new net_protocol.PBInt();
        data.int_value = UI.CurAnimpoint;
        Client.NetWork.SendNetMessage<net_protocol.PBInt>(NetOpcodes_C2SEnum.C2S_CONSTELLATION_STAR_LEVELUP, data);

    }

    void OnStarNextBtn() {
        // mCallBack is whatever SetNextBtnHandle last stored; with none set the click does
        // nothing.
        if (mCallBack != null) {
            mCallBack();
        }
    }

    /// <summary>
    /// Shows or hides the normal labels together with both buttons. The data is refreshed only when
    /// showing.
    /// </summary>
    public void SetNomalVisible(bool bShow) {
        foreach (UILabel lbl in normalLbl) {
            lbl.gameObject.SetActiveRecursively(bShow);
        }

        UpgradeBtn.gameObject.SetActiveRecursively(bShow);
        UpNextBtn.gameObject.SetActiveRecursively(bShow);
        if (bShow) {
            InitNorLblData();
        }

    }

    void InitNorLblData() {
        Star data = Client.StarMgr.GetStar(UI.CurAnimpoint);
        // This GetType is Star's own int-returning method. Its value keys the StarAward table and
        // the StarMgr attribute lookups.
        int att = data.GetType();

        // normalLbl is read by fixed slots up to 15, so the inspector array needs at least 16
        // labels in the expected order.
        normalLbl[15].text = string.Format("{0}", Client.StarMgr.GetStone());

        WDBSheetLine fileLine = CDataMgr.StarAward.GetData(att);
        if (fileLine != null) {
            int func = fileLine.GetData<int>((int)CStarAwardTableField.Attribute);
            string name = GetFunctionName(func);
            normalLbl[10].text = string.Format("{0}+{1}", name, Client.StarMgr.GetAllGet(att));
        }

        fileLine = CDataMgr.Star.GetData(UI.CurAnimpoint);
        if (fileLine != null) {
            Int32 func = fileLine.GetData<Int32>((int)CStarTableField.Level_1);
            string name = GetFunctionName(func);
            Int32 atrNum = Client.StarMgr.GetAllUpgradeAttr(att, true);
            normalLbl[7].text = string.Format("{0}+{1}", name, atrNum);

            func = fileLine.GetData<Int32>((int)CStarTableField.Level_2);
            name = GetFunctionName(func);
            atrNum = Client.StarMgr.GetAllUpgradeAttr(att, false);
            normalLbl[8].text = string.Format("{0}+{1}", name, atrNum);

            #region 等级 //
            int level = (int)data.StarLevel;

            string txt = string.Format("{0}", level);
            // NGUI colour tags: [rrggbb] starts a colour and [-] ends it. The level always gets
            // the first colour, and "/max" gets the second colour only at full level. For example,
            // level 3 of 10 shows "[00ff00]3[-]/10".
            string color = string.Format("[{0:s}]{1:s}{2:s}", "00ff00", txt, "[-]");

            int MaxLevel = fileLine.GetData<Int32>((int)CStarTableField.StarLevel);
            string txt2 = string.Format("/{0}", MaxLevel);

            if (Client.StarMgr.BeFullLevel(UI.CurAnimpoint)) {
                string color2 = string.Format("[{0:s}]{1:s}{2:s}", "ffff00", txt2, "[-]");
                normalLbl[13].text = color + color2;
            } else {
                normalLbl[13].text = color + txt2;
            }
            #endregion

            // Bonuses are shown for the next level, so the multiplier is level + 1 until the
            // maximum, where it stays at MaxLevel. With Level_1_1 = 5, level 3 of 10 shows +20 and
            // level 10 of 10 shows +50.
            int magnification = (level == MaxLevel) ? MaxLevel : level + 1;

            #region 星耀槽上 限 //
            Int32 additional = magnification * (fileLine.GetData<Int32>((int)CStarTableField.Level_1_1));
            name = GetFunctionName(fileLine.GetData<Int32>((int)CStarTableField.Level_1));
            // A negative effect id in the table means the star has no such attribute, so its label
            // is hidden instead of filled.
            if (fileLine.GetData<Int32>((int)CStarTableField.Level_1) < 0) {
                normalLbl[5].gameObject.SetActiveRecursively(false);    //这个等级不能继续涨活力 //
            } else if (level == MaxLevel) {
                string txt1 = string.Format("{0}+{1}",
                    name,
                    additional);
                normalLbl[5].text = string.Format("[{0:s}]{1:s}{2:s}", "ffff00", txt1, "[-]");
            } else {
                normalLbl[5].text = string.Format("{0}+{1}", name, additional);
            }
            #endregion

            #region 星力 //
            magnification = (level == MaxLevel) ? MaxLevel : level + 1;
            additional = magnification * (fileLine.GetData<Int32>((int)CStarTableField.Level_2_1));
            name = GetFunctionName(fileLine.GetData<Int32>((int)CStarTableField.Level_2));
            if (fileLine.GetData<Int32>((int)CStarTableField.Level_2) < 0) {
                normalLbl[6].gameObject.SetActiveRecursively(false);    //这个等级不能继续涨活力 //
                normalLbl[8].gameObject.SetActiveRecursively(false);
            } else if (level == MaxLevel) {
                string txt1 = string.Format("{0}+{1}",
                    name,
                    additional);
                normalLbl[6].text = string.Format("[{0:s}]{1:s}{2:s}", "ffff00", txt1, "[-]");
            } else {
                normalLbl[6].text = string.Format("{0}+{1}", name, additional);
            }
            #endregion

            #region 成功率(起始百分比-每级失败概率*当前等级)//
            // Pro1 and Pro2 are in ten-thousandths, so the result is a percentage. For example,
            // Pro1 8000, Pro2 500 and level 2 give (8000 - 1000) / 10000 * 100 = 70. Pro3 / 100
            // sets the lowest rate shown.
            float rate = (data.GetPro1() - data.StarLevel * data.GetPro2()) / 10000.0f * 100;
            if (rate < (data.GetPro3() / 100)) {
                rate = data.GetPro3() / 100;
            }
            string text = string.Format("{0}%", rate);

            Int32 addAtrfProp = Client.StarMgr.GetRateInStarUpgradeList(UI.CurAnimpoint);
            // A positive extra rate from the upgrade list, also in ten-thousandths, is appended in
            // the level colour. For example, 500 shows " +5%".
            if (addAtrfProp > 0) {
                rate = ((float)addAtrfProp / 10000.0f) * 100;
                string txt3 = string.Format(" +{0}%", rate);
                string color2 = string.Format("[{0:s}]{1:s}{2:s}", "00ff00", txt3, "[-]");
                normalLbl[0].text = text + color2;
            } else {
                normalLbl[0].text = text;
            }
            #endregion

            #region 消耗的星座 //
            Int32 resis = fileLine.GetData<Int32>((int)CStarTableField.StarCord);
            normalLbl[3].text = string.Format("{0}", resis);
            #endregion

            // At full level the first four normal labels, which include the rate in slot 0 and the
            // cost in slot 3, are hidden.
            if (Client.StarMgr.BeFullLevel(UI.CurAnimpoint)) {
                for (int i = 0; i < 4; i++) {
                    normalLbl[i].gameObject.SetActiveRecursively(false);
                }
            }

        }
    }

    /// <summary>
    /// Resolves an effect id to the name in column 1 of the PublicEffects table, or an empty string
    /// when the id has no row.
    /// </summary>
    string GetFunctionName(int func) {
        string name = string.Empty;
        WDBSheetLine fileLine = CDataMgr.PublicEffects.GetData(func);
        if (fileLine != null) {
            name = fileLine.GetData<string>(1);
        }

        return name;
    }

    public void SetResanceVisible(bool bShow) {

        foreach (UILabel lbl in UpgradeLbl) {
            lbl.gameObject.SetActiveRecursively(bShow);
        }

        if (bShow) {
            InitResanceData();
        }

    }

    void InitResanceData() {
        Star data = Client.StarMgr.GetStar(UI.CurAnimpoint);

        #region 星辉 //
        int att = data.GetType();
        // bFull drives the full-state colour on the progress and on both attributes. At the end it
        // also hides the first four normal labels and both buttons.
        bool bFull = Client.StarMgr.BeFullUpgrade(att);
        string numStr = string.Format("{0} ", Client.StarMgr.GetCurUpgradeNum(att, true));
        string numColor = string.Format("[{0:s}]{1:s}{2:s}", "00ff00", numStr, "[-]");

        string numStr2 = string.Format("/{0}", Client.StarMgr.GetCurUpgradeNum(att, false));
        if (bFull) {
            string numColor2 = string.Format("[{0:s}]{1:s}{2:s}", "ffff00", numStr2, "[-]");
            UpgradeLbl[4].text = numColor + numColor2;
        } else {
            UpgradeLbl[4].text = numColor + numStr2;
        }
        #endregion

        // att needs a StarAward row here, since fileLine is read without a null test.
        WDBSheetLine fileLine = CDataMgr.StarAward.GetData(att);
        #region 属性1 //
        Int32 func = fileLine.GetData<Int32>((int)CStarAwardTableField.Attribute1);
        string name = GetFunctionName(func);
        Int32 addAtrnum = fileLine.GetData<Int32>((int)CStarAwardTableField.Award1);
        if (func < 0) {
            UpgradeLbl[1].gameObject.SetActiveRecursively(false);  //没有属性 //
        } else if (bFull) {
            string txt = string.Format("{0}+{1}", name, addAtrnum);
            UpgradeLbl[1].text = string.Format("[{0:s}]{1:s}{2:s}", "ffff00", txt, "[-]");
        } else {
            UpgradeLbl[1].text = string.Format("{0}+{1}", name, addAtrnum);
        }
        #endregion

        #region 属性2 //
        func = fileLine.GetData<Int32>((int)CStarAwardTableField.Attribute2);
        name = GetFunctionName(func);
        addAtrnum = fileLine.GetData<Int32>((int)CStarAwardTableField.Award2);
        if (func < 0) {
            UpgradeLbl[2].gameObject.SetActiveRecursively(false);  //没有属性 //
        } else if (bFull) {
            string txt = string.Format("{0}+{1}", name, addAtrnum);
            UpgradeLbl[2].text = string.Format("[{0:s}]{1:s}{2:s}", "ffff00", txt, "[-]");
        } else {
            UpgradeLbl[2].text = string.Format("{0}+{1}", name, addAtrnum);
        }
        #endregion

        if (bFull) {
            for (int i = 0; i < 4; i++) {
                normalLbl[i].gameObject.SetActiveRecursively(false);
            }
            UpgradeBtn.gameObject.SetActiveRecursively(false);
            UpNextBtn.gameObject.SetActiveRecursively(false);
        }
    }
}
