/*
 * Tests standalone Unity scripts by attaching each one to a fresh object through Add and driving
 * it with the same text commands the scene tests use. Results are read from component fields or
 * from show output. Add keeps the new object inactive until its field sets and setup delegate have
 * been applied, so Awake sees the configured values. The timing assertions treat wait as advancing
 * the engine clock by the given seconds.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Model;
using Xunit;
using static Helpers;

// The small scripts that no screen holds, each put on a new object with `add` and driven by commands.
[Collection("Engine")]
public class SmallScriptTests
{
    // `add` under a switched-off holder, so that the fields a scene would set (`set NAME COMPONENT.FIELD VALUE`
    // for each of sets) are set before Awake.
    static T Add<T>(string name, Action<T> setup = null, params string[] sets) where T : Component
    {
        GameObject holder = new GameObject("holder-" + name);
        // The inactive holder keeps the child's Awake from running until the holder is switched on
        // at the end.
        holder.SetActive(false);
        Run("add holder-" + name + "/" + name + " " + typeof(T).Name);
        T c = Commands.Find(name).GetComponent<T>();
        foreach (string set in sets)
            Assert.Equal("", Run("set " + name + " " + set));
        if (setup != null)
            setup(c);
        Run("active holder-" + name + " on");
        return c;
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        // Vectors are compared by distance with a 0.01 tolerance so that small float drift does
        // not fail the test, and the failure message shows both vectors.
        Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual);
    }

    [Fact]
    public void SpinButtonsSetTheSpinThatUpdateApplies()
    {
        NewPlayer();
        Transform t = Add<tk2dDemoButtonController>("Spinner").transform;
        Run("send Spinner SpinLeft");
        Run("wait 1");
        float left = t.rotation.eulerAngles.y;
        // One second of spinning left turns y by about 4 degrees.
        Assert.InRange(left, 3.9f, 4.3f);
        Run("send Spinner StopSpinning");
        Run("wait 1");
        Assert.Equal(left, t.rotation.eulerAngles.y);
        Run("send Spinner SpinRight");
        Run("wait 2");
        // Two seconds spinning right from about 4 degrees turns back roughly 8 degrees, which
        // wraps to about 356.
        Assert.InRange(t.rotation.eulerAngles.y, 355.6f, 356.2f);
    }

    [Fact]
    public void ReloadBuildsTheSceneAgainFromTheSave()
    {
        NewPlayer();
        Add<tk2dDemoReloadController>("Reloader");
        GameObject home = Commands.Find("Menu/Home");
        UserData.Instance.ChangeName("Reloaded");
        Run("send Reloader Reload");
        // Unity's == treats a destroyed object as null, so this shows the old Home was destroyed
        // rather than reused.
        Assert.True(home == null);
        Assert.Contains("\"Reloaded\"", Run("show Menu/Home"));
    }

    [Fact]
    public void ResourcesLoadTestLoadsTheSameSpriteEverySecond()
    {
        NewPlayer();
        ResourcesLoadTest test = Add<ResourcesLoadTest>("Loader", null, "ResourcesLoadTest.target icons/sword");
        Run("wait 2.5");
        // Loads at 0, 1 and 2 seconds give three sprites within 2.5 seconds.
        Assert.Equal(3, test.sprites.Count);
    }

    [Fact]
    public void SeTesterReplaysItsAttackEveryPeriod()
    {
        Hero[] heros = Board12();
        Add<SeTester>("Tester", c => c.attackPacket.attack.targetHandlers.Add(new Attack.DamageHandler { damage = 10 }),
            "SeTester.source Dungeon/Board/seat0/hero0", "SeTester.targetChoice standard", "SeTester.lootTimeDuration 3",
            "SeTester.attackPacket.isSkill false", "SeTester.attackPacket.se hit", "SeTester.attackPacket.attack.noMissing true");
        Run("wait 2.5");
        // There is one 10-damage hit per 3-second period. The first lands within 2.5 seconds (100
        // to 90) and the second by 5.5 seconds (to 80), while heros[7] stays at 100.
        Assert.Equal(90f, heros[6].hp);
        Run("wait 3");
        Assert.Equal(80f, heros[6].hp);
        Assert.Equal(100f, heros[7].hp);
    }

    [Fact]
    public void DropDownItemClickSelectsItsRow()
    {
        NewPlayer();
        tk2dUIDropDownItem_modified selected = null;
        Add<tk2dUIDropDownItem_modified>("Row", c => c.OnItemSelected += row => selected = row, "tk2dUIDropDownItem_modified.Index 2");
        // Index is set before Awake, and the label text typed in is what the selected row reports.
        Run("type Row/label Easy");
        Run("tap Row/uiItem");
        Assert.Equal(2, selected.Index);
        Assert.Equal("Easy", selected.LabelText);
        Run("type Row/label");
        Assert.Equal("", selected.LabelText);
        selected = null;
        // An inactive row ignores taps, so no selection fires.
        Run("active Row off");
        Run("tap Row/uiItem");
        Assert.Null(selected);
    }

    [Fact]
    public void NativeResolutionFollowsTheScreenAspect()
    {
        NewPlayer();
        foreach (float aspect in new[] { 4f / 3f, 16f / 9f, 1.2f })
        {
            // Each aspect gets a differently named object so Find returns this camera and not an
            // earlier one.
            tk2dCamera cam = Add<AutoNativeResolutionLandscape>("Cam" + aspect, c =>
            {
                c.gameObject.AddComponent<Camera>().aspect = aspect;
                c.gameObject.AddComponent<tk2dCamera>();
            }).cam;
            // An aspect of 4/3 gives 1024x768, 16/9 gives 1136x640, and 1.2 gives 960x768. The
            // orthographic size is height / 200, so 768 gives 3.84.
            Assert.Equal(aspect == 1.2f ? new[] { 960, 768 } : aspect < 1.5f ? new[] { 1024, 768 } : new[] { 1136, 640 },
                new[] { cam.nativeResolutionWidth, cam.nativeResolutionHeight });
            Assert.Equal(cam.nativeResolutionHeight / 200f, cam.GetComponent<Camera>().orthographicSize);
        }
    }

    [Fact]
    public void TweenScriptsMoveAndScaleTheirObjects()
    {
        NewPlayer();
        Add<ChargeShoot>("Shot", null, "ChargeShoot.chargeTime 0.5", "ChargeShoot.shootTime 0.25", "Transform.localScale (-1,1,1)");
        Add<FrontScale>("Front", null, "Transform.position (2,1,0)");
        Run("wait 0.4");
        // At 0.4 seconds the shot is still inside its 0.5-second charge, so it has not moved and
        // show lists no position.
        Assert.Equal("Shot scale (-1, 1, 1)", Run("show Shot").Trim());
        Run("wait 1");
        Assert.Equal("Shot pos (-12, 0, 0) scale (-1, 1, 1)", Run("show Shot").Trim());
        Assert.Equal("Front pos (-1.5, 1, 0) scale (-3, 3, 1)", Run("show Front").Trim());
    }

    [Fact]
    public void WarningToastCutsTheTextBeforeStar()
    {
        NewPlayer();
        PopupWarning1 toast = PopupWarning1.Instance;
        Run("set PopupWarning1 PopupWarning1.targetPos (0,2,0)");
        Run("set PopupWarning1 PopupWarning1.text Need 3 star");
        Run("send PopupWarning1 Show");
        string shown = Run("show PopupWarning1");
        // The label is cut before star, and star appears elsewhere in the output.
        Assert.Contains("tm \"Need 3 \"", shown);
        Assert.Contains("star", shown.Replace("tm \"Need 3 \"", ""));
        Run("wait 2");
        // After two seconds the content has reached targetPos.
        Assert.Contains("content pos (0, 2, 0)\n", Run("show PopupWarning1"));

        Run("set PopupWarning1 PopupWarning1.text Team full");
        Run("send PopupWarning1 Show");
        Assert.DoesNotContain("star", Run("show PopupWarning1"));
        // Text without star shows no star, and the content starts again at the origin.
        Near(Vector3.zero, toast.content.localPosition);
    }

    [Fact]
    public void TooltipWrapsAtTheCanvasEdge()
    {
        NewPlayer();
        PopupText popup = PopupText.instance;
        LayoutElement wrap = popup.tm.GetComponent<LayoutElement>();
        GameObject target = new GameObject("skill");
        // Rich-text tags take no width: 300 + 18 characters * 7 + 25 stays inside the half-width 568.
        target.transform.position = new Vector3(300, 0, 0);
        popup.Bind("Deals <color=red>heavy</color> damage", target.transform, true);
        Run("send PopupText Show");
        // The text stays unwrapped, and the box is pivoted at its top-left corner.
        Assert.False(wrap.enabled);
        Assert.Equal(new Vector2(0, 1), popup.bg.GetComponent<RectTransform>().pivot);
        Assert.Contains("\"Deals <color=red>heavy</color> damage\"", Run("show PopupText"));

        // At 450 the same text needs 450 + 151 = 601, which is past 568, so it wraps at width 300
        // and the box sits on the target.
        target.transform.position = new Vector3(450, 0, 0);
        Run("send PopupText Show");
        Assert.True(wrap.enabled);
        Assert.Equal(300, wrap.preferredWidth);
        Near(target.transform.position, popup.bg.transform.localPosition);
    }
}
