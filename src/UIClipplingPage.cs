/*
 * Each frame, hides the children of a scrolled list that lie outside the clip panel's view and
 * shows those inside it. The page size is the clip range's width or height depending on OneXTowY,
 * and the scroll position is read from this object's local position. mDisChildCount tracks how
 * many children are hidden, so hiding stops once the remaining visible items no longer overflow
 * the page. When ifChooseFrame is set, the first child is left out of the culling.
 */
using UnityEngine;

public class UIClipplingPage : MonoBehaviour {
	
	public UIPanel clipPanel;
    public int itemSize;
    public int offsety;

    public int OneXTowY = 2;

    public GameObject ParentNode;

    public bool ifChooseFrame = true;

    private int mPageSize;
    private int mPagepos ;
    private int mStartindex;

    private int mDisChildCount;

    public bool sendFunctionMoveAtLast;
    private bool mMoveLastFlag = true;

    public GameObject sendTarget;

    private bool working;

    void OnEnable()
    {
        // 1 uses the clip width and 2 the clip height, matching the axis that Update reads.
        mPageSize = OneXTowY == 1 ? (int)clipPanel.clipRange.z : (int)clipPanel.clipRange.w;
        mStartindex = ifChooseFrame ? 1 : 0;
        mDisChildCount = 0;
        mMoveLastFlag = true;

    }

    public void resetTheCount()
    {
        Debug.Log("reset the clip page");
        mDisChildCount = 0;
    }

	// Update is called once per frame
	void Update () {
        // Culling runs only when all the children laid end to end are longer than the page, e.g.
        // 10 items of 50 against a page of 300.
        working = itemSize * gameObject.transform.childCount > mPageSize;

        if (!working)
            return;

        Vector3 localPos = gameObject.transform.localPosition;

        int lastIndex = gameObject.transform.childCount - mStartindex;


        if (OneXTowY == 2)
        {
            // The vertical position is measured from offsety; the horizontal one uses negated x
            // because content moves left as it scrolls.
            mPagepos = (int)localPos.y - offsety ;
        }
        else
        {
            mPagepos = -(int)localPos.x;
        }
        

        int i = 1;

        i = mStartindex; // from no child_1

        // set the disvisiable child 
        for (; i < lastIndex && i < mPagepos / itemSize; ++i)
        {
            if(itemSize * (gameObject.transform.childCount - mDisChildCount ) > mPageSize)
            if (Helper.SetGameObjVisibleIfNot(gameObject.transform.GetChild(i).gameObject, false))
                ++mDisChildCount;
        }

        // Children from there through one past the last fully visible are shown; e.g. itemSize 50,
        // position 120 and page 300 show indexes 2 through 9.
        for (;i < lastIndex && i <= (mPagepos + mPageSize ) / itemSize + 1; ++ i)
        {
            if (Helper.SetGameObjVisibleIfNot(gameObject.transform.GetChild(i).gameObject, true))
                --mDisChildCount;
        }

        // MoveAtLast fires once when the shown range reaches the end of the list;
        // ReSetTheMoveLastFlag re-arms it.
        if (sendFunctionMoveAtLast && mMoveLastFlag && i >= gameObject.transform.childCount - mStartindex  && sendTarget != null)
        {
            mMoveLastFlag = false;

            sendTarget.SendMessage("MoveAtLast", (int)ParentNode.transform.localPosition.y, SendMessageOptions.DontRequireReceiver);
        }           

        // One child past the shown range is skipped before the rest are hidden.
        ++i;

        for (; i < lastIndex; ++i)
        {
            if (itemSize * (gameObject.transform.childCount - mDisChildCount) > mPageSize)
            if (Helper.SetGameObjVisibleIfNot(gameObject.transform.GetChild(i).gameObject, false))
                ++mDisChildCount;
        }
	}

    /// <summary>
    /// Re-arms MoveAtLast and recounts the hidden children directly from their active flags.
    /// </summary>
    public void ReSetTheMoveLastFlag()
    {
        mMoveLastFlag = true;
        mDisChildCount = 0;
        for (int i = mStartindex; i < gameObject.transform.childCount - mStartindex; ++i)
        {
            if (!gameObject.transform.GetChild(i).gameObject.active)
            {
                ++mDisChildCount;
            }
                
        }

        Debug.Log("have reset the flag");
    }

}
