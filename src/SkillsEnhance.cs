/*
 * Drives a side panel that lists a hero's skills for upgrading, pairing each SkillInfo in sInfos
 * with the SkillEnhanceItem at the same index. While subscribed, a skill level-up on heroInfo
 * redraws the matching items. Opening and closing slide the panel with HOTween, and the close
 * button stays disabled during both moves.
 */
using Holoville.HOTween;
using System;
using UnityEngine;

public class SkillsEnhance : SlideAnimatePanel
{
  public HeroInfo heroInfo;
  public SkillInfo[] sInfos;
  public GameObject closeBtn;
  public float centerPos;
  public float leftPos;
  public SkillEnhanceItem[] skillItems;
  public PopupText popupText;
  
  public override void Show()
  {
    base.Show();
    // Iterates over sInfos, so skillItems needs at least as many entries; every item is shown,
    // including ones bound to empty skills.
    for (int i = 0; i < sInfos.Length; i++)
    {
      skillItems[i].info = sInfos[i];
      skillItems[i].skillEnhance = this;
      skillItems[i].Show();
    }
  }

  protected override void AddDelegate()
  {
    for (int i = 0; i < sInfos.Length; i++)
    {
      // Only real skills subscribe; RemoveDelegate checks the same condition, so each += is
      // matched by a -=.
      if (sInfos[i] != null && !sInfos[i].isNull)
      {
        heroInfo.onSkillLevelUp += skillItems[i].Show;
      }
    }
  }

  protected override void RemoveDelegate()
  {
    for (int i = 0; i < sInfos.Length; i++)
    {
      if (sInfos[i] != null && !sInfos[i].isNull)
      {
        heroInfo.onSkillLevelUp -= skillItems[i].Show;
      }
    }
  }

  public override void AnimateOpen(System.Action onDone = null)
  {
    closeBtn.SetActive(false);
    var pos = new Vector3(2.23f, 0, -2);
    HOTween.To(transform, GameData.gameConfig.funcPanelAnimDura,
        new TweenParms().Prop("localPosition", pos).OnComplete(() =>
        {
          closeBtn.SetActive(true);
          if (onDone != null) onDone();
        }));
  }

  public override void AnimateClose(bool moveToCenter = true, System.Action onDone = null)
  {
    closeBtn.SetActive(false);
    // moveToCenter picks which of two fixed positions to slide to; the panel is hidden only after
    // the tween finishes, and onDone runs after that.
    var pos = moveToCenter ? new Vector3(0.2f, 0, -2) : new Vector3(-2.5f, 0, -2);
    HOTween.To(transform, GameData.gameConfig.funcPanelAnimDura,
        new TweenParms().Prop("localPosition", pos).OnComplete(() =>
        {
          Hide();
          if (onDone != null) onDone();
        }));
  }
}
