/*
 * Makes the image's alpha pulse endlessly between full and 0.1. On a tap it plays a sound and
 * routes the player: first-time users go to naming, users who haven't finished the new-game guide
 * restart it, and everyone else dismisses the screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Model;
using Holoville.HOTween;

public class ClickToStart : MonoBehaviour, IPointerClickHandler {

	public Image image;
	public SetNamePanel setNamePanel;
	public SummonGuide summonGuide;
	public TeamFormatGuide teamGuide;
	Tweener tw;

	void Awake () {
		tw = HOTween.To(image, 1, new TweenParms().Prop("color", new Color(1, 1, 1, 0.1f)).Loops(-1, LoopType.Yoyo));
	}
	void OnDisable () {
		// The tween is created only in Awake, so re-enabling the object does not restart the
		// pulse.
		tw.Kill();
	}

	public void OnPointerClick (PointerEventData eventData) {
		MasterAudio.PlaySound("se-select");
		if (UserData.Instance.isVirgin) {
			UserData.Instance.isVirgin = false;
			gameObject.SetActive(false);
			setNamePanel.Show();
		}
		else {
			if (!Singleton<GuideManager>.Instance.IsGuideCompleted("NewGameGuide")) {
				setNamePanel.StartGuide();
			}
			else {
				gameObject.SetActive(false);
			}
		}
	}
}
