/*
 * Fills a slide list by sending the message named FunctionName to a target component, passing this
 * page so the target can call SetPrefabIntoPage for each row. Rows are stacked downward from
 * moveStartOffset in ItemHeight steps, and ItemHeight is read from the prefab's BoxCollider each
 * time the page is enabled. When a choose frame is set, ClearItems treats the slide parent's first
 * child as that frame and keeps it.
 */
using UnityEngine;
public class UISliderPage : MonoBehaviour {

    public GameObject SlideNodeParent;
    public GameObject m_InfoPrefab;
    public GameObject chooseFrame;
    public float ItemHeight;
    public float moveStartOffset = 40f;
    public float chooseFrameOffset = 10f;
    public Component targetComm;
    public string FunctionName = "OnPushDataInSliderPage";


    // Use this for initialization
    void Start () {
	}

    void OnEnable()
    {
        if (m_InfoPrefab != null)
        {
            ItemHeight = m_InfoPrefab.GetComponent<BoxCollider>().size.y;
        }

        PushPrefabInPage();
    }
    void OnDisable()
    {
    }

    public void PushPrefabInPage()
    {
        if (targetComm != null)
        {
            ClearItems();
            targetComm.SendMessage(FunctionName, this, SendMessageOptions.DontRequireReceiver);            
        }
    }

    public void ClearItems()
    {
        if (SlideNodeParent == null)
            return;

        int childCount = SlideNodeParent.transform.GetChildCount();
        int startCnt = 0;
        if (chooseFrame == null)
        {
            startCnt = 0;
        }
        else
        {
            startCnt = 1;
        }
            

        if (childCount > startCnt)
        {
            for (int i = startCnt; i < childCount; ++i)
            {
                // Always destroys the child at startCnt, since DestroyImmediate shifts the
                // remaining children down each time.
                DestroyImmediate(SlideNodeParent.transform.GetChild(startCnt).gameObject);
            }
        }
    }

    public void SetChooseFrame(int index)
    {
        if (chooseFrame == null)
            return;
        
        // e.g. offset 40, height 30, index 2 and frame offset 10 give y = 40 - 60 + 10 = -10.
        float yPos = moveStartOffset - ItemHeight * index + chooseFrameOffset;
        if (!chooseFrame.active)
        {
            chooseFrame.SetActiveRecursively(true);
        }

        chooseFrame.transform.localPosition = new Vector3(0, yPos, 0);
    }

    public GameObject SetPrefabIntoPage(int index)
    {
        GameObject obj = (GameObject)Object.Instantiate(m_InfoPrefab);
        obj.transform.parent = SlideNodeParent.transform;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = new Vector3(0, moveStartOffset - index * ItemHeight, 0);
        // Dragging any row moves the whole slide parent, so the prefab must contain a
        // UIDragObject.
        obj.GetComponentInChildren<UIDragObject>().target = SlideNodeParent.transform;

        return obj;
    }
}
