// Stand-in for the Unity engine: the UnityEngine.UI components the scripts use, as plain data.
using System;
using System.Text.RegularExpressions;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;

        /// <summary>The width the text needs on one line: half the font size per character, rich-text tags not counted.</summary>
        public float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (string l in (text ?? "").Split('\n')) longest = Math.Max(longest, Regex.Replace(l, "</?(b|i|size|color|material|quad)(=[^>]*)?>", "").Length);
                return longest * fontSize * 0.5f;
            }
        }
    }

    public class Image : Graphic
    {
    }

    [RequireComponent(typeof(RectTransform))]
    public class LayoutElement : Behaviour
    {
        public float preferredWidth = -1f;

        // The element only reports its preferred sizes; like the engine's own, it has nothing to calculate.
        public void CalculateLayoutInputHorizontal() { }
        public void CalculateLayoutInputVertical() { }
    }
}
