/*
 * Lists the player's heroes in a scrolling grid, fills the remaining purchased slots with pooled
 * empty-card placeholders, and opens the hero detail view when a card is tapped. Show clears the
 * unread-hero flag and rebuilds both the list and the placeholders. Buying slots through the
 * message box rebuilds them again. The tapped hero is kept in currHero, which
 * HeroSubPanelController reads for every upgrade panel. Back lets the sub-panel controller act
 * first, then closes the detail view or returns to Home.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class HeroPanel : ListContainer
{
    /// <summary>
    /// Placeholder cards are deactivated and never destroyed, so GetEmptyCardFromPool can reuse
    /// them on the next rebuild.
    /// </summary>
    private List<GameObject> emptyStockList = new List<GameObject>();
    
    public Home home;
    public TeamManage teamManage;
    public GameObject detailContent;
    public GameObject sacrificeBtn;
    public GameObject addBtn;
    public Title title;
    public BottomBar bottom;
    public BFMessageBox messageBox;
    public HeroSubPanelController subPanelController;

    /// <summary>
    /// When popStack is true the title is being restored from its stack, so it is not switched to
    /// the hero-panel state again.
    /// </summary>
    public void Show (bool popStack = false)
    {
        base.Show ();
        if (UserData.Instance.isNewHeroUnread)
        {
            // Clearing and saving the flag here is what turns off the red marker that Home shows
            // through ShowUnreadHero.
            UserData.Instance.isNewHeroUnread = false;
            UserData.Save();
        }
        heroDetail.SetSortingLayer ("HeroDetail", true);
        if (!popStack)
        {
            title.ShowInHeroPanel (false);
        }
        bottom.ShowInHeroPanel ();
        scrollable.Value = 0;

        RefreshList (UserData.Instance.SortedHeroInfos);
        // This must run after RefreshList, because the placeholders are positioned after the last
        // hero card in grid gws[0].
        CreateEmptyCardStock();
        MasterAudio.PlaySound ("se-heros");
    }

    public override void RefreshList (List<HeroInfo> infos)
    {
        base.RefreshList (infos);
        // The content height covers whichever is larger, owned heroes or purchased slots, so the
        // empty placeholders can be scrolled to. Example: 14 heroes, 18 slots and a column count
        // of 4 give count 18; 18 % 4 is 2, so there are 5 rows.
        var count = Mathf.Max(UserData.Instance.heroInfos.Count, UserData.Instance.cardStock);	        
        var rows = count % column == 0 ? count / column : count / column + 1;
        scrollable.ContentLength = itemHeight * rows;
    }

    public void CreateEmptyCardStock()
    {
        // Every pooled card is hidden first, so a smaller placeholder count leaves no stale cards
        // behind. Only the ones needed are reactivated below.
        emptyStockList.ForEach(go => go.SetActive(false));
        var emptyCardCount = UserData.Instance.cardStock - UserData.Instance.heroInfos.Count;
        if (emptyCardCount > 0)
        {
            for (int i = 1; i <= emptyCardCount; i++)
            {
                // Placeholders start in the cell right after the last hero. Example: 5 heroes,
                // column 4 and i = 1 give index 5, so row 1, col 1.
                var index = UserData.Instance.heroInfos.Count - 1 + i;
                var row = index / column;
                var col = index % column;
                var stockCard = GetEmptyCardFromPool().transform;
                stockCard.parent = gws[0].transform;
                // Rows go downward, so y is the negative of row times the cell height.
                stockCard.localPosition = new Vector3(col*gws[0].grid.cellWidth, -row*gws[0].grid.cellHeight, 0);
            }
        }
    }

    private GameObject GetEmptyCardFromPool()
    {
        // The first inactive card is reused. A new card is loaded from Resources and added to the
        // pool only when every pooled card is active.
        var go = emptyStockList.Find(card => !card.activeInHierarchy);
        if (go)
        {
            go.SetActive(true);
        }
        else
        {
            go = Instantiate(Resources.Load("Menu/cardEmpty")) as GameObject;
            emptyStockList.Add(go);
        }
        return go;
    }

    protected override void OnItemTap(Transform t, int index, UIGridWindow window)
    {
        if(!CheckTapValid ())
        {
            return;
        }

        base.OnItemTap(t, index, window);
        heroDetail.transform.localPosition = new Vector3(0, 0, -2);
        // The detail view and currHero both take the tapped entry, and the sub-panel controller
        // later acts on that hero.
        heroDetail.heroInfo = infos[index];
        heroDetail.showLeader = false;
        heroDetail.Show();
        detailContent.SetActive(true);
        var heroInfo = infos[index];
        currHero = heroInfo;
        // Add-to-team is offered only for unequipped entries whose isHero is set, while sacrifice
        // is offered for any unequipped entry.
        addBtn.SetActive (!heroInfo.isEquiped &&	heroInfo.isHero);
        sacrificeBtn.SetActive(!heroInfo.isEquiped);
        bottom.ShowInHeroDetail(heroInfo.isHero);
    }

    public void FuncPanelAnimateClose ()
    {
        subPanelController.FuncPanelAnimateClose ();
    }

    // 队伍管理按钮点击
    private void AddToTeam ()
    {
        // The team screen replaces this panel. teamTarget records that it was opened from here.
        Hide ();
        detailContent.SetActive(false);
        bottom.Hide ();
        teamManage.confirmHero = currHero;
        teamManage.teamTarget = TeamTarget.heroPanel;
        teamManage.Show ();
    }

    // 卡位增加按钮点击
    private void AddCardStock ()
    {
        messageBox.info = BFMessageBoxInfo.GetInfo(
            MessageBoxType.btnX2 | MessageBoxType.customAction | MessageBoxType.fixedContent | MessageBoxType.replaceBtn0,
            string.Empty, "Expand 6 hero slots?", string.Empty, "Cancel"
            );
        // A BuySlotBtn prefab instance becomes the box's fixed content, and its OnEnable fills in
        // the slot and cost labels.
        var buySlotBtn = (Instantiate(Resources.Load("Menu/BuySlotBtn")) as GameObject).transform;
        messageBox.SetFixedContent(buySlotBtn, new Vector3(-1, -1.15f));
        messageBox.action = () =>
        {
            // On failure the box is replaced by a warning and the list is left as it was. On
            // success the list is rebuilt with the bottom bar's current sort, then the
            // placeholders are rebuilt.
            if (!UserData.Instance.BuyCardStack())
            {
                messageBox.Hide();
                messageBox.info = BFMessageBoxInfo.GetWarningInfo("Not Enough Gem", true);
                messageBox.Show();
                return;
            }
            RefreshList(UserData.Instance.GetHeroList(bottom.sortType));
            CreateEmptyCardStock();
        };
        messageBox.Show();
    }

    private void OnCardStockChanged()
    {
        RefreshList(UserData.Instance.SortedHeroInfos);

        messageBox.info = BFMessageBoxInfo.GetInfo(MessageBoxType.btnX1, string.Empty, "hero slots +6", "OK", "No");
        messageBox.Show();
    }

    protected override void AddDelegate ()
    {
        base.AddDelegate ();
        // This subscription is paired with the removal in RemoveDelegate.
        UserData.onCardStockChanged += OnCardStockChanged;
    }

    protected override void RemoveDelegate ()
    {
        base.RemoveDelegate ();
        UserData.onCardStockChanged -= OnCardStockChanged;
    }

    public void Back()
    {
        // The controller returns false when it only closed the power-up popup, so that press does
        // nothing else here.
        if (!subPanelController.Back ())
        {
            return;
        }

        // With the detail view open, Back closes only that view and refreshes the list. Otherwise
        // it leaves this panel for Home and pops the title stack.
        if (heroDetail.IsOpen)
        {
            heroDetail.Hide ();
            detailContent.SetActive(false);
            RefreshList(UserData.Instance.SortedHeroInfos);
            bottom.ShowInHeroPanel ();
        }
        else
        {
            title.PopStack ();
            title.Hide ();
            bottom.Hide ();
            Hide ();
            home.Show ();
        }
    }
}
