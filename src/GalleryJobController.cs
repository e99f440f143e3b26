/*
 * Fills the gallery grid for one job (class) with every hero of that job, looked up by jobId.
 * Owned heroes are shown normally and counted into GalleryPanel.collectedHeroCount. Unowned heroes
 * show as locked slots. It also reports its height so the panel can stack sections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GalleryJobController : UIGridWindowContainer
{
    private const float titleHeight = 0.6f;
    private const float itemHeight = 0.7f;
    public int jobId;
    public HeroInfo firstHero;
    public GalleryPanel galleryPanel;

    public List<HeroInfo> heroInfos
    {
        get
        {
            // Read fresh from UserData on every access, by jobId. jobId must be set before Show.
            return UserData.Instance.GetHeroInfosByJobId(jobId);
        }
    }

    int heroInfosCount
    {
        get
        {
            return heroInfos.Count;
        }
    }

    public override void Show()
    {
        base.Show();
        firstHero = null;
        RefreshGw(0, heroInfosCount);
    }

    protected override void OnItemUpdate(Transform t, int index, UIGridWindow gw)
    {
        var slotItem = t.GetComponent<SlotItem>();
        var heroInfo = heroInfos[index];
        // Ownership is matched on both id and star, so each star tier counts separately.
        bool hasGot = UserData.Instance.ownedHerosMap.Contains(heroInfo.Id, heroInfo.star);
        if (hasGot)
        {
            // The panel's progress count and firstHero are filled here as items update, not in
            // Show.
            galleryPanel.collectedHeroCount++;
            if (firstHero == null)
                firstHero = heroInfo;
        }
        // Unowned heroes become locked slots, and OnItemTap refuses them.
        slotItem.slotInfo = SlotInfo.GenFromHeroInfo(heroInfo, locked: !hasGot);
        slotItem.SetScale(itemHeight);
        slotItem.Show();
        slotItem.SetSortingLayer("MapPanel");
    }

    protected override void OnItemTap(Transform t, int index, UIGridWindow gw)
    {
        var slotItem = t.GetComponent<SlotItem>();
        if (slotItem.slotInfo.locked)
        {
            galleryPanel.messageBox.info = BFMessageBoxInfo.GetWarningInfo("You don't own this hero");
            galleryPanel.messageBox.Show();
            return;
        }
        galleryPanel.OnHeroPressed(heroInfos[index]);
    }

    public float CalcContentLength()
    {
        // Six heroes per row, rounded up. For example, 13 heroes make 3 rows, giving 0.6 + 3 × 0.7
        // = 2.7.
        var line_count = heroInfosCount % 6 == 0 ? heroInfosCount / 6 : heroInfosCount / 6 + 1;
        return titleHeight + line_count * itemHeight;
    }
}
