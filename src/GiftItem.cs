/*
 * One gift row: the item, its reason and the days left. A press collects it: the item goes to the
 * player, the gift leaves the box and the message box names what was received.
 */
using UnityEngine;

public class GiftItem : SlotItemContainer
{
    public GiftInfo giftInfo;
    public BFMessageBox messageBox;

    public TextMesh nameTxt;
    public TextMesh daysTxt;

    public override void Show()
    {
        base.Show();
        var aic = AmountConfig.GetInfo("X", string.Empty, true, true, -1f, 0.5f);
        mainSlotItem.slotInfo = SlotInfo.GenFromItemInfo(giftInfo.itemInfo, false, aic, string.Empty);
        mainSlotItem.Show();
        nameTxt.text = giftInfo.name;
        daysTxt.text = giftInfo.daysRemain;
    }

    void OnPress()
    {
        ItemInfo item = giftInfo.itemInfo;
        giftInfo.Collect();
        MasterAudio.PlaySound("se-reward-coin");
        messageBox.info = BFMessageBoxInfo.GetWarningInfo(string.Format("{0} X{1}", item.name, item.quantity), false);
        messageBox.Show();
    }
}
