/*
 * What a BFMessageBox shows: its type flags, title, content and the two button labels. The box
 * translates the texts when it shows them.
 */
using Model;

public class BFMessageBoxInfo
{
    public MessageBoxType type;
    public string title;
    public string content;
    public string btn0Text;
    public string btn1Text;

    public static BFMessageBoxInfo GetInfo(MessageBoxType type, string title, string content, string btn0Text, string btn1Text)
    {
        return new BFMessageBoxInfo { type = type, title = title, content = content, btn0Text = btn0Text, btn1Text = btn1Text };
    }

    /// <summary>
    /// A one-button notice; a warning carries the "Warning" title.
    /// </summary>
    public static BFMessageBoxInfo GetWarningInfo(string content, bool isWarning = true)
    {
        return GetInfo(MessageBoxType.btnX1, isWarning ? "Warning" : string.Empty, content, "OK", string.Empty);
    }
}
