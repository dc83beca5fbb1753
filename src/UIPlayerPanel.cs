/*
 * Creates and tracks status widgets for players and monsters, keyed by session id. CreateUIInfo
 * instantiates a big or small prefab under this panel and places it at the next vertical slot. It
 * then gives the widget a material, a name and its life, and registers it. Lookups, hiding and
 * teardown all go through the same dictionary. The slot counters only grow, so widgets take slots
 * in creation order and slots are not reused.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIPlayerPanel : MonoBehaviour
{
    public float[] SmallPositions;
    public float[] BigPositions;
    public Material[] Materials;
    public GameObject BigPrefab;
    public GameObject SmallPrefab;

    int m_iBigIndex = 0;
    int m_iSmallIndex = 0;
    /// <summary>
    /// Created on the first valid CreateUIInfo call; null before that and after DestroyAll.
    /// </summary>
    private Dictionary<long, UIPlayerInfo> m_dPlayers;

    public UIPlayerInfo CreateUIInfo(int type, long session, string name, int level , float life)
    {
        // Returns null for a non-positive session, for a session already registered, or when no
        // prefab exists for the chosen type.
        if (session > 0)
        {
            if (m_dPlayers == null)
            {
                m_dPlayers = new Dictionary<long, UIPlayerInfo>();
            }
            if (!m_dPlayers.ContainsKey(session))
            {
                GameObject obj = null;
                // Type 0 uses the big prefab only if it is assigned; otherwise, and for any other
                // type, the small prefab is used.
                if (type == 0 && BigPrefab != null)
                {
                    UnityEngine.Transform currentTransform = BigPrefab.transform;
                    obj = GameObject.Instantiate(BigPrefab, currentTransform.position, currentTransform.rotation) as GameObject;
                    obj.transform.parent = this.transform;
                    UnityEngine.Vector3 pos = currentTransform.position;
                    // An index past the array end keeps the prefab's own y, and the index advances
                    // anyway; e.g. with two big slots, the third big widget keeps the prefab's y.
                    if (BigPositions != null && m_iBigIndex < BigPositions.Length)
                    {
                        pos.y = BigPositions[m_iBigIndex];
                    }
                    m_iBigIndex++;
                    obj.transform.localPosition = pos;
                    obj.transform.localRotation = currentTransform.rotation;
                    obj.transform.localScale = currentTransform.localScale;
                }
                else
                {
                    if (SmallPrefab != null)
                    {
                        UnityEngine.Transform currentTransform = SmallPrefab.transform;
                        obj = GameObject.Instantiate(SmallPrefab, currentTransform.position, currentTransform.rotation) as GameObject;
                        obj.transform.parent = this.transform;
                        UnityEngine.Vector3 pos = currentTransform.position;
                        if (SmallPositions != null && m_iSmallIndex < SmallPositions.Length)
                        {
                            pos.y = SmallPositions[m_iSmallIndex];
                        }
                        m_iSmallIndex++;
                        obj.transform.localPosition = pos;
                        obj.transform.localRotation = currentTransform.rotation;
                        obj.transform.localScale = currentTransform.localScale;
                    }
                }
                if (obj != null)
                {
                    UIPlayerInfo clip = obj.GetComponent<UIPlayerInfo>();
                    // The material is chosen by how many widgets are already registered, e.g. the
                    // third widget gets Materials[2]; none is set once the array runs out.
                    if (Materials != null && Materials.Length > m_dPlayers.Count)
                    {
                        clip.HeadImg.material = Materials[m_dPlayers.Count];
                    }
                    clip.SetName(level, name);
                    // Passes the same value as both old and new life.
                    clip.SetLife(life,life);
                    clip.ChaImg.gameObject.SetActiveRecursively(false);
                    m_dPlayers.Add(session, clip);
                    return clip;
                }
            }
        }
        return null;
    }

    public void InitDefault()
    {
        // Registers two hidden default widgets under sessions 110 (big) and 119 (small); in each
        // pair of SetMonsterHeadImg calls, the second material replaces the first.
        UIPlayerInfo info = CreateUIInfo(0, 110L, string.Empty,1,1.0f);
        info.SetMonsterHeadImg("Textures/monster/HeadImg/n_head_wugong");
        info.SetMonsterHeadImg("Textures/monster/HeadImg/n_head_fagong");
        info.Visible = false;
        info = CreateUIInfo(1, 119L, string.Empty,1,1.0f);
        info.SetMonsterHeadImg("Textures/monster/HeadImg/boss_head_wugong");
        info.SetMonsterHeadImg("Textures/monster/HeadImg/boss_head_fagong");
        info.Visible = false;
    }

    public Dictionary<long, UIPlayerInfo> PlayerInfos
    {
        // Returns the live dictionary, not a copy; null before any widget is created.
        get { return m_dPlayers; }
    }

    public UIPlayerInfo GetPlayerInfo(long session)
    {
        if (m_dPlayers != null && m_dPlayers.ContainsKey(session))
        {
            return m_dPlayers[session];
        }
        return null;
    }

    public void AllNoDisPlayer()
    {
        if (m_dPlayers != null)
        {
            foreach (UIPlayerInfo info in m_dPlayers.Values)
            {
                if (info != null)
                {
                    info.Visible = false;
                }
            }
        }
    }

    public void DestroyAll()
    {
        if (SmallPositions != null)
        {
            SmallPositions = null;
        }

        if (BigPositions != null)
        {
            BigPositions = null;
        }

        if (BigPrefab != null)
        {
            BigPrefab = null;
        }

        if (SmallPrefab != null)
        {
            SmallPrefab = null;
        }

        // Each widget's DestroyAll destroys its own object before the dictionary is dropped.
        if (m_dPlayers != null)
        {
            foreach (UIPlayerInfo info in m_dPlayers.Values)
            {
                if (info != null)
                {
                    info.DestroyAll();
                }
            }
            m_dPlayers.Clear();
            m_dPlayers = null;
        }

        // Clears the texture of each material in Materials, including materials that were handed
        // to widgets.
        if (Materials != null)
        {
            foreach(Material p in Materials)
            {
                if (p != null && p.mainTexture != null)
                {
                    p.mainTexture = null;
                }
            }
        }
        GameObject.Destroy(this.gameObject);
    }
}
