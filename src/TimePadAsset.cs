/*
 * Asset that lists timed objects, at most one per GameObject, and steps a looping clock over them.
 */
using UnityEngine;

using System.Collections.Generic;


public class TimePadAsset : ScriptableObject {
	
	[SerializeField]
	private List<TimeObject> mObjects = new List<TimeObject>();
	private float mLength;//timeLine length


    private float mCurrentTime = 0;
   
	public void AddGameObject(GameObject go)
	{
		foreach(TimeObject to in mObjects)
		{
			// Comparison is by reference, so adding the same GameObject twice keeps a single
			// entry.
			if( to.gameobject == go)
				return ;
		}

        mObjects.Add(new TimeObject(go));
	}

    public void UpdateTimeLine(float deltatime)
    {
        foreach (TimeObject to in mObjects)
        {
            to.Update(mCurrentTime);
            // The clock advances once per object and wraps by subtracting the length: with a
            // length of 1.0, time 0.99 plus 0.02 becomes 0.01.
            mCurrentTime+=deltatime;//actually is step
            //loop
            if (mCurrentTime > mLength)
            {
                mCurrentTime = mCurrentTime-mLength ;
            }
        }
    }
    public List<TimeObject> objects
    {
        get{return mObjects ;}
    }
    void OnEnable()
    {
        if (mObjects.Count > 0)
        {
            Debug.Log(mObjects[0].gameobject);
        }
    }
}
