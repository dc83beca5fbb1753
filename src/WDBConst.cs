/*
 * Holds shared constants: -1 marks an invalid string ID or index ID.
 */
using UnityEngine;

public class WDBConst
{
    public static readonly int INVAILD_STRINGID = -1;
    public static readonly int INVAILD_VINDEX_ID = -1;
    public static readonly uint HeadMark = 0x42444B57;
}
