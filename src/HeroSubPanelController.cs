/*
 * Opens and closes the hero upgrade panels (evolve, second class, item and skill enhance) as
 * slide-in panels beside the hero detail, with only one open at a time. Power-up and sacrifice are
 * separate popups. The hero acted on always comes from heroPanel.currHero. The sliding flag drops
 * new requests while an animation runs and is cleared in the animation callbacks. currSlidePanel
 * tracks the open slide panel and is cleared on close or Back.
 */
using UnityEngine;
using System;

public class HeroSubPanelController : MonoBehaviour
{
    public Evolve evolve;
    public SecClass secClass;
    public ItemsEnhance itemsEnhance;
    public SkillsEnhance skillsEnhance;
    public PowerUp powerup;
    public SacrificePanel sacrificePanel;
    // dependencies
    public HeroPanel heroPanel;
    public HeroDetail heroDetail;
    public GameObject detailContent;
    public BFMessageBox messageBox;
    //privates
    private SlideAnimatePanel currSlidePanel;
    /// <summary>
    /// This flag is true from the start of an open or close animation until its completion callback
    /// runs.
    /// </summary>
    private bool sliding;

    // 操作英雄
    public bool IsFuncPanelOpen
    {
        // Only the slide panels count here; the power-up and sacrifice popups are not included.
        get { return secClass.IsOpen || skillsEnhance.IsOpen || itemsEnhance.IsOpen || evolve.IsOpen; }
    }

    private HeroInfo currHero { get { return heroPanel.currHero; } }

    // 打开某个功能面板，并关闭当前面板
    private void FuncPanelAnimateOpen(SlideAnimatePanel target)
    {
        sliding = true;
        if (IsFuncPanelOpen)
        {
            // When switching panels, the new one is shown only after the old one has finished
            // closing, so the two never overlap.
            currSlidePanel.AnimateClose(false, delegate {
                target.Show();
                target.AnimateOpen(delegate {
                    sliding = false;
                });
            });
        }
        else
        {
            heroDetail.AnimateOpen ();
            target.Show();
            target.AnimateOpen(delegate {
                sliding = false;
            });
        }
        // The target is recorded at once, before any animation finishes, so the next request is
        // compared against it.
        currSlidePanel = target;
    }

    private void WrappedOpen(SlideAnimatePanel target, Func<bool> customValidCheck, Action customAction)
    {
        if (sliding) {
            print(sliding + ":" + (currSlidePanel == target));
            return;
        }

        // Pressing the button of the panel that is already open toggles that panel closed.
        if (currSlidePanel == target) {
            FuncPanelAnimateClose();
            return;
        }

        // A null check always passes. A failing check shows its own warning and cancels before any
        // state changes.
        if (customValidCheck != null && !customValidCheck())
        {
            return;
        }

        // customAction hands the target panel its data before the panel is shown.
        customAction ();
        FuncPanelAnimateOpen(target);
        // The detail content stays hidden while a slide panel is open, and FuncPanelAnimateClose
        // turns it back on when its animation completes.
        detailContent.SetActive (false);
    }

    private void EvolveOpen()
    {
        WrappedOpen(evolve,
            () => {
                // The max-star check runs first, so a maxed hero gets that warning even when
                // evolve is still locked.
                if (currHero.isMaxStar)
                {
                    messageBox.info = BFMessageBoxInfo.GetWarningInfo("evolvemax", true);
                    messageBox.Show();
                    return false;
                }
                // check if locked
                if (!UserData.IsEvolveUnlocked)
                {
                    messageBox.info = BFMessageBoxInfo.GetWarningInfo(UserData.Instance.evolveUnlockStr, true);
                    messageBox.Show();
                    return false;
                }
                return true;
            },
            () => evolve.evolveInfo = currHero.GetEvolveInfo()
        );
    }

    private void SecClassOpen()
    {
        WrappedOpen(secClass,
            () => {
                // check if locked
                if (!UserData.IsSecJobUnlocked)
                {
                    messageBox.info = BFMessageBoxInfo.GetWarningInfo(UserData.Instance.secJobUnlockStr, true);
                    messageBox.Show();
                    return false;
                }
                return true;
            },
            () => secClass.secJobInfo = currHero.secJobInfo
        );
    }

    private void ItemsEnhanceOpen()
    {
        WrappedOpen(itemsEnhance, null,
            ()=> itemsEnhance.heroInfo = currHero);
    }

    // 打开技能强化界面
    private void SkillOpen ()
    {
        WrappedOpen(skillsEnhance, null,
            ()=> {
                skillsEnhance.heroInfo = currHero;
                skillsEnhance.sInfos = currHero.skillInfos ;
            }
        );
    }

    // 在SubPanel操作关闭功能面板
    public void FuncPanelAnimateClose()
    {
        // Call this only while a slide panel is open, because currSlidePanel is dereferenced.
        // WrappedOpen calls it only when currSlidePanel equals a target.
        sliding = true;
        heroDetail.AnimateClose();
        currSlidePanel.AnimateClose(true, delegate {
            sliding = false;
            detailContent.SetActive(true);
            currSlidePanel = null;
        });
    }

    public void PowerUpOpen()
    {
        powerup.heroInfo = currHero;
        powerup.Show();
    }

    private void PowerUpClose()
    {
        powerup.Hide();
    }

    private void SacrificeOpen()
    {
        sacrificePanel.info = currHero.sacrificeInfo;
        sacrificePanel.Show();
    }

    public bool Back()
    {
        // Back returns false when it only closed the power-up popup. Otherwise it hides any slide
        // panel without animation and returns true, so HeroPanel goes on to its own back handling.
        if (powerup.IsOpen)
        {
            powerup.Hide();
            return false;
        }
        if (currSlidePanel != null)
        {
            currSlidePanel.Hide();
            currSlidePanel = null;
        }
        return true;
    }
}
