/*
 * Gallery screen listing six job sections stacked vertically in a scroll area. It shows collection
 * progress and a detail view of the tapped hero. Show must rebuild the sections first, because
 * their item updates fill collectedHeroCount and each section's firstHero that Show then reads.
 */
using System;
using UnityEngine;

public class GalleryPanel : Panel
{
    public GalleryJobController[] galleryControllers;
    public TextMesh collectProgress;
    public HeroDetail heroDetail;
    public tk2dUIScrollableArea scrollArea;
    public Title title;
    public BFMessageBox messageBox;

    public Vector3 detailPos;
    public Vector3 detailFormerPos;
    public int collectedHeroCount;
    float pos;

    public override void Show()
    {
        base.Show();
        collectedHeroCount = 0;
        RefreshHeroList();
        heroDetail.SetSortingLayer("DungeonPanel");
        heroDetail.transform.localPosition = detailPos;
        title.ShowInGallery();

        HeroInfo firstHero = null;
        int i=1;
        // Picks the first owned hero from section 1 onward, stopping after section 6. If nothing
        // is owned, no detail is shown.
        while(firstHero == null){
            firstHero = galleryControllers[i].firstHero;
            i++;
            if(i>6)break;
        }
        if(firstHero != null)
            OnHeroPressed(firstHero);
        
        // The ratio is formatted as a percentage and followed by the raw counts. For example, 30
        // of 120 gives 0.25 shown as a percent, then (30/120).
        collectProgress.text = string.Format("{0:p} ({1}/{2})", (float)collectedHeroCount/UserData.Instance.heroInfoOverviewCount,
            collectedHeroCount,
            UserData.Instance.heroInfoOverviewCount);
    }

    void RefreshHeroList()
    {
        scrollArea.ContentLength = 0;
        pos = 0f;
        // Sections use array indices 1 to 6, and each index is also the jobId.
        for (int i = 1; i < 7; i++)
        {
            var gc = galleryControllers[i];
            gc.jobId = i;
            // Each section sits at the running y offset, and pos then moves down by that section's
            // height. With heights 2.7 and 2.0, the second section sits at -2.7, and the content
            // length after two sections is 4.7.
            gc.transform.localPosition = new Vector3(gc.transform.localPosition.x, pos, 0f);
            gc.Show();
            pos -= (gc.CalcContentLength());
        }
        scrollArea.ContentLength = -pos;
    }

    void Back()
    {
        Hide();
        title.ShowInChoseHero(true);
        // Null entries in the array are skipped.
        Array.ForEach(galleryControllers, (gc) =>
        {
            if (gc != null)
                gc.Hide();
        });
        Debug.Log(title.currPanel);
        // The shared hero detail goes back to the sorting layer and position of the screen that is
        // now showing.
        if (title.currPanel == Title.Panel.heroPanel)
            heroDetail.SetSortingLayer("HeroDetail");
        else if (title.currPanel == Title.Panel.chooseHero)
            heroDetail.SetSortingLayer("ChooseHeroDetail");
        heroDetail.transform.localPosition = detailFormerPos;
        heroDetail.Hide();
    }

    public void OnHeroPressed(HeroInfo heroInfo)
    {
        heroDetail.heroInfo = heroInfo;
        heroDetail.Show();
    }
}
