/*
 * Drives the menu side of the game from a new player through host commands: the home buttons and
 * their screens, the map and dungeon cards, sweeps, event dungeons and scene star rewards. The
 * last test calls DungeonInfo directly. Progress comes from calling DungeonWin rather than playing
 * battles. Screen finds a panel by object name and fetches the component whose type has that same
 * name, so each screen it checks must share its name with its class.
 */
using Xunit;
using static Helpers;

// Home, the map, dungeon choice, sweeps, event dungeons and scene star rewards,
// through the scene; then the rules under them.
[Collection("Engine")]
public class DungeonTests
{
    static Panel Screen(string name)
    {
        return (Panel)Commands.Find(name).GetComponent(Scene.FindType(name));
    }

    [Fact]
    public void HomeButtonsOpenTheirScreensAndBackReturnsHome()
    {
        NewPlayer();
        // Each row gives the Home message, the panel it opens and the message that closes it.
        string[][] buttons = {
            new[] { "OnSettingPress", "SettingPanel", "Hide" }, new[] { "OnGiftPress", "GiftPanel", "Close" },
            new[] { "OnQuestPress", "QuestPanel", "Back" }, new[] { "OnHeroPress", "HeroPanel", "Back" },
            new[] { "OnTeamPress", "TeamManage", "Back" }, new[] { "OnBagPress", "BagPanel", "Back" },
            new[] { "OnShopPress", "ShopPanel", "Back" }, new[] { "OnDungeonPress", "MapPanel", "Back" },
            new[] { "OnSummonPress", "SummonPanel", "Back" }, new[] { "OnLoginBonusPress", "LoginBonusPanel", "Close" } };
        // With sync-fail on, the quest screen's sync fails: a network box shows and the quest list
        // stays empty. Once it is off, pressing the box's center button closes the box and the
        // list fills.
        Run("set sync-fail on");
        Run("send Home OnQuestPress");
        Run("wait 0.5");
        Assert.Contains("Please run the game in good network", Run("show BFMessageBox"));
        Assert.DoesNotContain("template0", Run("show QuestPanel"));
        Run("set sync-fail off");
        Run("send BFMessageBox OnBtnCenterPress");
        Run("wait 0.5");
        Assert.False(Screen("BFMessageBox").IsOpen);
        Assert.Contains("template0", Run("show QuestPanel"));
        Run("send QuestPanel Back");

        foreach (string[] b in buttons)
        {
            // send must print nothing, and the panel must be open before its close message and
            // shut a second later, with Home open again.
            Assert.Equal("", Run("send Home " + b[0]));
            Assert.True(Screen(b[1]).IsOpen, b[1]);
            Assert.Equal("", Run("send " + b[1] + " " + b[2]));
            Run("wait 1");
            Assert.False(Screen(b[1]).IsOpen, b[1]);
            Assert.True(Screen("Home").IsOpen, b[1]);
        }
    }

    [Fact]
    public void MapOpensSceneDungeonsAndACardStartsOnlyWhenUnlockedWithVigor()
    {
        UserData user = NewPlayer();
        Run("send Home OnDungeonPress");
        // Scene 1's list shows the dungeons 1-1 through 1-3.
        Run("send MapPanel SimulateClickScene 1");
        string list = Run("show DungeonPanel");
        Assert.Contains("\"1-1 Forest Edge\"", list);
        Assert.Contains("\"1-3 Old Tower\"", list);

        int vigor = user.vigor;
        // Card 1 is still locked for a new player, so the press costs nothing and the menu stays.
        Run("send DungeonPanel OnBattlePress 1");
        Assert.Equal(vigor, user.vigor);
        Assert.True(Commands.Find("Menu").activeSelf);

        // With 5 vigor card 0 is refused. With 20 it starts and takes 6, 20 → 14, leaving the menu
        // for dungeon id 1.
        user.vigor = 5;
        Run("send DungeonPanel OnBattlePress 0");
        Assert.Equal(5, user.vigor);
        Assert.True(Commands.Find("Menu").activeSelf);

        user.vigor = 20;
        Run("send DungeonPanel OnBattlePress 0");
        Assert.Equal(14, user.vigor);
        Assert.False(Commands.Find("Menu").activeSelf);
        Assert.Equal(1, Dungeon.Instance.dungeonInfo.id);
    }

    [Fact]
    public void SweepFromTheCardSpendsVigorAndGrantsWhatAWinGrants()
    {
        UserData user = NewPlayer();
        Run("send MapPanel SimulateClickScene 1");
        int vigor = user.vigor;
        // The sweep refuses a dungeon not yet won. After a 3-star win it takes 6 vigor and adds
        // sweep.coin to money, shown on the panel.
        Run("tap " + Cell("DungeonPanel", 0) + "/btnSweep");
        Assert.Equal(vigor, user.vigor);

        DungeonInfo.GetDungeonInfo(1).DungeonWin(3);
        int money = user.money;
        Run("tap " + Cell("DungeonPanel", 0) + "/btnSweep");
        Assert.Equal(vigor - 6, user.vigor);
        SweepPanel sweep = Commands.Find("SweepPanel").GetComponent<SweepPanel>();
        Assert.True(sweep.content.activeSelf);
        Assert.Equal(money + sweep.coin, user.money);
        Assert.Contains("\"" + sweep.coin + "\"", Run("show SweepPanel"));

        // Gold Cave's gold bags become coins, as in a won run, and the tab counts the run.
        user.level = 5;
        // After a 3-star win on 1011 and a level raised to 5, the Gold Cave sweep leaves no item 3
        // and no loots: all of it arrives as coin, and the run counter drops from 3/3 to 2/3.
        DungeonInfo.GetDungeonInfo(1011).DungeonWin(3);
        Run("send MapPanel SimulateClickScene 101");
        Run("wait 1");
        money = user.money;
        Run("tap Menu/SpecialDunPanel/content/gw1/grid/template0/btnSweep");
        Assert.Equal(0, Bag(3));
        Assert.Empty(sweep.loots);
        Assert.Equal(money + sweep.coin, user.money);
        Assert.Contains("\"2/3\"", Run("show SpecialDunPanel/content/gw0"));
    }

    [Fact]
    public void EventDungeonsShowOneTabPerOpenSceneAndCountRunsPerDay()
    {
        UserData user = NewPlayer();
        user.level = 5;
        Run("send MapPanel SimulateClickScene 101");
        Run("wait 1");
        string panel = Run("show SpecialDunPanel");
        // A new player sees five event tabs, with 3/3 runs left.
        foreach (string name in new[] { "Gold Cave", "Stone Mine", "Crystal Mine", "Slime Lake", "Raid" })
            Assert.Contains("\"" + name + "\"", panel);
        Assert.Contains("\"3/3\"", panel);

        SceneInfo gold = SceneInfo.GetInfo(101);
        // At farmedTimes 3 the battle press takes no vigor; GeneralReset brings the count back to
        // 0.
        gold.farmedTimes = 3;
        int vigor = user.vigor;
        Run("send SpecialDunPanel OnBattlePress 0");
        Assert.Equal(vigor, user.vigor);
        user.timeManager.GeneralReset();
        Assert.Equal(0, gold.farmedTimes);
    }

    [Fact]
    public void SceneRewardEveryTenStarsCollectsOnce()
    {
        NewPlayer();
        SceneInfo scene = SceneInfo.GetInfo(1);
        SceneAwardInfo first = scene.sceneAwardInfos[0];
        // At 0 stars the first reward can't be collected.
        Assert.False(first.Collect());

        // Four 3-star wins make 12 stars, enough for the first reward at 10 but not the second. It
        // is collected once, adds one item 4, and a second Collect returns false.
        for (int id = 1; id <= 4; id++)
            DungeonInfo.GetDungeonInfo(id).DungeonWin(3);
        Assert.Equal(12, scene.star);
        Assert.False(scene.sceneAwardInfos[1].canCollect);
        int books = Bag(4);
        Run("send MapPanel SimulateClickScene 1");
        Run("send DungeonPanel OnSceneAwardPress");
        Assert.Contains("\"12/10\"", Run("show SceneAwardPanel"));
        Assert.True(first.Collect());
        Assert.False(first.Collect());
        Assert.Equal(books + 1, Bag(4));
        Assert.True(first.isCollected);
    }

    [Fact]
    public void FirstClearUnlocksNextAndBestRecordStays()
    {
        NewPlayer();
        DungeonInfo d1 = DungeonInfo.GetDungeonInfo(1);
        Assert.False(DungeonInfo.GetDungeonInfo(2).unlocked);
        // A 1-star first win unlocks dungeon 2. record keeps the best stars: a 2 after a 3 leaves
        // 3.
        d1.DungeonWin(1);
        Assert.True(DungeonInfo.GetDungeonInfo(2).unlocked);
        d1.DungeonWin(3);
        d1.DungeonWin(2);
        Assert.Equal(3, DungeonInfo.GetDungeonInfo(1).record);
    }
}
