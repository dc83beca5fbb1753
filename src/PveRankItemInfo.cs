/*
 * Displays one leaderboard row: InitItemCellInfo writes the rank, name and value text and records
 * the row's pool index, and ChooseRoleCell swaps the marker sprite to highlight the player's own
 * row. PveRankList reads CurrentItemHeight to space the rows.
 */
using UnityEngine;

public class PveRankItemInfo : MonoBehaviour
{
    public UISprite ChooseSprite;
    public UILabel EmictionLable;
    public UILabel NameLable;
    public UILabel ValueLabe;

    private int mCurrentCell;
    public int ItemCellIdx;              // item下标
    public float CurrentItemHeight = 58F;         // item高度
    
    public int CurrentCell
    {
        get { return mCurrentCell; }
    }
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
	}

    public void InitItemCellInfo(int cellIdx, int rankIdx, string rankName, object rankValue)
    {
        ItemCellIdx = cellIdx;
        EmictionLable.text = rankIdx.ToString();
        NameLable.text = rankName;
        // The value arrives boxed as object and is shown through ToString, so any numeric type
        // works; a null value throws.
        ValueLabe.text = rankValue.ToString();
    }

    public void ChooseRoleCell(bool bRole)
    {
        if (bRole)
        {
            ChooseSprite.spriteName = "crystal_red_small";
        }
        else
        {
            ChooseSprite.spriteName = "crystal";
        }
        // The marker scale is reset to 20 by 20 after each sprite swap.
        Vector3 scal = ChooseSprite.transform.localScale;
        scal.x = 20;
        scal.y = 20;
        scal.z = 1;
        ChooseSprite.transform.localScale = scal;
    }
}
