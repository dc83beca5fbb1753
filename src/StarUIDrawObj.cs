/*
 * Per-element draw state for a star chart. StarDrawObj wraps a sprite object and an optional
 * effect object. It tints the sprite full or dim and shows or plays the effect animation. StarLine
 * and StarPoint derive from it. StarEffect holds the timing and index state of a running effect
 * sequence. Init must run before SetActive, since SetActive reads the stored sprite object.
 */
using UnityEngine;
using System.Collections.Generic;

public class StarDrawObj
{
    public int Type;
    public bool Active;

    GameObject SpriteObj;
    GameObject EffectSpriteObj;//有效动画特效
    static Color disable_color = new Color(0.25f,0.25f,0.25f,1);
    static Color normal_color = new Color(1,1,1,1);

    /// <summary>
    /// The effect sprite gets depth 1092, one below the main sprite's 1093, so it draws behind.
    /// Each animation name is passed to SetSpriteName in list order.
    /// </summary>
    public void Init(GameObject Obj, GameObject EffectObj, int type, List<string> animName) //ui and effect
    {
        SpriteObj = Obj;
        EffectSpriteObj = EffectObj;
        Type = type;

        UISprite sp = SpriteObj.gameObject.GetComponent<UISprite>();
        if(sp != null)
        {
            sp.depth = 1093;
            sp.MakePixelPerfect();
        }

        UISprite sp2 = EffectSpriteObj.gameObject.GetComponent<UISprite>();
        if(sp2 != null)
        {
            sp2.depth = 1092;
            sp2.MakePixelPerfect();
        }

        BoultAnimation anim = EffectSpriteObj.GetComponent<BoultAnimation>();
        if(anim != null)
        {
            for(int i = 0; i < animName.Count; i ++)
            {
                anim.SetSpriteName(animName[i]);
            }
        }
    }

    /// <summary>
    /// Sets no effect object, so SetActive and the play methods skip the effect for elements set up
    /// this way.
    /// </summary>
    public void Init(GameObject Obj, int depth, int type) //image only
    {
        SpriteObj = Obj;

        UISprite sp = SpriteObj.GetComponent<UISprite>();
        if(sp != null)
        {
            sp.depth = depth;
        }

        Type = type;
    }

    /// <summary>
    /// The effect is hidden on every call, whether enabling or not. Enabling restores a white tint;
    /// disabling darkens the sprite to quarter brightness.
    /// </summary>
    public void SetActive(bool enable)
    {
        Active = enable;
        if(EffectSpriteObj != null)
            EffectSpriteObj.SetActiveRecursively(false);
        UISprite sprite = SpriteObj.GetComponent<UISprite>();
        if(sprite != null)
        {
            if (enable)
            {
                sprite.color = normal_color;
            }
            else
            {
                sprite.color = disable_color;
            }
        }
    }

    public void PlayAnim(bool enable)
    {
        if(EffectSpriteObj != null)
        {
            EffectSpriteObj.SetActiveRecursively(enable);
            EffectSpriteObj.GetComponent<BoultAnimation>().PlayStop();
        }
    }

    /// <summary>
    /// Differs from PlayAnim only by calling Play instead of PlayStop on the effect's animation.
    /// </summary>
    public void PlayAnimUntill(bool enable)
    {
        if (EffectSpriteObj != null)
        {
            EffectSpriteObj.SetActiveRecursively(enable);
            EffectSpriteObj.GetComponent<BoultAnimation>().Play();
        }
    }
}

public class StarLine : StarDrawObj
{}

public class StarPoint : StarDrawObj
{
    public int Size;
    public int idx; // Just for Point
    public Vector3 Pos; //Logical Position
    /// <summary>
    /// This is a separate field from the base class's private SpriteObj, which Init and SetActive
    /// use. Assigning this one does not affect them.
    /// </summary>
    public GameObject SpriteObj;
}

public class StarEffect
{
    public bool Active;
    public float StartTime;
    public float CurTime;
    public int FirstIndex;
    public int LastIndex;
    public int Index;
    public int Type;

    public void Init(bool bActive, int type)
    {
        Active = bActive;
        Type = type;
        // Index -1 matches what SetActive gives for a first index of 0.
        Index = -1;
    }

    public void SetActive(bool bActive, int fisrtIndex, int lastIndex)
    {
        Active = bActive;
        FirstIndex = fisrtIndex;
        LastIndex = lastIndex;
        StartTime = 0.1f;
        CurTime = 0;
        // Index starts one below FirstIndex: a first index of 4 gives 3. The timers restart at
        // StartTime 0.1 and CurTime 0.
        Index = fisrtIndex - 1;
    }
}
