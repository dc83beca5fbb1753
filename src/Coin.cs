/*
 * Shows a long coin amount on a label; setting Money stores the value and refreshes the label
 * right away.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    const long MONEY = 100000l;
    public UILabel Lbl_Coin;
    long mMoney;

    void Awake()
    {
        SetText();
    }

    public long Money
    {
        get
        {
            return mMoney;
        }
        set
        {
            mMoney = value;
            SetText();
        }
    }

    void SetText()
    {
        Lbl_Coin.text = mMoney.ToString();
    }
}
