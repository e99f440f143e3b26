/*
 * Shows quick-battle results: a grid of looted items and the coin total. Fill loots and coin
 * before calling Show.
 */
using System.Collections.Generic;
using UnityEngine;

public class SweepPanel : UIGridWindowContainer
{
  public List<Loot> loots;
  public int coin;
  public TextMesh txt_coin;
  public override void Show()
  {
    base.Show();
    RefreshGw(0,loots.Count);
    txt_coin.text = coin.ToString();
  }

  protected override void OnItemUpdate(Transform t, int index, UIGridWindow gw)
  {
    SlotItem item = t.GetComponent<SlotItem>();
    // Builds each slot from its Loot with an "X" amount label and a 0.714 scale, and places it on
    // the Popup sorting layer so it draws above the popup.
    item.Show(SlotInfo.GenFromLoot(loots[index], false,AmountConfig.GetInfo("X",string.Empty,true,true,-1f,0.44f)), 0.714f);
    item.SetSortingLayer("Popup",true);
  }
}
