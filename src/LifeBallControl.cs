/*
 * Draws a row of life balls from LBPrefab under Parent, 40 units apart on x, and tracks them in
 * mList alongside the count mTotalLife. InitLifeBall rebuilds the row, AddLife appends lit balls
 * at the end, and RefreshLifeBall relights them by count. Flag 1 marks a ball below the current
 * life, and flag 0 marks the rest.
 */
using UnityEngine;
using System.Collections;

public class LifeBallControl : MonoBehaviour {

    public GameObject Parent;
    public GameObject LBPrefab;
    private int mTotalLife;
    private ArrayList mList = new ArrayList();

    private GameObject CreateLifeBall()
    {
        // Each ball is instantiated at the prefab's pose, then parented, with its scale reset to
        // 1.
        Transform ltrans = LBPrefab.transform;
        GameObject obj = (GameObject)GameObject.Instantiate(LBPrefab, ltrans.position, ltrans.rotation);
        obj.transform.parent = Parent.transform;
        obj.transform.localScale = new Vector3(1, 1, 1);

        return obj;
    }

	public void InitLifeBall(int totallife,int curlife)
    {
        mTotalLife = totallife;
        // A new count replaces the balls shown before (a duel's end counts them again).
        foreach (GameObject old in mList) Destroy(old);
        mList.Clear();
        for(int n = 0; n < totallife;n++)
        {
            GameObject obj = CreateLifeBall();
            // For example, totallife 5 and curlife 3 put balls at x 0 to 160, with the first three
            // given flag 1.
            obj.transform.localPosition = new Vector3(n * 40, 0, 0);
            mList.Add(obj);
            LifeBall lb = obj.GetComponent<LifeBall>();
            if (lb != null)
            {
                lb.SetFlag(0);
                if (n < curlife)
                    lb.SetFlag(1);
            }
        }
    }

    public void AddLife(int addlife)
    {
        mTotalLife += addlife;
        for (int n = 0; n < addlife; n++)
        {
            GameObject obj = CreateLifeBall();
            // New balls follow the old ones: with 5 balls and 2 added, mTotalLife becomes 7 and
            // the new balls sit at x 200 and 240.
            obj.transform.localPosition = new Vector3((mTotalLife - addlife + n) * 40, 0, 0);
            mList.Add(obj);
            LifeBall lb = obj.GetComponent<LifeBall>();
            if (lb != null)
            {
                lb.SetFlag(1);                
            }
        }
    }

    public void RefreshLifeBall(int curlife)
    {
        // The loop runs to mTotalLife, so mList must hold at least that many balls; InitLifeBall
        // and AddLife keep the two equal.
        for (int n = 0; n < mTotalLife; n++)
        {
            GameObject obj =  mList[n] as GameObject;
            LifeBall lb = obj.GetComponent<LifeBall>();
            if (lb != null)
            {
                // As in InitLifeBall, balls below curlife get flag 1 and the rest get flag 0.
                if (n >= curlife)
                    lb.SetFlag(0);
                else
                    lb.SetFlag(1);
            }
        }
    }
}
