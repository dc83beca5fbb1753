/*
 * Builds a paged strengthening screen: a first page for the role's Equipment bag, then one page
 * per fairy in GetFairyOrdeyByBag order, each with a turn button, and then jumps to page 0.
 * LoadPage runs on enable and on every sprite update, removing the old pages and turn buttons
 * first. EnterResp relabels only the role's button.
 */
using System.Collections;
using UnityEngine;

public class StrEquipUIController : MonoBehaviour
{
    public UIPageController pageControl;
    public UnityEngine.GameObject strPagePrefeb;
    public UnityEngine.GameObject turnPrefeb;
    public UnityEngine.Transform turnRoot;
    public int pageSize;
    public float turnButtonSpace;

    /// <summary>
    /// Turn button of the role page; cleared at the start of each load and set by
    /// AddRoleStrEquipPage.
    /// </summary>
    private UnityEngine.GameObject roleChoosed;
    void LoadPage() {
        roleChoosed = null;
        pageControl.OnReset();

        NGUITools.RemoveChild(turnRoot);
        NGUITools.RemoveChild(pageControl.transform);

        AddRoleStrEquipPage();

        ArrayList list = Client.FairyMgr.GetFairyOrdeyByBag();
        foreach (CFairy fairy in list) {
            AddSpriteStrEquipPage(fairy);
        }

        pageControl.SimulatorOnClickTurnPageImmediately(0);
    }

    public void OnEnable() {
        LoadPage();

        Client.Instance.EnterResp += SetRoleName;
        Client.Instance.SpriteUPdate += OnSpriteUpdate;
    }

    void OnDisable() {
        Client.Instance.EnterResp -= SetRoleName;
        Client.Instance.SpriteUPdate -= OnSpriteUpdate;
    }

    void AddSpriteStrEquipPage(CFairy fairy) {
        GameObject page, turn;
        UIAddPage.AddOnePage2(pageControl, strPagePrefeb, turnPrefeb, turnRoot, pageSize, turnButtonSpace, out page, out turn);

        page.GetComponent<StrEquipPageMain>().SetData(fairy.BagID);
        page.GetComponent<StrEquipPageMain>().SetAudioData(item_data_changed);

        UILabel lb = turn.GetComponent<UIRadioLableButton>().lable;
        // The fairy's name is wrapped by the label's font to fit the turn button.
        lb.text = lb.font.WrapText(fairy.Name, 5, false, true);

        // Set to the same text for each fairy page, so it stays empty only when there is no fairy.
        mFariyTips.text = CDataMgr.GetText(EClientText.E_CT_3078);
    }

    void AddRoleStrEquipPage() {
        GameObject page, turn;
        UIAddPage.AddOnePage2(pageControl, strPagePrefeb, turnPrefeb, turnRoot, pageSize, turnButtonSpace, out page, out turn);

        page.GetComponent<StrEquipPageMain>().SetData((int)(Bag.Equipment));
        page.GetComponent<StrEquipPageMain>().SetAudioData(item_data_changed);

        roleChoosed = turn;
        SetRoleName();
    }

    void SetRoleName() {
        // Skipped until both the role and the role's turn button exist.
        if (Client.ClientRole != null && roleChoosed!=null) {
            UILabel lb = roleChoosed.GetComponent<UIRadioLableButton>().lable;
            lb.text = lb.font.WrapText(Client.ClientRole.name, 5, false, true);
        }
    }

    void OnSpriteUpdate() {
        LoadPage();
    }

    public AudioClip item_data_changed;

    /// <summary>
    /// 副员界面教育提示
    /// </summary>
    public UILabel mFariyTips;
}
