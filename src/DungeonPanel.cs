/*
 * Lists the dungeons of one scene at one difficulty, one DungeonItem per grid cell. A card tap
 * spends the dungeon's vigor and starts it; a sweep of a cleared dungeon spends the same vigor and
 * grants its loot and coins at once, shown in the sweep panel. The toggle switches every card
 * between drops and monsters. SpecialDunPanel reuses it for the event dungeons.
 */
using System.Collections.Generic;
using UnityEngine;

public class DungeonPanel : UIGridWindowContainer
{
    public SceneInfo sceneInfo;
    public MapPanel mapPanel;
    public SceneAwardPanel sceneAwardPanel;
    public SweepPanel sweepPanel;
    public MonsterManager monsterManager;
    public BFMessageBox messageBox;
    public TextMesh txt_star;
    public float itemHeight = 1.2f;
    public bool showDungeonDropInfos;

    protected List<DungeonInfo> dungeonInfos
    {
        get
        {
            return sceneInfo.dungeonInfos;
        }
    }

    public override void Show()
    {
        ShowWithoutEffe();
        StartCoroutine(inOutEffeGenerator.ShowEffe(InOutType.moveIn));
    }

    public void ShowWithoutEffe()
    {
        base.Show();
        RefreshListByDiff(sceneInfo.difficulty);
    }

    public void RefreshListByDiff(int difficulty)
    {
        sceneInfo.SelectDifficulty(difficulty);
        txt_star.text = string.Format("{0}/{1}", sceneInfo.star, sceneInfo.maxStar);
        scrollable.ContentLength = itemHeight * dungeonInfos.Count + 0.1f;
        scrollable.Value = 0;
        RefreshGw(0, dungeonInfos.Count);
    }

    protected override void OnItemUpdate(Transform t, int index, UIGridWindow gw)
    {
        DungeonItem item = t.GetComponent<DungeonItem>();
        item.dunInfo = dungeonInfos[index];
        item.dunPanel = this;
        item.Show();
    }

    public DungeonItem GetDungeonItemById(int dungeonId)
    {
        foreach (UIGridWindow gw in gws)
        {
            foreach (Transform t in gw.grid.items)
            {
                DungeonItem item = t.GetComponent<DungeonItem>();
                if (item != null && t.gameObject.activeSelf && item.dunInfo.id == dungeonId)
                    return item;
            }
        }
        return null;
    }

    public void OnBattlePress(int index)
    {
        DungeonInfo info = dungeonInfos[index];
        if (!CanEnter(info, info.vigor))
            return;
        Hide();
        mapPanel.home.menuRoot.SetActive(false);
        mapPanel.home.dungeonRoot.SetActive(true);
        Dungeon.Instance.dungeonInfo = info;
        Dungeon.Instance.CreateDungeon();
    }

    // Quick battle of a cleared dungeon, sweepScroll runs at once: the loot and coins that each
    // generated run would grant, without a fight.
    public virtual void OnSweepPress(int index)
    {
        DungeonInfo info = dungeonInfos[index];
        if (info.record == 0 || !CanEnter(info, info.sweepVigor * info.sweepScroll))
            return;
        List<Loot> loots = new List<Loot>();
        int coin = 0;
        for (int i = 0; i < info.sweepScroll; i++)
        {
            monsterManager.Generate(info.desc, info.record);
            loots.AddRange(Dungeon.TakeLoots(info, monsterManager) ?? new List<Loot>());
            coin += monsterManager.totalMoney;
        }
        UserData.Instance.GainAward(loots, coin);
        sweepPanel.loots = loots;
        sweepPanel.coin = coin;
        sweepPanel.Show();
    }

    // A locked card, a used-up event scene or too little vigor starts nothing.
    bool CanEnter(DungeonInfo info, int vigor)
    {
        string warning = null;
        if (!info.unlocked)
            warning = "Stage is locked";
        else if (info.isSpecialDungeon && sceneInfo.farmedTimes >= sceneInfo.farmLimit)
            warning = "No more runs today";
        else if (!UserData.Instance.ConsumeVigor(vigor))
            warning = "Not enough vigor";
        if (warning == null)
            return true;
        messageBox.info = BFMessageBoxInfo.GetWarningInfo(warning, true);
        messageBox.Show();
        return false;
    }

    void OnDunDropPress()
    {
        showDungeonDropInfos = !showDungeonDropInfos;
        RefreshGw(0, dungeonInfos.Count);
    }

    void OnSceneAwardPress()
    {
        Hide();
        sceneAwardPanel.sceneInfo = sceneInfo;
        sceneAwardPanel.dunPanel = this;
        sceneAwardPanel.Show();
    }

    void Back()
    {
        Hide();
        mapPanel.Show();
    }
}
