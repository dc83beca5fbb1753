/*
 * On Awake, also in the editor, fills the sibling UILabel from text entry index, then removes
 * itself.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AutoText : MonoBehaviour
{
	public int index;
	
	void Awake ()
	{
		UILabel lb = GetComponent<UILabel>();
		if (lb != null)
		{
			string str = CDataMgr.GetText(index);
			if (str != null)
				lb.text = str;
		}

		Destroy(this);
	}
}
