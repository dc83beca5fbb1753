/*
 * Backs one StoreHouseBox dialog: it fills the labels and, on OK, runs the stored callback and
 * then destroys the dialog.
 */
using UnityEngine;

public class StoreHouseBoxController : MonoBehaviour
{
    public UILabel boxContent;
    public UILabel hpContent;
    //box title
    public UILabel titleLabel;

    public StoreHouseBox.OnBtnPressed pressed;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetMessage(string content1, string content2, bool colorGreen)
    {
        // A null or empty text leaves the prefab's existing label text unchanged. colorGreen
        // applies only when content2 is shown, and false never resets the colour.
        if (!string.IsNullOrEmpty(content1))
        {
            boxContent.text = content1;
        }

        if (!string.IsNullOrEmpty(content2))
        {
            hpContent.text = content2;
            if (colorGreen)
            {
                hpContent.color = Color.green;
            }
        }
    }

    public void SetTitle(string title)
    {
        if (!string.IsNullOrEmpty(title))
        {
            titleLabel.text = title;
        }
    }

    void OnOKClicked()
    {
        if (pressed != null)
        {
            pressed();
        }

        // The box is destroyed even when no callback was set.
        Object.Destroy(gameObject);
    }
}
