/*
 * What a BFMessageBox shows and does: one or two buttons, an action on confirm, fixed content
 * (optionally in place of the first button) and an action when it opens. Files that name it
 * without using Model reach it through the global alias.
 */
global using MessageBoxType = Model.MessageBoxType;

namespace Model
{
    [System.Flags]
    public enum MessageBoxType
    {
        btnX1 = 1,
        btnX2 = 2,
        customAction = 4,
        fixedContent = 8,
        replaceBtn0 = 16,
        customStartAction = 32,
    }
}
