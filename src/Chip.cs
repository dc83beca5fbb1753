/*
 * Shows a long money amount on a label; setting Money stores the value and rewrites the label at
 * once.
 */
using UnityEngine;

public class Chip : MonoBehaviour
{
    const long MONEY = 100000l;
    public UILabel Lbl_Chip;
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
        Lbl_Chip.text = mMoney.ToString();
    }
}
