// Stand-in for 2D Toolkit: the base of controls driven by a tk2dUIItem.
using UnityEngine;

public class tk2dUIBaseItemControl : MonoBehaviour
{
    public tk2dUIItem uiItem;
}
