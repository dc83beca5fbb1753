/*
 * Holds an array of sprites that Equip uses as a body or weapon set, paired with another set by
 * array position. Exist compares references, while Find compares names and returns the first
 * match. Remove and Add rebuild the array, so each call allocates a new one.
 */
using UnityEngine;
using EasyMotion2D;
using System.Collections.Generic;

public class EquipAsset : ScriptableObject
{
    public EasyMotion2D.Sprite[] m_Sprites;

    public bool Exist(EasyMotion2D.Sprite sp)
    {
        if (m_Sprites != null)
        {
            foreach (EasyMotion2D.Sprite uis in m_Sprites)
            {
                if (uis == sp)
                    return true;
            }
        }
        return false;
    }

    public EasyMotion2D.Sprite Find(string strName)
    {
        if (m_Sprites != null)
        {
            foreach (EasyMotion2D.Sprite uis in m_Sprites)
            {
                if (uis.name == strName)
                    return uis;
            }
        }
        return null;
    }

    /// <summary>
    /// Removes only the first occurrence. If the sprite is absent, the contents stay the same but
    /// the array is still replaced.
    /// </summary>
    public void Remove(EasyMotion2D.Sprite sp)
    {
        if (m_Sprites == null)
            return;

        List<EasyMotion2D.Sprite> lists = new List<EasyMotion2D.Sprite>();
        foreach (EasyMotion2D.Sprite uis in m_Sprites)
        {
            lists.Add(uis);
        }
        lists.Remove(sp);
        m_Sprites = lists.ToArray();
    }

    /// <summary>
    /// A null array becomes a one-element array; duplicate sprites are allowed.
    /// </summary>
    public void Add(EasyMotion2D.Sprite sp)
    {
        List<EasyMotion2D.Sprite> lists = new List<EasyMotion2D.Sprite>();
        if (m_Sprites != null)
        {
            foreach (EasyMotion2D.Sprite uis in m_Sprites)
            {
                lists.Add(uis);
            }
        }
        lists.Add(sp);
        m_Sprites = lists.ToArray();
    }
}
