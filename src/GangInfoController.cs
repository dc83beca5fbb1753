/*
 * One row of the gang list: SetData shows the gang's rank, name, level, member count and leader,
 * and marks gangs already applied to. Clicks and the selected state are passed to the owning
 * GangInfoGetControler.
 */
using net_protocol;
using UnityEngine;

public class GangInfoController : MonoBehaviour {

	public UILabel labelSort;
    public UILabel labelGangName;
    public UILabel labelLevel;
	public UILabel labelPeople;
	public UILabel labelPeople_value;
	public UILabel labelMaster;
	public UILabel labelApplied;

    public int index = 0;

    public GangInfoGetControler ParentController;

    long mCurGangID;
    string mTempTxt;
    bool mIsSelected;
    bool mIsCalledSelected;

    public long gangID {
        get {
            return mCurGangID;
        }
    }

    void Awake () {
		mTempTxt = CDataMgr.GetText(EClientText.E_CT_8426);
	}

    public void SetData(PBGang gang, bool isApplied, bool isSelected) {
        mCurGangID = gang.gang_id;
		// Rank is index plus one, so index 0 shows 1.
		labelSort.text = (index + 1).ToString ();
        labelGangName.text = gang.gang_name;
        labelLevel.text = "Lvl. " + gang.gang_level.ToString();
		labelPeople.text = "/" + gang.member_total.ToString ();
		labelPeople_value.text = gang.member_num.ToString ();
		labelMaster.text = gang.leader_name;
		labelApplied.text = isApplied ? mTempTxt : string.Empty;
        mIsSelected = isSelected;
        mIsCalledSelected = false;
	}

    void Update()
    {
        // Selection is reported once per SetData, on the next Update, so a row marked selected
        // notifies its parent a single time.
        if (mIsSelected && !mIsCalledSelected)
        {
            mIsCalledSelected = true;
            ParentController.OnShowSelectedBg(this);
        }
    }

    private void ChangedToApplied (long gId) {
        if (mCurGangID == gId) {
            labelApplied.text = mTempTxt;
        }
    }

    private void OnClick()
    {
        ParentController.OnClickToSelected(this);
    }
}
