using UnityEngine;
using net_protocol;

/// <summary>
/// Holds label references for one fight entry; the empty Start and Update do nothing.
/// </summary>
public class FightInfoCellController : MonoBehaviour {
	public UILabel m_LabelFightOrder;
	public UILabel m_LabelAwardSomeThing;
	public UILabel m_LabelAwardItem;
	public UILabel m_LabelFightName;
	public UILabel m_LabelExp;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
