/*
 * A number on a text mesh. FNumber lets a tween count the label up or down; Number shows a
 * whole value at once.
 */
using UnityEngine;

public class NumberLabel : MonoBehaviour
{
    public tk2dTextMesh textMesh;

    private float number;

    public int Number
    {
        get { return Mathf.RoundToInt(number); }
        set { FNumber = value; }
    }

    public float FNumber
    {
        get { return number; }
        set
        {
            number = value;
            textMesh.text = Mathf.RoundToInt(number).ToString();
        }
    }
}
