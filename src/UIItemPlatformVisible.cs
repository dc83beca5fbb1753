/*
 * On enable, shows the object only if the current platform is listed in visibleDefineList and,
 * when a minimum is set, the VIP level reaches it; any error hides the object.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class UIItemPlatformVisible : MonoBehaviour
{
    public List<PlatformDefine> visibleDefineList;
    /// <summary>
    /// -1 turns off the VIP check; with 3, a VIP level of 3 or more is visible.
    /// </summary>
    public int visibleMinVipLevel = -1;
    private void OnEnable()
    {
        try
        {
            // Matches PingTaiType to PlatformDefine by its name; Enum.Parse throws when no member
            // has that name, which lands in the catch below.
            PlatformDefine define = (PlatformDefine)Enum.Parse(typeof(PlatformDefine), GameDefine.PingTaiType.ToString());
            bool visible = visibleDefineList.Contains(define);
            if (visible && visibleMinVipLevel != -1)
            {
                visible = Client.VipMgr.Vip.Level >= visibleMinVipLevel;
            }
            gameObject.SetActiveRecursively(visible);
        }
        catch (Exception e)
        {
            Debug.LogError("Parse PingTaiType to PlatformDefine caused a error." + e.ToString());
            gameObject.SetActiveRecursively(false);
        }
    }
}
