/*
 * Builds a frame of box colliders around a clipped UIPanel once at start: one covering the clip
 * area and four strips lying just outside its top, right, bottom and left edges. All sizes come
 * from the panel's clip range and colliderSize, so they are not updated if the panel is later
 * resized.
 */
using UnityEngine;

public class LKUITablViewCollider : MonoBehaviour {
	public UIPanel 		tablePanel;
	public BoxCollider	colliderCenterCom;
	public BoxCollider 	colliderLeftCom;
	public BoxCollider 	colliderRightCom;
	public BoxCollider 	colliderTopCom;
	public BoxCollider 	colliderBottomCom;
	/// <summary>
	/// Thickness of the edge strips; left at zero, it takes the panel's clip width and height.
	/// </summary>
	public Vector2		 colliderSize = Vector2.zero;	// 滑屏碰撞器尺寸
	Vector4 panelRange = Vector4.zero;
	void Start ()
	{
		// The clip range is read as centre x,y and full size z,w.
		panelRange = tablePanel.clipRange;
		if (colliderSize.Equals(Vector2.zero))
			colliderSize = new Vector2(panelRange.z, panelRange.w);
		transform.localPosition = new Vector3(0, 0, -1);
		colliderBottomCom.transform.localPosition = Vector3.zero;
		// Only the centre collider is moved to local z 2, so it sits at a different depth from the
		// four edge strips, which stay at their parent's origin.
		colliderCenterCom.transform.localPosition = new Vector3(0, 0, 2);
		colliderLeftCom.transform.localPosition = Vector3.zero;
		colliderRightCom.transform.localPosition = Vector3.zero;
		colliderTopCom.transform.localPosition = Vector3.zero;
		float panelW = panelRange.z * 0.5f;
		float panelH = panelRange.w * 0.5f;
		float colliderW = colliderSize.x * 0.5f;
		float colliderH = colliderSize.y * 0.5f;
		// Example: clip range (0,0,400,300) with the default size gives panelH 150 and colliderH
		// 150, so the top strip is centred at y 300 and spans y 150 to 450, starting exactly at
		// the panel's top edge.
		colliderTopCom.center = new Vector3(panelRange.x, panelRange.y + panelH + colliderH, 0);
		colliderTopCom.size = new Vector3(panelRange.z, colliderSize.y);
		
		// Side strips take the panel's height, not the strip height, so the four corner areas
		// outside the panel are left uncovered.
		colliderRightCom.center = new Vector3(panelRange.x + panelW + colliderW, panelRange.y);
		colliderRightCom.size = new Vector3(colliderSize.x, panelRange.w);
		
		colliderBottomCom.center = new Vector3(panelRange.x, panelRange.y - panelH - colliderH, 0);
		colliderBottomCom.size = new Vector3(panelRange.z, colliderSize.y);
		
		colliderLeftCom.center = new Vector3(panelRange.x - panelW - colliderW, panelRange.y);
		colliderLeftCom.size = new Vector3(colliderSize.x, panelRange.w);
		
		colliderCenterCom.center = new Vector3(panelRange.x, panelRange.y, 0);
		colliderCenterCom.size = new Vector3(panelRange.z, panelRange.w);
	}

	void Update ()
	{
	}
}
