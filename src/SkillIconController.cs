/*
 * Shows one skill slot, made of an icon image, a level label and an optional lock marker, and
 * keeps the RoleSkillData it shows. Each Set method stores the data, then SetImage replaces the
 * icon with a texture whose material comes from the texture manager. A click or an OnChooseButton
 * message passes the stored data to the result panel and this slot to the passive skill UI, when
 * those are assigned.
 */
using System;
using UnityEngine;

public class SkillIconController : MonoBehaviour
{
    public UISprite icon;
    public UISprite lockIcon;
    public UILabel level;
    public static Color ink_default = Color.white;
    /// <summary>
    /// A quarter-brightness tint for icons whose data reports they cannot be displayed.
    /// </summary>
    public static Color ink_dark = new Color(1.0f * 0.25f, 1.0f * 0.25f, 1.0f * 0.25f, 1f);
    public SkillUpResultController result;

    public RoleSkillData SkillData {
        get { return skill_data; }
    }

    private RoleSkillData skill_data;

    public FairyPassiveSkillUI PassiveSkillUI;
    //  设置技能图片材质
    private UITexture SetImage(string dataName)
    {
        // The sprite's scale and depth are kept so a new texture replacing it sits one depth above
        // it at the same size.
        UISprite s = icon;

        int depth = 0;
        Vector2 vCachedTransformLocalScale = Vector2.zero;

        if (s != null) {

            vCachedTransformLocalScale = s.transform.localScale;
            depth = s.depth + 1;

            UnityEngine.Object.Destroy(s);

        }
        

        // Only this object's x and y scale are reset to 1; z keeps its value.
        Vector3 v = transform.localScale;
        v.x = v.y = 1;
        transform.localScale = v;
        //  判断孩子节点时候有图标，如果有，就换图标
        UITexture texture = GetComponentInChildren<UITexture>();
        // An existing child texture is reused, so the kept depth and scale apply only when a new
        // texture is created.
        if (texture == null) {

            texture = NGUITools.AddWidget<UITexture>(gameObject);
            texture.depth = depth;
            texture.transform.localScale = vCachedTransformLocalScale;

        }


        //  获得技能的材质图片
        
        texture.material = Singleton<TextureMgr>.Instance.GetMaterialSkill(dataName, texture);

        return texture;

    }

    //  设置技能图片
    public void SetIcon(RoleSkillData data)
    {
        this.skill_data = data;

        if (data != null)
        {
            this.level.text = data.skill_level.ToString();

            // 设置图片
            bool bDisplay = data.CanIconDisplay();
            // Icons that the data cannot display get the ink_dark tint instead of white.
            this.SetImage(data.GetIcon()).color = bDisplay ? ink_default : ink_dark;

            //  是否加锁
            if (data.isLock) {
                if (lockIcon != null)
                    lockIcon.gameObject.active = true;
            }else {
                if (lockIcon != null)
                    lockIcon.gameObject.active = false;
            }
        }
    }

    //  主动技能没有等级显示
    public void SetActiveSkillIcon(RoleSkillData data) {
        this.skill_data = data;

        if (data != null)
        {
            this.level.text = "";

            // 设置图片
            bool bDisplay = data.CanIconDisplay();
            this.SetImage(data.GetIcon()).color = bDisplay ? ink_default : ink_dark;

            //  是否加锁
            if (data.isLock)
            {
                if (lockIcon != null)
                    lockIcon.gameObject.active = true;
            }
            else
            {
                if (lockIcon != null)
                    lockIcon.gameObject.active = false;
            }
        }
    }


    //  设置装备的图片
    public void SetEquipSkillIcon(RoleSkillData data)
    {
        this.skill_data = data;
        if (data != null)
        {
            // Equipped slots take clicks; SetDefaultEquipSkillIcon turns the collider off again.
            this.collider.enabled = true;
            this.SetImage(data.GetIcon());
            this.level.text = data.skill_level.ToString();
           
           
        }
    }
    //  设置默认的装备图片
    public void SetDefaultEquipSkillIcon()
    {
        // Clearing skill_data means a later OnChooseButton sends nothing to the result panel from
        // this slot.
        this.SetImage("empty_back_small");
        this.level.text = string.Empty;
        this.collider.enabled = false;
        this.skill_data = null;

    }

    //  让icon的图片是spritename
    public void SetClearIcon(string spritename) {
        this.skill_data = null;
        this.SetImage(spritename);
        if (lockIcon != null)
            lockIcon.gameObject.active = false;
        this.level.text = string.Empty;
    }

    public void OnClick()
    {
        print("OnClick");
        OnChooseButton();
    }

    public void OnChooseButton()
    {
        // Skipped when the slot has no data or no result panel; the passive skill UI is still told
        // of the selection.
        if (skill_data != null && result != null)
        {
            result.SetData(skill_data);
        }

        //  如果是被动技能
        if(PassiveSkillUI != null)
        {
            PassiveSkillUI.SetSelectSill(this);
        }
    }
}
