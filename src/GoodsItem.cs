/*
 * One market cell: the goods' item slot, name, price with its currency icon and the sold-out mark.
 * A press opens the piece detail in shop mode, where the goods can be bought.
 */
using UnityEngine;

public class GoodsItem : SlotItemContainer
{
    public PieceDetail pieceDetail;
    public GoodsInfo goodsInfo;

    public TextMesh nameTxt;
    public TextMesh priceTxt;
    public SpriteRenderer costIco;
    public GameObject soldOut;

    public override void Show()
    {
        base.Show();
        var aic = AmountConfig.GetInfo("X", string.Empty, true, true, -1f, 0.5f);
        mainSlotItem.slotInfo = SlotInfo.GenFromItemInfo(goodsInfo.iteminfo, false, aic, string.Empty);
        mainSlotItem.Show();
        nameTxt.text = goodsInfo.iteminfo.name;
        priceTxt.text = goodsInfo.price.ToString();
        costIco.sprite = SpriteFactory.GetSpriteByName(goodsInfo.image);
        soldOut.SetActive(goodsInfo.isSoldOut);
    }

    void OnPress()
    {
        // Sold-out goods cannot be bought again until the next restock.
        if (goodsInfo.isSoldOut)
            return;
        pieceDetail.itemInfo = goodsInfo.iteminfo;
        pieceDetail.goodsInfo = goodsInfo;
        pieceDetail.isShopPiece = true;
        pieceDetail.Show();
    }
}
