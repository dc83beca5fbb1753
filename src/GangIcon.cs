/*
 * A gang cell in the auction panel: clicking it passes this cell to the owning GangAuction through
 * SendMessage. OnEnable resets it to hidden, unselected and grey, and SetEnable switches its
 * sprites between green and grey names and shows or hides the gang name.
 */
using UnityEngine;

public class GangIcon : MonoBehaviour
{
    public UISprite Spr_Select;

    public UISprite Corps;

    public UILabel GangName;

    public GangAuction gAuction;

    public UISprite [] ActiveSpr;
    public UISprite[] ActiveTopSpr;


    public void Select(bool bSel)
    {
        Spr_Select.gameObject.SetActiveRecursively(bSel);
    }

    void OnEnable()
    {
        if (Corps != null)
        {
            Corps.gameObject.SetActiveRecursively(false);
        }
        GangName.gameObject.SetActiveRecursively(false);
        this.Select(false);
        SetEnable(false);
    }

    void OnClick()
    {
        // DontRequireReceiver keeps the call silent if GangAuction has no OnSelectItemCell
        // handler.
        gAuction.gameObject.SendMessage("OnSelectItemCell", this,SendMessageOptions.DontRequireReceiver);
    }

    public void SetEnable(bool bEnable)
    {
        // Sprites are swapped only when ActiveSpr holds exactly three entries. ActiveTopSpr is
        // indexed into a two-name array, so it must hold at most two sprites.
        if (ActiveSpr != null && ActiveSpr.Length == 3)
        {
            string[] spName = new string[3];
            if (bEnable)
            {
                spName[0] = "corps";
                spName[1] = "green_02";
                spName[2] = "green_01";
            }
            else
            {
                spName[0] = "pic_corps_gray";
                spName[1] = "gray_02";
                spName[2] = "gray_01";
            }
            for (int i = 0; i < ActiveSpr.Length;i++ )
            {
                ActiveSpr[i].spriteName = spName[i];
            }

            string[] topspName = new string[2];
            if (bEnable)
            {
                topspName[0] = "sanjiao";
                topspName[1] = "green_02";
            }
            else
            {
                topspName[0] = "sanjiao_gray";
                topspName[1] = "gray_02";
            }
            for (int i = 0; i < ActiveTopSpr.Length; i++)
            {
                ActiveTopSpr[i].spriteName = topspName[i];
            }
        }

        // The gang name is shown or hidden whatever the array sizes are.
        GangName.gameObject.SetActiveRecursively(bEnable);
    }
}
