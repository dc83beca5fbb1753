/*
 * Lets the player pick a race for the fairy from three radio buttons. On confirm, it sends that
 * race with the current fairy's ID and hides the window.
 */
using UnityEngine;

public class SpriteEvolveChooseController : MonoBehaviour {
    public UIRadioButton[] m_FairyList;
    /// <summary>
    /// Replaced by the chosen button's user_data; confirm does nothing while it is 0 or when there
    /// is no fairy.
    /// </summary>
    private int m_userSelectRace = 3;
    
    private void OnEnable() {
        m_FairyList[0].user_data = FairyRace.FR_Fire;
        m_FairyList[1].user_data = FairyRace.FR_Lake;
        m_FairyList[2].user_data = FairyRace.FR_Dark;
        m_FairyList[0].check = true;
    }

    void Start() {
    }

    void Update() {
    }

    //  用户选择精灵阶级的种族
    private void OnChoosedButton(object data) {
        m_userSelectRace = (int)data;
    }

    //  取消
    private void OnCancelClick() {
        gameObject.SetActiveRecursively(false);
    }

    //  确定
    private void OnOKClick() {
        if (0 == m_userSelectRace)
            return;

        CFairy mFairy = Client.FairyMgr.GetFairy();
        if (mFairy == null)
            return;

        int fairyId = mFairy.ID;
        CClientSendMessage.SendSpriteStirp(fairyId, m_userSelectRace);
        gameObject.SetActiveRecursively(false);
    }
}
