/*
 * Shows a money amount in a label. Setting Money redraws it, and amounts at or over the cut limit
 * are shown in ten-thousands using text 5208.
 */
using UnityEngine;

public class Gold : MonoBehaviour {

	const long	MONEY = 100000L;
	const long  TENTHOUSAND = 10000L;
    long mMoney = 500L;
    public UILabel Lbl_Gold;
    public long m_UpperLimitToCut;

    public bool IsInitText = true;
    public long Money
    {
        set
        {
            mMoney = value;
            SetText();
        }
        get
        {
            return mMoney;
        }
    }


    void Awake()
    {
        // Awake overwrites any inspector value of the limit with 100000.
        m_UpperLimitToCut = MONEY;
        if (IsInitText)
        {
            SetText();
        }
    }


    void SetText()
    {

        if (mMoney >= m_UpperLimitToCut)
        {
            // Integer division truncates: 129999 shows 12, while 99999 stays below the limit and
            // is shown as is.
            long temp = mMoney / TENTHOUSAND;
		    Lbl_Gold.text = string.Format(Client.GetText(5208), temp);
        }
        else
        {
            Lbl_Gold.text = mMoney.ToString();
        }
    }
}
