// Stand-in for 2D Toolkit: a text mesh, as plain data (its text).
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
}
