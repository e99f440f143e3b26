/*
 * Base of the hero lists: grid 0 shows infos as hero cards in layerName, and the tapped hero
 * becomes currHero. A tap while the list is still scrolling is not a choice.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListContainer : UIGridWindowContainer
{
    public HeroDetail heroDetail;
    public SecClass secClass;
    public string layerName = "Default";
    public HeroInfo currHero;

    protected List<HeroInfo> infos = new List<HeroInfo>();

    private float lastScrollValue;

    protected int column
    {
        get { return gws[0].grid.column; }
    }

    protected float itemHeight
    {
        get { return gws[0].grid.cellHeight; }
    }

    public virtual void RefreshList(List<HeroInfo> infos)
    {
        this.infos = infos;
        RefreshGw(0, infos.Count);
    }

    protected override void OnItemUpdate(Transform t, int index, UIGridWindow gw)
    {
        HeroItem item = t.GetComponent<HeroItem>();
        item.heroInfo = infos[index];
        item.SetSortingLayer(layerName, true);
        item.Show();
    }

    protected bool CheckTapValid()
    {
        return Mathf.Abs(scrollable.Value - lastScrollValue) < 0.001f;
    }

    void LateUpdate()
    {
        lastScrollValue = scrollable.Value;
    }
}
