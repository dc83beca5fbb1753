/*
 * Plays quest and level-up animations by creating a new QuestAnimation effect under this object
 * for each call and invoking the matching play method on its controller. The level-up handler acts
 * only for the local player's role.
 */
using UnityEngine;

public class QuestEffectPlay : MonoBehaviour {
	public GameObject cams;
	void setcamsVis(bool vis){
		Helper.SetGameObjVisibleIfNot(cams,vis);
	}
	// Use this for initialization
	void Awake () 
	{
	}
	
	void OnDestroy()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

    /// <summary>
    /// Loads the prefab from Resources on every call, places it at (0, -50, -10) and parents it to
    /// this transform.
    /// </summary>
    private QuestEffectController  LoadAnimationPrefab()
    {
        GameObject obj = Resources.Load("Prefab/Effects/QuestAnimation") as GameObject;
        QuestEffectController go = ((GameObject)GameObject.Instantiate(obj, new Vector3(0, -50, -10), Quaternion.identity)).GetComponent<QuestEffectController>();
		go.transform.parent = transform;
		return go;
    }

    public void PlayAcceptedEffect(int id)
    {
		LoadAnimationPrefab().PlayAcceptedEffect();
    }

    public void PlayFinishedEffect(int id)
    {
		LoadAnimationPrefab().PlayFinishedEffect();
    }

    public void PlayDailyAcceptedEffect(int id)
    {
		LoadAnimationPrefab().PlayDailyAcceptedEffect();
    }

    public void PlayDailyFinishedEffect(int id)
    {
		LoadAnimationPrefab().PlayDailyFinishedEffect();
    }

    public void OnUpdateCityLevel(long roleId, int lv)
    {
        // City level changes for other roles are ignored.
        if (roleId != Client.ClientRole.role_id)
            return;

		LoadAnimationPrefab().PlayLevelUp();
    }
}
