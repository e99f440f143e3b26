// Stand-in for 2D Toolkit: a text mesh, as plain data (its text and colour).
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
}
