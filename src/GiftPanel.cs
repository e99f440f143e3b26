/*
 * Lists the player's gifts in a scrolling grid. The list is rebuilt on Show and again whenever
 * UserData raises onGiftChanged. Each rebuild also marks gifts as read and refreshes Home.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GiftPanel : UIGridWindowContainer
{
    public tk2dUIScrollableArea scrollArea;
    public BFMessageBox messageBox;
    public Home home;
    float itemHeight = 0.9f;

    List<GiftInfo> giftInfos
    {
        get
        {
            return UserData.Instance.awardManager.giftInfos;
        }
    }

    public override void Show()
    {
        base.Show();
        RefreshList();
        StartCoroutine(inOutEffeGenerator.ShowEffe(InOutType.moveIn));
    }

    void RefreshList()
    {
        // Each gift row is 0.9 tall, and the scroll is reset to the top.
        scrollArea.ContentLength = giftInfos.Count * itemHeight;
        scrollArea.Value = 0f;

        RefreshGw(0, giftInfos.Count);
        // Unread gifts are cleared before home.RefreshUI, so Home redraws from the cleared state.
        UserData.Instance.awardManager.ClearUnreadGift();
        home.RefreshUI();
    }

    protected override void OnItemUpdate(Transform t, int index, UIGridWindow gw)
    {
        var giftItem = t.GetComponent<GiftItem>();
        giftItem.giftInfo = giftInfos[index];
        giftItem.messageBox = messageBox;
        giftItem.Show();
    }

    protected override void AddDelegate()
    {
        base.AddDelegate();
        // Rebuilds the list whenever gifts change while the panel is subscribed. RemoveDelegate
        // unhooks the same handler.
        UserData.onGiftChanged += RefreshList;
        
    }

    protected override void RemoveDelegate()
    {
        base.RemoveDelegate();
        UserData.onGiftChanged -= RefreshList;
        
    }

    void Close()
    {

        // The panel is only hidden after the move-out effect finishes.
        StartCoroutine(inOutEffeGenerator.ShowEffe(InOutType.moveOut, () =>
        {
            Hide();
        }));
    }
}
