/*
 * One gem store product: its icon, name and market price. A press asks to confirm, then hands the
 * purchase to the store, whose events the gem store panel follows.
 */
using UnityEngine;
using Soomla.Store;

public class GemGoodsItem : MonoBehaviour
{
    public PurchasableVirtualItem product;
    public BFMessageBox messageBox;

    public SpriteRenderer ico;
    public TextMesh nameTxt;
    public TextMesh priceTxt;

    string price
    {
        get
        {
            return ((PurchaseWithMarket)product.PurchaseType).MarketItem.Price.ToString("0.00");
        }
    }

    public void Show()
    {
        ico.sprite = SpriteFactory.GetSpriteByName(GameData.gameConfig.productIcoMap[product.ItemId]);
        nameTxt.text = product.Name;
        priceTxt.text = price;
    }

    void OnPress()
    {
        messageBox.info = BFMessageBoxInfo.GetInfo(Model.MessageBoxType.btnX2 | Model.MessageBoxType.customAction,
            "Purchase", product.Name + " " + price, "Yes", "No");
        messageBox.action = () =>
        {
            StoreInventory.BuyItem(product.ItemId);
        };
        messageBox.Show();
    }
}
