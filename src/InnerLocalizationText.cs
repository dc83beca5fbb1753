/*
 * Keeps a UILabel's text in step with the shared localization table, subscribing to language
 * changes while enabled and refreshing at start, on re-enable and after each change.
 */
using UnityEngine;





public class InnerLocalizationText : MonoBehaviour

{

    private bool mIsInit = false;



    public string innerTextKey = string.Empty;



    void Start()

    {

        // Set before the first refresh so later OnEnable calls refresh at once; the first enable
        // is skipped because Start runs after it and refreshes here.
        mIsInit = true;

        OnInnerLocalization();

    }



    void OnEnable()

    {

        Singleton<InnerLocalization>.Instance.innerLocalizionListenner += OnInnerLocalization;



        if (mIsInit)

        {

            OnInnerLocalization();

        }

    }



    void OnDisable()

    {

        Singleton<InnerLocalization>.Instance.innerLocalizionListenner -= OnInnerLocalization;

    }



    void OnInnerLocalization()

    {

        UILabel rLabel = base.GetComponent<UILabel>();

        if (string.IsNullOrEmpty(innerTextKey) && null != rLabel)

        {

            // With no key assigned, the label's current text becomes the key, captured once and
            // reused on later language changes.
            innerTextKey = rLabel.text;

        }

        // The empty default means a key missing from the table blanks the label instead of keeping
        // its old text.
        string targetText = Singleton<InnerLocalization>.Instance.GetLocalizationText(innerTextKey, string.Empty);

        if (null != targetText && null != rLabel)

        {

            rLabel.text = targetText;

        }

    }

}
