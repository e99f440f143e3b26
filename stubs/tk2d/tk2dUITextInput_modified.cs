// Stand-in for the project's modified 2D Toolkit text input: the typed text, cut to
// maxCharacterLength and shown on inputLabel.
using UnityEngine;

public class tk2dUITextInput_modified : tk2dUIBaseItemControl
{
    public tk2dTextMesh inputLabel;
    public int maxCharacterLength = 30;

    [SerializeField]
    string text = "";

    public string Text
    {
        get { return text; }
        set
        {
            text = value.Length > maxCharacterLength ? value.Substring(0, maxCharacterLength) : value;
            if (inputLabel != null) inputLabel.text = text;
        }
    }
}
