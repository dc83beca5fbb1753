/*
 * Shows floating damage numbers above game objects and recycles them through a pool. InitCount
 * prefills the pool. Play takes a pooled or new number, places it above the target's sprite and
 * moves it to the active list. Update raises and fades every active number and returns it to the
 * pool once its lifetime passes. DestoryAll destroys the pooled and active objects and then the
 * component's own GameObject.
 */
using System;
using System.Collections.Generic;
using EasyMotion2D;
using UnityEngine;

public class DamageEffect : MonoBehaviour {
  /////////////////////////////////////////////////////////////////////////
  public GameObject m_DamgePrefab;
  /// <summary>
  /// Glyph strings for the bitmap font, indexed by digit 0 to 9.
  /// </summary>
  private string[] m_Nums = { "a", "b", "c", "d", "e", "f", "g", "h", "i", "j" };

  private List<DamageNum> m_Damages = new List<DamageNum>();
  /// <summary>
  /// Rise speed in units per second; m_fTime is the lifetime in seconds.
  /// </summary>
  public float m_fSpeed = 20.0f;
  public float m_fTime = 2f;
  private Queue<DamageNum> m_Cache = new Queue<DamageNum>();
  ////////////////////////////////////////////////////////////////////////
  private void Awake() {}
  private void Update() {
    for (int i = 0; i < m_Damages.Count; i++) {
      float fSpeed = m_fSpeed * Time.deltaTime;
      DamageNum damge = m_Damages[i];
      damge.fCurrentTime += Time.deltaTime;
      Vector3 vPos = damge.obj.transform.position;
      vPos.y += fSpeed;
      damge.obj.transform.position = vPos;
      // Alpha falls linearly: with m_fTime at 2, a number that is 0.5 s old has alpha 0.75.
      damge.renderer.color.a = 1 - damge.fCurrentTime / m_fTime;
      damge.renderer.depth += (int)fSpeed;
      if (damge.fCurrentTime > m_fTime) {
        // Stepping i back after removal keeps the element that shifts into slot i from being
        // skipped; the expired number then goes back to the pool.
        m_Damages.RemoveAt(i);
        i--;
        Cache(damge);
      }
    }
  }
  // Public Method
  /// <summary>
  /// 初始化对象
  /// </summary>
  /// <param name='count'>
  /// 初始化的数量
  /// </param>
  public void InitCount(int count) {
    for (int i = 0; i < count; i++) {
      CreateDamageNum();
    }
  }

  /// <summary>
  /// 创建对象
  /// </summary>
  private void CreateDamageNum() {
    DamageNum damage = new DamageNum();
    damage.obj = (GameObject)Instantiate(m_DamgePrefab);
    damage.renderer = damage.obj.GetComponent<BitmapFontTextRenderer>();
    Cache(damage);
  }

  /// <summary>
  /// 播放伤害特效
  /// </summary>
  /// <param name="damgeNum">
  /// 伤害数值
  /// </param>
  /// <param name="obj">
  /// 挂接对象
  /// </param>
  /// <param name="topCol">
  /// 顶色
  /// </param>
  /// <param name="bottomCol">
  /// 底色
  /// </param>
  public void Play(int damgeNum, GameObject obj, Color topCol, Color bottomCol) {
    DamageNum damage = null;
    // Falls back to a fresh instance when the pool is empty; that instance joins the pool after
    // its first fade.
    if (m_Cache.Count > 0) {
      damage = m_Cache.Dequeue();
      damage.obj.active = true;
      damage.renderer.visible = true;
    } else {
      damage = new DamageNum();
      damage.obj = (GameObject)Instantiate(m_DamgePrefab);
      damage.renderer = damage.obj.GetComponent<BitmapFontTextRenderer>();
    }
    SpriteRenderer objRender = obj.GetComponent<SpriteRenderer>();
    Vector3 vDes = obj.transform.position;
    // Places the number at the target's position, raised by the height of its sprite bounds, so
    // the target must have a SpriteRenderer.
    vDes.y += objRender.boundingAABB.position.height;
    damage.obj.transform.position = vDes;
    damage.renderer.text = TransNumToString(damgeNum);
    damage.renderer.depth = 0;
    // Top corners take topCol and bottom corners take bottomCol, giving a vertical gradient.
    damage.renderer.colorLT = topCol;
    damage.renderer.colorRT = topCol;
    damage.renderer.colorLB = bottomCol;
    damage.renderer.colorRB = bottomCol;
    m_Damages.Add(damage);
  }

  /// <summary>
  /// 将伤害数值转换成字符串
  /// </summary>
  /// <param name="damgeNum">
  /// A <see cref="Int32"/>
  /// </param>
  /// <returns>
  /// A <see cref="System.String"/>
  /// </returns>
  private string TransNumToString(int damgeNum) {
    string value = m_Nums[damgeNum % 10];
    for (int i = damgeNum / 10; i != 0; i = i / 10) {
      value = m_Nums[i % 10] + value;
    }
    return value;
  }

  /// <summary>
  /// 缓存伤害特效
  /// </summary>
  /// <param name="damage"></param>
  private void Cache(DamageNum damage) {
    damage.renderer.visible = false;
    damage.obj.active = false;
    damage.fCurrentTime = 0f;
    m_Cache.Enqueue(damage);
  }
  /// <summary>
  /// 销毁所有缓存
  /// </summary>
  public void DestoryAll() {
    if (this.m_Damages != null) {
      for (int i = 0; i < m_Damages.Count; i++) {
        DamageNum damage = m_Damages[i];
        GameObject.DestroyImmediate(damage.obj);
        damage = null;
        m_Damages[i] = null;
      }
      this.m_Damages.Clear();
      this.m_Damages = null;
    }

    if (this.m_Cache != null) {
      while (m_Cache.Count > 0) {
        DamageNum damage = m_Cache.Dequeue();
        if (damage != null) {
          GameObject.DestroyImmediate(damage.obj);
          damage = null;
        }
      }
      this.m_Cache.Clear();
      this.m_Cache = null;
    }
    GameObject.DestroyImmediate(this.gameObject);
  }

}
