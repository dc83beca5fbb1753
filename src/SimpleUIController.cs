/*
 * Reports this window's GameObject to the assigned UIViewController as opened on each enable and
 * as closed on each disable.
 */
using UnityEngine;

/// <summary>
/// 每个UI窗口的基类，每个窗口都有OnOpened和OnClosed 回调
/// </summary>
[AddComponentMenu("UI Custom/UIController")]
public class SimpleUIController : MonoBehaviour {

    public UIViewController ui_core_controller;

    void OnEnable() {
        ui_core_controller.OnUIOpened(gameObject);
    }

    void OnDisable() {
      
        ui_core_controller.OnUIClosed(gameObject);
        
    }
}
