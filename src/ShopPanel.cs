/*
 * Runs the shop screen, which has three tabs: a market of goods, a gem store and special offers.
 * Each tab switch sets currTab and calls RefreshUI, which dispatches to the matching tab method.
 * The market tab fills a scrollable grid from goodsInfos and starts a countdown polled in Update;
 * when the countdown reaches zero, the panel syncs time through home and regenerates the goods if
 * the shop allows it. Purchases and paid refreshes go through the shared messageBox, whose info
 * and action are replaced before every Show. Show starts the store's background IAB service and
 * Hide stops it, so they are meant to be used as a pair.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopPanel : UIGridWindowContainer
{
  public enum Tab
  {
    market,
    IAP,
    special
  }

  public Tab currTab;
  /// <summary>
  /// Holds the current market goods; ShowGoodsTab, OnItemUpdate and RefreshAction all read this
  /// list, and only RefreshUI replaces it.
  /// </summary>
  List<GoodsInfo> goodsInfos;
  public ShopIAP shopIAP;
  public Title title;
  public BottomBar bottom;
  public PieceDetail pieceDetail;
  public HeroDetail heroDetail;
  public Home home;
  /// <summary>
  /// World-space height of one grid row; each row holds two goods.
  /// </summary>
  float itemHeight = 1.22f;
  public TextMesh titleName;
  public TextMesh timeRemain;
  public TextMesh refreshGemCost;
  public SpriteRenderer titleIco;

  public GameObject marketRoot, specialRoot;
  public BFMessageBox messageBox;
  /// <summary>
  /// Gates Update's countdown polling; ShowGoodsTab turns it on, while time sync, Back and Hide
  /// turn it off.
  /// </summary>
  bool startRemain = false;
  float lastFrameTime;
  
  
  public override void Show()
  {
    base.Show();
    title.ShowInShop();
    bottom.ShowShop();
    MasterAudio.PlaySound("se-market");
    Soomla.Store.SoomlaStore.StartIabServiceInBg();

    // RefreshUI must come after the title and bottom bar are set up, because ShowGoodsTab
    // overwrites the shared title text and icon.
    RefreshUI();
  }

  public void RefreshUI()
  {
    switch (currTab)
    {
      case Tab.market:
        // The list is re-read from the shop only here, so switching to the market tab always shows
        // current goods.
        goodsInfos = UserData.Instance.shop.GetGoodsList();
        ShowGoodsTab();
        break;
      case Tab.IAP:
        ShowIAP();
        break;
      case Tab.special:
        ShowSpecialTab();
        break;
    }


  }

  void ShowGoodsTab()
  {
    titleName.text = Language.GetString("Market");
    titleIco.sprite = SpriteFactory.GetSpriteByName("ico-market");
    refreshGemCost.text = UserData.Instance.shop.refreshCost.ToString();
    startRemain = true;
    marketRoot.SetActive(true);
    specialRoot.SetActive(false);
    shopIAP.Hide();

    // Rounds up to whole rows of two; for example, 5 goods gives 5/2+1 = 3 rows and a content
    // length of 3 * 1.22 = 3.66.
    int rowCount = goodsInfos.Count % 2 == 0 ? goodsInfos.Count / 2 : goodsInfos.Count / 2 + 1;

    marketRoot.GetComponent<tk2dUIScrollableArea>().ContentLength = itemHeight * rowCount;

    RefreshGw(0, goodsInfos.Count);
  }

  void ShowIAP()
  {
    marketRoot.SetActive(false);
    specialRoot.SetActive(false);
    titleName.text = Language.GetString("Gem Store");
    titleIco.sprite = SpriteFactory.GetSpriteByName("ico-gem-store");
    shopIAP.Show();
  }

  void ShowSpecialTab()
  {
    titleName.text = Language.GetString("Special");
    titleIco.sprite = SpriteFactory.GetSpriteByName("ico-special");
    specialRoot.SetActive(true);
    marketRoot.SetActive(false);
    shopIAP.Hide();
  }

  /// <summary>
  /// Called by the grid for each visible cell; index matches goodsInfos positions because RefreshGw
  /// was given goodsInfos.Count.
  /// </summary>
  protected override void OnItemUpdate(Transform t, int index, UIGridWindow gw)
  {
    GoodsItem item = t.GetComponent<GoodsItem>();
    item.pieceDetail = pieceDetail;
    item.goodsInfo = goodsInfos[index];
    item.Show();
  }

  void Update()
  {
    if (!startRemain)
      return;

    //刷新倒數剩餘分
    int remainTime = UserData.Instance.shop.GetRemainTime();
    timeRemain.text = GameTool.GetRemainStrByHour(remainTime);

    // An exact zero makes the panel resync instead of trusting the local clock; SynTimeAndShow
    // clears startRemain first, so the sync is not requested again every frame.
    if (remainTime == 0)
    {
      SynTimeAndShow();
    }
  }

  //when timeup,check server time ,syn again,if timeup earilier than server, refresh 
  void SynTimeAndShow()
  {
    startRemain = false;
    home.SynTime((bool success) =>
    {
      // After a successful sync the goods are regenerated only if the shop agrees the refresh is
      // due; ShowGoodsTab then restarts the countdown, and is left to the market tab's next
      // showing when another tab is open. If the refresh is not due yet, the countdown runs on.
      if (success)
      {
        if (UserData.Instance.shop.CanRefresh())
        {
          UserData.Instance.shop.RefreshAction(goodsInfos);
          if (currTab == Tab.market) ShowGoodsTab();
        }
        else
          startRemain = true;
      }
      else
      {
        MonoBehaviour.print("syn fail");
        // On failure polling resumes, so the next frame that still reads zero retries the sync.
        startRemain = true;
      }
    });
  }

  public void BuyGoodsItem(GoodsInfo goodsInfo)
  {
    // Purchase reports success as a bool; on failure the message names the currency the item is
    // priced in.
    if (goodsInfo.Purchase())
    {
      MasterAudio.PlaySound("se-buy");
      pieceDetail.Hide();
      ShowGoodsTab();
    }
    else
    {
      string str = goodsInfo.payByDiamond ? "Not Enough Gem" : "Not Enough Coin";
      messageBox.info = BFMessageBoxInfo.GetInfo(Model.MessageBoxType.btnX1 | Model.MessageBoxType.customAction,
        "Purchase", str, "Yes", "No");
      messageBox.action = () =>
      {
        MonoBehaviour.print("purchase not implement");
      };
      messageBox.Show();
    }
  }

  public void BuySpecialItem(tk2dUIItem uiItem)
  {
    var uiItemName = uiItem.name;

    // The offer slot is taken from the pressed collider's name, and that index selects both the
    // cost and the gain in parallel tables.
    int index = GameTool.GetIndexByColliderName(uiItemName);

    int cost = UserData.Shop.SPECIALITEM_COST_GEM[index];
    messageBox.info = BFMessageBoxInfo.GetInfo(Model.MessageBoxType.btnX2 | Model.MessageBoxType.customAction,
      "Purchase", string.Format(Language.GetString("Spend {0} Gem?"), cost), "Yes", "No");

    messageBox.action = () =>
    {
      // Gems are spent only when the player confirms; the quest events fire after payment
      // succeeds.
      if (UserData.Instance.ConsumeDiamond(cost, false))
      {
        UserData.QuestManager.events[Model.QuestTarget.Shop]();
        // Every offer except the last in the cost table also counts toward the BuyGold quest
        // target.
        if (index != UserData.Shop.SPECIALITEM_COST_GEM.Length - 1)
        {
          UserData.QuestManager.events[Model.QuestTarget.BuyGold]();
        }
        // Indices 0 to 2 grant money; any later index grants vigor. Both amounts come from
        // SPECIALITEM_GAIN.
        if (index >= 0 && index <= 2)
        {
          UserData.Instance.AddMoney(UserData.Shop.SPECIALITEM_GAIN[index]);
        }
        else
        {
          UserData.Instance.BuyVigor(UserData.Shop.SPECIALITEM_GAIN[index]);
        }
      }
      else
      {
        messageBox.info = BFMessageBoxInfo.GetWarningInfo("Not Enough Gem");
        messageBox.Show();
      }
    };
    messageBox.Show();
  }

  void OnRestorePress()
  {
    Soomla.Store.SoomlaStore.RestoreTransactions();

  }

  void OnGoodsRefreshPress()
  {
    messageBox.info = BFMessageBoxInfo.GetInfo(Model.MessageBoxType.btnX2 | Model.MessageBoxType.customAction,
      "Purchase", string.Format(Language.GetString("Refresh spend {0} gems?"), UserData.Instance.shop.refreshCost), "Yes", "No");
    messageBox.action = () =>
    {
						// Runs on confirmation: it spends refreshCost gems, regenerates goodsInfos
						// in place and redraws the tab, which also restarts the countdown. Without
						// enough gems it warns, as the special offers do.
						if (!UserData.Instance.ConsumeDiamond(UserData.Instance.shop.refreshCost, true))
						{
							messageBox.info = BFMessageBoxInfo.GetWarningInfo("Not Enough Gem");
							messageBox.Show();
							return;
						}
						MasterAudio.PlaySound("se-buy");
						UserData.Instance.shop.RefreshAction(goodsInfos);
						ShowGoodsTab();
    };
    messageBox.Show();
  }

  void OnMarketPress()
  {
    // The numbers passed to SetBtnBg select the bottom-bar button highlight for each tab: 4 for
    // market, 5 for gems, 6 for special.
    bottom.SetBtnBg(4);
    currTab = Tab.market;
    RefreshUI();
  }

  void OnGemShopPress()
  {
    bottom.SetBtnBg(5);
    currTab = Tab.IAP;
    RefreshUI();
  }

  void OnSpecialPress()
  {
    bottom.SetBtnBg(6);
    currTab = Tab.special;
    RefreshUI();
  }

  void Back()
  {
    // Closing also hides any open hero or piece detail overlay before returning to home.
    title.PopStack();
    title.Hide();
    bottom.Hide();
    this.Hide();
    if (heroDetail.content.activeInHierarchy)
      heroDetail.Hide();

    if (pieceDetail.content.activeInHierarchy)
      pieceDetail.Hide();

    home.Show();
    startRemain = false;
  }

  /// <summary>
  /// Stops the countdown and the background IAB service that Show started.
  /// </summary>
  public override void Hide()
  {
    base.Hide();
    startRemain = false;
    Soomla.Store.SoomlaStore.StopIabServiceInBg();
  }
}
