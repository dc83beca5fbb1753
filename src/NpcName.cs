/*
 * Keeps a UILabel name tag over a scene object. Each frame it lifts the target's position by a
 * height, projects it to screen through the 2D camera and back through the UI camera, and sets the
 * label depth from the resulting y. SetName and SetCamera must both be called before it moves. An
 * optional delete-flag sprite sits 40 units above the label while ShowDelFlag is true.
 */
using UnityEngine;

public class NpcName : MonoBehaviour
{
    private ModelGameObject m_gTarget;
    private int m_iProfession;

    public UILabel UIName;
    public bool Working = true;

    private float mHeight;

    private Camera mCamera;
    private Camera mCamera2D;

    private GameObject DeleFlag;
    private bool m_bShowDelFlag;
    

    public float Height
    {
        get { return mHeight; }
        set { mHeight = value; }
    }

    public bool ShowDelFlag
    {
        get { return m_bShowDelFlag; }
        set { m_bShowDelFlag = value; }
    }

    private void Start()
    {
        UIName = GetComponent<UILabel>();
    }

    public bool visiable
    {
        set
        { 
            if (UIName != null)
            {
                UIName.gameObject.SetActiveRecursively(value);
            }
        }
    }

    private void Update()
    {
        if (Working&&m_gTarget != null)
        {
            if (mCamera != null && mCamera2D != null)
            {
                Vector3 vPos = m_gTarget.GObject.transform.position;
                vPos.y += mHeight;

                vPos = mCamera2D.WorldToScreenPoint(vPos);
                vPos = mCamera.ScreenToWorldPoint(vPos);
                vPos.z = 1;
                transform.position = vPos;
                // A label higher on screen gets a greater depth, and the delete flag copies the
                // label's depth.
                UIName.depth = (int)vPos.y;

                if (DeleFlag != null)
                {
                    // The flag is hidden and then re-shown every frame, so clearing ShowDelFlag
                    // hides it on the next frame.
                    DeleFlag.SetActiveRecursively(false);
                    if (m_bShowDelFlag == true)
                    {
                        DeleFlag.SetActiveRecursively(true);
                        DeleFlag.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 40, transform.localPosition.z);
                        UISprite sp = DeleFlag.GetComponent<UISprite>();
                        if (sp != null)
                        {
                            sp.depth = UIName.depth;
                        }
                    }
                }

            }
        }
    }

    /// <summary>
    /// Reparents under parent while keeping local scale and rotation, then fills text and color,
    /// turns the tag on and puts it on layer 8. It does nothing when there is no label or target.
    /// </summary>
    public void SetName(ModelGameObject target, Color color, float height, Transform parent)
    {
        if (UIName != null && target != null)
        {
            Vector3 localScale = transform.localScale;
            Quaternion localRot = transform.localRotation;

            transform.parent = parent;
            transform.localScale = localScale;
            transform.localRotation = localRot;
            m_gTarget = target;
            UIName.text = target.Name;
            UIName.color = color;
            Working = true;
            Visible = true;
            UIName.gameObject.layer = 8;
            mHeight = height;
        }
    }

    public void SetCamera(Camera camera, Camera camera2d)
    {
        mCamera = camera;
        mCamera2D = camera2d;
    }

    /// <summary>
    /// Creates the flag as a sibling of the label at a fixed 38 x 34 scale; Update sets its
    /// position.
    /// </summary>
    public  void AddDeleteFlag(GameObject DelPrefab)
    {
        DeleFlag = Instantiate(DelPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        Vector3 localScale = transform.localScale;
        Quaternion localRot = transform.localRotation;
        DeleFlag.transform.parent = transform.parent;
        DeleFlag.transform.localScale = new Vector3(38f, 34f, 1);
        DeleFlag.transform.localRotation = localRot;
    }

    public void ShowDeleteFlag(bool bShow)
    {
        m_bShowDelFlag = bShow;
    }

    public bool Visible
    {
        get { return gameObject.active; }
        set
        {
            Working = value;
            gameObject.SetActiveRecursively(value);
            // The flag is a sibling, not a child, so it must be hidden separately. Setting Visible
            // also sets Working, which stops Update while hidden.
            if (!value && DeleFlag != null)
            {
                DeleFlag.SetActiveRecursively(false);
            }
        }
    }

    private void OnDestroy()
    {
        if (DeleFlag != null)
        {
            Destroy(DeleFlag);
        }
    }
}
