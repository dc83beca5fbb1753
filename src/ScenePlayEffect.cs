/*
 * Drives an on-screen counter showing attacks done against a total, plus a
 * minutes-seconds-hundredths timer, both drawn with bitmap-font glyphs. The Display methods cache
 * the total, reset the count to zero, make the panel visible and then hide whichever parts do not
 * apply. SetAttackNum and SetTime update the text afterwards.
 */
using UnityEngine;
using EasyMotion2D;

public class ScenePlayEffect : MonoBehaviour {
  public BitmapFontTextRenderer FontNum;
  public SpriteRenderer KilledSp;
  public BitmapFontTextRenderer FontTime;
  private string m_sTotalNum;
  private Camera2D m_Camera2d;
  /// <summary>
  /// There are two glyph tables: plain digits for the timer, and letter glyphs indexed by digit for
  /// the counter.
  /// </summary>
  private string[] m_TimeNums = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };
  private string[] m_Nums = { "a", "b", "c", "d", "e", "f", "g", "h", "i", "j" };
  /// <summary>
  /// Separator glyphs: m_sFenGe1 goes between count and total, m_sFenGe2 after minutes and
  /// m_sFenGe3 after seconds.
  /// </summary>
  private string m_sFenGe1 = "k";
  private string m_sFenGe2 = "c";
  private string m_sFenGe3 = "d";

  public void DisplayAttack(int totalNum) {
    // Values below 10 get "a", the glyph at index 0 of m_Nums, prepended so they show as two
    // digits.
    if (totalNum < 10) {
      m_sTotalNum = "a" + TransNumToString(totalNum, m_Nums);
    } else {
      m_sTotalNum = TransNumToString(totalNum, m_Nums);
    }
    SetAttackNum(0);
    Visible = true;
    // Must come after Visible = true, which turns all three renderers on.
    FontTime.visible = false;
  }
  public void SetAttackNum(int num) {
    string sNum = string.Empty;
    if (num < 10) {
      sNum = "a" + TransNumToString(num, m_Nums);
    } else {
      sNum = TransNumToString(num, m_Nums);
    }
    if (FontNum != null) {
      // Uses m_sTotalNum, which must already have been set by DisplayAttack or DisplayTime(float,
      // int).
      FontNum.text = sNum + m_sFenGe1 + m_sTotalNum;
    }
  }
  public void DisplayTime(float time, int totalNum) {
    SetTime(time);
    Visible = true;
    if (totalNum < 10) {
      m_sTotalNum = "a" + TransNumToString(totalNum, m_Nums);
    } else {
      m_sTotalNum = TransNumToString(totalNum, m_Nums);
    }
    SetAttackNum(0);
    FontNum.visible = false;
    KilledSp.visible = false;
  }
  public void DisplayTime(float time) {
    SetTime(time);
    Visible = true;
    FontNum.visible = false;
    KilledSp.visible = false;
  }
  public void SetTime(float time) {
    if (FontTime != null) {
      // Example: 75.5 s gives 75500 ms, which is 1 minute, 15 seconds and 500 ms. The 500 ms is
      // cut to 50 hundredths, so the output is "01", m_sFenGe2, "15", m_sFenGe3, "50".
      int mitime = (int)(time * 1000);
      int minuts = mitime / (1000 * 60);
      int seconde = mitime % (1000 * 60) / 1000;
      int mill = mitime % (1000 * 60) % 1000;

      string sTime = string.Empty;
      if (minuts < 10) {
        sTime += "0" + TransNumToString(minuts, m_TimeNums) + this.m_sFenGe2;
      } else {
        sTime += TransNumToString(minuts, m_TimeNums) + this.m_sFenGe2;
      }
      if (seconde < 10) {
        sTime += "0" + TransNumToString(seconde, m_TimeNums) + this.m_sFenGe3;
      } else {
        sTime += TransNumToString(seconde, m_TimeNums) + this.m_sFenGe3;
      }
      mill = mill / 10;
      if (mill < 10) {
        sTime += "0" + TransNumToString(mill, m_TimeNums);
      } else {
        sTime += TransNumToString(mill, m_TimeNums);
      }
      FontTime.text = sTime;
    }
  }
  /// <summary>
  /// Builds the string lowest digit first, as in the damage numbers. It returns null when no table
  /// is given and expects num to be non-negative.
  /// </summary>
  private string TransNumToString(int num, string[] values) {
    if (values != null) {
      string value = values[num % 10];
      for (int i = num / 10; i != 0; i = i / 10) {
        value = values[i % 10] + value;
      }
      return value;
    } else {
      return null;
    }
  }
  public bool Visible {
    get {
      return this.gameObject.active;
    }
    set {
      // Runs only on a real change of state. It places the panel 40 units below the top of the 2D
      // camera's view, then sets all three renderers and the whole hierarchy to the new state.
      if (value != this.gameObject.active) {
        if (m_Camera2d == null) {
          m_Camera2d = GameObject.Find("Camera2D").GetComponent<Camera2D>();
        }
        if (m_Camera2d != null) {
          Vector3 vPos = this.transform.position;
          vPos.y = m_Camera2d.transform.position.y + m_Camera2d.screenHeight / 2f - 40f;
          this.transform.position = vPos;
        }
        FontNum.visible = value;
        KilledSp.visible = value;
        FontTime.visible = value;
        this.gameObject.SetActiveRecursively(value);
      }
    }
  }
}
