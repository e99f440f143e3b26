/*
 * Drives the game end to end through host commands, starting from NewPlayer or Relaunch, sending
 * taps, drags, keys and messages with Run and pumping frames with WaitUntil until the scene
 * reaches the state to check. Preparing is the shared checkpoint: a round is laid out and waits
 * for its start. StartTutorial chains the title tap, the name entry and the confirm, so tests that
 * need a round in hand begin there. The Engine collection keeps these classes from running in
 * parallel over the shared singletons and save folder.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Helpers;

// The title, the tutorial and the battle, run from a fresh save through the scene as the host builds it.
[Collection("Engine")]
public class BattleJobTests
{
    /// <summary>
    /// The hero ids the tutorial puts in the player's six seats, in seat order; compared against
    /// Board.Instance.heros.Take(6).
    /// </summary>
    static readonly int[] tutorialTeam = { 505, 202, 101, 501, 103, 301 };

    static bool Preparing
    {
        // True only while a dungeon exists, no fight runs and the prepare panel's start button is
        // active; the null test comes first, so && stops before Battle and the dungeon's members
        // are read while still on the title.
        get { return Dungeon.Instance != null && !Battle.Instance.isBattle && Dungeon.Instance.battlePrepare.btnStart.gameObject.activeInHierarchy; }
    }

    // Title tap, name and the tutorial behind the fade, until the first round waits for start.
    static void StartTutorial()
    {
        // Deletes the save first, so the title tap leads to the name panel and the tutorial rather
        // than to the menu.
        NewPlayer();
        Run("send ClickToStart OnPointerClick");
        Run("type SetNamePanel/content/txtInput Morgana");
        Run("send SetNamePanel GuideSetNameConfirm");
        // WaitUntil runs 30 frames a second, so the tutorial has 450 frames to reach its first
        // round.
        WaitUntil(() => Preparing, 15);
    }

    [Fact]
    public void TitleTapNamesThePlayerAndStartsTheTutorial()
    {
        // Three launches: the first with no save, a relaunch with the tutorial unfinished, and one
        // after it is marked done.
        NewPlayer();
        Run("send ClickToStart OnPointerClick");
        SetNamePanel namePanel = Commands.Find("SetNamePanel").GetComponent<SetNamePanel>();
        Assert.True(namePanel.IsOpen);
        // The name panel must open with a non-blank name already in its input.
        Assert.False(string.IsNullOrWhiteSpace(namePanel.txtInput.Text));
        Run("type SetNamePanel/content/txtInput Morgana");
        Run("send SetNamePanel GuideSetNameConfirm");
        WaitUntil(() => Preparing, 15);
        Assert.Equal("Morgana", UserData.Instance.name);
        Assert.True(Dungeon.Instance.IsFromGuide);
        Assert.Equal(tutorialTeam, Board.Instance.heros.Take(6).Select(h => h.heroInfo.Id));
        Assert.False(namePanel.IsOpen);

        // The save now holds the name but NewGameGuide is unfinished, so the title tap goes
        // straight back into the tutorial round with the same team, without the name panel.
        Relaunch();
        Run("send ClickToStart OnPointerClick");
        WaitUntil(() => Preparing, 15);
        Assert.Equal(tutorialTeam, Board.Instance.heros.Take(6).Select(h => h.heroInfo.Id));

        // NewGameGuide at 2 is the value the debug closeGuide0 command sets; once saved, the next
        // launch hides the title's tap target and five seconds later seat 0 still holds no hero,
        // so no tutorial battle was laid out.
        UserData.Instance.guides["NewGameGuide"] = 2;
        UserData.Save();
        Relaunch();
        Run("send ClickToStart OnPointerClick");
        Assert.False(Commands.Find("ClickToStart").activeSelf);
        Run("wait 5");
        Assert.Null(Commands.Find("Board").GetComponent<Board>().heros[0].heroInfo);
    }

    [Fact]
    public void ARoundShowsItsBannerTakesSeatSwapsAndFightsUntilASideIsWiped()
    {
        StartTutorial();
        // show prints a panel's tree with labels in quotes and sprites in brackets, so Contains
        // matches those fragments.
        string prepare = Run("show BattlePrepareController");
        Assert.Contains("roundTxt \"1/3\"", prepare);
        Assert.Contains("dunNameTxt \"1-1 Forest Edge\"", prepare);
        Assert.Contains("btn-start", prepare);
        Assert.Contains("battleTile_L [tile-forest]", Run("show Dungeon/HUD"));

        Hero front = Board.Instance.heros[0], back = Board.Instance.heros[3];
        // The drag must start on seat 0's hero and end on seat 3, since afterwards the two heroes
        // have traded places.
        Run("press -2 2");
        Run("drag -3 2");
        Run("drag -4 2");
        Run("release -4 2");
        Assert.Same(back, Board.Instance.heros[0]);
        Assert.Same(front, Board.Instance.heros[3]);
        // A swap keeps three things in step: the slot in heros, the Transform parent (the seat
        // object) and the hero's seat number.
        Assert.Same(Board.Instance.seats[3], front.transform.parent);
        Assert.Equal(3, front.seat);
        // A press and release at the origin hits the start button, and the fight begins at once.
        Run("press 0 0");
        Run("release 0 0");
        Assert.True(Battle.Instance.isBattle);
        // 120 seconds is 3600 frames for the whole fight; getting back to Preparing with round at
        // 1 shows the first round was won and the second of three is up.
        WaitUntil(() => Preparing, 120);
        Assert.Equal(1, Dungeon.Instance.round);
        Assert.Contains("roundTxt \"2/3\"", Run("show BattlePrepareController"));
        // The foe seats 6 to 8 are filled again, none dead or empty, and coins were counted during
        // the fight.
        Assert.All(Board.Instance.heros.Skip(6).Take(3), h => Assert.False(h.IsDeadOrNull()));
        Assert.True(Singleton<HUD>.Instance.currCoins > 0);
    }

    [Fact]
    public void HudAutoStartsTheFightAndSpeedupNeedsHappyBoost()
    {
        StartTutorial();
        // Speedup is refused without Happy Boost: the flag stays off and a box names the boost.
        Run("send HUD OnSpeedupPress");
        Assert.False(UserData.Instance.isSpeedup);
        Assert.Contains("Happy Boost", Run("show BFMessageBox"));
        Run("send BFMessageBox OnBtnCenterPress");

        Run("send HUD OnAutoPress");
        Assert.True(UserData.Instance.isAuto);
        Assert.True(Battle.Instance.isBattle);
        WaitUntil(() => Battle.Instance.turns > 0, 10);
        // The HUD shows the current turn over 30.
        Assert.Contains("turns \"" + Battle.Instance.turns + "/30\"", Run("show Dungeon/HUD"));

        Run("send HUD OnSettingsPress");
        // Settings pauses by setting timeScale to 0; the five-second wait must not advance a
        // single turn, and resume brings the scale back to 1.
        Assert.Equal(0, Time.timeScale);
        int turns = Battle.Instance.turns;
        Run("wait 5");
        Assert.Equal(turns, Battle.Instance.turns);
        Run("send BattleSettings OnResumePress");
        Assert.Equal(1, Time.timeScale);

        Run("send HUD OnSettingsPress");
        Run("send BattleSettings OnExitPress");
        // Button 0 confirms the exit, and the game is back on the menu with the dungeon object
        // inactive.
        Run("send BFMessageBox OnBtn0Press");
        WaitUntil(() => Commands.Find("Menu").activeSelf && !Commands.Find("Dungeon").activeSelf, 10);
    }

    [Fact]
    public void TheTutorialEndsOnTheSettleScreenAndALostRoundCanBeRevived()
    {
        StartTutorial();
        for (int round = 0; round < 3; round++)
        {
            // Each round gets up to 3600 frames to reach its start, then start is sent by message
            // rather than by a tap.
            WaitUntil(() => Preparing, 120);
            Run("send BattlePrepareController OnClickStartButton");
        }
        SettleController settle = Dungeon.Instance.settle;
        WaitUntil(() => settle.IsOpen, 120);
        // Stars are 3 less the dead heroes, with at most 2 taken off: one dead gives 2 stars,
        // three dead give 1.
        Assert.Equal(3 - Mathf.Min(2, Battle.Instance.GetDeadHero()), settle.stars);
        // Every coin the monsters carry counts as picked up.
        Assert.Equal(Dungeon.Instance.monsterManager.totalMoney, settle.pickedCoins);
        Assert.Contains("coinsTxt \"" + settle.pickedCoins + "\"", Run("show SettleController"));
        Assert.True(Singleton<GuideManager>.Instance.IsGuideCompleted("NewGameGuide"));
        Assert.True(UserData.Instance.sceneMgr.FindDungeonData(2).unlocked);

        Run("send SettleController OnBackPress");
        WaitUntil(() => Commands.Find("Menu").activeSelf, 10);
        // After the tutorial, the next guide step on the menu is Open Summon.
        Assert.Contains("Open Summon", Run("show GuideManager"));

        // StartTutorial calls NewPlayer, so this loss is in a fresh player's tutorial, not in the
        // finished one above.
        StartTutorialRoundLost();
        LosePanel lose = Dungeon.Instance.losePanel;
        int gems = UserData.Instance.diamond;
        Run("send LosePanel OnRevivePress");
        // Revive costs 5 gems, closes the lose panel, keeps round 0 and revives all six player
        // heroes.
        Assert.Equal(gems - 5, UserData.Instance.diamond);
        Assert.False(lose.IsOpen);
        Assert.Equal(0, Dungeon.Instance.round);
        Assert.All(Board.Instance.heros.Take(6), h => Assert.False(h.IsDeadOrNull()));
        WaitUntil(() => Preparing, 15);
    }

    static void StartTutorialRoundLost()
    {
        StartTutorial();
        foreach (Hero h in Board.Instance.heros.Take(6))
        {
            // A crit of 1000000 kills each of the six player heroes before start, so the first
            // round ends in a loss.
            h.Damage(1000000, true, 0);
        }
        Run("send BattlePrepareController OnClickStartButton");
        WaitUntil(() => Dungeon.Instance.losePanel.IsOpen, 20);
    }

    [Fact]
    public void BackKeyAsksToQuitAndQuittingOnTheNamePanelKeepsTheFirstLaunch()
    {
        // Escape on the title asks to quit. Tapping the title then clears isVirgin in memory, but
        // after quitting and relaunching it reads true again, so the cleared flag never reached
        // the save.
        NewPlayer();
        Run("key Escape");
        Assert.Contains("Are you sure to exit?", Run("show BFMessageBox"));
        Run("send ClickToStart OnPointerClick");
        Assert.False(UserData.Instance.isVirgin);
        Run("send BFMessageBox OnBtn0Press");
        Assert.True(EngineRuntime.quitRequested);
        Relaunch();
        Assert.True(UserData.Instance.isVirgin);

        // Debug mode turns on the debug GUI, and the short wait runs frames before gui commands
        // press its buttons: closeGuide0 sets NewGameGuide to 2, and speedup sets timeScale to
        // 100.
        UserData.Instance.ISDEBUG_MODE = true;
        Run("wait 0.1");
        Run("gui closeGuide0");
        Assert.Equal(2, UserData.Instance.guides["NewGameGuide"]);
        Run("gui showLoots");
        Run("gui speedup");
        Assert.Equal(100, Time.timeScale);
    }
}
