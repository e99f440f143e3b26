/*
 * A grid of cells cloned from the scene's template. Refresh shows volume cells, cloning more when
 * needed and keeping the extra ones hidden for reuse. A tap on a cell's tk2dUIItem is passed to
 * onItemTap with the cell's index.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIGridWindow : MonoBehaviour
{
    public Transform template;
    public UIGrid grid;
    public int volume;
    public Action<Transform, int> onItemTap;

    public void Refresh()
    {
        // The template itself is never a cell.
        template.gameObject.SetActive(false);
        List<Transform> items = grid.items;
        for (int i = items.Count; i < volume; i++)
        {
            Transform t = Instantiate(template) as Transform;
            // Cell names end in their index, which some cells read back.
            t.name = template.name + i;
            t.parent = grid.transform;
            t.localScale = template.localScale;
            tk2dUIItem uiItem = t.GetComponent<tk2dUIItem>();
            if (uiItem != null)
            {
                uiItem.OnClick += () => OnCellClick(t);
            }
            items.Add(t);
        }
        for (int i = 0; i < items.Count; i++)
        {
            items[i].gameObject.SetActive(i < volume);
            grid.Place(items[i], i);
        }
    }

    private void OnCellClick(Transform t)
    {
        if (onItemTap != null)
        {
            onItemTap(t, grid.items.IndexOf(t));
        }
    }
}
