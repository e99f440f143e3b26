/*
 * Handles book summoning. It shows the summon items, polls a collect countdown, and plays a timed
 * animation coroutine before showing the loot in a popup. Summon asks summonBookManager to
 * collect, which fills summonLoots, then starts ShowEffe by name. ShowEffe ends in HideEffe, which
 * a screen tap can also call early while checkSkip is set. HideEffe stops the coroutine, clears
 * the tweens and opens the award popup built from summonLoots.
 */
using Holoville.HOTween;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SummonPanel : Panel
{
  /// <summary>
  /// Defaults to an empty delegate, so it can be invoked without a null check.
  /// </summary>
  public System.Action OnRemainTimeup = () => { };
  /// <summary>
  /// Filled by summonBookManager.Collect and read later by ShowLoot; it holds the result of the
  /// most recent successful summon.
  /// </summary>
  public List<Loot> summonLoots;
  public tk2dUIScrollableArea scrollArea;
  public UIGridWindow gw;
  public Title title;
  public Home home;
  public BFMessageBox messageBox;
  public SettingPanel settingPanel;
  /// <summary>
  /// Same polling gate as the shop: Update reads the countdown only while this is set.
  /// </summary>
  public bool startRemain = false;
  public List<SummonItem> summonItems;
  /// <summary>
  /// Formatted countdown text, exposed publicly rather than written to a TextMesh here.
  /// </summary>
  public string RemainTimeStr;

  public GameObject silverPlane;
  public GameObject goldenPlane;
  public GameObject effeRoot;

  public Transform book1;
  public Transform book2;
  public Transform papers;
  public Transform magicAura;
  public Transform magicAura2;
  public Transform magicAura3;
  public Transform fullLight;
  public SpriteRenderer summonRune1;
  public SpriteRenderer summonRune2;
  public SpriteRenderer fade;
  public TextMesh skipTxt;
  GameObject plane;
  /// <summary>
  /// Set for the whole animation so that TapScreen can skip it; HideEffe clears it.
  /// </summary>
  bool checkSkip = false;
  Model.SummonBookType currSummonBookType;

  UserData.SummonBookManager summonBookManager
  {
    get
    {
      return UserData.Instance.summonBookManager;
    }
  }

  TimeManager timeManager
  {
    get
    {
      return UserData.Instance.timeManager;
    }
  }

  public override void Show()
  {
    base.Show();
    title.ShowInSummon();

    Refresh();

    startRemain = true;
    MasterAudio.PlaySound("se-book");
  }

  void Refresh()
  {
    MonoBehaviour.print("SummonPanel refresh");
    summonItems.ForEach((SummonItem s) =>
    {
      s.Show();
    });
  }

  void Update()
  {
    if (!startRemain)
      return;

    //刷新倒數剩餘分
    int remainTime = summonBookManager.GetRemainTime();
    RemainTimeStr = GameTool.GetRemainStrByHour(remainTime);

    // Reaching zero triggers a server time sync; polling stays off until the sync fails, and it is
    // turned back on only by a failure, Show or Summon.
    if (remainTime == 0)
    {
      SynTimeForCollecting();
    }
  }

  //when timeup,check server time ,syn again,if timeup earilier than server,refresh status 
  void SynTimeForCollecting()
  {
    startRemain = false;
    home.SynTime((bool success) =>
           {
             if (success)
             {
               Refresh();
             }
             else
             {
               MonoBehaviour.print("syn fail");
               startRemain = true;
             }
           });
  }

  void OnShopPress()
  {
    Hide();
    home.OnShopPress();
    startRemain = false;
  }

  public void Summon(SummonItem item)
  {
    Model.SummonBookType sType = item.sType;

    // On success Collect writes summonLoots through the out parameter, and only then does the
    // animation start.
    if (summonBookManager.Collect(sType, out summonLoots))
    {
      startRemain = true;
      // Started by its string name so that HideEffe can stop it with StopCoroutine("ShowEffe").
      StartCoroutine("ShowEffe", sType);

      // Only the golden book shows its own wait countdown after a summon.
      if (sType == Model.SummonBookType.goldenBook)
        item.ShowSummonRemainTime(true);
      if (!Singleton<GuideManager>.Instance.IsGuideCompleted("SummonGuide"))
      {
        Singleton<GuideManager>.Instance.CompleteGuide("SummonGuide");
      }
    }
    else
    {
      // Silver books cost coins and every other type costs gems.
      string str = sType == Model.SummonBookType.silverBook ? Language.GetString("Not Enough Coin") : Language.GetString("Not Enough Gem");
      messageBox.info = BFMessageBoxInfo.GetWarningInfo(str);
      messageBox.Show();
    }
  }

  void InitEffe(Model.SummonBookType summonType)
  {
    // Resets every animated part to its start state so a replay begins the same way, and chooses
    // the background plane by book type.
    content.SetActive(false);
    checkSkip = true;
    effeRoot.SetActive(true);

    // Starts fully black; ShowEffe later tweens alpha down by 1 to reveal the scene.
    fade.color = new Color(0f, 0f, 0f, 1f);
    magicAura.localScale = new Vector3(2f, 2f, 1f);
    magicAura2.localScale = Vector3.one;
    magicAura3.localScale = Vector3.one;
    summonRune1.transform.localScale = Vector3.one;
    summonRune2.transform.localScale = Vector3.one;
    summonRune1.color = new Color(1f, 1f, 1f, 0f);
    summonRune2.color = new Color(1f, 1f, 1f, 0f);
    // Auras end up at scale zero; the type-specific grow tween in ShowEffe sets their final size.
    magicAura.localScale = Vector3.zero;
    magicAura2.localScale = Vector3.zero;
    magicAura3.localScale = Vector3.zero;
    book1.localPosition = new Vector3(0f, -8f, -1f);
    skipTxt.gameObject.SetActive(false);
    book2.gameObject.SetActive(false);
    fullLight.gameObject.SetActive(false);
    fullLight.transform.localPosition = new Vector3(0f, 0f, -4f);
    // Zero height, so the golden-book light beam later grows from nothing.
    fullLight.transform.localScale = new Vector3(5f, 0f, 1f);

    silverPlane.SetActive(summonType == Model.SummonBookType.silverBook);
    goldenPlane.SetActive(summonType != Model.SummonBookType.silverBook);
    plane = summonType == Model.SummonBookType.silverBook ? silverPlane : goldenPlane;

    foreach (Transform item in papers)
    {
      // An offset of x=15 parks the paper and book frames out of view; the animation flashes each
      // one at the origin.
      item.localPosition = new Vector3(15f, 0f, 0f);
    }

    foreach (Transform item in book2)
    {
      item.localPosition = new Vector3(15f, 0f, 0f);
    }
  }

  /// <summary>
  /// All tweens here use relative values. The sequence is: fade in from black, spin the auras and
  /// scroll the plane texture in a loop, grow the auras, bounce book1, flip through book2 frames,
  /// riffle the papers five times, flash the runes, add a light beam for non-silver books, fade
  /// back to black, then show the loot.
  /// </summary>
  public IEnumerator ShowEffe(Model.SummonBookType summonType)
  {
    currSummonBookType = summonType;
    InitEffe(summonType);

    // A relative -1 takes alpha from 1 to 0 over one second.
    HOTween.To(fade, 1f, "color", new Color(0f, 0f, 0f, -1f), true, EaseType.EaseInSine, 0f);
    // sharedMaterial changes the material asset itself, so every renderer using it also scrolls.
    plane.renderer.sharedMaterial.mainTextureOffset = Vector2.zero;
    // Loops(-1) repeats forever; the inserted tweens start at time 0, so the auras and texture
    // scroll turn together every 3 seconds.
    Sequence magicSequence = new Sequence(new SequenceParms().Loops(-1, LoopType.Restart));
    magicSequence.Append(HOTween.To(magicAura, 3f, "rotation", new Vector3(0f, 0f, 360f), true, EaseType.Linear, 0));
    magicSequence.Insert(0, HOTween.To(magicAura2, 3f, "rotation", new Vector3(0f, 0f, 360f), true, EaseType.Linear, 0));
    magicSequence.Insert(0, HOTween.To(magicAura3, 3f, "rotation", new Vector3(0f, 0f, 360f), true, EaseType.Linear, 0));
    magicSequence.Insert(0, HOTween.To(plane.renderer.sharedMaterial, 3f, "mainTextureOffset", new Vector2(0f, 15f), true, EaseType.Linear, 0));
    magicSequence.Play();
    ManageTweenComponent(magicSequence);
    
    yield return new WaitForSeconds(0.2f);
    settingPanel.StopMusic();
    MasterAudio.StopAllOfSound("se-book");
    MasterAudio.PlaySound("se-gacha");

    // From scale zero, a silver book grows the outer aura to 1.1, while other books grow it to 2
    // and the inner auras to 1.
    if (summonType == Model.SummonBookType.silverBook)
      HOTween.To(magicAura, 0.3f, "localScale", new Vector3(1.1f, 1.1f, 0f), true, EaseType.EaseInSine, 0f);
    else
    {
      ManageTweenComponent(HOTween.To(magicAura, 0.3f, "localScale", new Vector3(2f, 2f, 0f), true, EaseType.EaseInSine, 0f));
      ManageTweenComponent(HOTween.To(magicAura2, 0.5f, "localScale", new Vector3(1f, 1f, 0f), true, EaseType.EaseInSine, 0f));
      ManageTweenComponent(HOTween.To(magicAura3, 0.5f, "localScale", new Vector3(1f, 1f, 0f), true, EaseType.EaseInSine, 0f));
    }

    yield return new WaitForSeconds(0.3f);
    book1.gameObject.SetActive(true);
    // Moves book1 up 9 and then down 1, leaving it 8 above the -8 it starts from, which puts it at
    // 0.
    ManageTweenComponent(HOTween.To(book1, 0.2f, "localPosition", new Vector3(0f, 9f, 0f), true, EaseType.EaseOutSine, 0));

    yield return new WaitForSeconds(0.2f);
    ManageTweenComponent(HOTween.To(book1, 0.2f, "localPosition", new Vector3(0f, -1f, 0f), true, EaseType.EaseOutSine, 0));

    yield return new WaitForSeconds(0.3f);
    book1.gameObject.SetActive(false);
    book2.gameObject.SetActive(true);

    // Each frame child sits at the origin for 0.08s and is then parked again; the child named
    // book5-pair stays visible as the last pose.
    foreach (Transform item in book2)
    {
      item.localPosition = Vector3.zero;
      yield return new WaitForSeconds(0.08f);
      if (item.name != "book5-pair")
        item.localPosition = new Vector3(15f, 0f, 0f);
    }

    skipTxt.gameObject.SetActive(true);
    // Yoyo looping pulses the skip hint's alpha between its start value and one higher for as long
    // as the effect runs.
    Sequence skipSeq = new Sequence(new SequenceParms().Loops(-1, LoopType.Yoyo));
    skipSeq.Append(HOTween.To(skipTxt, 1f, "color", new Color(0f, 0f, 0f, 1f), true, EaseType.Linear, 0));
    skipSeq.Play();
    ManageTweenComponent(skipSeq);

    // Five passes through the paper frames at 0.02s each, with a page-turn sound after each pass.
    for (int i = 0; i < 5; i++)
    {
      foreach (Transform item in papers)
      {
        item.localPosition = Vector3.zero;
        yield return new WaitForSeconds(0.02f);
        item.localPosition = new Vector3(15f, 0f, 0f);
      }
      MasterAudio.PlaySound("se-turn-page");
    }

    // Rune1 fades in over 0.5s, then crossfades to rune2; after one second it returns and finally
    // grows by 5.5 in scale while fading out.
    ManageTweenComponent(HOTween.To(summonRune1, 0.5f, "color", new Color(0f, 0f, 0f, 1f), true, EaseType.Linear, 0f));
    yield return new WaitForSeconds(0.5f);
    ManageTweenComponent(HOTween.To(summonRune1, 0.2f, "color", new Color(0f, 0f, 0f, -1f), true, EaseType.Linear, 0f));
    ManageTweenComponent(HOTween.To(summonRune2, 0.2f, "color", new Color(0f, 0f, 0f, 1f), true, EaseType.Linear, 0f));

    yield return new WaitForSeconds(1f);
    ManageTweenComponent(HOTween.To(summonRune1, 1f, "color", new Color(0f, 0f, 0f, 1f), true, EaseType.Linear, 0f));

    yield return new WaitForSeconds(1f);
    ManageTweenComponent(HOTween.To(summonRune1.transform, 1f, "localScale", new Vector3(5.5f, 5.5f, 0f), true, EaseType.Linear, 0f));
    ManageTweenComponent(HOTween.To(summonRune1, 1f, "color", new Color(0f, 0f, 0f, -1f), true, EaseType.Linear, 0f));

    yield return new WaitForSeconds(0.5f);
    if (summonType != Model.SummonBookType.silverBook)
    {
      // From its (5, 0, 1) start, the beam grows to a height of 10 and rises 1.9.
      fullLight.gameObject.SetActive(true);
      ManageTweenComponent(HOTween.To(fullLight, 1f, "localScale", new Vector3(0f, 10f, 0f), true, EaseType.EaseInSine, 0f));
      ManageTweenComponent(HOTween.To(fullLight, 1f, "localPosition", new Vector3(0f, 1.9f, 0f), true, EaseType.EaseInSine, 0f));
    }

    // Fades back to black before the effect is removed, so the switch to the popup happens behind
    // a black screen.
    ManageTweenComponent(HOTween.To(fade, 1f, "color", new Color(0f, 0f, 0f, 1f), true, EaseType.EaseInSine, 0f));
    yield return new WaitForSeconds(1f);
    skipTxt.gameObject.SetActive(false);
    // The natural end goes through the same HideEffe as a tap, so both paths show the loot exactly
    // once.
    HideEffe();
  }

  void HideEffe()
  {
    MasterAudio.StopAllOfSound("se-gacha");
    ClearTweenComponentList();
    checkSkip = false;
    // When skipping, this stops the animation mid-way; tweens already started are dealt with by
    // the clearing call above.
    StopCoroutine("ShowEffe");
    effeRoot.SetActive(false);
    content.SetActive(true);

    ShowLoot(currSummonBookType);
  }

  void ShowLoot(Model.SummonBookType summonType)
  {
    messageBox.info = BFMessageBoxInfo.GetInfo(Model.MessageBoxType.btnX1 | Model.MessageBoxType.customAction|Model.MessageBoxType.fixedContent|Model.MessageBoxType.customStartAction,
        summonType.ToString(), string.Empty, "OK", "No");

    // A new award container is instantiated from Resources for each summon and passed to the
    // message box as fixed content.
    Transform  AwardRootObject = (UnityEngine.Object.Instantiate(Resources.Load("Menu/AwardContainer")) as GameObject).transform;

    AwardContainer awardContainer = AwardRootObject.GetComponent<AwardContainer>();
    awardContainer.loots = summonLoots;
    // The award container is given the popup's center button, and its Show runs as the box's start
    // action.
    awardContainer.confirmBtn = messageBox.btnCenter.transform;
    awardContainer.settingPanel = settingPanel;

    messageBox.SetFixedContent(AwardRootObject, new Vector3(0f, 0f, -0.05f));




    messageBox.startAction = awardContainer.Show;

    messageBox.action = () =>
    {
      GuideDefines.pCloseSummonGuide.Apply(this.gameObject);
    };
    messageBox.Show();
  }

  protected override void AddDelegate()
  {
    UserData.onSummonBookChanged += Refresh;
  }

  protected override void RemoveDelegate()
  {
    UserData.onSummonBookChanged -= Refresh;
  }

  /// <summary>
  /// Only acts while the animation is running; outside it a tap does nothing.
  /// </summary>
  void TapScreen()
  {
    if (checkSkip)
      HideEffe();
  }

  void Back()
  {
    title.Hide();
    Hide();
    home.Show();
    startRemain = false;
  }
}
