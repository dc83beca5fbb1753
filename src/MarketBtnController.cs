/*
 * Keeps a row of market buttons packed to the left as buttons 1 and 2 are shown and hidden. Awake
 * saves each button's starting local position as a fixed slot and hides buttons 1 and 2. Client
 * events then show or hide those buttons by code, and RefreshUI moves the visible ones into the
 * leftmost slots. OnEnable replays the client's stored open codes, so the row matches events that
 * arrived while the object was inactive.
 */
using UnityEngine;
public class MarketBtnController : MonoBehaviour
{
    public GameObject[] Btns;
    private Vector3[] mPos;
    
    void Awake()
    {
        Client.Instance.OpenMarketBtn += OnOpenMarketBtn;
        Client.Instance.HideMarketBtn += OnHideMarketBtn;
        // The slots are saved before any button moves, so mPos keeps the positions set in the
        // scene.
        mPos=new Vector3[Btns.Length];
        for (int i=0;i<mPos.Length;i++)
        {
            mPos[i] = Btns[i].transform.localPosition;
        }
        Btns[1].SetActiveRecursively(false);
        Btns[2].SetActiveRecursively(false);
    }
    
    void OnDestroy()
    {
        Client.Instance.OpenMarketBtn -= OnOpenMarketBtn;
        Client.Instance.HideMarketBtn -= OnHideMarketBtn;
    }
    
    void OnOpenMarketBtn(int data)
    {
        // Code 0 targets button 1, code 1 targets button 2 and code 2 targets both. Any other
        // value changes nothing, but the row is still laid out again.
        if (data==0)
        {
            Btns[1].SetActiveRecursively(true);
        }
        if (data==1)
        {
            Btns[2].SetActiveRecursively(true);
        }
        if (data==2)
        {
            Btns[1].SetActiveRecursively(true);
            Btns[2].SetActiveRecursively(true);
        }
        RefreshUI();
    }
    
    void OnHideMarketBtn(int data)
    {
        if (data==0)
        {

            Btns[1].SetActiveRecursively(false);
        }
        if (data==1)
        {
            Btns[2].SetActiveRecursively(false);
        }
        if (data==2)
        {
            Btns[1].SetActiveRecursively(false);
            Btns[2].SetActiveRecursively(false);
        }
        RefreshUI();
    }

    //打开的时候设置所有btn
    void OnEnable()
    {
        // Hiding both buttons before the replay makes the result depend only on the stored codes.
        Btns[1].SetActiveRecursively(false);
        Btns[2].SetActiveRecursively(false);
        if (Client.Instance.m_OpenMarketBtn != null && Client.Instance.m_OpenMarketBtn.Count > 0)
        {
            foreach (int s in Client.Instance.m_OpenMarketBtn)
            {
                
                Debug.Log("OpenMarketBtn = " + s);
                OnOpenMarketBtn(s);
            }
        }
    }
    
    private void RefreshUI()
    {
        // Visible buttons fill the free slots from the left. For example, if buttons 0 and 1 are
        // hidden, button 2 moves to slot 0.
        if (Btns[0].active)
        {
            Btns[0].transform.localPosition = mPos[0];
            if (Btns[1].active)
            {
                Btns[1].transform.localPosition = mPos[1];
                Btns[2].transform.localPosition = mPos[2];
            }
            else
            {
                Btns[2].transform.localPosition = mPos[1];
            }
        }
        else
        {
            if (Btns[1].active)
            {
                Btns[1].transform.localPosition = mPos[0];
                Btns[2].transform.localPosition = mPos[1];
            }
            else
            {
                Btns[2].transform.localPosition = mPos[0];
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
