/*
 * Base of the panels that list things in grids (gws). RefreshGw sets how many cells a grid shows
 * and calls OnItemUpdate for each of them; a tapped cell comes to OnItemTap. currSortinglayer is
 * the sorting layer the panel draws its cells in.
 */
using UnityEngine;

public abstract class UIGridWindowContainer : Panel
{
    public UIGridWindow[] gws;
    public tk2dUIScrollableArea scrollable;
    public string currSortinglayer = "Default";

    protected void RefreshGw(int gwIndex, int itemCount)
    {
        UIGridWindow gw = gws[gwIndex];
        gw.onItemTap = (t, index) => OnItemTap(t, index, gw);
        gw.volume = itemCount;
        gw.Refresh();
        for (int i = 0; i < itemCount; i++)
        {
            OnItemUpdate(gw.grid.items[i], i, gw);
        }
    }

    protected abstract void OnItemUpdate(Transform t, int index, UIGridWindow gw);

    protected virtual void OnItemTap(Transform t, int index, UIGridWindow gw)
    {
        MasterAudio.PlaySound("se-btn-click");
    }

    /// <summary>
    /// With refreshNow the renderers already under content move to the layer at once; otherwise
    /// the cells take it as they are next updated.
    /// </summary>
    public void SetSortingLayer(string layer, bool refreshNow = false)
    {
        currSortinglayer = layer;
        if (refreshNow)
        {
            foreach (Renderer r in content.GetComponentsInChildren<Renderer>(true))
            {
                r.sortingLayerName = layer;
            }
        }
    }
}
