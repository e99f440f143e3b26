/*
 * A tutorial hint over the screen; the next tap anywhere dismisses it.
 */
using UnityEngine;

public class GuidePage : MonoBehaviour
{
    public TextMesh hintTxt;

    public void ShowHint(string hint)
    {
        hintTxt.text = hint;
    }

    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            hintTxt.text = string.Empty;
        }
    }
}
