/*
 * Holds one glyph's size, bearing offsets, advance and texture position, plus the recency-list
 * node and valid flag used by the glyph cache.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 描述字符位置大小的类
/// </summary>
public class CharInfo
{
    public int width;
    public int height;
    public int x;
    public int y;
    public float offsetX;
    public float offsetY;
    public int advance;
    public int time;
    public LinkedListNode<CharInfo> node;
    public bool valid;

    public int GetKerning(int previousChar)
	{
	    return 0;
	}

}
