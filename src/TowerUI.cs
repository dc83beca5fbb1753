/*
 * Builds one hidden tower button from a prefab for each entry in Client.TowerMgr.TowerList when
 * the UI is created. On each enable it shows only the towers whose unlock level the player has
 * reached. Its Update also drives the client's per-frame update.
 */
using UnityEngine;
using System.Collections;


public class TowerUI : MonoBehaviour
{
    /// <summary>
    /// Holds Tower components in creation order, not GameObjects; Refresh casts each entry back to
    /// Tower.
    /// </summary>
    ArrayList mTowerObjList = new ArrayList();

    // Use this for initialization
    void Awake()
    {
        Init();

    }

    void OnEnable()
    {
        Refresh();
    }

    void Init()
    {
        for (int i = 0; i < Client.TowerMgr.TowerList.Count; i++)
        {
            St_Tower tower = Client.TowerMgr.TowerList[i] as St_Tower;
            CreateTower(tower);
        }
    }


    void CreateTower(St_Tower tower)
    {
        // The prefab is loaded from Resources on every call, so once per tower.
        GameObject obj = (GameObject)Resources.Load("Prefab/UI/Tower/Tower", typeof(GameObject));

        Transform trans = obj.transform;
        GameObject newobj = (GameObject)GameObject.Instantiate(obj, trans.position, trans.rotation);

        // Instantiate used the prefab's own pose, so the object is reparented and its scale and
        // local position are reset from the tower data, with z fixed at 1.
        newobj.transform.parent = gameObject.transform;
        newobj.name = "tower_" + tower.Id;
        newobj.transform.localScale = new Vector3(1f, 1f, 1f);
        newobj.transform.localPosition = new Vector3(tower.Pos_X, tower.Pos_Y, 1);
        Tower t = newobj.GetComponent<Tower>();



        if (t != null)
        {
            t.lbl_name.text = tower.NameX;
            t.STower = tower;
        }
        UIRadioButton button = newobj.GetComponent<UIRadioButton>();
        if (button != null)
        {
            button.ActiveSprite = tower.Icon_Active;
            button.UnactiveSprite = tower.Icon_UnActive;
        }

        mTowerObjList.Add(t);
        // Starts hidden; Refresh decides visibility on enable.
        newobj.SetActiveRecursively(false);
    }

    void Refresh()
    {
        for (int i = 0; i < mTowerObjList.Count; i++)
        {
            Tower t = mTowerObjList[i] as Tower;
            // Reaching the unlock level exactly counts as unlocked: level 10 with UnLockLevel 10
            // shows the tower.
            if (Client.ClientRole.level >= t.STower.UnLockLevel)
            {
                t.gameObject.SetActiveRecursively(true);
            }
            else
            {
                t.gameObject.SetActiveRecursively(false);
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        // The client update only runs while this component is active and enabled.
        Singleton<Client>.Instance.Update();
    }
}
