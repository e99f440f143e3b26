/*
 * The cell layout of a UIGridWindow: cells are the children of this object, placed in rows of
 * column cells, cellWidth apart to the right and cellHeight apart downward.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 1f;
    public float cellHeight = 1f;
    public int column = 1;

    public List<Transform> items
    {
        get
        {
            List<Transform> list = new List<Transform>();
            foreach (Transform t in transform)
            {
                list.Add(t);
            }
            return list;
        }
    }

    public void Place(Transform t, int index)
    {
        t.localPosition = new Vector3(index % column * cellWidth, -(index / column) * cellHeight, 0);
    }
}
