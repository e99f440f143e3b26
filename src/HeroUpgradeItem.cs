/*
 * Animates one hero's experience gain after battle. Init copies the hero's exp, max exp, level and
 * star into the tmp fields. Show draws that starting state and, after 4 s, adds GrowingExpBar to
 * the onUpdate event that Update invokes every frame. The bar grows at a constant rate for
 * upgradeDuration and empties on each level-up. It then settles on heroInfo's current exp,
 * comparing against heroInfo's current level to decide when to stop.
 */
using UnityEngine;
using System.Collections;
using Model;
using Holoville.HOTween;

public class HeroUpgradeItem : SlotItemContainer {

	public HeroInfo heroInfo;
	/// Level and exp mark text.
	public TextMesh tm_level;
	public TextMesh tm_exp;
	/// Levelup image gameobject.
	public GameObject levelup;

	public tk2dClippedSprite progress;
	private float target;
	private float vel;
	private float totalLen;
	private float elapse;
	private bool hasShownLevelup;

	/// These members are for storing current data.
	private float tmpExp;
	private float tmpMaxExp;
	private float startExp;
	private int tmpLevel;
	private int tmpStar;
	private int gainedExp;
	private float startTime;

	/// The updater.
	private event System.Action onUpdate = () => {};

	public void Init (HeroInfo info, int gainedExp) {
		heroInfo = info;

		tmpExp = info.exp;
		startExp = info.exp;
		tmpMaxExp = info.maxExp;
		tmpLevel = info.level;
		tmpStar = info.star;
		this.gainedExp = gainedExp;

		hasShownLevelup = false;
	}

	public override void Show () {
		base.Show();

		tm_level.text = string.Format("LV.{0}", tmpLevel);
		tm_exp.text = string.Format("+{0}", gainedExp);
		tm_exp.gameObject.SetActive(false);
		levelup.SetActive(false);
		progress.gameObject.SetActive(true);
		progress.ClipRect = new Rect(0, 0, tmpExp / tmpMaxExp, 1);

		// Show the item
		mainSlotItem.slotInfo = SlotInfo.GenFromHeroInfo(heroInfo, false, false, false, false);
		mainSlotItem.SetScale(0.55f);
		mainSlotItem.Show();
		mainSlotItem.SetSortingLayer("Settle", true);
		
		elapse = 0;

		// With gainedExp 300 and upgradeDuration 2, the bar gains 150 exp per second.
		vel = 1.0f * gainedExp / GameData.gameConfig.upgradeDuration;

		StartCoroutine(ShowExpEffe(4.0f));
	}
	
	private IEnumerator ShowExpEffe (float delay) {
		yield return new WaitForSeconds(delay);
		TxtJumpAnimation(tm_exp.transform);
		onUpdate += GrowingExpBar;
		startTime = Time.time;
	}

	void Update () {
		onUpdate();
	}

	private void GrowingExpBar () {
		float deltaTime = Time.smoothDeltaTime;
		elapse += deltaTime;
		if (elapse >= GameData.gameConfig.upgradeDuration) {
			// After the duration, growth stops. The handler is removed only if the level is
			// unchanged, or if it rose and a level-up has already been shown.
			if (heroInfo.level == tmpLevel || (heroInfo.level > tmpLevel && hasShownLevelup)) {
				onUpdate -= GrowingExpBar;
				tmpExp = heroInfo.exp;
			}
			else {
				// A level-up the bar fell just short of is shown now.
				tmpExp = tmpMaxExp;
			}
		}
		else {
			tmpExp += vel * deltaTime;
		}
		progress.ClipRect = new Rect(0, 0, tmpExp / tmpMaxExp, 1);

		// On overflow the bar restarts from empty and discards the surplus. Max exp is recomputed
		// from the next tmpLevel and tmpStar.
		if (tmpExp >= tmpMaxExp) {
			// Levelup.
			hasShownLevelup = true;
			tmpExp = 0;
			tmpLevel++;
			tmpMaxExp = UserData.HeroData.GetMaxExp(tmpLevel, tmpStar);
			ShowLevelUp();
		}
	}

	/// <summary>
	/// Show jumping target animation.
	/// </summary>
	/// <param name="target">Target.</param>
	private void TxtJumpAnimation (Transform target) {
		target.gameObject.SetActive(true);
		// The relative moves +0.07, -0.07, +0.05 and -0.05 cancel out, so every loop returns the
		// target to its start. Each loop then pauses 1 s, and the sequence repeats forever.
		Sequence sq = new Sequence(new SequenceParms().Loops(-1));
		sq.Append(HOTween.To(target, 0.2f, new TweenParms().Prop("localPosition", new Vector3(0, 0.07f, 0), true).Ease(EaseType.Linear)));
		sq.Append(HOTween.To(target, 0.2f, new TweenParms().Prop("localPosition", new Vector3(0, -0.07f, 0), true).Ease(EaseType.Linear)));
		sq.Append(HOTween.To(target, 0.2f, new TweenParms().Prop("localPosition", new Vector3(0, 0.05f, 0), true).Ease(EaseType.Linear)));
		sq.Append(HOTween.To(target, 0.2f, new TweenParms().Prop("localPosition", new Vector3(0, -0.05f, 0), true).Ease(EaseType.Linear)));
		sq.AppendInterval(1.0f);
		sq.Play();
		ManageTweenComponent(sq);
	}

	/// <summary>
	/// Shows the level up.
	/// </summary>
	private void ShowLevelUp () {
		tm_exp.gameObject.SetActive(false);
		TxtJumpAnimation(levelup.transform);
		// This label shows heroInfo's level, the final value, instead of tmpLevel.
		tm_level.text = string.Format("LV{0}", heroInfo.level);
	}

	private void OnDisable () {
		Hide();
	}

}
