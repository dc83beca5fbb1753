/*
 * Runs the character creation screen. On enable, the three profession buttons are wired to report
 * their index as OnChooseProfession, and the Client's role list and random name events are
 * subscribed; OnDisable removes both and stops the voice. Choosing a profession swaps the flag
 * texture, sprite, name and description texts and plays its clip. OnCreateRole sends the entered
 * name with the chosen index. A random name request hides its button until OnRandomName fills the
 * field and shows the button again.
 */
using System;
using System.Text;
using System.Xml.Serialization;


using UnityEngine;

public class CreateRoleUIController : MonoBehaviour
{
    public Color[] professionColor;

    public string[] professionFlag;
    public string[] professionName;
    public string[] avatar_resource;

    public UIRadioScaleButton[] chooseProfession;
    public UITexture flag;
    private Material mflagM;

    public UISprite input;
    public UILabel input_data;
    public UISprite avatar;
    public UILabel profession_name_label;
    public UILabel profession_desc_lable;
    public GameObject back;

    private int oldProfession;
    public AudioClip[] professionClip;
    public AudioSource speak;
    private string[] musicFile = { "Assets/Resources/Music/play/DescriptionApprentice.MP3", 
								   "Assets/Resources/Music/play/DescriptionHuntress.MP3", 
								   "Assets/Resources/Music/play/DescriptionSquire.MP3"};

    public GameObject RandomName;

	//initialize
    void Awake()
    {
        flag.depth = 1;
        flag.pivot = UIWidget.Pivot.Top;
        // Text 8359 fills the name field, or an empty string when the lookup returns null.
        string inputstr = CDataMgr.GetText(8359);
        input_data.text = (inputstr == null) ? string.Empty : inputstr;
    }

    void Start()
    {
        Button.SetDelegateToButton(RandomName, SendGetRandomName);
    }

    void SendGetRandomName()
    {
		CClientSendMessage.SendGetRandomName();
		
		RandomName.active = false;
    }

    void OnEnable()
    {
        oldProfession = 3;
		
        // Each of the first three buttons gets its index, this object as receiver and
        // OnChooseProfession as the message name.
        for (int i = 0; i < 3; ++i)
        {
            chooseProfession[i].user_data = i;
            chooseProfession[i].user_data_recvs = new GameObject[1];
            chooseProfession[i].user_data_recvs[0] = this.gameObject;
            chooseProfession[i].user_data_send_name = "OnChooseProfession";
        }
        chooseProfession[0].SendMessage("OnChooseButton");
        Singleton<Client>.Instance.RoleListUpdate += new Client.OnRoleListUpdate(OnRoleListUpdate);
		Singleton<Client>.Instance.GetRandomName += new Client.OnGetRandomName(OnRandomName);
		
		InitAudioClip(musicFile[0]);
    }
	void InitAudioClip(string str)
	{
		 // Fetches the clip by path through the Client's BundleManager and passes the path as user
		 // data; InitCallback plays the result only if it is an AudioClip.
		 Singleton<Client>.Instance.BundleManager.DownLoadMp3(str,InitCallback,str);
	}
	
	void InitCallback(UnityEngine.Object obj,System.Object userData)
	{
		AudioClip aa = obj as AudioClip;
		if (aa != null)
		{
			speak.clip = aa;
			speak.Play();
		}
	}

	/// <summary>
	/// The clip index does not follow method order: Fighter uses 0, Assassin 1 and Enchater 2.
	/// </summary>
	void PlayFighterMusic()
	{
		InitAudioClip(musicFile[0]);
	}
	
	void PlayEnchaterMusic()
	{
		InitAudioClip(musicFile[2]);
	}
	
	void PlayAssassinMusic()
	{
		InitAudioClip(musicFile[1]);
	}
    void OnDisable()
    {
        Singleton<Client>.Instance.RoleListUpdate -= new Client.OnRoleListUpdate(OnRoleListUpdate);
		Singleton<Client>.Instance.GetRandomName -= new Client.OnGetRandomName(OnRandomName);
		
		if(speak != null){
			speak.Stop();
			speak.clip=null;
		}
    }
	
	//Choose	a	kabbage...	I	mean	profession
	void OnChooseProfession(System.Object data)
	{
        // data is the button index; the texts come from CDataMgr ids offset by it, so index 2
        // gives name 1008, description 1052 and texture create2. A new material is made on each
        // choice.
        oldProfession = (int)data;
        flag.depth = 1;
		flag.material = new Material(UnityEngine.Resources.Load("Material/BattleMap") as Material);
		flag.material.mainTexture = UnityEngine.Resources.Load("Textures/role/roleCreate/create" + oldProfession) as Texture2D;
		
        input.spriteName = professionName[oldProfession];
        input.MakePixelPerfect();
        profession_name_label.text = CDataMgr.GetText(oldProfession + 1006);
        profession_name_label.color = professionColor[oldProfession];
        profession_desc_lable.text = CDataMgr.GetText(oldProfession + 1050);
		speak.clip = professionClip[oldProfession];
        string t = PlayerPrefs.GetString("Music_Effect");
        if (!string.IsNullOrEmpty(t) && t.Equals("Off"))
        {
            speak.mute = true;
        }
		speak.Play();
    }

    /// <summary>
    /// An empty name shows error text 7007 and sends nothing.
    /// </summary>
    void OnCreateRole()
    {
        string name = input_data.text;
        if (string.IsNullOrEmpty(name))
        {
            string prompt = CDataMgr.GetText(7007);
            Client.DoTishiCentre(0, prompt, ClientCmdType.SMT_ERRMSG);
            return;
        }
		
		CClientSendMessage.SendCreateRole(oldProfession, name);
    }

    /// <summary>
    /// Any role list update presses the back button by sending it OnClick.
    /// </summary>
    void OnRoleListUpdate(bool init)
    {
		back.SendMessage("OnClick",SendMessageOptions.DontRequireReceiver);
    }
	
	/// <summary>
	/// An empty reply falls back to the profession name followed by a number from 0 to 999, such as
	/// the text of 1006 followed by 42.
	/// </summary>
	void OnRandomName(string name)
	{
		if ( string.IsNullOrEmpty(name) )
		{
            input_data.text = string.Format("{0}{1:d}", CDataMgr.GetText(oldProfession + 1006), new System.Random().Next(0, 1000));
		}
		else
		{
			input_data.text = name;
		}
		RandomName.active = true;
	}
}
