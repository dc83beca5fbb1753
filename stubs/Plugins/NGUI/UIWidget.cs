// Stand-in for NGUI's UIWidget: the base of every widget; it keeps its colour, depth, pivot and material (nothing renders).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	protected Color mColor = Color.white;
	protected Pivot mPivot = Pivot.Center;
	protected int mDepth;
	protected Material mMat;
	protected Texture mTex;
	protected UIPanel mPanel;
	protected bool mChanged = true;

	public Color color
	{
		get { return mColor; }
		set { if (mColor != value) { mColor = value; mChanged = true; } }
	}

	public Pivot pivot
	{
		get { return mPivot; }
		set { if (mPivot != value) { mPivot = value; mChanged = true; } }
	}

	public int depth
	{
		get { return mDepth; }
		set { if (mDepth != value) { mDepth = value; mChanged = true; } }
	}

	public virtual Material material
	{
		get { return mMat; }
		set { mMat = value; mChanged = true; }
	}

	public virtual Texture mainTexture
	{
		get { return mMat != null ? mMat.mainTexture : mTex; }
		set { mTex = value; if (mMat != null) mMat.mainTexture = value; mChanged = true; }
	}

	/// <summary>The panel is the nearest UIPanel up the hierarchy.</summary>
	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
			return mPanel;
		}
	}

	/// <summary>Size in local units before the transform's scale: one unit square unless a widget measures itself.</summary>
	public virtual Vector2 relativeSize { get { return Vector2.one; } }

	public void MarkAsChanged() { mChanged = true; }

	public virtual void MakePixelPerfect()
	{
		Transform t = transform;
		Vector3 pos = t.localPosition;
		pos.x = Mathf.RoundToInt(pos.x);
		pos.y = Mathf.RoundToInt(pos.y);
		pos.z = Mathf.RoundToInt(pos.z);
		t.localPosition = pos;
	}

	/// <summary>Called each frame; returns whether the geometry must be filled again.</summary>
	public virtual bool OnUpdate() { return false; }

	/// <summary>Fills the geometry lists; a plain widget adds nothing.</summary>
	public virtual void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color> cols) { }

	protected virtual void Update()
	{
		if (OnUpdate()) mChanged = true;
		if (mChanged)
		{
			mChanged = false;
			// Nothing renders; the geometry is still built so widgets that simulate inside OnFill advance.
			OnFill(new BetterList<Vector3>(), new BetterList<Vector2>(), new BetterList<Color>());
		}
	}
}
