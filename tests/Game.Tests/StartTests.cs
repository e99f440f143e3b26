/*
 * Creates a fresh player, renders scenes as text through Run, and uses Relaunch to reload the save
 * so that persisted values can be checked. The time tests drive TimeManager.Update with fixed
 * clocks. The "Engine" collection stops these tests from running in parallel, because they share
 * the UserData singleton.
 */
using System;
using Xunit;
using static Helpers;

// The start: the scene as the host builds it, the save, and the time and spending rules.
[Collection("Engine")]
public class StartTests
{
    [Fact]
    public void HomeShowsTheNewPlayerAndTheReloadedSave()
    {
        NewPlayer();
        string home = Run("show Home");
        Assert.Contains("\"" + UserData.Instance.diamond + "\"", home);
        Assert.Contains("\"1\"", home);
        // Zero progress is formatted with the current culture, so the expected text is whatever P1
        // yields on the machine running the test.
        Assert.Contains("\"" + string.Format("{0:P1}", 0f) + "\"", home);
        Assert.StartsWith("music: bgm-main", Run("show"));

        UserData.Instance.ChangeName("Arthur");
        Assert.True(UserData.Instance.PayMoney(1234, true));
        // Money is read after paying because PayMoney changed it, and Relaunch must bring back
        // that same value.
        int money = UserData.Instance.money;
        Relaunch();
        home = Run("show Home");
        Assert.Contains("\"" + money + "\"", home);
        Assert.Contains("\"Arthur\"", home);
        // The game's own start: drop sources and the store's products (research: ShopTests).
        Assert.Equal(1, ItemInfo.CreateItem(301, 1).dropDungeonId);
        Assert.Equal(6, Soomla.Store.StoreInfo.PurchasableItems.Count);
    }

    [Fact]
    public void VigorRegenerationStopsAtTheCap()
    {
        UserData user = NewPlayer();
        TimeManager time = user.timeManager;
        DateTime now = new DateTime(2026, 3, 2, 12, 0, 0);
        // With one point below the cap and five hours elapsed, regeneration would overshoot, but
        // vigor must stop at vigorMax.
        user.vigor = user.vigorMax - 1;
        time.lastVigorSyncTime = now.AddHours(-5);
        time.Update(now);
        Assert.Equal(user.vigorMax, user.vigor);
    }

    [Fact]
    public void HomeCountsDownToTheNextVigorPoint()
    {
        UserData user = NewPlayer();
        user.vigor = 0;
        user.timeManager.lastVigorSyncTime = user.timeManager.simSyncTimeNow.AddMinutes(-20);
        Scene.Frame();
        string home = Run("show Home/content");
        Assert.Contains("tm_vigor \"3/" + user.vigorMax + "\"", home);
        // Twenty minutes from zero give 3 points with about four minutes left, so the countdown
        // may read 03:5x or 04:0x depending on frame timing.
        Assert.Matches("tm_vigorTime \"0(3:5|4:0)", home);
    }

    [Fact]
    public void VigorSpendsWhatHasGrownBackAndKeepsWhatIsBought()
    {
        UserData user = NewPlayer();
        user.vigor = 4;
        user.timeManager.lastVigorSyncTime = user.timeManager.simSyncTimeNow.AddMinutes(-20);
        // The 4 points held plus 3 grown back make 7, so spending 6 leaves 1, and buying 60 gives
        // 61 after reload.
        Assert.True(user.ConsumeVigor(6));
        Assert.Equal(1, user.vigor);
        user.BuyVigor(60);
        Relaunch();
        Assert.Equal(61, UserData.Instance.vigor);
    }

    [Fact]
    public void SpeedupLoadsOnlyWithALiveHappyBoost()
    {
        UserData user = NewPlayer();
        user.isSpeedup = true;
        user.awardManager.BuyHappyBoost();
        Relaunch();
        Assert.True(UserData.Instance.isSpeedup);
        UserData.Instance.awardManager.happyBoostEndTime = DateTime.Now.AddDays(-1);
        // Saving writes the expired end time, so the reload drops the speedup flag.
        UserData.Save();
        Relaunch();
        Assert.False(UserData.Instance.isSpeedup);
    }

    [Fact]
    public void DailyResetAtFiveAndDayIndex()
    {
        TimeManager time = NewPlayer().timeManager;
        // 2026-03-02 is a Monday.
        time.Update(new DateTime(2026, 3, 2, 4, 59, 0));
        // At 04:59, Monday still counts as Sunday (index 6), and the next refresh is at 05:00 the
        // same day.
        Assert.Equal(6, time.dayIndex);
        Assert.Equal(new DateTime(2026, 3, 2, 5, 0, 0), time.generalRefreshTime);

        time.Update(new DateTime(2026, 3, 2, 4, 59, 50));
        Assert.Equal(new DateTime(2026, 3, 2, 5, 0, 0), time.generalRefreshTime);

        time.Update(new DateTime(2026, 3, 2, 5, 0, 30));
        Assert.Equal(0, time.dayIndex);
        Assert.Equal(new DateTime(2026, 3, 3, 5, 0, 0), time.generalRefreshTime);
    }
}
