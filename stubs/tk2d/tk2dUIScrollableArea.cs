// Stand-in for 2D Toolkit: a scrolled list area, as plain data (its content length and the scroll
// position, 0 at the top to 1 at the bottom).
using UnityEngine;

public class tk2dUIScrollableArea : MonoBehaviour
{
    public float ContentLength;
    public float Value;
}
