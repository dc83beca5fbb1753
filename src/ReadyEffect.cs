/*
 * Plays a one-shot ready animation loaded from a bundle. When the clip's length has elapsed, it
 * sends a named message to a receiver and destroys its own GameObject.
 */
using UnityEngine;
using System;
using EasyMotion2D;

public class ReadyEffect : MonoBehaviour {
  public UnityEngine.GameObject receiver = null;
  public string function = null;
  private float fTime;
  private float fCurrentTime = 0f;
  private bool playing = false;
  public static string m_effectName = "Effects/UI/fx_ui_ready";
  /// <summary>
  /// 播放
  /// </summary>
  public void Play(string handler) {
    SpriteAnimation sa = GetComponent<SpriteAnimation>();
    if (sa == null) {
      return;
    }
    SpriteAnimationClip saClip = Singleton<Client>.Instance.BundleManager.LoadBundleResource(BundleManager.GetDownLoadAssetPath(m_effectName), string.Empty, true, typeof(UnityEngine.Object)) as SpriteAnimationClip ;
    if (saClip == null) {
      return;
    }
    sa.AddClip(saClip);
    sa.StopAll();
    fTime = saClip.length;
    playing = true;
    fCurrentTime = 0f;
    function = handler;
    sa.Play(saClip.name);
  }
  private void LateUpdate() {
    if (!playing) {
      return;
    }
    fCurrentTime += Time.smoothDeltaTime;
    // A clip with a length of zero or less never triggers the message or the destroy.
    if (fTime > 0f && fCurrentTime >= fTime) {
      if (receiver != null && function != null) {
        receiver.SendMessage(function);
      }
      Destroy(gameObject);
      playing = false;
    }
  }
}
