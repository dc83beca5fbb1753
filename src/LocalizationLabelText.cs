/*
 * Fills a UILabel with text looked up by integer ID, also while editing, and re-applies it on the
 * next Update whenever the ID changes through TextKeyID.
 */
using UnityEngine;





[ExecuteInEditMode]

[RequireComponent(typeof(UILabel))]

public class LocalizationLabelText : MonoBehaviour

{

    [SerializeField]

    private int mTextKeyID = 0;



    public int TextKeyID

    {

        get { return mTextKeyID; }

        set

        {

            if (value != mTextKeyID)

            {

                mTextKeyID = value;

                // Only a real change marks the label dirty; Update then clears the flag before
                // applying the text.
                mChanged = true;

            }

        }

    }



    private bool mChanged = false;



    public UILabel  textLabel;



    private bool mIsLoadTextOK = true;



    private string mOldString = string.Empty;



    void Start()

    {

        // Forces one refresh; with ID 0 Start skips it, but the flag stays set, so the first
        // Update still calls ChangedCurrentText.
        mChanged = true;

        if (null == textLabel)

        {

            textLabel = base.GetComponent<UILabel>();

            if (null == textLabel)

            {

                Debug.LogError("Need UILabel");

            }

        }

        if (mChanged && mIsLoadTextOK && mTextKeyID != 0)

        {

            mChanged = false;

            ChangedCurrentText();

        }

    }



    void Update()

    {

        if (mChanged && mIsLoadTextOK)

        {

            mChanged = false;

            ChangedCurrentText();

        }

    }



    private void ChangedCurrentText()

    {

        if (null != textLabel)

        {

            string showText = CDataMgr.GetText( mTextKeyID );
            // A null lookup clears the label for a real ID, but with ID 0 the label keeps whatever
            // text it already had.
            if (null != showText)

            {

                textLabel.text = showText;

            }

            else if (mTextKeyID != 0)

            {

                textLabel.text = string.Empty;

            }

        }

    }

}
