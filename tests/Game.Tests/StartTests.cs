using System;
using System.IO;
using System.Reflection;
using Xunit;

// The start: the scene as the host builds it, the save, and the time rules.
[Collection("Engine")]
public class StartTests
{
    static StartTests()
    {
        string dir = Path.Combine(Path.GetTempPath(), "start-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("GAME_SAVE_DIR", dir);
    }

    static void ForgetPlayer()
    {
        typeof(UserData).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
    }

    static string Run(string line)
    {
        StringWriter output = new StringWriter();
        Commands.Run(line, output);
        return output.ToString();
    }

    [Fact]
    public void HomeShowsTheNewPlayerAndTheReloadedSave()
    {
        File.Delete(Path.Combine(UnityEngine.Application.persistentDataPath, "userdata.json"));
        ForgetPlayer();
        Scene.Build();
        string home = Run("show Home");
        Assert.Contains("\"" + UserData.Instance.diamond + "\"", home);
        Assert.Contains("\"1\"", home);
        Assert.Contains("\"" + string.Format("{0:P1}", 0f) + "\"", home);
        Assert.StartsWith("music: bgm-main", Run("show"));

        UserData.Instance.ChangeName("Arthur");
        Assert.True(UserData.Instance.PayMoney(1234, true));
        int money = UserData.Instance.money;
        ForgetPlayer();
        Scene.Build();
        home = Run("show Home");
        Assert.Equal(money, UserData.Instance.money);
        Assert.Contains("\"Arthur\"", home);
    }

    [Fact]
    public void SpendingMoreThanHeldFailsAndChangesNothing()
    {
        Scene.Build();
        UserData.Initialize();
        UserData user = UserData.Instance;
        int gems = user.diamond, coins = user.money;
        Assert.False(user.ConsumeDiamond(gems + 1, false));
        Assert.False(user.PayMoney(coins + 1, false));
        Assert.Equal(gems, user.diamond);
        Assert.Equal(coins, user.money);
        Assert.True(user.ConsumeDiamond(gems, false));
        Assert.Equal(0, user.diamond);
    }

    [Fact]
    public void VigorRegeneratesEverySixMinutesUpToTheCap()
    {
        Scene.Build();
        UserData.Initialize();
        UserData user = UserData.Instance;
        TimeManager time = user.timeManager;
        DateTime now = new DateTime(2026, 3, 2, 12, 0, 0);
        user.vigor = 0;
        time.lastVigorSyncTime = now.AddMinutes(-20);
        time.Update(now);
        Assert.Equal(3, user.vigor);
        Assert.Equal(now.AddMinutes(-2), time.lastVigorSyncTime);

        user.vigor = user.vigorMax - 1;
        time.lastVigorSyncTime = now.AddHours(-5);
        time.Update(now);
        Assert.Equal(user.vigorMax, user.vigor);
    }

    [Fact]
    public void DailyResetAtFiveAndDayIndex()
    {
        Scene.Build();
        UserData.Initialize();
        TimeManager time = UserData.Instance.timeManager;
        // 2026-03-02 is a Monday.
        time.Update(new DateTime(2026, 3, 2, 4, 59, 0));
        Assert.Equal(6, time.dayIndex);
        Assert.Equal(new DateTime(2026, 3, 2, 5, 0, 0), time.generalRefreshTime);

        time.Update(new DateTime(2026, 3, 2, 4, 59, 50));
        Assert.Equal(new DateTime(2026, 3, 2, 5, 0, 0), time.generalRefreshTime);

        time.Update(new DateTime(2026, 3, 2, 5, 0, 30));
        Assert.Equal(0, time.dayIndex);
        Assert.Equal(new DateTime(2026, 3, 3, 5, 0, 0), time.generalRefreshTime);
    }

    static Panel Screen(string name)
    {
        return (Panel)Commands.Find(name).GetComponent(Scene.FindType(name));
    }

    [Fact]
    public void HomeButtonsOpenTheirScreensAndBackReturnsHome()
    {
        Scene.Build();
        UserData.Initialize();
        string[][] buttons = {
            new[] { "OnSettingPress", "SettingPanel", "Hide" }, new[] { "OnGiftPress", "GiftPanel", "Close" },
            new[] { "OnQuestPress", "QuestPanel", "Back" }, new[] { "OnHeroPress", "HeroPanel", "Back" },
            new[] { "OnTeamPress", "TeamManage", "Back" }, new[] { "OnBagPress", "BagPanel", "Back" },
            new[] { "OnShopPress", "ShopPanel", "Back" }, new[] { "OnDungeonPress", "MapPanel", "Back" },
            new[] { "OnSummonPress", "SummonPanel", "Back" }, new[] { "OnLoginBonusPress", "LoginBonusPanel", "Close" } };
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
            Assert.Equal("", Run("send Home " + b[0]));
            Assert.True(Screen(b[1]).IsOpen, b[1]);
            Assert.Equal("", Run("send " + b[1] + " " + b[2]));
            Run("wait 1");
            Assert.False(Screen(b[1]).IsOpen, b[1]);
            Assert.True(Screen("Home").IsOpen, b[1]);
        }
    }

    [Fact]
    public void VigorOnHomeRegeneratesWithTheSyncedTimeUpToTheCap()
    {
        Scene.Build();
        UserData.Initialize();
        UserData user = UserData.Instance;
        user.level = 5;
        user.vigor = user.vigorMax - 3;
        user.timeManager.lastVigorSyncTime = user.timeManager.simSyncTimeNow;
        // The server's time moves with the game's; the event dungeons sync it.
        foreach (int vigor in new[] { user.vigorMax - 1, user.vigorMax })
        {
            Run("wait 720");
            Run("send Home OnDungeonPress");
            Run("send MapPanel SimulateClickScene 101");
            Run("wait 1");
            Run("send SpecialDunPanel Back");
            Run("send MapPanel Back");
            Assert.Contains("tm_vigor \"" + vigor + "/" + user.vigorMax + "\"", Run("show Home"));
        }
        Assert.Equal(user.vigorMax, user.vigor);
    }
}
