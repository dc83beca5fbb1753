/*
 * Each time the system settings panel is shown, copies the current SystemConfig values into the
 * two volume sliders and the mute, shake and hide-players checkboxes. The controls then start from
 * the saved state, not their last on-screen values.
 */
using UnityEngine;

public class SystemSettingUIController : MonoBehaviour {

    public UISlider VolumeUI;
    public UISlider BackMusicUI;
    public GameObject CheckMute;
    public GameObject CheckHidePlayers;
    public GameObject CheckShake;
    void OnEnable()
    {
        VolumeUI.sliderValue = Singleton<Client>.Instance.systemConfig.Volume;

        BackMusicUI.sliderValue = Singleton<Client>.Instance.systemConfig.Backmusic;

        CheckMute.GetComponent<UICheckBox_Ex>().isChecked = Singleton<Client>.Instance.systemConfig.Mute;

        CheckShake.GetComponent<UICheckBox_Ex>().isChecked = Singleton<Client>.Instance.systemConfig.Shake;

        CheckHidePlayers.GetComponent<UICheckBox_Ex>().isChecked = Singleton<Client>.Instance.systemConfig.HidePlayers;
    }
   
}
