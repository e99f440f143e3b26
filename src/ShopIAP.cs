/*
 * Runs the in-game store window: opening it asks the store to refresh product details, and store
 * events then drive a loading overlay, the product grid and message boxes. Three flags mark a
 * pending refresh, purchase or restore. Each start event sets its flag and restarts an
 * eight-second timeout, and each finish, failure or cancel event clears it. Every handler attached
 * in AddDelegate has a matching removal in RemoveDelegate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Soomla.Store;
using Soomla.Store.Example;
using UnityEngine.UI;
using Model;

public class ShopIAP : UIGridWindowContainer
{
	bool isRefreshMarket;
	bool isPurchasing;
	bool isRestoring;

	public BFMessageBox messageBox;
	public LoadingPanel loadingPanel;
	public GameObject restoreBtn;

	/// <summary>
	/// Clears all three flags so nothing from an earlier opening counts as pending. The restore
	/// button is shown only on iPhone.
	/// </summary>
	public override void Show ()
	{
		isRefreshMarket = false;
		isPurchasing = false;
		isRestoring = false;
		base.Show ();
		restoreBtn.SetActive(Application.platform==RuntimePlatform.IPhonePlayer);
		SoomlaStore.RefreshMarketItemsDetails();
	}

	/// <summary>
	/// Runs when a refresh finishes and after a Happy Boost purchase. The grid size comes from the
	/// store's purchasable item count, while cells are resolved through productNameList, so that
	/// list needs at least as many entries.
	/// </summary>
	void ShowItems(List<Soomla.Store.MarketItem> list = null)
	{
		isRefreshMarket = false;
		HideProgress();
		print("ShowGemTab-> marketItemsCount: " + StoreInfo.PurchasableItems.Count);
		RefreshGw(0, StoreInfo.PurchasableItems.Count);
	}

	protected override void AddDelegate ()
	{
		base.AddDelegate ();
		StoreEvents.OnMarketItemsRefreshStarted += OnMarketItemsRefreshStarted;
		StoreEvents.OnMarketItemsRefreshFinished += ShowItems;
		StoreEvents.OnMarketItemsRefreshFailed += OnMarketItemsRefreshFailed;
		StoreEvents.OnMarketPurchaseStarted += OnMarketPurchaseStarted;
		StoreEvents.OnMarketPurchase += OnMarketPurchase;
		StoreEvents.OnItemPurchased += OnMarketPurchase;
		StoreEvents.OnMarketPurchaseCancelled += OnMarketPurchaseCancelled;
		StoreEvents.OnUnexpectedErrorInStore += OnUnexpectedErrorInStore;
		StoreEvents.OnRestoreTransactionsStarted += OnRestoreTransactionsStarted;
		StoreEvents.OnRestoreTransactionsFinished += OnRestoreFinished;
	}

	protected override void RemoveDelegate ()
	{
		base.RemoveDelegate ();
		StoreEvents.OnMarketItemsRefreshStarted -= OnMarketItemsRefreshStarted;
		StoreEvents.OnMarketItemsRefreshFinished -= ShowItems;
		StoreEvents.OnMarketItemsRefreshFailed -= OnMarketItemsRefreshFailed;
		StoreEvents.OnMarketPurchaseStarted -= OnMarketPurchaseStarted;
		StoreEvents.OnMarketPurchase -= OnMarketPurchase;
		StoreEvents.OnItemPurchased -= OnMarketPurchase;
		StoreEvents.OnMarketPurchaseCancelled -= OnMarketPurchaseCancelled;
		StoreEvents.OnUnexpectedErrorInStore -= OnUnexpectedErrorInStore;
		StoreEvents.OnRestoreTransactionsStarted-= OnRestoreTransactionsStarted;
		StoreEvents.OnRestoreTransactionsFinished -= OnRestoreFinished;

	}

	protected override void OnItemUpdate(Transform t, int index, UIGridWindow gw)
	{
		GemGoodsItem item = t.GetComponent<GemGoodsItem>();
		item.product = GetProductByIndex(index);
		item.messageBox = messageBox;
		item.Show ();
	}

	/// <summary>
	/// The index picks a product id from the game config, and the cast assumes that id names a
	/// purchasable store item.
	/// </summary>
	PurchasableVirtualItem GetProductByIndex(int index)
	{	
		string id = GameData.gameConfig.productNameList[index];
		return (PurchasableVirtualItem)StoreInfo.GetItemByItemId(id);
	}

	#region Store
	/// <summary>
	/// The coroutine is started by name so that StopCoroutine can cancel a timeout still pending
	/// from an earlier start, which restarts the eight-second count.
	/// </summary>
	private void OnMarketItemsRefreshStarted(){
		Debug.Log("OnMarketItemsRefreshStarted");
		isRefreshMarket = true;
		RefreshGw(0, 0);
		ShowProgress();
		StopCoroutine("CheckConnecting");
		StartCoroutine("CheckConnecting", 8f);
	}

	private void OnMarketItemsRefreshFailed(string error)
	{
		print("OnMarketRefreshFailed:" + error);
		// Acts only while the refresh is still pending, so a failure that arrives after the
		// timeout has already warned the player shows no second message.
		if(isRefreshMarket){
			isRefreshMarket = false;
			HideProgress();
			messageBox.info = BFMessageBoxInfo.GetWarningInfo("Please run the game in good network", true);
			messageBox.Show();
		}
	}

	private void OnMarketPurchaseStarted(PurchasableVirtualItem item = null){
		print("ShowProgressForPurchase");
		isPurchasing = true;
		StopCoroutine("CheckConnecting");
		StartCoroutine("CheckConnecting", 8f);

	}

	/// <summary>
	/// OnItemPurchased also reaches this handler through the overload below. Only the Happy Boost
	/// item gets a message and a grid refresh. On iPhone the boost is only announced; elsewhere the
	/// award manager activates it first.
	/// </summary>
	private void OnMarketPurchase(PurchasableVirtualItem item, string str){
		print("purchase success");
		isPurchasing = false;
		HideProgress();

		MasterAudio.PlaySound("se-buy");
		if(item.ItemId  == LanroroStoreAssets.HappyBoost_ITEM_ID) {
			if(Application.platform==RuntimePlatform.IPhonePlayer)
				messageBox.info = BFMessageBoxInfo.GetInfo(MessageBoxType.btnX1, "Happy Boost Active", "Happy Boost Active", "Yes", "No");
			else
			{
				UserData.Instance.awardManager.BuyHappyBoost();
				messageBox.info = BFMessageBoxInfo.GetInfo(MessageBoxType.btnX1, "30 Days Happy Boost Active", "Gem reward will send to gift box everyday", "Yes", "No");
			}
			messageBox.Show();
			ShowItems();
		}
	}

	private void OnMarketPurchase(PurchasableVirtualItem item, string payload, Dictionary<string, string> onMarketPurchase){
		OnMarketPurchase(item, payload);
	}

	private void OnMarketPurchaseCancelled(PurchasableVirtualItem item = null)
	{
		CancelPurchase();
	}

	private void OnUnexpectedErrorInStore(string error)
	{
		print("purchase fail: OnUnexpectedErrorInStore:  "+isPurchasing);
		CancelPurchase();
	}

	/// <summary>
	/// Shared by the cancel and unexpected-error events, and it acts only while a purchase is
	/// pending, so an error during a refresh or restore leaves that overlay up.
	/// </summary>
	private void CancelPurchase(){
		if(isPurchasing){
			isPurchasing = false;
			HideProgress();
		}
	}

	private void OnRestoreTransactionsStarted()
	{
		isRestoring = true;
		ShowProgress();
		StopCoroutine("CheckConnecting");
		StartCoroutine("CheckConnecting", 8f);
	}

	private void OnRestoreFinished(bool success)
	{
		isRestoring = false;
		HideProgress();
		string str = (success == true) ? "Restore success" : "Restore failed";
		messageBox.info = BFMessageBoxInfo.GetWarningInfo(str, false);
		messageBox.Show();
	}

	/// <summary>
	/// Checks the flags in the order refresh, purchase, restore and clears only the first one that
	/// is set. For example, with a purchase and a restore both pending, only the purchase is
	/// cleared. When no flag is set, the coroutine ends silently.
	/// </summary>
	IEnumerator CheckConnecting(float delay){
		yield return new WaitForSeconds(delay);
		if(isRefreshMarket){
			isRefreshMarket = false;
		}
		else if(isPurchasing){
			isPurchasing = false;
		}
		else if(isRestoring){
			isRestoring = false;
		}
		else yield break;
		HideProgress();
		messageBox.info = BFMessageBoxInfo.GetWarningInfo("Please run the game in good network", true);
		messageBox.Show();
	}


	/// <summary>
	/// Both progress helpers do nothing when no loading panel is assigned.
	/// </summary>
	void ShowProgress(){
		if(loadingPanel)
			loadingPanel.ShowForSyn(false);
	}

	void HideProgress(PurchasableVirtualItem item = null){
		if(loadingPanel){
			loadingPanel.HideForSyn ();
		}
	}
	#endregion

}
