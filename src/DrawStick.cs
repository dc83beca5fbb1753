/*
 * Draws the touch controls with immediate-mode GL after the camera renders: a joystick base with a
 * rotating piece, an attack button with a fading press highlight, and four skill slots, each with
 * an optional cooldown overlay and a frame. Start copies one template material for most elements
 * and places each one relative to the Camera2D screen size, with the origin at the screen centre.
 * Other components drive it only through setters and the two public joystick fields, and
 * OnPostRender reads all of that state to draw.
 */
using UnityEngine;

public class DrawStick : MonoBehaviour
{

	private float mStoCX;
	private float mStoCY;

	private Material mBackButton;
	private Material[] mMatButtons = new Material[4];
	private Material mAttack;
	private Material mMatPressEffect;
	private bool mShowPressEffect = false;
    public float mEffectScale = 0;
	
	private Material mCoolDown;
	
	private Matrix4x4 mainMatrix;
	private Matrix4x4 mainPiece;
	private Matrix4x4[] mButPos = new Matrix4x4[4];
	private Matrix4x4 mAttackMatrix = Matrix4x4.identity;
	private Matrix4x4 mPressEfectPos = Matrix4x4.identity;
	
	private EasyMotion2D.Camera2D mCamera;
	private bool mMainJoyEnable = false;
	
	private Material mMainJoy;
	private Material mMainTick;
	private Material mMainPiece;
    public bool mUpdateJoyStick;
	private Vector3 mScale = new Vector3(1.0f, 1.0f, 1);
	private Vector3 mMainPos;
	private Vector3 mAttackPos = Vector3.zero;
	public Color mEffectColor = Color.white;
	
	private float[] mCoolDownTime = new float[4];
	private bool[] mEnable = new bool[4];
	
	private Quaternion mQuatDefault = Quaternion.identity;

    public Vector2 mTouchPosition;
	void Start ()
	{
		// Ratios from actual pixels to a 960 by 640 reference, taken once here for later use by
		// ScreenToView; at 1920 by 1280 both are 0.5.
		mStoCX = 960.0f / Screen.width;
		mStoCY = 640.0f / Screen.height;
		mCamera = gameObject.GetComponent<EasyMotion2D.Camera2D>();
		Material mtemp = Resources.Load ("Material/BattleMap") as Material;
        
		mMainJoy = new Material (mtemp);
		mMainJoy.mainTexture = (Resources.Load ("Textures/Joystick/left") as Texture2D);
		
		mMainTick = new Material (mtemp);
		mMainTick.mainTexture = (Resources.Load ("Textures/Joystick/leftbutton") as Texture2D);
		
		mMainPiece = new Material (mtemp);
		mMainPiece.mainTexture = (Resources.Load ("Textures/Joystick/piece") as Texture2D);
		
		
		mMainPos = CalcLayoutPos (LayoutType.Layout_bottom_left, 97,97, 35,25);
		// Forward +z with up -y is a half turn about the view axis; every element is drawn with
		// this rotation except the joystick piece once Update rotates it.
		mQuatDefault. SetLookRotation(new Vector3(0,0,1),new Vector3(0,-1,0));
		mainMatrix.SetTRS(mMainPos,mQuatDefault,mScale);
		mainPiece.SetTRS(mMainPos,mQuatDefault,mScale);
		
		for (int i = 0; i < 4; i++){
			mMatButtons[i] = new Material (mtemp);
		}
		SetAttackButton (0, (Resources.Load ("Textures/SkillIcon/Icon_Skill_17") as Texture2D));
		SetAttackButton (1, (Resources.Load ("Textures/SkillIcon/Icon_Skill_17") as Texture2D));
        SetAttackButton(2, (Resources.Load("Textures/SkillIcon/Icon_Skill_17") as Texture2D));
        SetAttackButton(3, (Resources.Load("Textures/SkillIcon/Icon_Skill_17") as Texture2D));

      
        // Slot positions are measured from the bottom-right corner: with a 960 by 640 camera, slot
        // 2 sits at x 480 - (59 + 5) = 416 and y -320 + (58 + 157) = -105.
        Vector3 pos = CalcLayoutPos(LayoutType.Layout_bottom_right, 59, 58, 5,157);
        mButPos[2].SetTRS(pos,mQuatDefault,mScale);
		
		pos = CalcLayoutPos (LayoutType.Layout_bottom_right, 59, 58, 120,124);
		mButPos[1].SetTRS(pos,mQuatDefault,mScale);
		
		pos = CalcLayoutPos (LayoutType.Layout_bottom_right, 59,58, 162,6);
		mButPos[0].SetTRS(pos,mQuatDefault,mScale);
		
        pos = CalcLayoutPos(LayoutType.Layout_bottom_right,59,58,284,6);
        mButPos[3].SetTRS(pos,mQuatDefault,mScale);

        mBackButton = new Material(mtemp);
		mBackButton.mainTexture = (Resources.Load ("Textures/SkillIcon/rightsmallbutton_bk") as Texture2D);
		
		mAttack = new Material (mtemp);
		mAttack.mainTexture = (Resources.Load ("Textures/Joystick/fight") as Texture2D);
        mAttackPos = CalcLayoutPos(LayoutType.Layout_bottom_right, 71, 71, 5,6);
		mAttackMatrix.SetTRS(mAttackPos,mQuatDefault,mScale);
		
        // Unlike the other materials this one is not copied, so _CullOff changes apply to the
        // loaded asset itself.
        mCoolDown = Resources.Load("Material/CoolDown") as Material;
		mCoolDown.mainTexture = (Resources.Load ("Textures/Joystick/cooldown") as Texture2D);
		
		mMatPressEffect = new Material(mtemp);
		mMatPressEffect.mainTexture = (Resources.Load("Textures/Joystick/quanzi") as Texture2D);
	}

    void OnDestroy() {
        Resources.UnloadUnusedAssets();
    }

    public void SetAttackButton(int idx, Texture2D texture)
    {
        mMatButtons[idx].mainTexture = texture;
   }

    public void SetCoolDown(int idx, float ftime) {
        mCoolDownTime[idx] = ftime;
    }

    public void SetEnable(int idx, bool enable) {
        mEnable[idx] = enable;
    }

    public void SetJoystickEnable(bool enable) {
        mMainJoyEnable = enable;
    }

    /// <summary>
    /// When show is false only the flag changes; the last colour and matrix are kept but not drawn.
    /// The highlight is centred on the attack button and scaled in x and y only.
    /// </summary>
    public void SetPressEffect(bool show, float scale, float alpha) {
        mShowPressEffect = show;
        if(show){
            mEffectColor.a = alpha;
            mPressEfectPos.SetTRS(mAttackPos, mQuatDefault, new Vector3(scale, scale, 1));
        }
    }

    /// <summary>
    /// Adds the two offsets and measures the sum from the chosen bottom corner of a centre-origin
    /// view; any other layout type returns the origin.
    /// </summary>
    Vector3 CalcLayoutPos(LayoutType type, int pointx, int pointy, int offx, int offy) {
        Vector3 vpos = Vector2.zero;

        int pos_x = pointx + offx;
        int pos_y = pointy + offy;
        switch (type)
        {
            case LayoutType.Layout_bottom_left:
                vpos.x = (-mCamera.screenWidth / 2f) + pos_x;
                vpos.y = (-mCamera.screenHeight / 2f) + pos_y;
                break;
            case LayoutType.Layout_bottom_right:
                vpos.x = (mCamera.screenWidth / 2f) - pos_x;
                vpos.y = (-mCamera.screenHeight / 2f) + pos_y;
                break;
        }

        return vpos;
    }
	void OnPostRender(){
		GL.PushMatrix();
		if (mMainJoyEnable)
		{
			DrawTexture(mMainJoy, mainMatrix);
			DrawTexture(mMainPiece, mainPiece);
			DrawTexture(mMainTick, mainMatrix);
			
			if (mShowPressEffect)
			{
				DrawTexture(mMatPressEffect, mPressEfectPos,mEffectColor);
			}
			DrawTexture(mAttack, mAttackMatrix);
		}
		
		for (int i = 0; i < 4; i++){
			if (mEnable[i]){
				DrawTexture(mMatButtons[i], mButPos[i]);
				// _CullOff is set just before DrawTexture because the SetPass call inside it
				// applies the value; each slot sets its own because the material is shared.
				if (mCoolDownTime[i] > 0){
					mCoolDown.SetFloat("_CullOff",mCoolDownTime[i]);
					DrawTexture(mCoolDown,mButPos[i]);
				}
			}
		}
		// Frames are drawn in a second pass so each frame lies above all icons and overlays.
		for (int i = 0; i < 4; i++){
			if( mEnable[i]){
				DrawTexture(mBackButton, mButPos[i]);
			}
		}
		GL.PopMatrix ();
	}
	
	/// <summary>
	/// Moves the origin to the screen centre and rescales to the 960 by 640 reference, halving
	/// screen sizes with integer division. At 1920 by 1280, a touch at (1440, 960) becomes (240,
	/// 160).
	/// </summary>
	private Vector3 ScreenToView(Vector3 pos){
        Vector3 posnew = Vector3.zero;
        posnew.x = pos.x - Screen.width/2;
        posnew.y = pos.y - Screen.height/2;
        posnew.x = posnew.x * mStoCX;
        posnew.y = posnew.y * mStoCY;

		return posnew;
	}

	private Vector3 ScreenToView(Vector2 pos){
		Vector3 posnew = Vector3.zero;
		posnew.x = pos.x - Screen.width / 2;
		posnew.y = pos.y - Screen.height / 2;
		posnew.x = posnew.x * mStoCX;
		posnew.y = posnew.y * mStoCY;
		return posnew;
	}


    void Update() {

        // Points the piece's up axis along the vector from the touch, converted with ScreenToView,
        // to the stick centre; the flag and touch position are set by Joystick.
        if (this.mUpdateJoyStick) {
            Quaternion quatn = Quaternion.identity;
            Vector3 v = this.ScreenToView(this.mTouchPosition);
            v.x = this.mMainPos.x - v.x;
            v.y = this.mMainPos.y - v.y;
            quatn.SetLookRotation(new Vector3(0, 0, 1), v);
            this.mainPiece.SetTRS(this.mMainPos, quatn, mScale);
        }
    }

	/// <summary>
	/// Draws a quad the size of the material's texture in pixels, centred on the matrix origin,
	/// with that matrix as the only transform; the colour overload below also saves and restores
	/// the GL matrix.
	/// </summary>
	private void DrawTexture(Material m, Matrix4x4 mat){
		m.SetPass(0);
		float hw = m.mainTexture.width / 2;
		float hh = m.mainTexture.height / 2;
        
        GL.LoadIdentity();
		GL.MultMatrix (mat);
		GL.Begin(GL.QUADS);
		GL.Color( Color.white );
		
		GL.Vertex3( -hw, -hh, 0 );
		GL.TexCoord2( 0, 1 );
		GL.Vertex3( hw, -hh, 0 );
		GL.TexCoord2( 0, 0 );
		GL.Vertex3( hw, hh , 0);
		GL.TexCoord2( 1, 0 );
		GL.Vertex3( -hw, hh , 0);
		GL.TexCoord2(1,1);
		GL.End();
	}
	
	private void DrawTexture(Material m, Matrix4x4 mat, Color c){
		m.SetPass(0);
		float hw = m.mainTexture.width / 2;
		float hh = m.mainTexture.height / 2;
		GL.PushMatrix();
        GL.LoadIdentity();
		GL.MultMatrix (mat);
		GL.Begin(GL.QUADS);
		GL.Color( c);
		
		GL.Vertex3( -hw, -hh, 0 );
		GL.TexCoord2( 0, 1 );
		GL.Vertex3( hw, -hh, 0 );
		GL.TexCoord2( 0, 0 );
		GL.Vertex3( hw, hh , 0);
		GL.TexCoord2( 1, 0 );
		GL.Vertex3( -hw, hh , 0);
		GL.TexCoord2(1,1);
		GL.End();
		GL.PopMatrix();
	}
}
