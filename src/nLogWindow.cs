/*
 * Queues messages through the static debug method, which also sends them to the Unity log. Each
 * Update moves every queued message into TextList and empties the queue, so with several instances
 * the first one updated in a frame receives them.
 */
using UnityEngine;
using System.Collections.Generic;

public class nLogWindow : MonoBehaviour
{
    static private List<string> mLogs = new List<string>();
    static public void debug(string newString)
    {
        mLogs.Add(newString);
        Debug.Log(newString);
    }

    public UITextList TextList;

    void Start()
    {
        
    }

    void Update()
    {
        foreach (string str in mLogs)
        {
            TextList.Add(str);
        }
        mLogs.Clear();
    }
}
