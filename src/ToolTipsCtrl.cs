/*
 * Builds a tooltip panel from XML and places it beside a point. Each public entry clears the old
 * content, moves moveObj to the point, parses Lable and Btns nodes into labels, separators and
 * buttons under m_Collector, lays them out, and then shifts the panel beside the point, pulling
 * its far edge back on screen. Parsing fills lableresultList and buttonList for MakeToolTipsUI,
 * which sets WH for SetLocalPostion, so the steps must run in that order. Disabling clears all of
 * it.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Xml;

public class ToolTipsCtrl : MonoBehaviour
{

	/// <summary>
	/// CtrlSpace is the vertical gap between stacked rows and above the button row, ButtonSpace is
	/// the gap between buttons, and YFix is a vertical nudge used by SetLocalPostion.
	/// </summary>
	public static readonly int CtrlSpace = 10;
	public static readonly int ButtonSpace = 8;
	public static readonly int XFix = 3;
	public static readonly int YFix = 9;

	public GameObject moveObj;
	public Camera ui_camera;
	public GameObject backgroud;
	public Transform root;
	private CItemProto m_Item;

	public GameObject m_Collector;
	public GameObject m_Font;
	public GameObject m_Font24;
	public GameObject m_ButtonPrefab;

	private ArrayList lableresultList;
	private ArrayList buttonList;

	public int m_nOldTouchCount;

	/// <summary>
	/// One built row or button with its measured size in panel units; bSepator 1 marks a separator,
	/// which layout centres and stretches to the panel width.
	/// </summary>
	class GameObjectResult
	{
		public GameObject gameObject;
		public Vector2 bounding;
		public int bSepator;
		public int Compose;

		public GameObjectResult(GameObject obj, Vector2 size, int bSep = 0, int bCompose = 0)
		{
			gameObject = obj;
			bounding = size;
			bSepator = bSep;
			Compose = bCompose;
		}
	}

	/// <summary>
	/// The background's scale doubles as the panel size, and the collider gets the same x and y
	/// with zero depth.
	/// </summary>
	private Vector3 WH
	{
		set
		{
			backgroud.transform.localScale = value;
			value.z = 0;
			moveObj.GetComponent<BoxCollider>().size = value;
		}
		get
		{

			return backgroud.transform.localScale;
		}
	}

	private bool CheckInScreen(Vector3 size)
	{

		size = scaleLocalScale(size);

		Vector3 v = ui_camera.WorldToScreenPoint(moveObj.transform.position);

		return v.x >= size.x / 2 && v.x < Screen.width - size.x / 2 && v.y >= size.y / 2 && v.y < Screen.height - size.y / 2;

	}

	private void SetPostion(Vector3 postion)
	{
		// Keeps the current depth so only x and y follow the given point.
		postion.z = moveObj.transform.position.z;
		moveObj.transform.position = postion;

	}

	/// <summary>
	/// Returns, per axis, how far a local point must move to land on the screen edge it has
	/// crossed, or zero when it is on screen; a point at local x −520 whose left screen edge maps
	/// to −480 yields 40.
	/// </summary>
	private Vector2 CalculateOffsetScreenToLocal(Vector3 localPos, Transform parentTran, Camera camera)
	{
		Vector2 screenSize = new Vector2(Screen.width, Screen.height);
		Vector3 WorldPos = parentTran.TransformPoint(localPos);
		Vector3 screenPos = camera.WorldToScreenPoint(WorldPos);
		float xOffset = 0;
		float yOffset = 0;
		Vector3 screenPoint = Vector3.zero;

        if (screenPos.x < 0)
        {
            screenPoint = Vector3.zero;
            screenPoint = camera.ScreenToWorldPoint(screenPoint);
            screenPoint = parentTran.InverseTransformPoint(screenPoint);
            xOffset = screenPoint.x - localPos.x;
        }
        else if (screenPos.x > screenSize.x)
        {
            screenPoint = new Vector3(screenSize.x, 0, 0);
            screenPoint = camera.ScreenToWorldPoint(screenPoint);
            screenPoint = parentTran.InverseTransformPoint(screenPoint);
            xOffset = screenPoint.x - localPos.x;  
        }
        if (screenPos.y < 0)
        {
            screenPoint = Vector3.zero;
            screenPoint = camera.ScreenToWorldPoint(screenPoint);
            screenPoint = parentTran.InverseTransformPoint(screenPoint);
            yOffset = screenPoint.y - localPos.y;
        }
        else if (screenPos.y > screenSize.y)
        {
            screenPoint = new Vector3(0, screenSize.y, 0);
            screenPoint = camera.ScreenToWorldPoint(screenPoint);
            screenPoint = parentTran.InverseTransformPoint(screenPoint);
            yOffset = screenPoint.y - localPos.y;
        }
            
		return new Vector2(xOffset, yOffset);
	}

	/// <summary>
	/// Places the panel beside its current position on the side toward the parent origin, offset by
	/// offset, then pulls the edge away from the point back onto the screen; an axis where the
	/// panel is not smaller than the screen stays at 0.
	/// </summary>
	private void SetLocalPostion(float offset)
	{
		Vector2 screenSize = new Vector2(Screen.width, Screen.height);		
		Vector3 fixv = WH;
		Vector3 preV = moveObj.transform.localPosition;
		float xPos = 0;
		float yPos = 0;
		float zPos = preV.z;

		float ofst = 0;
		if (fixv.x < screenSize.x)
		{
			if (preV.x > 0)
			{
				// For positive x the panel goes left: its right edge lands offset left of the
				// point, and its left edge is clamped.
				xPos = preV.x - (fixv.x / 2 + offset);
				float tempX = xPos - fixv.x * 0.5f;
				float _fixx = CalculateOffsetScreenToLocal(new Vector3(tempX, 0, 0), moveObj.transform.parent, ui_camera).x;
				// A horizontal clamp may slide the panel over the point, so the vertical step
				// below then moves it clear above or below the point.
				if (_fixx != 0)
					ofst = offset;		
				xPos = xPos + _fixx;
			}
			else
			{	
				xPos = preV.x + (fixv.x / 2 + offset);
				float tempX = xPos + fixv.x * 0.5f;
				float _fixx = CalculateOffsetScreenToLocal(new Vector3(tempX, 0, 0), moveObj.transform.parent, ui_camera).x;
				if (_fixx != 0)
					ofst = offset;
				xPos = xPos + _fixx;
			}
		}
		if (fixv.y < screenSize.y)
		{
			if (preV.y > 0)
			{                
				// With YFix 9, point y 100, height 200 and offset 20 give 29, so the top edge is
				// at 129 and the panel hangs below; after a horizontal clamp it moves to −20, top
				// edge at 80, clear of the point.
				yPos = preV.y + offset + YFix - fixv.y / 2;
                if (ofst != 0){
                    yPos = yPos - ofst * 2 - YFix;
                }
                float tempY = yPos - fixv.y * 0.5f;
				float _fixy = CalculateOffsetScreenToLocal(new Vector3(0, tempY, 0), moveObj.transform.parent, ui_camera).y;
				yPos = yPos + _fixy;
			}
			else
			{
				// Mirror case for y at or below 0: the bottom edge goes to y − YFix − offset, or
				// to y + offset after a horizontal clamp, and then the top edge is clamped.
				yPos = preV.y - YFix + fixv.y * 0.5f - offset;
                if (ofst != 0)
                    yPos = yPos + ofst * 2 + YFix;
				float tempY = yPos + fixv.y * 0.5f;
				float _fixy = CalculateOffsetScreenToLocal(new Vector3(0, tempY, 0), moveObj.transform.parent, ui_camera).y;
				yPos = yPos + _fixy;
			}
		}

		moveObj.transform.localPosition = new Vector3(xPos, yPos, zPos);
		
	}

	void OnDisable()
	{
		ClearChild();
	}

	/// <summary>
	/// Hands the collector to NGUITools.RemoveChild and drops both lists, so each new tooltip
	/// starts from an empty layout.
	/// </summary>
	void ClearChild()
	{
		if (m_Collector != null && m_Collector.transform != null)
			NGUITools.RemoveChild(m_Collector.transform);

		if (lableresultList!=null)
		{
			lableresultList.Clear();
			lableresultList = null;
		}

		if (buttonList!=null)
		{
			buttonList.Clear();
			buttonList = null;
		}
		
	}

	private GameObjectResult AddSeparator()
	{
		GameObject originObject = (GameObject)Resources.Load("Prefab/UI/Spr_Separator");
		GameObject goButton = (GameObject)GameObject.Instantiate(originObject);
		goButton.transform.parent = m_Collector.transform;
		// Drawn 150 wide but measured as 100 by 3; layout later sets its x scale to the panel
		// width.
		goButton.transform.localScale = new Vector3(150, 2, 1);

		return new GameObjectResult(goButton, new Vector2(100, 3), 1);
	}


    private GameObjectResult AddComposeLabel(Color color, float fontSize, string content, int pivot)
	{
		GameObject template = (GameObject)Resources.Load("Prefab/UI/CompseLabel");
		GameObject goLabel = (GameObject)GameObject.Instantiate(template);
		goLabel.transform.parent = m_Collector.transform;
		goLabel.transform.localScale = new Vector3(1,1,1);
		goLabel.transform.localPosition = new Vector3(0,0,0);

		UILabel comp = goLabel.GetComponentInChildren<UILabel>();
		// Sizes of 24 and above use the larger font; the label's scale is the font size, so
		// printed size times fontSize gives its extent in panel units.
		comp.font = fontSize>=24 ? m_Font24.GetComponent<UIFont>() : m_Font.GetComponent<UIFont>();
		comp.color = color;
		comp.text = content;
		Vector3 scale = comp.transform.localScale;
		scale.Set(fontSize, fontSize, 1);
		comp.transform.localScale = scale;
		comp.pivot = (UIWidget.Pivot)pivot;
		Vector2 sz = comp.font.CalculatePrintedSize(content, 0, true);
		sz *= fontSize;

		// Compose labels report 30 extra width, so printed 5 by 1 at size 20 gives 130 by 20.
		return new GameObjectResult(goLabel, new Vector2(sz.x + 30, sz.y), 0, 1);

	}


    private GameObjectResult AddLable(Color color, float fontSize, string content, int pivot)
	{
		UILabel comp = NGUITools.AddWidget<UILabel>(m_Collector);
		comp.depth = 1;
		comp.font = fontSize >= 24 ? m_Font24.GetComponent<UIFont>() : m_Font.GetComponent<UIFont>();
		comp.color = color;
		comp.text = content;
		Vector3 scale = comp.transform.localScale;
		scale.Set(fontSize, fontSize, 1);
		comp.transform.localScale = scale;
		comp.pivot = (UIWidget.Pivot)pivot;
		Vector2 sz = comp.font.CalculatePrintedSize(content, 0, true);
		sz *= fontSize;

		return new GameObjectResult(comp.gameObject, sz);
	}



	private GameObjectResult AddButton(string desc, int id)
	{
		GameObject goButton = (GameObject)GameObject.Instantiate(m_ButtonPrefab);

		goButton.transform.parent = m_Collector.transform;
		Vector3 scale = goButton.transform.localScale;
		scale.Set(1, 1, 1);
		goButton.transform.localScale = scale;


		goButton.GetComponentInChildren<UILabel>().text = desc;
		// The button's response gets this tooltip, the current item and the XML id.
		goButton.GetComponentInChildren<ToolTipsBtnResp>().SetData(this.gameObject, m_Item, id);
		goButton.name = string.Format("TooltipsButton{0:d}", id);

		GameObject spr = goButton.GetComponentInChildren<UISprite>().gameObject;
		Vector3 bounding = spr.transform.localScale;
		return new GameObjectResult(goButton, bounding);
	}

	public void OnItemToolTips(CItemProto item, Vector3 postion, float offset)
	{
		ClearChild();

		m_Item = item;
		SetPostion(postion);
		AnalyseItem(true);
		SetLocalPostion(offset);
	}

	public void OnShopItemToolTips(CItemProto item, Vector3 postion, float offset)
	{
		ClearChild();

		m_Item = item;
		SetPostion(postion);
		AnalyseItem(false);
		SetLocalPostion(offset);
	}

	public void OnLoginAwardToolTips(string xmlContent, Vector3 postion, float offset)
	{
		ClearChild();

		SetPostion(postion);
		AnalyseLoginAward(xmlContent);
		SetLocalPostion(offset);
	}

	/// <summary>
	/// 缩放变量
	/// </summary>
	private Vector3 scaleLocalScale(Vector3 scale)
	{
		// Turns a panel-unit size into pixels by projecting it through the UI camera and measuring
		// from the screen centre.
		scale = ui_camera.WorldToScreenPoint(scale*root.localScale.x);
		scale.x = scale.x - Screen.width / 2f;
		scale.y = scale.y - Screen.height / 2f;
		return scale;
	}



	private void AnalyseItem(bool flag)
	{
		lableresultList = new ArrayList();
		buttonList = new ArrayList();

		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.XmlResolver = null;

		if (flag)
			xmlDocument.LoadXml(m_Item.TooltipsXML());
		else
			xmlDocument.LoadXml(m_Item.ShopTooltipsXML());

		XmlElement rootNode = xmlDocument.DocumentElement;

		foreach (XmlNode node in rootNode)
		{
			if (node.Name == "Lable")
			{
				// Every Lable needs font, content, r, g, b, a, Separator and Compose attributes; a
				// missing one or an unparsable number throws.
				float size = System.Convert.ToSingle(node.Attributes["font"].Value);
				string text = node.Attributes["content"].Value;
				text = text.Replace("{lf}", "\n");
				int pivot = 3;
				float r = System.Convert.ToSingle(node.Attributes["r"].Value);
				float g = System.Convert.ToSingle(node.Attributes["g"].Value);
				float b = System.Convert.ToSingle(node.Attributes["b"].Value);
				float a = System.Convert.ToSingle(node.Attributes["a"].Value);
				int Separator = System.Convert.ToInt32(node.Attributes["Separator"].Value);
				int compose = System.Convert.ToInt32(node.Attributes["Compose"].Value);

				// Empty content adds no label, though a separator still follows when Separator is
				// 1; any nonzero Compose picks the compose prefab.
				if (compose == 0 && !string.IsNullOrEmpty(text))
				{
					lableresultList.Add(AddLable(new Color(r, g, b, a), size, text, pivot));
				}
				else if (!string.IsNullOrEmpty(text))
				{
					lableresultList.Add(AddComposeLabel(new Color(r, g, b, a), size, text, pivot));
				}

				if (Separator == 1) lableresultList.Add(AddSeparator());
			}
			else if (node.Name == "Btns")
			{
				// Only Btn children with str and id attributes become buttons; other node names at
				// either level are ignored.
				foreach (XmlNode node1 in node)
				{
					if (node1.Name == "Btn")
					{
						string desc = node1.Attributes["str"].Value;
						int id = System.Convert.ToInt32(node1.Attributes["id"].Value);
						buttonList.Add(AddButton(desc, id));
					}
				}
			}
		}

		MakeToolTipsUI();
	}

	/// <summary>
	/// Creates the tool tips U.
	/// </summary>
	private void MakeToolTipsUI()
	{
		// Width is the widest row or the whole button row with its gaps; height adds the rows, a
		// CtrlSpace between each pair, and the tallest button plus one gap when there are buttons.
		float maxLen = 0;
		float dprLen = 0;
		foreach (GameObjectResult r in lableresultList)
		{
			if (r.bounding.x > maxLen) maxLen = r.bounding.x;
			dprLen = dprLen + r.bounding.y;
		}

		dprLen = dprLen + ToolTipsCtrl.CtrlSpace * (lableresultList.Count - 1);


		float buttonLenTotal = 0;
		float buttonH = 0;
		foreach (GameObjectResult r in buttonList)
		{
			buttonLenTotal = buttonLenTotal + r.bounding.x;
			if (r.bounding.y > buttonH) buttonH = r.bounding.y;
		}
		buttonLenTotal = buttonLenTotal + ToolTipsCtrl.ButtonSpace * (buttonList.Count - 1);

		maxLen = Math.Max(maxLen, buttonLenTotal);

		dprLen = dprLen + (buttonList.Count > 0 ? (buttonH + ToolTipsCtrl.CtrlSpace) : 0);


		Vector3 _WH = WH;
		_WH.Set(maxLen + 30, dprLen + 30, 1);
		WH = _WH;

		// Cursor starting at the top edge; each row is placed half its height below it, plus 2,
		// and then the cursor drops by the row height and CtrlSpace.
		float sepratorpostion = dprLen / 2;

		// vertical layout lables
		foreach (GameObjectResult r in lableresultList)
		{

			GameObject go = r.gameObject;
			Vector2 bounding = r.bounding;


			Vector3 localPostion = go.transform.localPosition;
			Vector3 scale = go.transform.localScale;

			if(r.bSepator == 1)
			{
				localPostion.Set(0, sepratorpostion - bounding.y / 2 + 2, 0);
				scale.Set(maxLen, scale.y, scale.z);
			}
			else
			{
				localPostion.Set(-maxLen/2, sepratorpostion - bounding.y / 2 + 2, 0);
			}

			go.transform.localScale = scale;
			go.transform.localPosition = localPostion;
			
			sepratorpostion = sepratorpostion - bounding.y - ToolTipsCtrl.CtrlSpace;
		}

		// horizontal layout buttons
		float buttonpostion = sepratorpostion - buttonH / 2;
		// Labels 120×20 and 80×20 with one 60×30 button give a 150×120 background, labels at y 37
		// and 17, and the button centred at (−30, −20).
		float glb_buttonpostion = -maxLen / 2;

		foreach (GameObjectResult r in buttonList)
		{
			GameObject go = r.gameObject;
			Vector2 bounding = r.bounding;
			Vector3 localPostion = go.transform.localPosition;

			localPostion.Set(glb_buttonpostion + (bounding.x / 2), buttonpostion, 0);

			go.transform.localPosition = localPostion;
			glb_buttonpostion = glb_buttonpostion + bounding.x + ToolTipsCtrl.ButtonSpace;

		}

	}

	private void AnalyseLoginAward(string xmlContent)
	{
		// Same Lable parsing as AnalyseItem, from the given string; no buttons are built.
		lableresultList = new ArrayList();
		buttonList = new ArrayList();

		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.XmlResolver = null;

		xmlDocument.LoadXml(xmlContent);

		XmlElement rootNode = xmlDocument.DocumentElement;

		foreach (XmlNode node in rootNode)
		{
			if (node.Name == "Lable")
			{
				float size = System.Convert.ToSingle(node.Attributes["font"].Value);
				string text = node.Attributes["content"].Value;
				text = text.Replace("{lf}", "\n");
				int pivot = 3;
				float r = System.Convert.ToSingle(node.Attributes["r"].Value);
				float g = System.Convert.ToSingle(node.Attributes["g"].Value);
				float b = System.Convert.ToSingle(node.Attributes["b"].Value);
				float a = System.Convert.ToSingle(node.Attributes["a"].Value);
				int Separator = System.Convert.ToInt32(node.Attributes["Separator"].Value);
				int compose = System.Convert.ToInt32(node.Attributes["Compose"].Value);

				if (compose == 0 && !string.IsNullOrEmpty(text))
				{
					lableresultList.Add(AddLable(new Color(r, g, b, a), size, text, pivot));
				}
				else if (!string.IsNullOrEmpty(text))
				{
					lableresultList.Add(AddComposeLabel(new Color(r, g, b, a), size, text, pivot));
				}

				if (Separator == 1) lableresultList.Add(AddSeparator());
			}
		}

		MakeToolTipsUI();
	}
}
