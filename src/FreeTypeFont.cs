/*
 * Caches glyphs rendered by a native FreeType library in a shared Texture2D. GetChar renders a
 * glyph on its first request, stores its metrics in a map keyed by character code and places it in
 * a slot from UVMapper. Once the mapper has no free slots, the least recently used glyph gives up
 * its slot and is marked invalid, so it is rendered again on its next request. A linked list keeps
 * glyphs in use order, oldest first. ApplyTexture uploads the pending pixel writes and should run
 * after a batch of GetChar calls.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class FreeTypeFont
{
    [DllImport("freetype", EntryPoint = "InitFreeType")]
    static extern int InitFreeType();
    [DllImport("freetype", EntryPoint = "InitFontFace")]
    static extern int InitFontFace(string buffer);
    [DllImport("freetype", EntryPoint = "SetFontSize")]
    static extern int SetFontSize(int w, int h);
    [DllImport("freetype", EntryPoint = "RenderGraph")]
    static extern void RenderGraph(int nCode, int nBufWidth, byte[] buf, ref _ImpCharInfo fi);

    struct _ImpCharInfo
    {
        public int w;
        public int h;
        public int u;       // 在uv纹理上的位置
        public int v;
        public float bearingX;
        public float bearingY;
        public int advance;
    };

	private string mSpriteName;
    Dictionary<int, CharInfo> m_CharMap = new Dictionary<int, CharInfo>(64);
    LinkedList<CharInfo> m_RUList = new LinkedList<CharInfo>();
    int m_FontSize;
    bool m_bModifyTexture = false;
    Color cfix = new Color(1, 1, 1, 0);
	public static bool m_bInitFreeType = false;
    /// <summary>
    /// Scratch bitmap that RenderGraph fills; each row is 64 bytes wide, matching the width passed
    /// to RenderGraph and the stride FillCharTexture reads.
    /// </summary>
    byte[] buf = new byte[4096];
    _ImpCharInfo m_Info;

	public string spriteName
	{
		get
		{
			return mSpriteName; 
		} 
		set 
		{
			mSpriteName = value; 
		}
	}

	public int fontsize
	{
		get
		{
			return m_FontSize;
		}
	}

    /// <summary>
    /// The static flag makes the native library and face load once per process; later calls only
    /// store the size and return true, because err stays 0.
    /// </summary>
    public bool InitFont(string fontname, int size)
    {
        int err = 0;
		if (!m_bInitFreeType)
		{
			if (InitFreeType() == 0)
			{
			    m_bInitFreeType = true;
			}
			else
			{
				return false;
			}
			err = InitFontFace("/sdcard/evdezo/msyh");
		}
		
        m_FontSize = size;		
		
        return err == 0 ? true : false;
    }

	public void ResetUVMap()
	{
		m_CharMap.Clear();
	}

    /// <summary>
    /// Takes the oldest entry off the recency list and marks it invalid; its map entry stays, so
    /// GetChar can later re-render it and re-add the same node.
    /// </summary>
    CharInfo RemoveOldCharInfo()
    {
        LinkedListNode<CharInfo> node = m_RUList.First;
        node.Value.valid = false;
        m_RUList.RemoveFirst();
        return node.Value;
    }

    void FillCharTexture(ref CharInfo charinfo, Texture2D texture, UVMapper mapper)
    {
        // With no free slot left, the new glyph takes over the evicted glyph's texture position.
        if (mapper.IsFull())
        {
            CharInfo tmpChar = RemoveOldCharInfo();
            charinfo.x = tmpChar.x;
            charinfo.y = tmpChar.y;
        }
        else
        {
            mapper.GetUV(0, 0, ref charinfo.x, ref charinfo.y);
        }

        for (int x = 0; x < charinfo.width; x++)
        {
            for (int y = 0; y < charinfo.height; y++)
            {
                // Each pixel is white, with alpha taken from the glyph's 0–255 coverage byte; rows
                // are written upward from row 511, which flips the glyph vertically.
                cfix.a = buf[y * 64 + x] / 255.0f;
                texture.SetPixel(charinfo.x + x, 511 - (charinfo.y + y), cfix);
            }
        }
        m_bModifyTexture = true;
    }

    public void ApplyTexture(Texture2D texture)
    {
        if (m_bModifyTexture)
        {
            texture.Apply();
            m_bModifyTexture = false;
        }
    }
    
    public CharInfo GetChar(int nID, Texture2D texture, UVMapper mapper)
    {
        if (!m_CharMap.ContainsKey(nID))
        {
            CharInfo ch = new CharInfo();
            m_CharMap[nID] = ch;

            SetFontSize(m_FontSize, m_FontSize);
            RenderGraph(nID, 64, buf, ref m_Info);
            m_CharMap[nID].offsetX = (float)m_Info.bearingX;
            m_CharMap[nID].offsetY = (float)m_Info.bearingY;
            m_CharMap[nID].width = m_Info.w;
            m_CharMap[nID].height = m_Info.h;
            m_CharMap[nID].advance = m_Info.advance;
            m_CharMap[nID].valid = true;
            FillCharTexture(ref ch, texture, mapper);
            LinkedListNode<CharInfo> node = new LinkedListNode<CharInfo>(ch);
            m_RUList.AddLast(node);
            m_CharMap[nID].node = node;
        }
        else
        {
            CharInfo charinfo = m_CharMap[nID];
            // An evicted glyph keeps its stored metrics, but its pixels must be drawn again into a
            // new slot.
            if (!charinfo.valid)
            {
                charinfo.valid = true;
                SetFontSize(m_FontSize, m_FontSize);
                RenderGraph(nID, 64, buf, ref m_Info);
                FillCharTexture(ref charinfo, texture, mapper);
                m_RUList.AddLast(charinfo.node);
            }
            else
            {
                // Moving the node to the end marks the glyph as the most recently used one.
                m_RUList.Remove(charinfo.node);
                m_RUList.AddLast(charinfo.node);
            }
        }
        m_CharMap[nID].time = Time.frameCount;
        return m_CharMap[nID];
    }

    /// <summary>
    /// Marks a cached, valid glyph as most recently used without returning it or touching the
    /// texture.
    /// </summary>
    public void RefreshChar(int nID)
    {
        if (m_CharMap.ContainsKey(nID))
        {
            CharInfo charinfo = m_CharMap[nID];
            if (charinfo.valid)
            {
                m_RUList.Remove(charinfo.node);
                m_RUList.AddLast(charinfo.node);
            }
        }
    }

}
