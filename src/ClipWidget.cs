/*
 * Each frame, narrows PanelFollower's clip width as tran moves within 400 units of the page
 * position m_pageX, then forces both panels to rebuild.
 */
using UnityEngine;

public class ClipWidget : MonoBehaviour
{
    public UIPanel PanelLeader;
    public UIPanel PanelFollower;
    public Transform tran;
    private float m_pageX = -910;

	// Use this for initialization
	void Start ()
    {
	}

    void OnEnable()
    {
        
    }

    void OnDisable()
    { 
        
    }
	// Update is called once per frame
	void Update ()
    {
        Vector3 localPos = tran.localPosition;
        float distanceX = localPos.x - m_pageX;

        Vector4 follor_clipRange = PanelFollower.clipRange;
        

        // Beyond 400 units the clip range keeps its last value and no panel refresh happens.
        if (Mathf.Abs(distanceX) > 400)
        {
            return;
        }

        // Example: x = -1010 gives distanceX -100, width 300 and centre x 50, while x = -810 gives
        // the same width with centre -50.
        follor_clipRange.z = (400 - Mathf.Abs(distanceX));
        if (distanceX < 0)
        {
            follor_clipRange.x = (400 - follor_clipRange.z) / 2;
        }
        else
        {
            follor_clipRange.x = -((400 - follor_clipRange.z) / 2);
        }
        PanelFollower.clipRange = follor_clipRange;


        PanelFollower.UpdateTransforms();
        PanelFollower.UpdateWidgets();
        PanelFollower.UpdateDrawcalls();
        PanelLeader.UpdateTransforms();
        PanelLeader.UpdateWidgets();
        PanelLeader.UpdateDrawcalls();
        
	}
}
