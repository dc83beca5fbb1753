/*
 * Builds a vertical list of SoulLine rows from the soul manager's contract collections. Start
 * fetches the per-soul quality entries and calls Refresh. Refresh destroys the rows from the
 * previous build and instantiates one row per entry under TranParent. Each SoulGetContract event
 * reruns Start, so the list rebuilds on every contract update. The subscription lasts from Awake
 * to OnDestroy.
 */
using UnityEngine;
using System.Collections;

public class SoulUI : MonoBehaviour
{
    public GameObject SoulLinePrefab;
    public Transform TranParent;

    private ArrayList GInfoArray = new ArrayList();
    private ArrayList GArray = new ArrayList();

    private float StartX = -3;
    private float StartY = 122f;
    private float CellHeight = 33;

    void Awake()
    {
        Client.Instance.SoulGetContract += OnSoulGetContract;
    }

    void OnDestroy()
    {
        Client.Instance.SoulGetContract -= OnSoulGetContract;
    }

    void Start()
    {
        GInfoArray = Client.SoulManager.GetSoulMaxQuality(Client.SoulManager.SoulContract.collections);
        Refresh();
    }

    void OnSoulGetContract()
    {
        Start();
    }

    public GameObject AddSole(SoulInfo info)
    {
        Transform cte = SoulLinePrefab.transform;
        // The clone takes the prefab's position and rotation. It is reparented and placed by
        // Refresh.
        GameObject go = (GameObject)GameObject.Instantiate(SoulLinePrefab, cte.position, cte.rotation);
        SoulLine nr = go.GetComponent<SoulLine>();
        if (nr != null)
        {
            nr.SetData(info);
        }

        UIDragObject mop = go.GetComponent<UIDragObject>();
        if (mop != null)
        {
            mop.target = TranParent;
        }

        return go;
    }

    public void Refresh()
    {
        for (int i = 0; i < GArray.Count; i++)
        {
            // DestroyImmediate removes the old rows at once, so they never coexist with the new
            // ones in the same frame.
            DestroyImmediate(GArray[i] as GameObject);
        }
        GArray.Clear();

        for (int i = 0; i < GInfoArray.Count; i++)
        {
            SoulInfo data = GInfoArray[i] as SoulInfo;
            if (data != null)
            {
                GameObject nr = AddSole(data);
                GArray.Add(nr);

                nr.transform.parent = TranParent;
                nr.transform.localScale = new Vector3(1, 1, 1);
                // Rows step 33 units per index: index 2 sits at y = 122 + 66 = 188. The index
                // comes from the info array, so a null entry leaves a gap.
                nr.transform.localPosition = new Vector3(StartX, StartY + i * CellHeight);
            }
        }

        // Shifts the list by its length: 5 entries put the parent at y = 78 - 165 = -87.
        TranParent.localPosition = new Vector3(-163.5f,  78 - GInfoArray.Count * CellHeight);
    }
}
