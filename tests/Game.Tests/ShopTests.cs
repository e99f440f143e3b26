using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

// Bag, market, special offers, gem store, summons, quests, gifts, login bonus, settings,
// language and research, through the scene, and the rules under them.
[Collection("Engine")]
public class ShopTests
{
    static ShopTests()
    {
        string dir = Path.Combine(Path.GetTempPath(), "shop-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("GAME_SAVE_DIR", dir);
    }

    static readonly DateTime noon = new DateTime(2026, 3, 2, 12, 0, 0);

    static string Run(string line)
    {
        StringWriter output = new StringWriter();
        Commands.Run(line, output);
        return output.ToString();
    }

    /// <summary>
    /// A new player whose clock the server has set to the given time (the first sync deals the
    /// day's quests).
    /// </summary>
    static UserData NewPlayer(DateTime serverTime)
    {
        Scene.Build();
        UserData.Initialize();
        UserData.Instance.timeManager.Update(serverTime);
        return UserData.Instance;
    }

    static QuestInfo Quest(Model.QuestTarget target)
    {
        return UserData.QuestManager.dailyMissionInfos.First(q => q.target == target);
    }

    [Fact]
    public void SummonRollsStayWithinTheSummonRowsStarBounds()
    {
        UserData user = NewPlayer(noon);
        foreach (Model.SummonBookType type in new[] { Model.SummonBookType.silverBook, Model.SummonBookType.goldenBook })
        {
            Model.SummonDesc desc = user.summonBookManager.GetDesc(type);
            for (int i = 0; i < 40; i++)
            {
                user.money = 1000000;
                user.diamond = 1000000;
                List<Loot> loots;
                Assert.True(user.summonBookManager.Collect(type, out loots));
                HeroInfo hero = Assert.Single(loots).heroinfo;
                Assert.InRange(hero.star, desc.floor, desc.ceiling);
                Assert.Contains(user.heroInfos, h => h.Id == hero.Id);
            }
        }
    }

    [Fact]
    public void GoldenBookIsFreeThenWaitsAndPaysGems()
    {
        UserData user = NewPlayer(noon);
        user.diamond = 0;
        List<Loot> loots;
        Assert.True(user.summonBookManager.Collect(Model.SummonBookType.goldenBook, out loots));
        Assert.Equal(24 * 3600, user.summonBookManager.GetRemainTime());
        Assert.False(user.summonBookManager.Collect(Model.SummonBookType.goldenBook, out loots));
        Assert.Null(loots);
        user.timeManager.Update(noon.AddHours(24).AddSeconds(1));
        Assert.Equal(0, user.summonBookManager.GetRemainTime());
        Assert.True(user.summonBookManager.IsFree(Model.SummonBookType.goldenBook));

        user.money = 0;
        Assert.False(user.summonBookManager.Collect(Model.SummonBookType.silverBook, out loots));
        UserData.ItemManager.AddItem(ItemInfo.CreateSilvrBook(1), false);
        Assert.True(user.summonBookManager.Collect(Model.SummonBookType.silverBook, out loots));
        Assert.Equal(0, user.summonBookManager.GetBookCount(Model.SummonBookType.silverBook));
    }

    [Fact]
    public void QuestProgressRisesToItsTargetAndIsCollectedOnce()
    {
        UserData user = NewPlayer(noon);
        QuestInfo quest = Quest(Model.QuestTarget.DungeonAny);
        user.awardManager.ClearUnreadMission();
        for (int i = 1; i < quest.finishProgress; i++)
        {
            UserData.QuestManager.events[Model.QuestTarget.DungeonAny]();
        }
        Assert.False(quest.canCollect);
        Assert.False(user.awardManager.IsUnreadMission);
        UserData.QuestManager.events[Model.QuestTarget.DungeonAny]();
        UserData.QuestManager.events[Model.QuestTarget.DungeonAny]();
        Assert.True(quest.canCollect);
        Assert.Equal(string.Format("({0}/{0})", quest.finishProgress), quest.progressStr);
        Assert.True(user.awardManager.IsUnreadMission);
        Assert.True(user.awardManager.IsMissionCanCollect);

        int money = user.money, gems = user.diamond;
        quest.Collect();
        Assert.Equal(money + quest.awardCoin, user.money);
        Assert.Equal(gems + quest.awardDiamond, user.diamond);
        quest.Collect();
        Assert.Equal(money + quest.awardCoin, user.money);
        Assert.True(quest.isCollected);
        Assert.False(user.awardManager.IsMissionCanCollect);

        // The next 5 a.m. deals the quests anew.
        user.timeManager.Update(noon.AddDays(1));
        Assert.False(Quest(Model.QuestTarget.DungeonAny).isCollected);
    }

    [Fact]
    public void LoginBonusIsClaimedOnceADay()
    {
        UserData user = NewPlayer(noon);
        UserData.LoginBonusManager bonus = user.loginBonusManager;
        Assert.True(bonus.canGain);
        int money = user.money;
        Assert.True(bonus.Gain());
        Assert.Equal(money + 10000, user.money);
        Assert.False(bonus.canGain);
        Assert.False(bonus.Gain());
        Assert.Equal(1, bonus.gainIndex);

        user.timeManager.Update(noon.AddHours(16));
        Assert.False(bonus.canGain);
        user.timeManager.Update(noon.AddHours(17).AddMinutes(1));
        Assert.True(bonus.canGain);
        Assert.True(bonus.Gain());
        Assert.Equal(2, bonus.gainIndex);
    }

    [Fact]
    public void LoginBonusCalendarIsInDayOrderWithTheFirstMonthEntry()
    {
        UserData user = NewPlayer(noon);
        List<LoginBonusInfo> infos = LoginBonusInfo.CreateInfos();
        Assert.Equal(Enumerable.Range(0, 21), infos.Select(i => i.index));
        Assert.Equal(1, infos[0].itemInfo.id);
        Assert.Equal(10000, infos[0].amount);
        Assert.True(user.loginBonusManager.firstMonth);
        Assert.Equal(503, infos[1].itemInfo.id);
        Assert.Equal(30, infos[1].amount);
        Assert.Equal(user.loginBonusManager.monthHero, infos[6].itemInfo.id);

        user.loginBonusManager.Gain();
        user.timeManager.Update(noon.AddMonths(1));
        Assert.False(user.loginBonusManager.firstMonth);
        Assert.Equal(0, user.loginBonusManager.gainIndex);
        infos = LoginBonusInfo.CreateInfos();
        Assert.Equal(2, infos[1].itemInfo.id);
        Assert.Equal(20, infos[1].amount);
    }

    [Fact]
    public void MarketRestocksAtTheNextRestockHour()
    {
        UserData user = NewPlayer(noon);
        List<GoodsInfo> goods = user.shop.GetGoodsList();
        Assert.NotEmpty(goods);
        Assert.Equal(5 * 3600, user.shop.GetRemainTime());
        Assert.False(user.shop.CanRefresh());
        user.timeManager.Update(noon.AddHours(5).AddSeconds(-2));
        Assert.False(user.shop.CanRefresh());
        user.timeManager.Update(noon.AddHours(5).AddSeconds(1));
        Assert.Equal(0, user.shop.GetRemainTime());
        Assert.True(user.shop.CanRefresh());
        user.shop.RefreshAction(goods);
        Assert.NotEmpty(goods);
        Assert.False(user.shop.CanRefresh());
        Assert.Equal(new DateTime(2026, 3, 2, 23, 0, 0), user.shop.nextRefreshTime);
    }

    [Fact]
    public void BuyingGoodsPaysAddsTheItemAndSellsOut()
    {
        UserData user = NewPlayer(noon);
        GoodsInfo goods = user.shop.GetGoodsList().First(g => !g.payByDiamond);
        int money = user.money;
        Assert.True(goods.Purchase());
        Assert.Equal(money - goods.price, user.money);
        Assert.Equal(1, user.GetItem(goods.id).quantity);
        Assert.True(goods.isSoldOut);
        Assert.False(goods.Purchase());
        Assert.True(Quest(Model.QuestTarget.Shop).canCollect);

        GoodsInfo other = user.shop.GetGoodsList().First(g => !g.isSoldOut && !g.payByDiamond);
        user.money = 0;
        Assert.False(other.Purchase());
        Assert.False(other.isSoldOut);
        Assert.Equal(0, user.money);
    }

    [Fact]
    public void HappyBoostSendsDailyGemsToTheGiftBox()
    {
        UserData user = NewPlayer(noon);
        Assert.False(user.awardManager.isHappyBoostActived);
        user.awardManager.BuyHappyBoost();
        Assert.True(user.awardManager.isHappyBoostActived);
        user.timeManager.Update(noon.AddDays(1));
        GiftInfo gift = Assert.Single(user.awardManager.giftInfos);
        Assert.True(user.awardManager.IsUnreadGift);
        Assert.Equal(2, gift.itemInfo.id);
        int gems = user.diamond;
        gift.Collect();
        Assert.Equal(gems + gift.quantity, user.diamond);
        Assert.Empty(user.awardManager.giftInfos);
        user.timeManager.Update(noon.AddDays(31));
        Assert.False(user.awardManager.isHappyBoostActived);
    }

    [Fact]
    public void ResearchGivesItsJobTheBonus()
    {
        UserData user = NewPlayer(noon);
        user.researcheDatas.Add(new UserData.ResearchData { id = 11, level = 3 });
        GameData.researchMgr.Update();
        Assert.NotEmpty(GameData.researchMgr.GetProperties(Model.Job.Warrior));
        Assert.Empty(GameData.researchMgr.GetProperties(Model.Job.Knight));
    }
}
