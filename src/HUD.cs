/*
 * Battle overlay singleton. It shows the turn counter, the coin and item totals, and the auto and
 * speed-up toggles. It also plays the pickup animations, which callers yield on as coroutines.
 * ShowHUD fades the texts and sprites in and keeps the buttons' colliders disabled until the fade
 * ends. Clear resets the counters and currCoins. The pickup timings all come from
 * GameData.gameConfig.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Model;
using System;

public class HUD : Singleton<HUD> {

	/// Text of round counter
	public TextMesh turns;

	/// Items counter text.
	public TextMesh tm_items;
	
	/// Coin value text.
	public NumberLabel tm_coins;

	/// Pick up items prefab.
	public Transform pickupPrefab;
	
	public Transform itemTarget;
	public Transform coinTarget;

	/// Content of ui.
	public GameObject content;
	
	/// Animation infomation.
	private float pickupFallDuration {
		get {
			return GameData.gameConfig.pickupFallDuration;
		}
	}
	private float pickupFlyDuration {
		get {
			return GameData.gameConfig.pickupFlyDuration;
		}
	}
	private float pickupFallWaitDuration {
		get {
			return GameData.gameConfig.pickupFallWaitDuration;
		}
	}
	private Color semiTransparent {
		get {			
			return new Color32(255, 255, 255, 128);
		}
	}

	/// Default pos of pickup item grid.
	public Vector3 pickupDefaultPos;
	
	/// Auto play button of battle.
	public SpriteRenderer autoBtn;
	
	/// Speedup button of battle.
	public SpriteRenderer speedupBtn;

	/// Background sprite renderer.
	public SpriteRenderer background;
	public SpriteRenderer battleTile_L;
	public SpriteRenderer battleTile_R;

	/// Current coins.
	public int currCoins;
	
	/// Battle settings panel.
	public BattleSettings settingPanel;
	
	/// BattlePrepareController.
	public BattlePrepareController battlePrepare;
	
	/// Message box ref.
	public BFMessageBox messageBox;

	/// Battle ui texts.
	private TextMesh[] _txts;
	/// <summary>
	/// Child TextMeshes are collected on first access only. Children added later are never faded by
	/// ShowHUD.
	/// </summary>
	private TextMesh[] txts {
		get {
			if (null == _txts) {
				_txts = transform.GetComponentsInChildren<TextMesh>();
			}
			return _txts;
		}
	}

	/// Battle ui sprites.
	private SpriteRenderer[] _sps;
	private SpriteRenderer[] sps {
		get {
			if (null == _sps) {
				_sps = transform.GetComponentsInChildren<SpriteRenderer>();
			}
			return _sps;
		}
	}
	
	/// Set turns counter.
	public void RefreshTurns (int t) {
		// With t = 3 and a turnsCap of 20 this shows "3/20".
		turns.text = string.Format("{0}/{1}", t, Battle.Instance.turnsCap);
	}
	
	/// Refresh the auto play button.
	public void RefreshAutoBtn (bool isAuto) {
		autoBtn.color = isAuto ? Color.white : new Color(1, 1, 1, 0.3f);
	}

	public void RefreshSpeedup (bool isSpeedup) {
		speedupBtn.color = isSpeedup ? Color.white : new Color(1, 1, 1, 0.3f);
	}

	public void SetTotalPickupMoney (int total) {
		tm_coins.Number = total;
	}

	/// <summary>
	/// currCoins grows at once. The label's FNumber tweens toward the new total, and on completion
	/// Number is set exactly to currCoins. Yielding on this waits for the tween to end.
	/// </summary>
	public IEnumerator PickupMoney (int addCoins) {
		currCoins += addCoins;
		yield return StartCoroutine(HOTween.To(tm_coins, GameData.gameConfig.pickupMoneyDuration, 
			            new TweenParms().Prop("FNumber", currCoins).OnComplete(() => {
				            tm_coins.Number = currCoins;
			            })).WaitForCompletion());
	}

	public IEnumerator PickupSuperMoney (int totalCoins, Transform newRoot) {
		// This only waits as long as a fall plus a fly.
		yield return new WaitForSeconds(pickupFallDuration + pickupFlyDuration);
	}

	/// <summary>
	/// Pickup item animation.
	/// </summary>
	/// <returns>The item.</returns>
	/// <param name="totalItems">Total items.</param>
	/// <param name="newRoot">New root.</param>
	/// <param name="spriteName">Sprite name.</param>
	/// <param name="amount">Amount.</param>
	public IEnumerator PickupItem (int totalItems, Transform newRoot, string spriteName, int amount) {
		MasterAudio.PlaySound("se-get-treasure");

		// Each pickup is a fresh instance sized by amount and parented at newRoot's origin. It is
		// destroyed when its fly tween completes.
		Transform pickup = Instantiate(pickupPrefab) as Transform;
		UIGridWindow gw = pickup.GetComponent<UIGridWindow>();
		gw.volume = amount;
		gw.Refresh();
		pickup.parent = newRoot;
		pickup.localPosition = Vector3.zero;

		// From animates the instance from 0.5 above newRoot down to its origin over the fall
		// duration.
		HOTween.From(pickup, pickupFallDuration, new TweenParms().Prop("localPosition",
		                                                               new Vector3(0, 0.5f, 0)));

		yield return new WaitForSeconds(pickupFallWaitDuration);

		// The fly tween targets itemTarget in world space. The item counter updates to totalItems
		// only when the flight lands.
		HOTween.To(pickup, pickupFlyDuration, new TweenParms()
		           .Prop("position", itemTarget.position)
		           .OnComplete(()=> {
			tm_items.text = totalItems.ToString();
			Destroy(pickup.gameObject);
		}));

		// This second wait covers the flight and then fallWait more, so the coroutine ends
		// fallWait after the pickup is destroyed.
		yield return new WaitForSeconds(pickupFallWaitDuration + pickupFlyDuration);
	}

	/// <summary>
	/// Show HUD fade in.
	/// </summary>
	public void ShowHUD () {
		content.SetActive(true);
		// Buttons are disabled during the 0.3 s fade. OnTweenColorComplete enables them again
		// after the same 0.3 s.
		Array.ForEach(btnColliders, (BoxCollider collider) => {
			collider.enabled = false;
		});
		Array.ForEach(txts, (TextMesh txt) => {
			HOTween.To(txt, 0.3f, "color", new Color(1, 1, 1, 1), false, EaseType.EaseOutSine, 0);
		});
		
		RefreshAutoBtn(false);
		RefreshSpeedup(false);

		Array.ForEach(sps, (SpriteRenderer sp) => {
			// Because && binds tighter than ||, a sprite is dimmed to alpha 0.3 only if it is
			// named "speedup" with speed-up off, or named "auto" with auto off. Every other sprite
			// fades to white.
			bool dimmed = sp.name == "speedup" && !UserData.Instance.isSpeedup
				|| sp.name == "auto" && !UserData.Instance.isAuto;
			Color c = dimmed ? new Color(1, 1, 1, 0.3f) : Color.white;
			HOTween.To(sp, 0.3f, new TweenParms().Prop("color", c).Ease(EaseType.EaseOutSine));
		});
		StartCoroutine(OnTweenColorComplete());
	}

	IEnumerator OnTweenColorComplete () {
		yield return new WaitForSeconds(0.3f);
		GuideDefines.pClickStart.Apply(battlePrepare.gameObject);
		Array.ForEach(btnColliders, (BoxCollider collider) => {
			collider.enabled = true;
		});
	}
	
	/// <summary>
	/// Set background sprite.
	/// </summary>
	/// <param name="spriteName">Sprite name.</param>
	public void SetBackground (string spriteName) {
		// Collections are searched in order, and the first one that defines spriteName is used. If
		// none does, the background stays unchanged.
		for (int i = 0; i < bgCollectionDatas.Length; i++) {
			tk2dSpriteCollectionData collectionData = bgCollectionDatas[i];
			bool find = System.Array.Exists(collectionData.spriteDefinitions, (tk2dSpriteDefinition definition) => {
				return definition.name.Equals(spriteName);
			});
			if (find) {
				tk2dBackground.SetSprite(collectionData, spriteName);
				break;
			}
		}
	}

	public void SetBattleTile (string spriteName) {
		battleTile_L.sprite = SpriteFactory.GetSpriteByName(spriteName);
		battleTile_R.sprite = SpriteFactory.GetSpriteByName(spriteName);
	}

	/// <summary>
	/// Clear ui info when push start button.
	/// </summary>
	public void Clear () {
		tm_coins.Number = 0;
		tm_items.text = "0";
		currCoins = 0;
		// The auto button is dimmed here whatever isAuto holds. ShowHUD sets it again later.
		RefreshAutoBtn(false);
		content.SetActive(false);
	}

	/// Called when config the auto play mode in ui.
	private void OnAutoPress () {
		UserData.Instance.ChangeAutoPlay();
		RefreshAutoBtn(UserData.Instance.isAuto);

		// Switching auto on while the prepare screen is showing starts the battle at once.
		if (battlePrepare.content.activeInHierarchy && UserData.Instance.isAuto) {
			Singleton<Battle>.Instance.Play();
		}
	}

	/// Called when config the speedup mode in ui.
	private void OnSpeedupPress () {
		// Turning speed-up on requires an active Happy Boost. Turning it off is always allowed.
		if (!UserData.Instance.isSpeedup && !UserData.Instance.awardManager.isHappyBoostActived) {
			messageBox.info = BFMessageBoxInfo.GetWarningInfo("3x Battle Speed only available for Happy Boost User", true);
			messageBox.Show();
			return;
		}

		UserData.Instance.ChangeSpeedup();
		RefreshSpeedup(UserData.Instance.isSpeedup);

		battlePrepare.RefreshStartBtnAnima();
		battlePrepare.RefreshTitleAnima();

	}

	/// Called when the settings button of ui get pressed
	private void OnSettingsPress () {
		settingPanel.Show();
	}

	public tk2dSprite tk2dBackground;
	public tk2dSpriteCollectionData[] bgCollectionDatas;
	public BoxCollider[] btnColliders;
}
