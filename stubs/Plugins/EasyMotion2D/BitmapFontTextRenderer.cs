// Stand-in for the EasyMotion2D sprite kit's BitmapFontTextRenderer: a sprite renderer that shows a text in a bitmap font; it keeps the text and corner colours, nothing is drawn.
using UnityEngine;

namespace EasyMotion2D
{
    public class BitmapFontTextRenderer : SpriteRenderer
    {
        public string text = string.Empty;
        public Color colorLT = Color.white;
        public Color colorRT = Color.white;
        public Color colorLB = Color.white;
        public Color colorRB = Color.white;

        /// <summary>Removes the text and the attached sprites.</summary>
        public override void Clear()
        {
            text = string.Empty;
            base.Clear();
        }
    }
}
