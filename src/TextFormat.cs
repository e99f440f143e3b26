/*
 * Rich-text helpers for popup and description texts.
 */
using System.Linq;

public static class TextFormat
{
    public const string GREEN = "green";
    public const string PURPLE = "purple";
    public const string YELLOW = "yellow";

    public static string SetColor(string text, string color)
    {
        // SetColor("5", GREEN) gives "<color=green>5</color>".
        return string.Format("<color={0}>{1}</color>", color, text);
    }

    public static string RepeatString(string s, int count)
    {
        // RepeatString("ab", 3) gives "ababab"; a count of 0 gives an empty string.
        return string.Concat(Enumerable.Repeat(s, count));
    }
}
