/*
 * Holds a key-to-text table loaded from bytes and notifies subscribers after each reload that
 * yields a table. Lookups return the stored text, or a caller-given default when the key or the
 * whole table is missing.
 */
using UnityEngine;
using System.Collections.Generic;

public class InnerLocalization : Singleton<InnerLocalization>
{
    public delegate void OnInnerLocalization();

    /// <summary>
    /// Starts with an empty delegate, so ChangedLanguage can invoke it without a null check even
    /// when nothing has subscribed.
    /// </summary>
    public event OnInnerLocalization innerLocalizionListenner = delegate { };
    // 当前数据表
    private Dictionary<string, string> mLocalizationTextsDic = new Dictionary<string, string>();

    /// <summary>
    /// 数据已经更新
    /// </summary>
    public void ChangedLanguage(byte[] txtBytes)
    {
        mLocalizationTextsDic.Clear();
        ByteReader br = new ByteReader(txtBytes);
        // ReadDictionary hands back a new dictionary that replaces the cleared one; if it returns
        // null, listeners are skipped and every lookup returns its default.
        mLocalizationTextsDic = br.ReadDictionary();
        if (null != mLocalizationTextsDic)
        {
            innerLocalizionListenner();
        }
    }
    public string GetLocalizationText(string textKey)
    {
        // Uses the key itself as the fallback, so an unknown key shows as its own text.
        return GetLocalizationText(textKey, textKey);
    }
    /// <summary>
    /// 获取文本，如果没有，返回默认值
    /// </summary>
    public string GetLocalizationText(string textKey, string defaultValue)
    {
        string strTemp = null;
        if (null != mLocalizationTextsDic && mLocalizationTextsDic.TryGetValue(textKey, out strTemp))
        {
            return strTemp;
        }
        else
        {
            return defaultValue;
        }
    }
}
