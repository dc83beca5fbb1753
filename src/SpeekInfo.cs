/*
 * Shows a speech bubble that follows a world transform. Each frame it converts the position from
 * the 2D camera into UI camera space, and it hides itself once its display time has passed on the
 * server clock.
 */
using UnityEngine;

public class SpeekInfo : MonoBehaviour {
  public UILabel UIContext;
  public UISlicedSprite UIBackImg;
  public UISprite UIImg;
  public int Id = 0;
  private long m_lBeginTime = 0;
  private long m_lTime = 0;
  public Transform m_Transform = null;
  private float m_fHeight = 0;
  public Camera uiCamera = null;
  public Camera camera2d = null;
  /// <summary>
  /// Finds the cameras by object name when they are not assigned.
  /// </summary>
  private void Awake() {
    if (uiCamera == null) {
      uiCamera = GameObject.Find("Camera").GetComponent<Camera>();
    }
    if (camera2d == null) {
      camera2d = GameObject.Find("Camera2D").GetComponent<Camera>();
    }
  }
  private void Update() {
    SetPosition();
    // Compares the server milliseconds elapsed since Speek with the duration passed to it.
    if ((Client.GetServerTimeMills() - m_lBeginTime) > m_lTime) {
      Visible = false;
    }
  }

  public void Speek(string context, long time, Transform transformPos, float height, float dir) {
    m_Transform = transformPos;
    m_fHeight = height;
    SetPosition();
    if (UIContext != null) {
      UIContext.text = context;
    }
    if (UIBackImg != null) {
      Vector3 scale = UIBackImg.transform.localScale;
      // Stretches the background to the printed text width times the font size, plus 30.
      scale.x = UIContext.font.CalculatePrintedSize(UIContext.processedText, UIContext.lineSpacingY, UIContext.supportEncoding).x * UIContext.font.size + 30;
      UIBackImg.transform.localScale = scale;
    }
    if (UIImg != null) {
      Quaternion r = UIImg.transform.localRotation;
      r.y = 0;
      if (dir < 0) {
        r.y = 180;
      }
      UIImg.transform.localRotation = r;
    }
    // The start time is taken after setup, so the duration counts from this call.
    m_lTime = time;
    m_lBeginTime = Client.GetServerTimeMills();
    Visible = true;
  }

  public void SetPosition() {
    if (m_Transform != null) {
      Vector3 pos = m_Transform.position;
      pos.y += m_fHeight;
      pos = camera2d.WorldToScreenPoint(pos);
      pos = uiCamera.ScreenToWorldPoint(pos);
      // Depth grows with screen height and with Id, so overlapping bubbles stack. For example, y
      // of 0.5 and Id 3 give 0.053. A y of -1 gives -0.097, which is below the floor, so z becomes
      // 0.0032.
      pos.z = pos.y / 10 + Id / 1000f;
      if (pos.z < 0.0002f) {
        pos.z = 0.0002f + Id / 1000f;
      }
      this.transform.position = pos;
    }
  }
  public bool Visible {
    get {
      return this.gameObject.active;
    }
    set {
      this.gameObject.SetActiveRecursively(value);
    }
  }
}
