/*
 * Hands out fixed-size glyph cells across a texture in row-major order, one per GetUV call, until
 * IsFull; Init restarts from the first cell.
 */
using UnityEngine;

    /// <summary>
    /// UV映射管理类
    /// </summary>
    public class UVMapper
    {
        private int m_nNumberX;
        private int m_nNumberY;
        private int m_nFontW;
        private int m_nFontH;
        private int m_nIndex;

        public UVMapper(int width, int height, int fontw, int fonth)
        {
            // Each cell is one pixel larger than the glyph in both directions; for example, width
            // 512 with fontw 31 gives 32-pixel cells, 16 per row.
            m_nFontW = fontw + 1;
            m_nFontH = fonth + 1;
            m_nNumberX = width / m_nFontW;
            m_nNumberY = height / m_nFontH;
        }

        public void GetUV(float w, float h, ref int x, ref int y)
        {
            x = m_nIndex % m_nNumberX * m_nFontW;
            y = m_nIndex / m_nNumberX * m_nFontH;
            m_nIndex++;
        }

        public bool IsFull()
        {
            return m_nIndex >= m_nNumberX * m_nNumberY;
        }

        public void Init()
        {
            m_nIndex = 0;
        }
    }
