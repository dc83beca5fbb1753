using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The soul area's scene controller (the Soul scene: a town map of the Soul_City table, as
/// LoaderControl loads it): the hero at the city's entry, the soul NPC (SoulNpc) that opens the soul
/// dialog, and a soul monster (SoulMonster) at each soul position for the contract's offered souls,
/// the contract's challenge soul chosen; a challenge the server begins goes to its battle.
/// </summary>
public class SoulControl : CityControl
{
	public GameObject SoulDialog;
	private static SoulControl mSoulSelf = null;
	private List<ModelGameObject> m_Souls = new List<ModelGameObject>();
	private int mTownMapID;

	public static SoulControl GetSoulControl()
	{
		return mSoulSelf;
	}

	void Awake()
	{
		mSoulSelf = this;
		mSelf = this;
		// The soul area is on none of the town's maps (the City table), so the town's map-bound
		// parts (CityControl's siege monsters) stay out; the town's map is back when it closes.
		mTownMapID = Client.CurrentMapID;
		Client.CurrentMapID = 0;
		Singleton<Client>.Instance.SoulGetContract += OnSoulContract;
		Singleton<Client>.Instance.SoulRefresh += OnSoulContract;
		Singleton<Client>.Instance.SoulDelete += OnSoulDelete;
		Singleton<Client>.Instance.SoulSelect += OnSoulSelect;
		Singleton<Client>.Instance.SoulChallenge += OnSoulChallenge;
	}

	void OnDestroy()
	{
		Singleton<Client>.Instance.SoulGetContract -= OnSoulContract;
		Singleton<Client>.Instance.SoulRefresh -= OnSoulContract;
		Singleton<Client>.Instance.SoulDelete -= OnSoulDelete;
		Singleton<Client>.Instance.SoulSelect -= OnSoulSelect;
		Singleton<Client>.Instance.SoulChallenge -= OnSoulChallenge;
		DestroyAllPlayer();
		// The town's map, and its siege monsters spawned anew as CityControl's OnDestroy (hidden here) lets them.
		Client.CurrentMapID = mTownMapID;
		Client.ActivityMgr.AttackCity.m_bInitActivityNpc = false;
		if (mSoulSelf == this)
			mSoulSelf = null;
	}

	void Start()
	{
		DoStart();
	}

	public override void DoStart()
	{
		m_iProSessionId = Client.GetPlayerByProfession(Client.ClientRole.occupation);
		// The city's positions are read once (SoulSystemManager.Init appends them).
		if (Client.SoulManager.SoulPosList.Count == 0)
			Client.SoulManager.Init();
		string back = CDataMgr.SoulCity.GetData<string>(Client.SoulManager.City, WDB_SoulCityField.BackGround);
		string strPath = "Assets/Resources/" + back + ".prefab";
		UnityEngine.Object def = Singleton<Client>.Instance.BundleManager.LoadBundleResource(strPath, string.Empty, true, typeof(UnityEngine.Object));
		if (!LevelMgr.Load(string.Empty, def as GameObject))
		{
			return;
		}
		mMoveRange = LevelMgr.gMoveRange;
		Singleton<Client>.Instance.BundleManager.DestroyBundle(strPath, false, false, false);
		BackMusic.Instance.Play("Assets/Resources/Music/background/background2.mp3", true);

		// The hero stands at the city's entry; its place in the town is kept for the way back.
		Vector3 townPos = Client.ClientPos;
		Client.ClientPos = Client.SoulManager.EnterPos;
		InitLocalPlayer(true);
		Client.ClientPos = townPos;

		CNpcInfo npc = Client.SoulManager.NpcInfo;
		CreateSoulNpc(npc.ID, Clip(npc.Anim1), Clip(npc.Anim2), npc.Pos.x, npc.Pos.y, npc.Scale);
		ShowSouls();
		InitBaseAssest();
		m_IsAwake = true;
	}

	static EasyMotion2D.SpriteAnimationClip Clip(string name)
	{
		return Singleton<Client>.Instance.BundleManager.LoadBundleResource("Assets/Resources/" + name + ".asset", string.Empty, true, typeof(UnityEngine.Object)) as EasyMotion2D.SpriteAnimationClip;
	}

	/// <summary>A soul monster a soul position, for the offered souls in order; the contract's challenge soul is the one chosen.</summary>
	void ShowSouls()
	{
		foreach (ModelGameObject soul in m_Souls)
			Destroy(soul.GObject);
		m_Souls.Clear();
		List<int> souls = Client.SoulManager.SoulContract.optional_souls;
		for (int i = 0; i < souls.Count && i < Client.SoulManager.SoulPosList.Count; i++)
		{
			GameObject obj = (GameObject)Instantiate(GetPrefab("Prefab/Player/SoulMonster"));
			ModelGameObject mo = new ModelGameObject();
			mo.GObject = obj;
			mo.SessionId = i;
			mo.Valid = true;
			mo.Name = CDataMgr.Ghost.GetData<string>(souls[i], WDB_GhostField.Name);
			Vector3 pos = Client.SoulManager.SoulPosList[i];
			obj.transform.position = pos;
			obj.transform.parent = GameObject.Find("Monster").transform;
			SoulMonserInfo info = new SoulMonserInfo();
			info.Name = mo.Name;
			info.SessionID = i;
			SoulMonster monster = obj.GetComponent<SoulMonster>();
			monster.Init(mo, info, CDataMgr.Ghost.GetData<float>(souls[i], WDB_GhostField.Zoom));
			monster.Select = souls[i] == Client.SoulManager.SoulContract.challenge_soul;
			NpcName(mo, monster.Select ? Color.red : Color.white, CDataMgr.Ghost.GetData<float>(souls[i], WDB_GhostField.Height), mUICamera, mCamera2D);
			InitBtn(obj, pos.x, pos.y, BOUNDSIZE - 50, BOUNDSIZE - 50, true);
			m_Souls.Add(mo);
		}
	}

	void OnSoulContract()
	{
		ShowSouls();
	}

	void OnSoulDelete(int pos)
	{
		ShowSouls();
	}

	void OnSoulSelect(int pos)
	{
		Client.SoulManager.SoulContract.challenge_soul = Client.SoulManager.SoulContract.optional_souls[pos];
		ShowSouls();
	}

	/// <summary>The challenged soul (and the monsters it brings) is fought in the city's soul battle.</summary>
	void OnSoulChallenge(int monster)
	{
		Client.SoulManager.SoulID = monster;
		Client.CurrentScene.ID = Client.SoulManager.BattleSceneID;
		Client.CurrentScene.Type = (int)ESceneType.E_PVSole;
		Client.Instance.AsyncLoadLevel("PVPScene", EClientState.E_CS_PVP);
	}
}
