using UnityEngine;

/// <summary>
/// Sits on a hall background; when enabled it tells the hall camera (GameHallBgScroll.OnSetBG)
/// which background to scroll over and its size.
/// </summary>
public class CListenBgOpen : MonoBehaviour
{
    public GameObject bg;
    public float width;
    public float height;

    void OnEnable()
    {
        if (bg == null)
            bg = gameObject;
        GameHallBgScroll scroll = (GameHallBgScroll)FindObjectOfType(typeof(GameHallBgScroll));
        if (scroll != null)
            scroll.SendMessage("OnSetBG", this, SendMessageOptions.DontRequireReceiver);
    }
}
