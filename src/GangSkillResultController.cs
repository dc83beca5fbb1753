/*
 * Holds the widgets of the result panel shared by the building view and the skill icons, and swaps
 * its icon sprite between them. The first SetSkillIcon call stores the building sprite name and
 * scale, which SetBuildingIcon later restores; before that first call, SetBuildingIcon does
 * nothing.
 */
using UnityEngine;
using ProtoBuf;
using net_protocol;

public class GangSkillResultController : MonoBehaviour {
    public UISprite icon;
    public UILabel level;
    public UILabel name;
    public UILabel note;
    public GangBuildingNodeDisable descTitle;
    public Transform descBuildingPos;
    public Transform descSkillPos;
    public UILabel desc;

    public GangBuildingNodeDisable skillRequestNode;
    public UILabel requestLevel;
    public UILabel requestContri;
    public UILabel requestHonor;
    public UILabel currentHonor;
    public UILabel myContri;

    public GangBuildingNodeDisable buildingRequestNode;
    public UILabel levelMax;
    public UILabel requestMoney;
    public UILabel tuanMoney;

    public UIButtonText ok_btn;

    /// <summary>
    /// Stays null until the first skill icon is shown, so it also records whether the building
    /// sprite has been saved yet.
    /// </summary>
    private string buildingIcon = null;
    private Vector3 buildingIconScale = new Vector3(1f, 1f, 0f);

    public void SetSkillIcon(UISprite skillIcon) {
        if (skillIcon == null)
            return;
        
        if (buildingIcon == null) {
            buildingIcon = icon.spriteName;
            buildingIconScale = icon.transform.localScale;
        }

        icon.spriteName = skillIcon.spriteName;
        icon.transform.localScale = skillIcon.transform.localScale;
        icon.MakePixelPerfect();
    }

    public void SetBuildingIcon() {
        if (buildingIcon == null)
            return;

        icon.spriteName = buildingIcon;
        icon.transform.localScale = buildingIconScale;
        icon.MakePixelPerfect();
    }

}
