/*
 * A tutorial hint over the screen; the next tap anywhere dismisses it.
 */
using UnityEngine;

public class GuidePage : MonoBehaviour
{
    public TextMesh hintTxt;

    public bool IsOpen
    {
        get
        {
            return !string.IsNullOrEmpty(hintTxt.text);
        }
    }

    public void ShowHint(string hint)
    {
        hintTxt.text = hint;
    }

    public void Hide()
    {
        hintTxt.text = string.Empty;
    }

    void Update()
    {
        if (IsOpen && Input.GetMouseButtonUp(0))
        {
            Hide();
        }
    }
}
