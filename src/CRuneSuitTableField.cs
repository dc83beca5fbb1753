/// <summary>
/// Tables of field of the rune suit configure table
/// </summary>
public class CRuneSuitTableField
{
    #region Field Name

    /// <summary>
    /// Number of effect from judgment set
    /// </summary>
    public static readonly int MAX_EFFECT;

    /// <summary>
    /// parameter of gongxiao ,Flag for loading params
    /// </summary>
    public static readonly int MAX_EFFECT_PARAM_COUNT;

    /// <summary>
    /// Table ID
    /// </summary>
    public static readonly int ID;
    public static readonly int Name;

    /// <summary>
    ///  effect of DANTAOSHENGXIAO   1 Count on a piece
    /// </summary>
    public static readonly int[] OneEffect;

    /// <summary>
    /// Parameter of Function
    /// </summary>
    public static readonly int[,] OneEffectParam;

    /// <summary>
    /// effect of DANTAOSHENGXIAO   2 Count on a piece
    /// </summary>
    public static readonly int[] TwoEffect;

    /// <summary>
    /// parameter of Function
    /// </summary>
    public static readonly int[,] TwoEffectParam;

    /// <summary>
    /// effect of DANTAOSHENGXIAO   3 Count on a piece
    /// </summary>
    public static readonly int[] ThreeEffect;

    /// <summary>
    ///  parameter of Function
    /// </summary>
    public static readonly int[,] ThreeEffectParam;
    #endregion

    /// <summary>
    /// Sizes and arrays are set before the null check, so the arrays always exist, even when the
    /// RuneSuit table is missing.
    /// </summary>
    static CRuneSuitTableField()
    {
        // MAX_EFFECT and MAX_EFFECT_PARAM_COUNT fix both the array shapes and the column names
        // below. Raising either needs matching columns in the sheet.
        CRuneSuitTableField.MAX_EFFECT = 3;
        CRuneSuitTableField.MAX_EFFECT_PARAM_COUNT = 3;

        CRuneSuitTableField.OneEffect = new int[CRuneSuitTableField.MAX_EFFECT];
        CRuneSuitTableField.OneEffectParam = new int[CRuneSuitTableField.MAX_EFFECT, CRuneSuitTableField.MAX_EFFECT_PARAM_COUNT];

        CRuneSuitTableField.TwoEffect = new int[CRuneSuitTableField.MAX_EFFECT];
        CRuneSuitTableField.TwoEffectParam = new int[CRuneSuitTableField.MAX_EFFECT, CRuneSuitTableField.MAX_EFFECT_PARAM_COUNT];

        CRuneSuitTableField.ThreeEffect = new int[CRuneSuitTableField.MAX_EFFECT];
        CRuneSuitTableField.ThreeEffectParam = new int[CRuneSuitTableField.MAX_EFFECT, CRuneSuitTableField.MAX_EFFECT_PARAM_COUNT];

        WDBData table = CDataMgr.RuneSuit;
        if (null == table)
        {
            return;
        }

        table.GetFieldByName("ID", out CRuneSuitTableField.ID);
        table.GetFieldByName("Name", out CRuneSuitTableField.Name);

        // Suffixes are 1-based, unlike the rune effect table. Effect i reads
        // "SuitOne_Effect_{i+1}", and its parameter j reads "SuitOne_Eff_{i+1}_{j+1}". Example:
        // OneEffectParam[2,0] comes from "SuitOne_Eff_3_1".
        for (int i = 0; i < CRuneSuitTableField.MAX_EFFECT; ++i)
        {
            table.GetFieldByName(string.Format("SuitOne_Effect_{0:d}", i + 1), out CRuneSuitTableField.OneEffect[i]);
            for (int j = 0; j < CRuneSuitTableField.MAX_EFFECT_PARAM_COUNT; ++j)
            {
                table.GetFieldByName(string.Format("SuitOne_Eff_{0:d}_{1:d}", i + 1, j + 1), out CRuneSuitTableField.OneEffectParam[i, j]);
            }
        }

        // Same layout with the "SuitTwo" prefix.
        for (int i = 0; i < CRuneSuitTableField.MAX_EFFECT; ++i)
        {
            table.GetFieldByName(string.Format("SuitTwo_Effect_{0:d}", i + 1), out CRuneSuitTableField.TwoEffect[i]);
            for (int j = 0; j < CRuneSuitTableField.MAX_EFFECT_PARAM_COUNT; ++j)
            {
                table.GetFieldByName(string.Format("SuitTwo_Eff_{0:d}_{1:d}", i + 1, j + 1), out CRuneSuitTableField.TwoEffectParam[i, j]);
            }
        }

        // Same layout with the "SuitThree" prefix.
        for (int i = 0; i < CRuneSuitTableField.MAX_EFFECT; ++i)
        {
            table.GetFieldByName(string.Format("SuitThree_Effect_{0:d}", i + 1), out CRuneSuitTableField.ThreeEffect[i]);
            for (int j = 0; j < CRuneSuitTableField.MAX_EFFECT_PARAM_COUNT; ++j)
            {
                table.GetFieldByName(string.Format("SuitThree_Eff_{0:d}_{1:d}", i + 1, j + 1), out CRuneSuitTableField.ThreeEffectParam[i, j]);
            }
        }
    }
}
