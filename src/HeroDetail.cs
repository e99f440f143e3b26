/*
 * Shows one hero's name, job, stats, experience bar, skills (grid 0) and equipment (grid 1).
 * Tapping a skill, item or the stats opens a popup. It listens to the hero's change events while
 * shown, and sets up the close button from which screen is current in title. It also slides
 * between the centre and a left position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

public class HeroDetail : UIGridWindowContainer
{
    public HeroInfo heroInfo;
    public bool showLeader;
    public HeroItem heroItem;
    public TextMesh tm_name;
    public TextMesh tm_job;
    public TextMesh tm_power;
    public TextMesh tm_atk;
    public TextMesh tm_hp;
    public TextMesh tm_def;
    public TextMesh tm_res;
    public TextMesh tm_dodge;
    public TextMesh tm_hit;
    public TextMesh tm_cri;
    public TextMesh tm_atkTitle;

    public TextMesh tm_efficiency;
    public TextMesh tm_exp;
    public Title title;
    public Transform statusPoptextRoot;
    public tk2dClippedSprite progress;
    public PopupText popupText;
    public GameObject unbindPopupMask;
    public GameObject leader;
    public GameObject close;
    public GameObject heroPanel;
    public GameObject chooseHero;

    List<SlotInfo> sdatas;
    List<SlotInfo> idatas;
    int index;
    tk2dUIItem _closeBtn;
    /// <summary>
    /// Looks up the close button's tk2dUIItem once and caches it.
    /// </summary>
    tk2dUIItem closeBtn
    {
        get
        {
            if (_closeBtn == null)
            {
                _closeBtn = close.GetComponent<tk2dUIItem>();
            }
            return _closeBtn;
        }
    }

    public override void Show()
    {
        base.Show();
        Refresh();
        // No close button in the team manager or gallery screens. In the hero panel and
        // choose-hero screens, the click goes to that screen's Back or CancelDetail method.
        close.SetActive(title.currPanel != Title.Panel.teamManager && title.currPanel != Title.Panel.gallery);
        if (title.currPanel == Title.Panel.heroPanel)
        {
            closeBtn.sendMessageTarget = heroPanel;
            closeBtn.SendMessageOnClickMethodName = "Back";
        }
        else if (title.currPanel == Title.Panel.chooseHero)
        {
            closeBtn.sendMessageTarget = chooseHero;
            closeBtn.SendMessageOnClickMethodName = "CancelDetail";
        }
    }

    /// <summary>
    /// Handlers are attached to the heroInfo current at that moment, so heroInfo must be set before
    /// this runs.
    /// </summary>
    protected override void AddDelegate()
    {
        base.AddDelegate();
        heroInfo.onDetailChange += RefreshStateItems;
        heroInfo.onSkillLevelUp += RefreshSkills;
    }

    protected override void RemoveDelegate()
    {
        base.RemoveDelegate();
        heroInfo.onDetailChange -= RefreshStateItems;
        heroInfo.onSkillLevelUp -= RefreshSkills;
    }

    public void Refresh()
    {
        popupText.Hide();
        // val is the share of the exp needed for this hero. If the division gives 0.45, the text
        // reads as 45.0 % and the bar is clipped to 45% of its width.
        float val = heroInfo.exp / GameData.GetHeroExp(heroInfo);
        tm_exp.text = string.Format("{0:P1}", val);
        progress.ClipRect = new Rect(0, 0, val, 1);
        RefreshStateItems();
        RefreshSkills();
    }

    void RefreshStateItems()
    {
        tm_name.text = heroInfo.name;
        tm_job.text = heroInfo.jobString;
        tm_power.text = heroInfo.power.ToString();
        tm_atkTitle.text = heroInfo.attackType;
        tm_res.text = heroInfo.GetDetailPropertyText("res");
        tm_dodge.text = heroInfo.GetDetailPropertyText("eva");
        tm_cri.text = heroInfo.GetDetailPropertyText("crt");
        tm_atk.text = heroInfo.GetDetailPropertyText("atk");
        tm_hp.text = heroInfo.GetDetailPropertyText("hp");
        tm_def.text = heroInfo.GetDetailPropertyText("def");
        tm_hit.text = heroInfo.GetDetailPropertyText("acc");
        // Efficiency is rounded to a whole number.
        tm_efficiency.text = string.Format("{0:0}", heroInfo.efficiency);
        leader.SetActive(showLeader);

        heroItem.heroInfo = heroInfo;
        heroItem.Show();

        // The equipment grid is redrawn with the stats, so an onDetailChange event refreshes both.
        RefreshItems();
    }

    void RefreshItems()
    {
        // A null equipment array shows no slots.
        var amount = heroInfo.equipments == null ? 0 : heroInfo.equipments.Length;
        RefreshGw(1, amount);
    }

    /// <summary>
    /// Shows slots up to the last skill that is non-null, not isNull and not locked, capped at 3.
    /// Slots are filled by array position. For example, with skills [usable, locked, usable] there
    /// are 3 slots, and slot 1 (the locked one) is cleared.
    /// </summary>
    void RefreshSkills()
    {
        int amount = 0;
        if(heroInfo.skillInfos != null){
            amount = Array.FindLastIndex(heroInfo.skillInfos, IsShown) + 1;
            if(amount>3)amount = 3;
        }
        RefreshGw(0, amount);
    }

    /// <summary>
    /// A skill slot shows a skill that is non-null, not isNull and not locked; others are cleared.
    /// </summary>
    static bool IsShown(SkillInfo skill)
    {
        return skill != null && !skill.isNull && !skill.isLock;
    }

    protected override void OnItemUpdate(Transform t, int index, UIGridWindow gw)
    {
        var slotItem = t.GetComponent<SlotItem>();
        // gws[0] is the skill grid and gws[1] is the equipment grid, matching the RefreshGw
        // indices used above.
        if (gw == gws[0])
        {
            var skill = heroInfo.skillInfos[index];
            if (IsShown(skill))
            {
                slotItem.slotInfo = SlotInfo.GenFromSkillInfo(skill, true, skill.hasLevel);
            }
            else
            {
                slotItem.ClearInfo();
            }

            slotItem.Show();
            slotItem.SetSortingLayer(currSortinglayer);
        }
        else if (gw == gws[1])
        {
            slotItem.slotInfo = SlotInfo.GenFromEquipInfo(heroInfo.equipments[index]);
            slotItem.Show();
            slotItem.SetSortingLayer(currSortinglayer);
        }
    }

    protected override void OnItemTap(Transform t, int index, UIGridWindow gw)
    {
        if (gw == gws[0])
        {
            // An empty or locked skill, or an empty equipment entry, opens no popup.
            if (!IsShown(heroInfo.skillInfos[index]))
                return;
        }
        else if (gw == gws[1])
        {
            if(heroInfo.equipments[index] == null)
                return;
        }
        // The popup is anchored to the tapped slot.
        string text = gw == gws[0] ? heroInfo.skillInfos[index].GetPopupText() : heroInfo.equipments[index].GetPopupText();
        popupText.Bind(text, t, true);
        popupText.Show();
    }

    void OnStatusPress()
    {
        string text = heroInfo.GetPopupText();
        popupText.Bind(text, statusPoptextRoot, true);
        popupText.Show();
    }

    public void AnimateOpen()
    {
        close.SetActive(false);
        // Slides left to x -2.54 and keeps the current z. The close button is hidden during the
        // slide and shown again when it ends, here and in AnimateClose.
        var endPos = new Vector3(-2.54f, 0, transform.localPosition.z);
        HOTween.To(transform, GameData.gameConfig.funcPanelAnimDura, new TweenParms().Prop("localPosition", endPos).OnComplete(() =>
        {
            close.SetActive(true);
        }));
    }

    public void AnimateClose()
    {
        close.SetActive(false);
        var endPos = new Vector3(0, 0, transform.localPosition.z);
        HOTween.To(transform, GameData.gameConfig.funcPanelAnimDura, new TweenParms().Prop("localPosition", endPos).OnComplete(() =>
        {
            close.SetActive(true);
        }));
    }
}
