/// <summary>
/// Holds one scene's configuration as plain data: an id, name, unlock level, icon, three
/// win-condition slots and three item slots. Every value is a public field that is also exposed
/// through a property which reads and writes that same field with no validation or conversion, so
/// code that writes the field and code that uses the property always see the same value. Nothing in
/// the class computes anything or ties one slot to another, so any check across the slots has to
/// happen in the code that reads them.
/// </summary>
public class ModelGameScene : ModelBase
{
    public int m_iSceneID;                            
    /// <summary>
    /// m_iSceneName and m_iIcon hold strings even though their prefix matches the int fields around
    /// them.
    /// </summary>
    public string m_iSceneName;
    public int m_iUnLockLevel;
    public string m_iIcon;
    /// <summary>
    /// Each win slot n is three fields: an int WinType_n, a string Win_n_1 and an int Win_n_2. The
    /// slots are independent, and an unset slot keeps the defaults 0, null and 0.
    /// </summary>
    public int m_iWinType_1;
    public string m_iWin_1_1;
    public int m_iWin_1_2;
    public int m_iWinType_2;
    public string m_iWin_2_1;
    public int m_iWin_2_2;
    public int m_iWinType_3;
    public string m_iWin_3_1;
    public int m_iWin_3_2;
    /// <summary>
    /// Each item slot n pairs an int Item_n with an int MinNum_n. Unset slots default to 0 for
    /// both.
    /// </summary>
    public int m_iItem_1;
    public int m_iMinNum_1;
    public int m_iItem_2;
    public int m_iMinNum_2;
    public int m_iItem_3;
    public int m_iMinNum_3;

    /// <summary>
    /// All the properties below are plain pass-throughs to the public fields declared above.
    /// </summary>
    public int SceneID
    {
        get { return m_iSceneID; }
        set { m_iSceneID = value; }
    }

    public string SceneName
    {
        get { return m_iSceneName; }
        set { m_iSceneName = value; }
    }

    public int UnLockLevel
    {
        get { return m_iUnLockLevel; }
        set { m_iUnLockLevel = value; }
    }

    public string Icon
    {
        get { return m_iIcon; }
        set { m_iIcon = value; }
    }

    public int WinType_1
    {
        get { return m_iWinType_1; }
        set { m_iWinType_1 = value; }
    }

    public string Win_1_1
    {
        get { return m_iWin_1_1; }
        set { m_iWin_1_1 = value; }
    }

    public int Win_1_2
    {
        get { return m_iWin_1_2; }
        set { m_iWin_1_2 = value; }
    }

    public int WinType_2
    {
        get { return m_iWinType_2; }
        set { m_iWinType_2 = value; }
    }

    public string Win_2_1
    {
        get { return m_iWin_2_1; }
        set { m_iWin_2_1 = value; }
    }
    
    public int Win_2_2
    {
        get { return m_iWin_2_2; }
        set { m_iWin_2_2 = value; }
    }

    public int WinType_3
    {
        get { return m_iWinType_3; }
        set { m_iWinType_3 = value; }
    }

    public string Win_3_1
    {
        get { return m_iWin_3_1; }
        set { m_iWin_3_1 = value; }
    }

    public int Win_3_2
    {
        get { return m_iWin_3_2; }
        set { m_iWin_3_2 = value; }
    }

    public int Item_1
    {
        get { return m_iItem_1; }
        set { m_iItem_1 = value; }
    }

    public int MinNum_1
    {
        get { return m_iMinNum_1; }
        set { m_iMinNum_1 = value; }
    }

    public int Item_2
    {
        get { return m_iItem_2; }
        set { m_iItem_2 = value; }
    }

    public int MinNum_2
    {
        get { return m_iMinNum_2; }
        set { m_iMinNum_2 = value; }
    }

    public int Item_3
    {
        get { return m_iItem_3; }
        set { m_iItem_3 = value; }
    }

    public int MinNum_3
    {
        get { return m_iMinNum_3; }
        set { m_iMinNum_3 = value; }
    }
}
