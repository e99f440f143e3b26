/*
 * Lists the bag's items of the chosen type (materials or spirits) with their quantities in a
 * scrolling grid. A tap opens the item's piece detail, where a spirit can summon its hero or the
 * dropping stage can be opened.
 */
using UnityEngine;
using System.Collections.Generic;

public class BagPanel : UIGridWindowContainer
{
    public Model.ItemType bagItemType;
    public Title title;
    public BottomBar bottom;
    public Home home;
    public PieceDetail pieceDetail;

    /// <summary>
    /// World-space height of one grid row of five items.
    /// </summary>
    float itemHeight = 1.1f;
    const int collumn = 5;
    List<ItemInfo> itemInfos;

    public override void Show()
    {
        base.Show();
        title.ShowInBag();
        bottom.ShowBag();
        Refresh();
    }

    public void Refresh()
    {
        itemInfos = UserData.ItemManager.GetItems(bagItemType);
        scrollable.ContentLength = (itemInfos.Count + collumn - 1) / collumn * itemHeight;
        scrollable.Value = 0;
        RefreshGw(0, itemInfos.Count);
    }

    protected override void OnItemUpdate(Transform t, int index, UIGridWindow gw)
    {
        var slotItem = t.GetComponent<SlotItem>();
        var aic = AmountConfig.GetInfo("X", string.Empty, true, true, -1f, 0.5f);
        slotItem.slotInfo = SlotInfo.GenFromItemInfo(itemInfos[index], true, aic, string.Empty);
        slotItem.Show();
    }

    protected override void OnItemTap(Transform t, int index, UIGridWindow gw)
    {
        pieceDetail.itemInfo = itemInfos[index];
        pieceDetail.isShopPiece = false;
        pieceDetail.Show();
        base.OnItemTap(t, index, gw);
    }

    void OnMaterialPress()
    {
        bagItemType = Model.ItemType.material;
        Refresh();
    }

    void OnSpiritPress()
    {
        bagItemType = Model.ItemType.spirit;
        Refresh();
    }

    void Back()
    {
        if (pieceDetail.content.activeInHierarchy)
            pieceDetail.Hide();
        title.PopStack();
        title.Hide();
        bottom.Hide();
        Hide();
        home.Show();
    }
}
