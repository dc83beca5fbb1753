/*
 * Records the list's starting local position in Start so it can be restored, and stacks its child
 * rows vertically.
 */
using UnityEngine;

public class PveRankList : MonoBehaviour 
{
    private Vector3 StartTrans = Vector3.zero;
	// Use this for initialization
	void Start () 
    {
        StartTrans = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    public void ReFreshMyPosition()
    {
        transform.localPosition = StartTrans;
    }

    /// <summary>
    /// Stacks children downward from y = 115, each one lowered by the previous child's
    /// CurrentItemHeight. With 58, rows sit at 115, 57 and -1. Every child, including inactive
    /// ones, needs a PveRankItemInfo.
    /// </summary>
    public void SetItemCellPosition()
    {
        Transform temp = this.transform;
        float tempHeight = 115F;
        for (int i = 0; i < temp.childCount; ++i)
        {
            Transform tempChild = temp.GetChild(i);
            Vector3 tempPos = tempChild.localPosition;
            tempPos.x = 0;
            tempPos.y = tempHeight;
            tempPos.z = 0;
            tempChild.localPosition = tempPos;
            tempHeight -= tempChild.GetComponent<PveRankItemInfo>().CurrentItemHeight;
        }
    }
}
