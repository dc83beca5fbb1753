using UnityEngine;

public class PlayerRank : MonoBehaviour {
	public UISprite m_RankName;
	public UISprite m_WingLeft;
	public UISprite m_WingRight;
	
	void Start () {

	}
	
	void Update () {
	
	}
	
	/// <summary>
	/// Shows the rank sprite and matching wing pair for a one-based rank; a rank of zero or below,
	/// or no rank sprite, leaves everything unchanged.
	/// </summary>
	public void SetRankName(int rankType) {
		if (null != m_RankName && rankType > 0) {
			// Table rows are zero-based, so rank 3 reads row 2 for both the sprite name and the
			// wing image.
			m_RankName.spriteName = CDataMgr.RankOrder.GetDataByNumber<string>(rankType - 1, (int)CHeroRank.EHeroRank.RH_SPRITE_NAME);
			m_RankName.MakePixelPerfect();
			
			string wingImageName = CDataMgr.RankOrder.GetDataByNumber<string>(rankType - 1, (int)CHeroRank.EHeroRank.RH_WING_IMAGE);
			// A null or empty wing image hides both wings; otherwise both show the same image.
			if (string.IsNullOrEmpty (wingImageName)) {
				m_WingLeft.gameObject.active = false;
				m_WingRight.gameObject.active = false;
			} else {
				m_WingLeft.gameObject.active = true;
				m_WingRight.gameObject.active = true;
				
				m_WingLeft.spriteName = wingImageName;
				m_WingLeft.MakePixelPerfect();
				
				m_WingRight.spriteName = wingImageName;
				m_WingRight.MakePixelPerfect();
			}
		}
	}
}
