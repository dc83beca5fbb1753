/*
 * Floating text that rises 100 units while fading to transparent over two seconds, then destroys
 * itself. Add creates it under a parent and sets the label text, scale, offset and colour.
 */
using UnityEngine;

public class TextTip : MonoBehaviour 
{
	/// <summary>
	/// Stores the colour with alpha 0 as the fade target; the label itself gets the opaque colour
	/// in Add.
	/// </summary>
	public Color color
	{
		set
		{
			mTextColor.a = 0;
			mTextColor.r = value.r;
			mTextColor.g = value.g;
			mTextColor.b = value.b;
		}
	}
	/// <summary>
	/// Start runs after Add has set color, so the colour tween already has its transparent target.
	/// </summary>
	void Start()
	{
		Vector3 pos = gameObject.transform.localPosition;
		pos.y += 100;
		
		TweenPosition tp=TweenPosition.Begin(gameObject, 2.0f, pos );
		tp.eventReceiver = gameObject;
		tp.callWhenFinished="OnFinished";
				
		TweenColor tc=TweenColor.Begin(gameObject, 2.0f, mTextColor );
	}
	
	void OnFinished()
	{
		Destroy(gameObject);
	}

	/// <summary>
	/// Destroying on disable keeps a hidden tip from coming back.
	/// </summary>
	void OnDisable ()
	{
		Destroy(gameObject);
	}
	
	/// <summary>
	/// The text is scaled to 20 by 20 and moved by offset from the prefab's own position. The
	/// prefab must carry both UILabel and TextTip.
	/// </summary>
	public static void Add (string strPrefab , GameObject parent ,string text , Color color ,Vector3 offset) 
	{
		GameObject go = NGUITools.AddChild(parent ,Resources.Load(strPrefab) as GameObject);
		Vector3 localScale = go.transform.localScale;
		localScale.x = 20;
		localScale.y = 20;
		go.transform.localScale = localScale;
		go.transform.localPosition = go.transform.localPosition + offset;
		UILabel label = go.GetComponent("UILabel") as UILabel;
		label.text = text;
		
		TextTip textTip = go.GetComponent("TextTip") as TextTip;
		textTip.color = color;
		label.color = color;
	}

	/// <summary>
	/// Same as the overload above, except that fontSize sets the x and y scale.
	/// </summary>
	public static void Add (string strPrefab , GameObject parent ,string text , Color color ,Vector3 offset,int fontSize) 
	{
		GameObject go = NGUITools.AddChild(parent ,Resources.Load(strPrefab) as GameObject);

		Vector3 localScale = go.transform.localScale;
		localScale.x = fontSize;
		localScale.y = fontSize;
		go.transform.localScale = localScale;
		go.transform.localPosition = go.transform.localPosition + offset;
		UILabel label = go.GetComponent("UILabel") as UILabel;
		label.text = text;
		
		TextTip textTip = go.GetComponent("TextTip") as TextTip;
		textTip.color = color;
		label.color = color;
	}

	private Color mTextColor;
}
