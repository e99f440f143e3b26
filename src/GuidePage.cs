/*
 * A tutorial hint over the screen; the next tap anywhere dismisses it.
 */
using UnityEngine;

public class GuidePage : Panel
{
    public TextMesh hintTxt;

    public void ShowHint(string hint)
    {
        hintTxt.text = hint;
        Show();
    }

    void Update()
    {
        if (IsOpen && Input.GetMouseButtonUp(0))
        {
            Hide();
        }
    }
}
