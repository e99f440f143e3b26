/*
 * Drives a hero's evolve screen. Show fills in the cost, the current and next hero, and an
 * optional new skill from evolveInfo. Confirming snapshots the hero and then calls
 * evolveInfo.Evolve(). On success, a coroutine plays a timed card animation. That animation runs
 * from the old card to the new one and ends with pulsing stars. It then waits for a screen tap,
 * and the tap action set in Start hides the effects and refreshes the hero panel.
 */
using UnityEngine;
using Holoville.HOTween;
using System;
using System.Collections;
using System.Collections.Generic;

public class Evolve : SlideAnimatePanel
{
    public EvolveInfo evolveInfo;
    public SlotItem skillItem;
    public SlotItem currHeroSlotItem;
    public SlotItem nextHeroSlotItem;
    public SlotItem currPieceSlotItem;
    public SlotItem powerupSlotItems;
    public TextMesh powerupCondition;
    public TextMesh detail0;
    public TextMesh detail2;
    public HeroDetail heroDetail;
    public HeroPanel heroPanel;
    public GameObject closeBtn;
    public GameObject confirmBtn;
    public GameObject cardStar;
    public GameObject effeRoot;
    public Transform evolveTitle;
    public Transform evolveLight1;
    public Transform evolveLight3;
    public Transform heroName;
    public Transform cardLight;
    public ParticleSystem evolveParticle;
    public SpriteRenderer cardHighlight;
    public HeroItem card1;
    public HeroItem card2;
    public Animator lightBurst;
    public Animator cardShining;
    public GameObject[] mainStars;
    public Vector3 leftPos;
    public Vector3 centerPos;
    public PopupText popupText;
    public BFMessageBox messageBox;
    HeroInfo unevolveHeroInfo;

    void Start()
    {
        // The tap action is only assigned if none is set, so an action installed elsewhere is
        // kept. It fires after ShowEvolveEffe starts the tap check.
        if (panelFuncGenerator.tapScreenAction == null)
            panelFuncGenerator.tapScreenAction = () =>
            {
                effeRoot.SetActive(false);
                heroPanel.FuncPanelAnimateClose();
                heroPanel.RefreshList(UserData.Instance.SortedHeroInfos);
            };
    }

    public override void Show()
    {
        base.Show();
        var detail = evolveInfo.evolveDetail;
        // A '~' in evolveDetail marks where the new skill icon sits. The text before it goes to
        // detail0, and the text after it goes to detail2.
        bool hasSkill = detail.Contains("~");
        detail2.gameObject.SetActive(hasSkill);
        if (hasSkill)
        {
            var detailArr = detail.Split('~');
            detail0.text = detailArr[0];
            detail2.text = detailArr[1];
            skillItem.Show(SlotInfo.GenFromSkillInfo(evolveInfo.newSkill), "FuncPanel", true);
            // Places the skill icon just right of detail0's rendered text: its left x plus
            // rendered width plus a 0.2 gap, and 0.07 lower. It depends on detail0.text having
            // been set just above.
            float skillPos = detail0.transform.localPosition.x + detail0.renderer.bounds.size.x + 0.2f;
            skillItem.transform.localPosition = new Vector3(skillPos, detail0.transform.localPosition.y - 0.07f, 0f);
            detail = detail.Replace("~", string.Empty);
        }
        else
        {
            detail0.text = evolveInfo.evolveDetail;
            // With no skill in the text, the skill slot is marked empty so it draws nothing.
            skillItem.slotInfo.empty = true;
            skillItem.Show();
        }
        currHeroSlotItem.Show(SlotInfo.GenFromHeroInfo(evolveInfo.heroInfo), "FuncPanel");
        nextHeroSlotItem.Show(SlotInfo.GenFromHeroInfo(evolveInfo.nextHeroInfo), "FuncPanel");
        // The piece count is drawn red when there are not enough pieces (canSummon is false), and
        // in the default color otherwise.
        var amountColor = evolveInfo.heroPiece.canSummon ? string.Empty : "red";
        var pieceAmountConfig = AmountConfig.GetInfo(amountColor : amountColor);
        currPieceSlotItem.Show(SlotInfo.GenFromItemInfo(evolveInfo.heroPiece, true, pieceAmountConfig, evolveInfo.heroPiece.evolveCond), "FuncPanel", true);
        currPieceSlotItem.transform.localPosition = centerPos;
    }

    public override void AnimateOpen(Action onDone = null)
    {
        // Both buttons are hidden during the slide. Only confirm is turned back on when the tween
        // finishes.
        closeBtn.SetActive(false);
        confirmBtn.SetActive(false);
        var endPos = new Vector3(2.08f, 0, -2f);
        HOTween.To(transform, GameData.gameConfig.funcPanelAnimDura, new TweenParms().Prop("localPosition", endPos).OnComplete(() =>
        {
            confirmBtn.SetActive(true);
            if (onDone != null) onDone();
        }));
    }

    public override void AnimateClose(bool moveToCenter = true, Action onDone = null)
    {
        closeBtn.SetActive(false);
        confirmBtn.SetActive(false);
        // Either slides to the centre (x 0) or off to the left (x -2.5), and hides the panel once
        // the slide ends.
        var endPos = moveToCenter ? new Vector3(0, 0, -2f) : new Vector3(-2.5f, 0, -2f);
        HOTween.To(transform, GameData.gameConfig.funcPanelAnimDura, new TweenParms().Prop("localPosition", endPos).OnComplete(() =>
        {
            Hide();
            if (onDone != null) onDone();
        }));
    }

    void EvolveConfirm()
    {
        // Copies id, star, power and level before Evolve() runs. This lets card1 show the
        // pre-evolve hero, while card2 is later given evolveInfo.heroInfo.
        unevolveHeroInfo = HeroInfo.CreateHero(evolveInfo.heroInfo.Id, evolveInfo.heroInfo.star,
            evolveInfo.heroInfo.power, evolveInfo.heroInfo.level);
        if (evolveInfo.Evolve())
            StartCoroutine(ShowEvolveEffe());
        else
        {
            messageBox.info = BFMessageBoxInfo.GetWarningInfo(evolveInfo.evolveFailStr);
            messageBox.Show();
        }
    }

    void OnSkillPress()
    {
        if (evolveInfo.newSkill != null)
        {
            popupText.Bind(evolveInfo.newSkill.GetPopupText(), skillItem.transform, true);
            popupText.Show();
        }
    }

    /// <summary>
    /// Resets every effect object to its starting state so the animation can replay. card1 is
    /// parked at y -10 to slide in, card2 and the lights are hidden, the highlight is transparent,
    /// and cardLight and the name label have zero scale.
    /// </summary>
    void EffePrepare()
    {
        effeRoot.SetActive(true);
        evolveTitle.localScale = Vector3.one;
        card1.gameObject.SetActive(true);
        card1.transform.localPosition = new Vector3(-0.74f, -10f, 0f);
        card2.gameObject.SetActive(false);
        evolveLight1.gameObject.SetActive(false);
        evolveLight3.gameObject.SetActive(false);
        evolveLight1.localScale = new Vector3(3, 3, 1);
        evolveLight3.localScale = new Vector3(4, 4, 1);
        cardHighlight.color = new Color(1, 1, 1, 0);
        lightBurst.enabled = false;
        cardLight.localScale = Vector3.zero;
        cardLight.localRotation = Quaternion.Euler(Vector3.zero);
        heroName.localScale = Vector3.zero;
        // The label uses the star and name of evolveInfo.heroInfo, the same info card2 shows.
        heroName.GetComponent<TextMesh>().text = string.Format(Language.GetString( "{0} Star {1}"), 
            evolveInfo.heroInfo.star, Language.GetString(evolveInfo.heroInfo.name));
        cardStar.SetActive(false);
        cardShining.gameObject.SetActive(false);

        card1.heroInfo = unevolveHeroInfo;
        card1.Show();
        card2.heroInfo = evolveInfo.heroInfo;
        card2.Show();
    }

    /// <summary>
    /// Timeline from start: card1 slides up in 0.3 s, with lights and highlight at 2.5 s, the card
    /// swap at 5.5 s, and the sound and card light at 6 s. The title pulse stops at 6.5 s, and the
    /// name, stars and tap check come at 7 s.
    /// </summary>
    IEnumerator ShowEvolveEffe()
    {
        EffePrepare();
        // The title pulse (0.3 s pause, then a 0.4 s grow) loops forever. It runs until
        // HOTween.Kill(seq) further down.
        var seq = new Sequence(new SequenceParms().Loops(-1, LoopType.Restart));
        seq.AppendInterval(0.3f);
        seq.Append(HOTween.To(evolveTitle, 0.4f, new TweenParms().Prop("localScale", new Vector3(1.08f, 1.08f, 1))
            .Ease(EaseType.EaseInSine)));
        ManageTweenComponent(seq);
        seq.Play();

        evolveParticle.Play();
        MasterAudio.PlaySound("se-evolve1");
        HOTween.To(card1.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(-0.74f, 1.05f, 0f))
            .Ease(EaseType.EaseInSine));
        yield return new WaitForSeconds(2.5f);

        evolveLight1.gameObject.SetActive(true);
        evolveLight3.gameObject.SetActive(true);
        // evolveLight1 shrinks from 3 to 0 four times, each loop 0.4 s plus a 0.3 s pause, 2.8 s
        // in all. evolveLight3 shrinks once over 1.5 s.
        var seq1 = new Sequence(new SequenceParms().Loops(4, LoopType.Restart));
        seq1.Append(HOTween.To(evolveLight1, 0.4f, new TweenParms().Prop("localScale", Vector3.zero)
            .Ease(EaseType.EaseInSine)));
        seq1.AppendInterval(0.3f);
        seq1.Play();
        HOTween.To(evolveLight3, 1.5f, new TweenParms().Prop("localScale", new Vector3(0, 0, 1))
            .Ease(EaseType.EaseInSine));
        HOTween.To(cardHighlight, 2, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseOutSine));
        yield return new WaitForSeconds(3);

        // The swap happens 3 s after the highlight's 2 s fade-in started, so the highlight is
        // fully white. It then fades out over 3 s as card2 shows through.
        card2.gameObject.SetActive(true);
        card1.gameObject.SetActive(false);
        HOTween.To(cardHighlight, 3, new TweenParms().Prop("color", new Color(1, 1, 1, 0)).Ease(EaseType.EaseOutSine));
        lightBurst.enabled = true;
        evolveParticle.Stop();
        yield return new WaitForSeconds(0.5f);

        MasterAudio.PlaySound("se-evolve2");
        cardLight.localScale = new Vector3(2, 2, 1);
        yield return new WaitForSeconds(0.5f);

        HOTween.Kill(seq);
        // The rotation is relative (true) and loops until the panel hides, one full turn every 10 s.
        ManageTweenComponent(HOTween.To(cardLight, 10f, new TweenParms().Prop("rotation", new Vector3(0, 0, 360), true).Loops(-1)
            .Ease(EaseType.Linear)));
        yield return new WaitForSeconds(0.5f);

        HOTween.To(heroName, 0.3f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutSine));
        cardStar.SetActive(true);
        AnimaStars();

        cardShining.gameObject.SetActive(true);
        cardShining.enabled = true;
        // Starts the tap check that ends the effect through the tap action set in Start.
        StartCoroutine(panelFuncGenerator.StartCheckTapScreen(0));
        
    }

    void AnimaStars()
    {
        for (int i = 0; i < mainStars.Length; i++)
        {
            // i is an int divided by 5f, so the delays are 0, 0.2, 0.4, … seconds, staggering the
            // stars.
            StartCoroutine(AnimaStar(mainStars[i], i / 5f));
        }
    }

    /// <summary>
    /// Each star loops until the panel hides. From time 0 it shrinks to 0.5 and fades out over
    /// 0.3 s. At 0.7 s it grows to 1.2 over 0.4 s. Its fade back in to alpha 0.85 starts at
    /// 0.7 + delayTime, and playback itself waits delayTime. With delayTime 0.4, the star starts
    /// 0.4 s after the call and fades in 1.1 s into each loop.
    /// </summary>
    IEnumerator AnimaStar(GameObject elem_star, float delayTime)
    {
        var starAnima1 = new TweenParms().Prop("localScale", new Vector3(0.5f, 0.5f, 1), false)
            .Ease(EaseType.EaseInSine).Delay(0.5f);
        var starAnima1A = new TweenParms().Prop("color", new Color(1, 1, 1, 0), false)
            .Ease(EaseType.EaseInSine).Delay(0.5f);
        var starAnima2 = new TweenParms().Prop("localScale", new Vector3(1.2f, 1.2f, 1), false)
            .Ease(EaseType.EaseOutSine).Delay(0);
        var starAnima2A = new TweenParms().Prop("color", new Color(1, 1, 1, 0.85f), false)
            .Ease(EaseType.EaseOutSine).Delay(0);

        var animaSequence = new Sequence(new SequenceParms().Loops(-1));
        animaSequence.Insert(0, HOTween.To(elem_star.transform, 0.3f, starAnima1));
        animaSequence.Insert(0, HOTween.To(elem_star.renderer, 0.3f, starAnima1A));
        animaSequence.Insert(0.7f, HOTween.To(elem_star.transform, 0.4f, starAnima2));
        animaSequence.Insert(0.7f + delayTime, HOTween.To(elem_star.renderer, 0.4f, starAnima2A));
        ManageTweenComponent(animaSequence);
        yield return new WaitForSeconds(delayTime);
        animaSequence.Play();
    }
}
