/*
 * Fills one achievement row from an AchiDataClient record. Name, description and point count are
 * always copied, and the finished flag picks one of two looks: status text, point background
 * sprite, icon, and one colour shared by the name, description and status labels. Both branches
 * set the same sprite and colour properties, so a row drawn as one state is fully switched to the
 * other.
 */
using UnityEngine;

/// <summary>
/// 二级类型成就(菜单整体结构性的)
/// </summary>
public class AchiOneController : MonoBehaviour
{
    //成就图标
    public UISprite achi_icon;

    //成就名称
    public UILabel achi_name;

    //成就描述
    public UILabel achi_desc;

    //成就是否是
    public UILabel achi_finished;

    //成就点数数量
    public UILabel achi_point;

    //成就点数背景图
    public UISprite achi_point_bg;

    //成就点数Label ok的图
    public string achi_point_bg_open;
    //成就点数Label lock的图
    public string achi_point_bg_closed;
    
    //成就描述颜色
    public Color lable_finished;

    //成就未拥有
    public Color lable_doing;

    /// <summary>
    /// The casts expect GetData to return strings for Name, Desc and the two icon keys and a boxed
    /// int for AwardAchiPoint; any other stored type throws InvalidCastException.
    /// </summary>
    public void SetData(AchiDataClient data)
    {
        achi_name.text = (string)data.GetData(WDB_Achi.Name);
        achi_desc.text = (string)data.GetData(WDB_Achi.Desc);
        achi_point.text = ((int)data.GetData(WDB_Achi.AwardAchiPoint)).ToString();
        if (data.finished)
        {
            achi_finished.text = CDataMgr.GetText(EClientText.E_CT_5200);
            achi_point_bg.spriteName = achi_point_bg_open;
            achi_icon.spriteName = (string)data.GetData(WDB_Achi.IconEnable);

            achi_name.color = lable_finished;
            achi_desc.color = lable_finished;
            achi_finished.color = lable_finished;
        }
        else
        {
            achi_finished.text = CDataMgr.GetText(EClientText.E_CT_5201);
            achi_point_bg.spriteName = achi_point_bg_closed;
            achi_icon.spriteName = (string)data.GetData(WDB_Achi.IconDisable);

            achi_name.color = lable_doing;
            achi_desc.color = lable_doing;
            achi_finished.color = lable_doing;
        }
    }
}
