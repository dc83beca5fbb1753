using UnityEngine;

/// <summary>
/// One activity icon of the activity list: a tap makes it the selected one of the ActivityUI above
/// it ("OnSelectItemCell").
/// </summary>
public class ActivityItemCell : MonoBehaviour
{
	public UILabel m_Name;
	public UISprite m_Icon;
	public GameObject m_Select;
	private Activity m_Activity = null;

	public Activity AC
	{
		get { return m_Activity; }
	}

	public void Init(Activity ac)
	{
		m_Activity = ac;
		if (m_Name != null)
			m_Name.text = ac != null ? ac.Name : string.Empty;
		if (m_Icon != null && ac != null && !string.IsNullOrEmpty(ac.Icon))
			m_Icon.spriteName = ac.Icon;
	}

	public void Clear()
	{
		m_Activity = null;
		if (m_Name != null)
			m_Name.text = string.Empty;
		Select(false);
	}

	public void Select(bool selected)
	{
		if (m_Select != null)
			m_Select.SetActiveRecursively(selected);
	}

	void OnClick()
	{
		if (m_Activity == null)
			return;
		Transform t = transform.parent;
		while (t != null)
		{
			ActivityUI ui = t.GetComponent<ActivityUI>();
			if (ui != null)
			{
				ui.SetSelectItemCell(this);
				ui.SendMessage("OnSelectItemCell", this, SendMessageOptions.DontRequireReceiver);
				return;
			}
			t = t.parent;
		}
	}
}
