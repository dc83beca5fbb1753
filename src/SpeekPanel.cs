/*
 * Keeps a pool of speech bubbles keyed by Id and hands them out for new speech. Speek checks the
 * text and duration, then GetInfo picks, in order: the visible bubble already using that id, any
 * hidden bubble, or a new one created under the "UISpeek" object. The bubble's Id is returned so
 * the caller can hide or reuse it later. DestoryAll destroys every bubble and then the panel
 * itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpeekPanel : MonoBehaviour {
  public GameObject Prefab;
  private Dictionary<int, SpeekInfo> m_lSpeekInfos;
  private Transform m_ParentTransform;
  private void Awake() {
    SetParent();
  }
  public int Speek(int id, string context, long time, Transform transformPos, float height, float dir) {
    // Returns 0 when the text is null or empty or the duration is not positive; valid Ids start at
    // 1, so 0 means nothing was shown.
    if (context != null && context != string.Empty && time > 0) {
      SpeekInfo info = GetInfo(id);
      if (info != null) {
        info.Speek(context, time, transformPos, height, dir);
        return info.Id;
      }
    }
    return 0;
  }
  public void SetParent() {
    if (m_ParentTransform == null) {
      m_ParentTransform = GameObject.Find("UISpeek").GetComponent<Transform>();
    }
  }
  public SpeekInfo GetInfo(int id) {
    if (m_lSpeekInfos == null) {
      m_lSpeekInfos = new Dictionary<int, SpeekInfo>();
    }

    // A bubble still showing for this id is reused, so new speech replaces its text.
    if (m_lSpeekInfos.ContainsKey(id)) {
      SpeekInfo info = m_lSpeekInfos[id];
      if (info != null && info.Visible) {
        return info;
      }
    }

    foreach (SpeekInfo info in m_lSpeekInfos.Values) {
      if (info != null && !info.Visible) {
        return info;
      }
    }

    SpeekInfo newInfo = CreateInfo();
    // Each Id is the current count plus one, so Ids run 1, 2, 3 as bubbles are added.
    newInfo.Id = m_lSpeekInfos.Count + 1;
    if (newInfo != null) {
      m_lSpeekInfos.Add(newInfo.Id, newInfo);
    }
    return newInfo;
  }
  /// <summary>
  /// Matches a visible bubble whose followed transform sits at the same x and y. Returns null when
  /// nothing matches or the pool does not exist yet.
  /// </summary>
  public SpeekInfo GetInfo(Transform transformPos) {
    if (m_lSpeekInfos != null) {
      foreach (SpeekInfo info in m_lSpeekInfos.Values) {
        if (info != null && info.Visible) {
          if (info.m_Transform.position.x == transformPos.position.x
            && info.m_Transform.position.y == transformPos.position.y) {
            return info;
          }
        }
      }
    }
    return null;
  }
  /// <summary>
  /// Prefills the pool with count bubbles; a count of zero or less does nothing.
  /// </summary>
  public void InitSpeakInfo(int count) {
    if (count > 0) {
      if (m_lSpeekInfos == null) {
        m_lSpeekInfos = new Dictionary<int, SpeekInfo>();
      }
      for (int i = 0; i < count; i++) {
        SpeekInfo newInfo = CreateInfo();
        newInfo.Id = m_lSpeekInfos.Count + 1;
        if (newInfo != null) {
          m_lSpeekInfos.Add(newInfo.Id, newInfo);
        }
      }
    }
  }
  public SpeekInfo CreateInfo() {
    if (Prefab != null) {
      Transform prefabTransform = Prefab.transform;
      GameObject obj =
        (GameObject)Instantiate(Prefab, prefabTransform.position, prefabTransform.rotation);
      if (m_ParentTransform == null) {
        SetParent();
      }
      if (m_ParentTransform != null) {
        // Setting the parent keeps world scale and rotation, so the prefab's local values are
        // restored afterward.
        obj.transform.parent = m_ParentTransform;
        Vector3 s = prefabTransform.localScale;
        Quaternion q = prefabTransform.localRotation;
        obj.transform.localScale = s;
        obj.transform.localRotation = q;
      }
      return obj.GetComponent<SpeekInfo>();
    }
    return null;
  }
  /// <summary>
  /// Goes through GetInfo(int), so when that id's bubble is not visible it may take, or create,
  /// another bubble and set it hidden.
  /// </summary>
  public void UnVisible(int id) {
    SpeekInfo info = GetInfo(id);
    if (info != null) {
      info.Visible = false;
    }
  }
  public void UnVisible(Transform transformPos) {
    SpeekInfo info = GetInfo(transformPos);
    if (info != null) {
      info.Visible = false;
    }
  }
  public void DestoryAll() {
    if (m_lSpeekInfos != null) {
      foreach (SpeekInfo info in m_lSpeekInfos.Values) {
        if (info != null) {
          Destroy(info.gameObject);
        }
      }
      m_lSpeekInfos.Clear();
    }
    Prefab = null;
    Destroy(gameObject);
  }
}
