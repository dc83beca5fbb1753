/*
 * Displays one soul row. The colour info for the entry's highest quality is looked up, and only if
 * it exists is the entry stored and the name and quality labels coloured with it.
 */
using UnityEngine;

public class SoulLine : MonoBehaviour
{

    public SoulInfo Info;
    public UILabel lbl_name;
    public UILabel lbl_quality;

    public void SetData(SoulInfo info)
    {
        CColorInfo _Info = Client.SoulManager.GetGolorInfo(info.MaxQuality);
        if (_Info != null)
        {
            Info = info;
            lbl_name.text = info.Name;
            lbl_name.color = _Info.color;

            lbl_quality.text = _Info.name;
            lbl_quality.color = _Info.color;
        }
    }
}
