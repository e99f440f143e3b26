/*
 * Reveals a list of loots in a 7-column grid, scaling each item in one after another. Heroes with
 * three or more stars get a highlighted reveal that holds the rest back. Show sizes the scroll
 * area and hides the confirm button. OnItemUpdate schedules each item's tween with a delay. The
 * tween's completion callback starts the rare reveal, scrolls the area down, and after the last
 * item restores the main music and scales in the confirm button.
 */
using System.Collections.Generic;
using System.Linq;
using Holoville.HOTween;
using UnityEngine;
using System.Collections;

public class AwardContainer : UIGridWindowContainer
{
    public List<Loot> loots;
    /// <summary>
    /// -100 marks the count as not yet computed. rareAmount counts once and then returns the cached
    /// value.
    /// </summary>
    private int _rareAmount = -100;
    // dependencies
    public SettingPanel settingPanel;
    public Transform rareRoot;
    public Transform confirmBtn;
    public SpriteRenderer mask;
    public Animator cardShining;
    public HeroItem heroItem;
    public StarsEffe starsEffe;
    public tk2dUIScrollableArea scrollArea;
    private const int collumn = 7;

    private int rows
    {
        // This gives the number of rows needed for all loots. Example: 15 loots give 3 rows, and
        // an empty list gives 0.
        get { return GetRowByIndex(loots.Count - 1); }
    }

    private int rareAmount
    {
        get
        {
            if (_rareAmount == -100)
            {
                _rareAmount = loots.FindAll(loot => loot.type == LootType.hero && loot.heroinfo.star >= 3).Count;
            }
            if (_rareAmount < 0)
            {
                _rareAmount = 0;
            }
            return _rareAmount;
        }
    }

    public override void Show()
    {
        base.Show();
        starsEffe.Hide();
        print("rows:" + rows);
        // Each row takes 0.67 units of scroll length.
        scrollArea.ContentLength = rows * 0.67f;
        RefreshGw(0, loots.Count);
        // The confirm button stays hidden until ShowBtn scales it in after the last item.
        confirmBtn.localScale = Vector3.zero;
    }

    private IEnumerator ShowBtn()
    {
        yield return new WaitForSeconds(0.5f);
        Holoville.HOTween.HOTween.To(confirmBtn, 0.2f, new Holoville.HOTween.TweenParms().Prop("localScale",
            new Vector3(1f, 1f, 1f)).OnComplete(()=>
            {
                GuideDefines.pMessageBox.Apply(gameObject);
            }));
    }

    protected override void OnItemUpdate(Transform t, int index, UIGridWindow gw)
    {
        var slotItem = t.GetComponent<SlotItem>();
        var slotInfo = SlotInfo.GenFromLoot(loots[index], false, AmountConfig.GetInfo("X", string.Empty, true, true, -1f, 0.48f));
        // Hero slots are drawn a little smaller than other loot.
        var scale = loots[index].type == LootType.hero ? 0.616f : 0.66f;
        slotItem.Show(slotInfo, scale);
        slotItem.SetSortingLayer(GameData.gameConfig.sortinglayerNameStr[SortingLayerEnum.Guide]);
        t.localScale = Vector3.zero;
        // A rare item waits 0.5 s per index plus 4 s for each rare loot before it. Every other item
        // waits 0.5 s per index plus 4 s for each rare loot in the list. Example: [rare, normal,
        // rare] gives delays 0, 8.5 and 5.
        var delay = ShouldShowRare(index) ? 0.5f * index + Enumerable.Range(0, index).Count(ShouldShowRare) * 4 : 0.5f * index + rareAmount * 4; // 逐个显示
        Holoville.HOTween.HOTween.To(t, 0.2f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.Linear).
            Delay(delay).OnStart(()=>
            {
                MasterAudio.PlaySound("se-get-treasure2");
            }).OnComplete(() =>
            {
                if (ShouldShowRare (index))
                {
                    StartCoroutine (ShowRare (index));
                }
                if (ShouldMoveScrollArea (index))
                {
                    // The area scrolls to this row's fraction of all rows. Example: index 21 is
                    // row 4 of 5, so the value is 0.8.
                    HOTween.To (scrollArea, 0.02f, "Value", (float)GetRowByIndex (index) / (float)rows);
                }
                if (index == loots.Count - 1)
                {
                    settingPanel.PlayMusic(GameData.gameConfig.musicName_main);
                    StartCoroutine(ShowBtn());
                }
            }));
    }

    private int GetRowByIndex (int index)
    {
        // Rows are numbered from 1 here. Example: index 6 is row 1 and index 7 is row 2.
        var i = index + 1;
        return i%collumn == 0 ? i/collumn : i/collumn + 1;
    }

    // 是否需要滚动区域项
    private bool ShouldMoveScrollArea (int index)
    {
        // This is true for the first item of each row from row 3 on. Example: index 14 starts row
        // 3.
        return (index + 1)%collumn == 1 && GetRowByIndex (index) > 2;
    }

    // 是否需要高亮显示该项
    private bool ShouldShowRare (int index)
    {
        return loots[index].type == LootType.hero && loots[index].heroinfo.star >= 3;
    }

    /// <summary>
    /// Shows the rare hero card with a shine, sound, a relative mask colour tween and the stars
    /// effect, holds for 3 s, then shrinks the card away.
    /// </summary>
    private IEnumerator ShowRare (int index)
    {
        cardShining.gameObject.SetActive (false);
        yield return new WaitForSeconds (0.5f);
        heroItem.heroInfo = loots[index].heroinfo;
        heroItem.Show ();
        cardShining.gameObject.SetActive (true);
        MasterAudio.PlaySound("se-get-rare");
        HOTween.To (rareRoot, 0.2f, "localScale", new Vector3 (1f, 1f, 0f), false,
            EaseType.EaseInSine, 0);
        HOTween.To (mask, 1f, "color", new Color(0,0,0,0.5f), true,EaseType.Linear, 0);
        starsEffe.Show();
        yield return new WaitForSeconds (3f);
        HOTween.To (rareRoot, 0.2f, "localScale", new Vector3 (0f, 0f, 0f), false,
            EaseType.EaseInSine, 0);
        yield return new WaitForSeconds (0.5f);
    }
}
