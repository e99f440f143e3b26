/*
 * Drives one reward box on the settle screen. Show fills the slot from loot. ShowLoot places the
 * item at a point, at full size, over the closed box. ShowLootFall shrinks the item into the box's
 * centre. ShowLootRaise lifts it to a height at full size and switches to the opened sprite.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Model;

public class RewardBoxItem : MonoBehaviour {

	public Loot loot;

	public SlotItem lootItem;

	public GameObject light;

	private Transform lootItemTrans {
		get {
			return lootItem.transform;
		}
	}

	/// <summary>
	/// GetComponent runs on every access; nothing is cached.
	/// </summary>
	private SpriteRenderer boxSr {
		get {
			return GetComponent<SpriteRenderer>();
		}
	}
	
	private float rewardsHeight = 1.2f;

	public void Show () {
		lootItem.slotInfo = SlotInfo.GenFromLoot(loot);
		lootItem.SetSortingLayer("Settle", true);
		lootItem.Show();
	}

	public void ShowLoot (Vector3 target) {
		lootItemTrans.localPosition = target;
		lootItemTrans.localScale = Vector3.one;
		boxSr.sprite = SpriteFactory.GetSpriteByName("loot-box");
	}

	public IEnumerator ShowLootFall (float duration) {
		HOTween.To(lootItemTrans, duration, new TweenParms().Prop("localPosition", Vector3.zero));
		HOTween.To(lootItemTrans, duration, new TweenParms().Prop("localScale", Vector3.zero));
		// The closed-box sprite is set only after the fall has finished.
		yield return new WaitForSeconds(duration);
		boxSr.sprite = SpriteFactory.GetSpriteByName("loot-box");
	}

	public void ShowLootRaise (float duration, float targetHeight) {
		Vector3 targetLocalPostion = new Vector3(lootItemTrans.localPosition.x, targetHeight, 0);
		HOTween.To(lootItemTrans, duration, new TweenParms().Prop("localPosition", targetLocalPostion));
		HOTween.To(lootItemTrans, duration, new TweenParms().Prop("localScale", Vector3.one));
		// The opened sprite appears at the start of the raise, while the item is still moving.
		boxSr.sprite = SpriteFactory.GetSpriteByName("loot-box-opened");
	}

	public void SetLight (bool show) {
		light.SetActive(show);
	}
}
