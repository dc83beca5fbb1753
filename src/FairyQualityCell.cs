using UnityEngine;

public class FairyQualityCell : MonoBehaviour
{
    //属性类型
	public	UILabel	 Lbl_Property;
    //品质
    public UILabel Lbl_Quality;
    //数据范围
    public UILabel Lbl_Num;

    void Start()
    {
    }
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    #region  Function

    /// <summary>
    /// 设定数据规则
    /// </summary>
    public void SetCellData(string property, string Quality, string num)
    {
        Lbl_Property.text = property;
        Lbl_Quality.text = Quality;
        Lbl_Num.text = num;
    }

    #endregion
}
