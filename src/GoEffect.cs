/*
 * Plays the attached Animation with its bitmap-font text shown, then hides and deactivates the
 * object once the animation is no longer playing.
 */
using EasyMotion2D;
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class GoEffect : MonoBehaviour {
  private BitmapFontTextRenderer m_Renderer;
  /// <summary>
  /// Changed only by Play and Stop, so it stays true after the animation ends by itself.
  /// </summary>
  public bool Working = false;
  public void Play() {
	this.gameObject.active = true;
    m_Renderer.visible = true;
    this.animation.Play();
    Working = true;
  }

  public void Stop() {
	this.gameObject.active = false;
    m_Renderer.visible = false;
    this.animation.Stop();
    Working = false;
  }
  private void Awake() {
    // Play and Stop use this cached renderer, so they need Awake to have run first.
    m_Renderer = this.GetComponent<BitmapFontTextRenderer>();
  }

  private void Update() {
    if (!this.animation.isPlaying) {
      m_Renderer.visible = false;
      this.gameObject.active = false;
    }
  }
}
