/*
 * Shows one reward piece: a slot item when itemInfo has a positive id, otherwise a sprite loaded
 * by spriteName next to amountStr.
 */
using UnityEngine;

public class AwardPieceItem : SlotItemContainer
{
    public string spriteName;
    public string amountStr;
    public ItemInfo itemInfo;

    public SpriteRenderer ico;
    public TextMesh amountTxt;

    public override void Show ()
    {
        base.Show();
        // A null itemInfo or an id of zero or less selects the sprite view. The amount text is
        // still set in both cases, though it is hidden for items.
        var isitem = itemInfo != null && itemInfo.id > 0;
        ico.gameObject.SetActive(!isitem);
        amountTxt.gameObject.SetActive(!isitem);
        mainSlotItem.gameObject.SetActive(isitem);
        if (isitem)
        {
            var aic = isitem ? AmountConfig.GetInfo("+", string.Empty, true, true, -1f, 0.5f) : AmountConfig.GetInfo("+", string.Empty, true, false, -1f, 0.5f);
            mainSlotItem.slotInfo = SlotInfo.GenFromItemInfo(itemInfo, true, aic, string.Empty);
            mainSlotItem.Show();
            mainSlotItem.SetSortingLayer(GameData.gameConfig.sortinglayerNameStr[SortingLayerEnum.Guide]);
        }
        else{
            ico.sprite = SpriteFactory.GetSpriteByName(spriteName);
        }
        amountTxt.text = amountStr;
    }
}
