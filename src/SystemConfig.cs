/*
 * Holds the player's audio and display settings for the client. Init loads them from PlayerPrefs.
 * Options handlers change the properties, and they save values separately.
 */
using UnityEngine;

public class SystemConfig
{
	/// <summary>
	/// Never loaded by Init; only set through the property, starting as false.
	/// </summary>
	bool mHidePlayers;
	float mVolume = 1f;
	float mBackMusic = 1f;
	bool mMute = true;
	bool mShake = true;
	
	public void Init()
	{
		mVolume = PlayerPrefs.GetFloat( "Volume" );
		// A stored 0 also means the key is missing, so it is treated as unset: 1 is written back
		// and used.
		if (mVolume == 0f)
		{
			PlayerPrefs.SetFloat( "Volume",1f );
			mVolume = 1f;
		}
		
		mBackMusic = PlayerPrefs.GetFloat( "BackMusic" );
		if (mBackMusic == 0f)
		{
			PlayerPrefs.SetFloat( "BackMusic",1f );
			mBackMusic = 1f;
		}
		
		// A missing key reads as 0, so mute and shake load as false on first run, not their true
		// defaults.
		mMute = PlayerPrefs.GetInt("Mute")==0?false:true;
		
		mShake = PlayerPrefs.GetInt("Shake")==0?false:true;

		Debug.Log("load config data");
			
		// The loaded mute state is applied to the listener at once.
		BackMusic.Instance.SetLisetnerMute( mMute );
	}
	

	public float Volume
	{
		get{return mVolume;}
		set{mVolume = value;}
	}
	
	public float Backmusic
	{
		get{return mBackMusic;}
		set{mBackMusic = value;}
	}
	
	public bool HidePlayers
	{
		get{return mHidePlayers;}
		set{mHidePlayers = value;}
	}
	
	public bool Mute
	{
		get { return mMute; }
		set { mMute = value; }
	}

    public bool Shake
    {
        get { return mShake; }
        set { mShake = value; }
    }
}
