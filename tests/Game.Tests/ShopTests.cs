/*
 * Tests the player's shop-side systems at two levels. Direct calls on the user-data managers check
 * the rules: summon star bounds and cooldowns, quest progress, login days, restock times and boost
 * gifts. Text commands sent through Run against the built scene check what the menus show and what
 * they charge. Server time mostly moves through timeManager.Update, counted from noon, so the
 * rollover, restock and cooldown assertions can be exact. The Engine collection runs these tests
 * one at a time, because the quest list and the scene are shared static state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static Helpers;

// Bag, market, special offers, gem store, summons, quests, gifts, login bonus, settings,
// language and research, through the scene, and the rules under them.
[Collection("Engine")]
public class ShopTests
{
    /// <summary>
    /// Fixed midday server time that every test starts from. Expected times count from it, such as
    /// five hours to the 17:00 restock and seventeen hours to the 5 a.m. login rollover.
    /// </summary>
    static readonly DateTime noon = new DateTime(2026, 3, 2, 12, 0, 0);

    /// <summary>
    /// A new player whose clock the server has set to the given time (the first sync deals the
    /// day's quests).
    /// </summary>
    static UserData NewPlayer(DateTime serverTime)
    {
        // The call is qualified because this class's own NewPlayer hides the imported one, so an
        // unqualified zero-argument call would not compile.
        UserData user = Helpers.NewPlayer();
        user.timeManager.Update(serverTime);
        return user;
    }

    static QuestInfo Quest(Model.QuestTarget target)
    {
        // First throws if today's deal has no quest with that target, so a test using this relies
        // on the deal including it. The list is static and shared by every player.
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
                // Both balances are refilled before each of the 40 rolls, so cost never refuses a
                // roll and every roll tests the star range.
                user.money = 1000000;
                user.diamond = 1000000;
                List<Loot> loots;
                Assert.True(user.summonBookManager.Collect(type, out loots));
                HeroInfo hero = Assert.Single(loots).heroinfo;
                // InRange is inclusive, so rolls at exactly floor or ceiling pass.
                Assert.InRange(hero.star, desc.floor, desc.ceiling);
                Assert.Contains(user.heroInfos, h => h.Id == hero.Id);
            }
        }
    }

    [Fact]
    public void GoldenBookIsFreeThenWaitsAndPaysGems()
    {
        UserData user = NewPlayer(noon);
        // With zero gems, the first golden roll can only succeed by being free.
        user.diamond = 0;
        List<Loot> loots;
        Assert.True(user.summonBookManager.Collect(Model.SummonBookType.goldenBook, out loots));
        // A free roll starts a full 24-hour cooldown, which is 86400 seconds.
        Assert.Equal(24 * 3600, user.summonBookManager.GetRemainTime());
        Assert.False(user.summonBookManager.Collect(Model.SummonBookType.goldenBook, out loots));
        // A refused roll hands back null, not an empty list.
        Assert.Null(loots);
        // One second past the cooldown, the book is free again.
        user.timeManager.Update(noon.AddHours(24).AddSeconds(1));
        Assert.True(user.summonBookManager.IsFree(Model.SummonBookType.goldenBook));

        // With no coin, the silver roll must be paid by the single book item, and the roll spends
        // it.
        user.money = 0;
        UserData.ItemManager.AddItem(ItemInfo.CreateSilvrBook(1), false);
        Assert.True(user.summonBookManager.Collect(Model.SummonBookType.silverBook, out loots));
        Assert.Equal(0, user.summonBookManager.GetBookCount(Model.SummonBookType.silverBook));
    }

    [Fact]
    public void QuestProgressRisesToItsTargetAndIsCollected()
    {
        UserData user = NewPlayer(noon);
        QuestInfo quest = Quest(Model.QuestTarget.DungeonAny);
        // The flag is cleared first so that the unread flag asserted below can only come from
        // completing the quest.
        user.awardManager.ClearUnreadMission();
        // The loop stops one short of the target: with finishProgress 3 it fires twice, and the
        // quest is not yet collectable.
        for (int i = 1; i < quest.finishProgress; i++)
        {
            UserData.QuestManager.events[Model.QuestTarget.DungeonAny]();
        }
        Assert.False(quest.canCollect);
        Assert.False(user.awardManager.IsUnreadMission);
        UserData.QuestManager.events[Model.QuestTarget.DungeonAny]();
        // The extra event past the target checks that progress is capped, so the text still reads,
        // for example, (3/3).
        UserData.QuestManager.events[Model.QuestTarget.DungeonAny]();
        Assert.True(quest.canCollect);
        Assert.Equal(string.Format("({0}/{0})", quest.finishProgress), quest.progressStr);
        Assert.True(user.awardManager.IsUnreadMission);
        Assert.True(user.awardManager.IsMissionCanCollect);

        int money = user.money, gems = user.diamond;
        quest.Collect();
        Assert.Equal(money + quest.awardCoin, user.money);
        Assert.Equal(gems + quest.awardDiamond, user.diamond);
        Assert.True(quest.isCollected);
        Assert.False(user.awardManager.IsMissionCanCollect);

        // The next 5 a.m. deals the quests anew.
        user.timeManager.Update(noon.AddDays(1));
        // The quest is looked up again rather than reusing quest, so the check reads whatever the
        // new deal holds.
        Assert.False(Quest(Model.QuestTarget.DungeonAny).isCollected);
    }

    [Fact]
    public void LoginBonusIsClaimedOnceADay()
    {
        UserData user = NewPlayer(noon);
        UserData.LoginBonusManager bonus = user.loginBonusManager;
        Assert.True(bonus.Gain());
        // gainIndex counts claimed days and is 0 before the first claim.
        Assert.Equal(1, bonus.gainIndex);

        // Sixteen hours on is 4 a.m., still the same bonus day, so no claim is allowed.
        user.timeManager.Update(noon.AddHours(16));
        Assert.False(bonus.canGain);
        // At 5:01 a.m. the bonus day has rolled over.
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
        // The calendar has twenty-one entries, indexes 0 to 20, in day order.
        Assert.Equal(Enumerable.Range(0, 21), infos.Select(i => i.index));
        Assert.Equal(1, infos[0].itemInfo.id);
        Assert.Equal(10000, infos[0].amount);
        Assert.True(user.loginBonusManager.firstMonth);
        // In the first month, entry 1 differs from the later-month entry checked at the end of the
        // test.
        Assert.Equal(503, infos[1].itemInfo.id);
        Assert.Equal(30, infos[1].amount);
        Assert.Equal(user.loginBonusManager.monthHero, infos[6].itemInfo.id);

        user.loginBonusManager.Gain();
        // A month on, the first-month flag drops and the day count starts again at 0.
        user.timeManager.Update(noon.AddMonths(1));
        Assert.False(user.loginBonusManager.firstMonth);
        Assert.Equal(0, user.loginBonusManager.gainIndex);
        // The calendar is built again because CreateInfos reflects the month state at the time of
        // the call.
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
        // At noon the next restock is five hours away, at 17:00.
        Assert.Equal(5 * 3600, user.shop.GetRemainTime());
        Assert.False(user.shop.CanRefresh());
        // Two seconds before the restock, it is still closed.
        user.timeManager.Update(noon.AddHours(5).AddSeconds(-2));
        Assert.False(user.shop.CanRefresh());
        user.timeManager.Update(noon.AddHours(5).AddSeconds(1));
        Assert.Equal(0, user.shop.GetRemainTime());
        Assert.True(user.shop.CanRefresh());
        // After a restock at 17:00:01, the next one falls at 23:00.
        user.shop.RefreshAction(goods);
        Assert.NotEmpty(goods);
        Assert.False(user.shop.CanRefresh());
        Assert.Equal(new DateTime(2026, 3, 2, 23, 0, 0), user.shop.nextRefreshTime);
    }

    [Fact]
    public void HappyBoostSendsDailyGemsToTheGiftBox()
    {
        UserData user = NewPlayer(noon);
        user.awardManager.BuyHappyBoost();
        Assert.True(user.awardManager.isHappyBoostActived);
        // Delivery happens on the clock update, and one day on yields exactly one unread gift.
        user.timeManager.Update(noon.AddDays(1));
        GiftInfo gift = Assert.Single(user.awardManager.giftInfos);
        Assert.True(user.awardManager.IsUnreadGift);
        Assert.Equal(2, gift.itemInfo.id);
        // Thirty-one days on, the boost has ended.
        user.timeManager.Update(noon.AddDays(31));
        Assert.False(user.awardManager.isHappyBoostActived);
    }

    [Fact]
    public void ResearchGivesItsJobsHeroesTheBonus()
    {
        UserData user = NewPlayer(noon);
        // The HeroDetail check below expects base HP 320 with the research's +30 shown in green.
        // The Knight check at the end shows the bonus does not reach every job.
        user.AddHero(HeroInfo.CreateHero(101, 1, 0, 1), false);
        user.researcheDatas.Add(new UserData.ResearchData { id = 11, level = 3 });
        // The research is read when the save loads.
        UserData.Save();
        Relaunch();
        Run("send Menu/Home OnHeroPress");
        Run("tap " + Cell("HeroPanel", 0));
        Assert.Contains("tm_hp \"320<color=green>+30</color>\"", Run("show Menu/HeroDetail"));
        Assert.Empty(GameData.researchMgr.GetProperties(Model.Job.Knight));
    }

    [Fact]
    public void BagListsItemsAndSummonsTheHeroFromEnoughSpirits()
    {
        UserData user = NewPlayer(noon);
        // Three of item 1001 make the first bag cell show the count X3.
        Give(1001, 3);
        // Twenty-nine spirits of hero 101 are one short of the 30 a summon needs, so the first
        // summon is refused.
        Give(101, 29);
        Run("send Menu/Home OnBagPress");
        Assert.Contains("\"X3\"", Run("show " + Cell("BagPanel", 0)));
        Run("send Menu/BagPanel OnSpiritPress");
        Run("tap " + Cell("BagPanel", 0));
        Assert.Contains("\"Spirit of Alan\"", Run("show Menu/PieceDetail"));
        Run("send Menu/PieceDetail OnHeroSummonPress");
        Assert.Contains("\"Not enough spirits\"", Run("show BFMessageBox"));
        Assert.DoesNotContain(user.heroInfos, h => h.Id == 101);

        // The thirtieth spirit lets the summon go through, and the summon spends all of them.
        Give(101, 1);
        Run("send Menu/PieceDetail OnHeroSummonPress");
        Assert.Contains(user.heroInfos, h => h.Id == 101);
        Assert.Equal(0, user.GetItem(101).quantity);
        // Show redraws the detail page, which now reads 0/30.
        Run("send Menu/PieceDetail Show");
        Assert.Contains("\"0/30\"", Run("show Menu/PieceDetail"));
    }

    [Fact]
    public void MarketBuysWarnsAndRerolls()
    {
        UserData user = NewPlayer(noon);
        Run("send Menu/Home OnShopPress");
        // The first goods row in the model is cell 0 on the panel.
        GoodsInfo goods = user.shop.GetGoodsList()[0];
        Assert.Contains("\"" + goods.price + "\"", Run("show " + Cell("ShopPanel", 0)));
        int money = user.money, gems = user.diamond;
        Run("tap " + Cell("ShopPanel", 0));
        Run("send Menu/PieceDetail Buy");
        // Only the goods' own currency is charged, by its price.
        Assert.Equal(goods.payByDiamond ? money : money - goods.price, user.money);
        Assert.Equal(goods.payByDiamond ? gems - goods.price : gems, user.diamond);
        Assert.Contains("soldOut", Run("show " + Cell("ShopPanel", 0)));

        // A player with no money or gems is refused, and neither balance moves.
        user.money = 0;
        user.diamond = 0;
        Run("tap " + Cell("ShopPanel", 1));
        Run("send Menu/PieceDetail Buy");
        Assert.Contains("\"Not Enough", Run("show BFMessageBox"));
        Assert.Equal(0, user.money + user.diamond);

        List<int> before = user.shop.goodsDatas.Select(g => g.id).ToList();
        // One gem short of the refresh cost, the confirm shows the warning, charges nothing and
        // keeps the same goods ids in the same order.
        user.diamond = user.shop.refreshCost - 1;
        Run("send Menu/ShopPanel OnGoodsRefreshPress");
        Run("send BFMessageBox OnBtn0Press");
        Assert.Contains("\"Not Enough Gem\"", Run("show BFMessageBox"));
        Assert.Equal(user.shop.refreshCost - 1, user.diamond);
        Assert.Equal(before, user.shop.goodsDatas.Select(g => g.id).ToList());
        // With 100 gems the refresh charges refreshCost once and restocks, clearing every soldOut
        // mark.
        user.diamond = 100;
        Run("send Menu/ShopPanel OnGoodsRefreshPress");
        Run("send BFMessageBox OnBtn0Press");
        Assert.Equal(100 - user.shop.refreshCost, user.diamond);
        Assert.DoesNotContain("soldOut", Run("show Menu/ShopPanel"));

        // The local clock is past the restock, the server's is not: the countdown runs on.
        user.shop.nextRefreshTime = DateTime.Now.AddMinutes(90);
        user.timeManager.Update(DateTime.Now.AddHours(2));
        Run("wait 1");
        // Ninety minutes less the second waited leaves about 1 hour 29 minutes, so the text starts
        // with 01:.
        Assert.Contains("timeRemain \"01:", Run("show Menu/ShopPanel/content/timeRemain"));
    }

    [Fact]
    public void SpecialOffersTradeGemsForGoldOrVigor()
    {
        UserData user = NewPlayer(noon);
        Run("send Menu/Home OnShopPress");
        Run("send Menu/ShopPanel OnSpecialPress");
        // The balance is exactly the offer's price, so a paid purchase leaves 0 gems.
        user.diamond = UserData.Shop.SPECIALITEM_COST_GEM[0];
        int money = user.money;
        Run("tap Menu/ShopPanel/content/specialRoot/offer0");
        Run("send BFMessageBox OnBtn0Press");
        Assert.Equal(money + UserData.Shop.SPECIALITEM_GAIN[0], user.money);
        Assert.Equal(0, user.diamond);
        // One gold offer completes both the shop quest and the buy-gold quest.
        Assert.True(Quest(Model.QuestTarget.Shop).canCollect);
        Assert.True(Quest(Model.QuestTarget.BuyGold).canCollect);

        int vigor = user.vigor;
        Run("tap Menu/ShopPanel/content/specialRoot/offer3");
        Run("send BFMessageBox OnBtn0Press");
        // Gems are now 0, so the vigor offer is refused before the balance is topped up.
        Assert.Contains("\"Not Enough Gem\"", Run("show BFMessageBox"));
        user.diamond = UserData.Shop.SPECIALITEM_COST_GEM[3];
        Run("tap Menu/ShopPanel/content/specialRoot/offer3");
        Run("send BFMessageBox OnBtn0Press");
        Assert.Equal(vigor + UserData.Shop.SPECIALITEM_GAIN[3], user.vigor);
    }

    [Fact]
    public void GemStoreListsProductsAndAPurchaseEndsCancelled()
    {
        UserData user = NewPlayer(noon);
        Run("send Menu/Home OnShopPress");
        Run("send Menu/ShopPanel OnGemShopPress");
        Assert.Contains("\"100 Gems\"", Run("show " + Cell("ShopIAP", 0)));
        // Cell 5 is the 30-day boost product.
        Assert.Contains("[iap-30days-boost]", Run("show " + Cell("ShopIAP", 5)));
        int gems = user.diamond;
        Run("tap " + Cell("ShopIAP", 5));
        // Confirming does not complete the purchase: the boost stays off and gems are unchanged.
        Run("send BFMessageBox OnBtn0Press");
        Assert.False(user.awardManager.isHappyBoostActived);
        Assert.Equal(gems, user.diamond);

        // Reporting the product as bought is what turns the boost on and raises the confirmation
        // message.
        Soomla.Store.StoreStandIn.MarkBought(Soomla.Store.Example.LanroroStoreAssets.HappyBoost_ITEM_ID);
        Assert.True(user.awardManager.isHappyBoostActived);
        Assert.Contains("\"30 Days Happy Boost Active\"", Run("show BFMessageBox"));
    }

    [Fact]
    public void SummonBooksRollShowTheLootAndWarn()
    {
        UserData user = NewPlayer(noon);
        Run("send Menu/Home OnSummonPress");
        // A new player's golden book starts free.
        Assert.Contains("\"Free\"", Run("show Menu/SummonPanel/content/goldenBook"));
        Run("send Menu/SummonPanel/content/goldenBook OnPress");
        Run("wait 1");
        // The rare hero third of four: it scales in before the confirm button.
        List<Loot> loots = Commands.Find("Menu/SummonPanel").GetComponent<SummonPanel>().summonLoots;
        // Two item loots in front and one behind put the rolled hero at index 2, which is the
        // template2 cell checked below.
        loots.InsertRange(0, new[] { Loot.GenerateLootByItemId(1001), Loot.GenerateLootByItemId(1001) });
        loots.Add(Loot.GenerateLootByItemId(1001));
        Run("send Menu/SummonPanel TapScreen");
        Assert.Contains("\"Golden Book\"", Run("show BFMessageBox"));
        Assert.Single(user.heroInfos);
        Assert.True(Quest(Model.QuestTarget.Summon).canCollect);
        // The cooldown text starts with 2 because almost all of the 24 hours remain.
        Assert.Contains("remainTxt \"2", Run("show Menu/SummonPanel/content/goldenBook"));
        // The test waits for the confirm button to finish scaling in, then checks that the hero
        // cell is already at full scale.
        WaitUntil(() => Commands.Find("BFMessageBox").GetComponent<BFMessageBox>().btnCenter.transform.localScale.x == 1, 10);
        Assert.Equal(1, Commands.Find("BFMessageBox/content/fixedRoot/AwardContainer(Clone)/content/gw0/grid/template2").transform.localScale.x);
        Run("send BFMessageBox OnBtnCenterPress");

        user.money = 0;
        // With no coin and no book, the silver roll is refused with a warning and adds no hero.
        Run("send Menu/SummonPanel/content/silverBook OnPress");
        Assert.Contains("\"Not Enough Coin\"", Run("show BFMessageBox"));
        Assert.Single(user.heroInfos);
    }

    [Fact]
    public void QuestPanelListsProgressAndCollectsOnce()
    {
        UserData user = NewPlayer(noon);
        // One skill upgrade completes this quest, whose target is 1, shown as (1/1).
        UserData.QuestManager.events[Model.QuestTarget.SkillUpgrade]();
        Run("send Menu/Home OnQuestPress");
        // The panel row is the quest's place in the daily list.
        int row = UserData.QuestManager.dailyMissionInfos.IndexOf(Quest(Model.QuestTarget.SkillUpgrade));
        Assert.Contains("(1/1)", Run("show " + Cell("QuestPanel", row)));
        int money = user.money;
        Run("tap " + Cell("QuestPanel", row));
        Run("send Menu/QuestDetail Confirm");
        Assert.Equal(money + Quest(Model.QuestTarget.SkillUpgrade).awardCoin, user.money);
        // A second confirm on the collected quest pays nothing.
        Run("tap " + Cell("QuestPanel", row));
        Run("send Menu/QuestDetail Confirm");
        Assert.Equal(money + Quest(Model.QuestTarget.SkillUpgrade).awardCoin, user.money);
        Assert.False(user.awardManager.IsMissionCanCollect);
    }

    [Fact]
    public void GiftBoxListsGiftsAndCollectingGrantsAndRemoves()
    {
        UserData user = NewPlayer(noon);
        // The gift is added under the boost gift key, so the box shows the boost caption and a
        // seven-day expiry.
        user.awardManager.AddGift("happyBoostGift", ItemInfo.CreateDiamond(50));
        Run("send Menu/Home OnGiftPress");
        string cell = Run("show " + Cell("GiftPanel", 0));
        Assert.Contains("\"Happy Boost daily gems\"", cell);
        Assert.Contains("\"7 days remain\"", cell);
        // Opening the panel marks gifts as read.
        Assert.False(user.awardManager.IsUnreadGift);
        int gems = user.diamond;
        Run("tap " + Cell("GiftPanel", 0));
        // Tapping the cell collects the gift: 50 gems are added and the gift is removed.
        Assert.Equal(gems + 50, user.diamond);
        Assert.Empty(user.awardManager.giftInfos);
    }

    [Fact]
    public void LoginBonusPanelClaimsTodayOnce()
    {
        UserData user = NewPlayer(noon);
        Run("send Menu/Home OnLoginBonusPress");
        Assert.Contains("today", Run("show " + Cell("LoginBonusPanel", 0)));
        int money = user.money;
        // The cell is tapped twice, but only one claim of 10000 goes through.
        Run("tap " + Cell("LoginBonusPanel", 0));
        Run("tap " + Cell("LoginBonusPanel", 0));
        Assert.Equal(money + 10000, user.money);
        Assert.Contains("gained", Run("show " + Cell("LoginBonusPanel", 0)));
        // Tomorrow's cell is not marked as today.
        Assert.DoesNotContain("today", Run("show " + Cell("LoginBonusPanel", 1)));
    }

    [Fact]
    public void SettingsSwitchAudioAndRenameThePlayer()
    {
        UserData user = NewPlayer(noon);
        Run("send Menu/Home OnSettingPress");
        Run("send Menu/SettingPanel MOff");
        Run("send Menu/SettingPanel SOff");
        Assert.False(user.isMusicOn);
        Assert.False(user.isSoundOn);
        // show with no path starts with the audio state: no music and the sound bus muted.
        // Carriage returns are stripped so the match holds on either line ending.
        Assert.StartsWith("music: \nmuted: " + GameData.gameConfig.audioSoundBusName + "\n", Run("show").Replace("\r", ""));
        // type fills the input field, ChangeName reads it, and the home header shows the new name.
        Run("type Menu/SettingPanel/content/uiInput Merlin");
        Run("send Menu/SettingPanel ChangeName");
        Assert.Contains("\"Merlin\"", Run("show Menu/Home/content/tm_name"));
        Run("send Menu/SettingPanel MOn");
        Assert.True(user.isMusicOn);
    }

    [Fact]
    public void ChineseSystemLanguageShowsTheChineseStrings()
    {
        // The language is set before the player and scene are set up, so the Chinese strings are
        // the ones picked.
        Environment.SetEnvironmentVariable("GAME_LANGUAGE", "Chinese");
        try
        {
            NewPlayer(noon);
            Run("send Menu/Home OnShopPress");
            Assert.Contains("\"商店\"", Run("show Menu/ShopPanel/content/titleName"));
            Run("send Menu/ShopPanel OnSpecialPress");
            Run("tap Menu/ShopPanel/content/specialRoot/offer0");
            Assert.Contains("\"花费20宝石？\"", Run("show BFMessageBox"));
        }
        finally
        {
            // The variable is cleared and the scene rebuilt even when the test fails, so later
            // tests in the collection see English, as the last assertion checks.
            Environment.SetEnvironmentVariable("GAME_LANGUAGE", null);
            Scene.Build();
        }
        Assert.Equal("Market", Language.GetString("Market"));
    }
}
