/*
 * Controls the options screen: a main panel plus account, system and update-info sub-panels. Each
 * open handler shows its sub-panel and hides the main panel only when that sub-panel is assigned.
 * OnEnable and OnBackToMain return to the main panel. Slider and checkbox handlers write into the
 * client's shared SystemConfig. Shake, mute and hide-players settings are saved right away. The
 * two volumes are saved only in OnDisable.
 */
using UnityEngine;


public class OptionsControler : MonoBehaviour
{
    public GameObject MainForm;
	public GameObject AcountForm;
	public GameObject SystemForm;
	public GameObject UpdateInfoForm;
	

	UISlider vol;

    void OnEnable()
    {

        SetMainEnable();

    }

    void OnBackToMain()
    {
       
        SetMainEnable();

    }

    void OnOpenAcount()
    {
        if (AcountForm)
        {
            AcountForm.SetActiveRecursively(true);
           
            MainForm.SetActiveRecursively(false);
			
        }
    }

	/// <summary>
	/// Registers this object's name with the SDK message controller before opening the platform
	/// user center. OnDisable removes the name again.
	/// </summary>
	void OnOpen91()
	{
		PlatformSdkMessageController.SharedInstance().AddMethodGameObjectName(gameObject.name);
		Singleton<PlatformCall>.Instance.Call( "U3dUserCenter" );
	}
	
	/// <summary>
	/// Platform callback by name: leaving the platform quits the game.
	/// </summary>
	private void onLeavePlatform( string msg )
	{
		Singleton<Client>.Instance.QuitGame();
	}

    void OnOpenSystem()
    {
        if (SystemForm)
        {
            SystemForm.SetActiveRecursively(true);

            MainForm.SetActiveRecursively(false);

        }
    }

    void OnOpenUpdateInfo()
    {
        if (UpdateInfoForm)
        {
            UpdateInfoForm.SetActiveRecursively(true);

            MainForm.SetActiveRecursively(false);

        }
    }

    /// <summary>
    /// Hides all three sub-panels and shows the main panel. The helper name suggests it changes
    /// only objects not already in the wanted state.
    /// </summary>
    void SetMainEnable()
    {
        Helper.SetGameObjVisibleIfNot(AcountForm,false);

        Helper.SetGameObjVisibleIfNot(SystemForm,false);

        Helper.SetGameObjVisibleIfNot(UpdateInfoForm,false);

       Helper.SetGameObjVisibleIfNot(MainForm,true);
    }

    void OnChangeVolume(float val)
    {
        // A value of exactly 1 is ignored, so neither the stored volume nor the effect volume
        // changes for it.
        if (val == 1f)
            return;

        Singleton<Client>.Instance.systemConfig.Volume = val;

        Client.DoMusicEffect(val);

   
        Debug.Log(Singleton<Client>.Instance.systemConfig.Volume.ToString());
    }

    void OnChangeBackMusic(float val)
    {
        if (val == 1f)
            return;

		Singleton<Client>.Instance.systemConfig.Backmusic = val;

		BackMusic.Instance.SetSourseVol( val );
    }

    void OnSaveVolume(float val)
    {
        
    }


    void OnCheckHidePlayers(bool hide)
    {
		// Acts only on a real change. The choice is saved as 1 or 0, and the same 1 or 0 is sent
		// to the server.
		if ( Singleton<Client>.Instance.systemConfig.HidePlayers != hide ) {
			Singleton<Client>.Instance.systemConfig.HidePlayers = hide;
			
			PlayerPrefs.SetInt( "HidePlayers",hide?1:0);
			PlayerPrefs.Save();

			CClientSendMessage.SendCityHidden( hide ? 1 : 0 );
		}
    }

    void OnCheckShake(bool shake)
    {
        Singleton<Client>.Instance.systemConfig.Shake = shake;

        PlayerPrefs.SetInt("Shake", shake ? 1 : 0);
		PlayerPrefs.Save();

        Debug.Log("save shake" + Singleton<Client>.Instance.systemConfig.Shake.ToString());
    }

    void OnCheckMute(bool Mute)
    {
        Singleton<Client>.Instance.systemConfig.Mute = Mute;



        
            PlayerPrefs.SetInt("Mute", Mute ? 1 : 0);
			PlayerPrefs.Save();


			// Along with the saved flag, the mute setting is applied to the listener straight
			// away.
			BackMusic.Instance.SetLisetnerMute( Mute );

        Debug.Log("save mute" + Singleton<Client>.Instance.systemConfig.Mute.ToString());
    }


	 void OnDisable() {
		// A volume of 0 is saved as 0.001, because SystemConfig.Init treats a stored 0 as "not
		// set" and resets it to 1. A muted volume therefore stays near silent after restart.
		PlayerPrefs.SetFloat( "Volume", Singleton<Client>.Instance.systemConfig.Volume == 0f ? 0.001f : Singleton<Client>.Instance.systemConfig.Volume );
		PlayerPrefs.SetFloat( "BackMusic", Singleton<Client>.Instance.systemConfig.Backmusic == 0f ? 0.001f : Singleton<Client>.Instance.systemConfig.Backmusic );
		PlayerPrefs.Save();

		PlatformSdkMessageController.SharedInstance().RemoveMethodGameObjectName(gameObject.name);
	}
}
