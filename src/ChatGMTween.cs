/*
 * Loops this object's position from right to left beside a title label so a message scrolls past;
 * it restarts when the text changes and stops when the text is empty.
 */
using UnityEngine;

public class ChatGMTween : MonoBehaviour
{
	public UILabel m_Title;
	public UILabel m_Message;

	
	private TweenPosition comp;

	private Vector3 mTitleLocalPos;
	private string mMessageText = string.Empty;
	private void Start()
	{
		comp = UITweener.Begin<TweenPosition>(gameObject, 10.0f);
		comp.method = UITweener.Method.Linear;
		comp.style = UITweener.Style.Loop;
		comp.enabled = false;

		mTitleLocalPos = m_Message.transform.parent.InverseTransformPoint(m_Title.transform.position);
	}

	void Update () 
	{
	    if ( m_Message.text.Length > 0)
		{
			if ( !comp.enabled || m_Message.text != mMessageText )
			{
				float comp_wid = m_Title.relativeSize.x * m_Title.font.size;
				comp.from = new Vector3(mTitleLocalPos.x + comp_wid + 800, 1, -5);
				comp.to = new Vector3(mTitleLocalPos.x + comp_wid - (m_Message.relativeSize.x * m_Message.font.size) - 50, 1, -5);
				
				// Speed is fixed at 100 units per second: a title at x 0 and 60 wide with a
				// 400-wide message gives from 860, to −390 and 12.5 seconds.
				comp.duration = Mathf.Abs(comp.from.x - comp.to.x )/ 100.0f;
				
				comp.Reset();
				comp.enabled = true;

				mMessageText = m_Message.text;
			}
		}
		else
		{
			if ( comp.enabled )
			{
				comp.enabled = false;
				mMessageText = string.Empty;
			}
		}
	}
}
