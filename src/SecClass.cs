/*
 * Slide-in panel for choosing, unlocking and upgrading a hero's secondary class. Selecting a job
 * redraws the job list, shows that job's text and skill, and clears any chosen material.
 * AddMaterial opens a hero picker, whose choice comes back through ShowChosenMaterial.
 * UpgradeClass spends that material after confirmation and plays a spiralling merge effect; a tap
 * afterwards closes the effect, redraws the selected job and applies it with SetClass.
 * chosenMaterial is shared state: set by ShowChosenMaterial, reset on every job change, and read
 * by UpgradeClass and EffePrepare.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using Holoville.HOTween;
using Model;

public class SecClass : SlideAnimatePanel
{
    public SecJobInfo secJobInfo;

    public JobItem[] jobItems;

    public SlotItem skillItem;
    public SlotItem chosenSlotItem;

    public TextMesh title;
    public TextMesh description;
    public TextMesh upgradeCondition;

    public TextMesh btnTxt;

    public ChoseHero chooseHero;

    public HeroDetail heroDetail;

    public GameObject closeBtn;
    public GameObject confirmBtn;

    public GameObject effeTxt1,effeTxt2;

    public GameObject effeRoot;

    public HeroPanel heroPanel;

    public Transform effeMaterial;
    public Transform effeMaterialWrapper;
    public Transform effeClassIco;

    public Transform cardLight;
    public Transform secondaryClassIco;

    public SpriteRenderer cardHighlight;
    public Animator cardShining;
    public HeroItem effeHeroItem;

    public PopupText popupText;

    public BFMessageBox messageBox;

    /// <summary>
    /// Hero picked as the upgrade material; null means none has been chosen yet.
    /// </summary>
    HeroInfo chosenMaterial = null;

    public override void Show ()
    {
        base.Show();

        ShowJobSelected(0);

        // The confirm button set by ShowJobSelected is hidden again during the slide and returns
        // only if the selected job's level is above zero.
        AnimateOpen(null);

        if(panelFuncGenerator.tapScreenAction == null)
        {
            panelFuncGenerator.tapScreenAction = () => {
                effeRoot.SetActive(false);
                ShowJobSelected(secJobInfo.selectIndex);
                SetClass();
            };
        }
    }

    void ShowJobSelected(int index)
    {
        // Clears every isSelected flag before storing the new index; jobItems needs at least as
        // many entries as secJobInfo.jobs.
        secJobInfo.jobs.ForEach(info => {info.isSelected=false;});
        secJobInfo.selectIndex = index;
        for(int i=0;i<secJobInfo.jobs.Count;i++)
        {
            var ji = secJobInfo.jobs[i];
            jobItems[i].secJobInfo = secJobInfo;
            jobItems[i].jobInfo = ji;
            jobItems[i].Show();
        }

        ShowSelectDetail(secJobInfo.selectedJob);
        chosenMaterial = null;
        chosenSlotItem.ClearInfo();
        chosenSlotItem.Show();

        confirmBtn.SetActive(secJobInfo.shouldShowConfirmBtn);
    }

    void ShowSelectDetail(JobInfo ji)
    {
        title.text = ji.showName;
        description.text = ji.description;

        float baseX = -1.7f;
        float maxRightX = -1.07f;
        float halfContentWidth = upgradeCondition.renderer.bounds.size.x*0.5f;
        var condTrans = upgradeCondition.transform;
        // Puts the text's centre at -1.7 if centring it there would push its right edge past
        // -1.07; otherwise it moves the centre so the right edge lands on -1.07. With a half width
        // of 0.2, -1.5 does not pass -1.07, so x = -1.27; with 0.8, -0.9 does, so x = -1.7.
        float newX = (baseX+halfContentWidth)>maxRightX ? baseX : maxRightX-halfContentWidth;
        condTrans.localPosition = new Vector3(newX,condTrans.localPosition.y,0);

        upgradeCondition.text = ji.upgradeCondition;
        // Level 0 means the job is still locked, so the button reads Unlock.
        btnTxt.text = ji.level==0 ? Language.GetString("Unlock") : Language.GetString("Upgrade");

        skillItem.slotInfo = SlotInfo.GenFromSkillInfo(ji.skillInfo,true,true);
        skillItem.Show();
    }

    void JobSelect(tk2dUIItem uiItem)
    {
        int index;
        // The index comes from the pressed item's name and is used only when CheckPressValid
        // returns true.
        if(GameTool.CheckPressValid(out index,uiItem.name))
        {
            ShowJobSelected(index);
        }
    }

    void AddMaterial()
    {
        // A material is already chosen; only a job change clears it.
        if(chosenMaterial!=null)return;

        // With no candidate heroes for this job, a one-button notice is shown instead of the
        // picker.
        if(secJobInfo.selectedJob.materials.Count==0)
        {
            messageBox.info = BFMessageBoxInfo.GetInfo(MessageBoxType.btnX1,
                                                  string.Empty,"Not enough material","Yes","No");
            messageBox.Show();
            return;
        }

        chooseHero.materials = secJobInfo.selectedJob.materials.ToArray();
        chooseHero.ShowForSecClass();
    }

    public void ShowChosenMaterial(HeroInfo chosen)
    {
        chosenMaterial = chosen;
        chosenSlotItem.Show(SlotInfo.GenFromHeroInfo(chosen,false,false,false,false),"FuncPanel",true);
    }

    void UpgradeClass()
    {
        if(chosenMaterial == null)
        {

            messageBox.info = BFMessageBoxInfo.GetInfo(MessageBoxType.btnX1,
                                                  string.Empty,"You must choose material","Yes","No");
            messageBox.Show();
            return;
        }

        messageBox.info = BFMessageBoxInfo.GetInfo(MessageBoxType.btnX2 | MessageBoxType.customAction,
                                                  "Upgrade secondary class level","Material will disappear","Yes","No");

        messageBox.action = () => {
            // Upgrade receives only the chosen hero; the effect plays only when it returns true.
            var result = secJobInfo.Upgrade(new HeroInfo[]{chosenMaterial});
            if(result)
            {
                StartCoroutine(ShowEffe());
            }
        };
        messageBox.Show();
    }

    void SetClass()
    {
        // Applies the selected job as the secondary class, then redraws the job items and the hero
        // detail so both reflect it.
        secJobInfo.SetSecJob();

        jobItems.ApplyAllItem(item => item.Show());
		heroDetail.Refresh();
    }

    void EffePrepare()
    {
        effeRoot.SetActive(true);

        cardHighlight.gameObject.SetActive(false);
        cardHighlight.color = Color.white;

        cardShining.gameObject.SetActive(false);
        cardShining.enabled = false;

        secondaryClassIco.gameObject.SetActive(false);
        secondaryClassIco.localScale = Vector3.one;
        secondaryClassIco.GetComponent<SpriteRenderer>().sprite = SpriteFactory.GetSpriteByName(chosenMaterial.smallJobFlagImage);

        cardLight.gameObject.SetActive(false);

        // The material card starts three units to the right and is drawn to the centre during the
        // effect.
        effeMaterial.localPosition = new Vector3(3,0.65f,0);
        var effeMaterialHeroItem = effeMaterial.GetComponent<HeroItem>();
        effeMaterialHeroItem.SetAlpha(Color.white);

		effeMaterialHeroItem.heroInfo = chosenMaterial;
		effeMaterialHeroItem.Show();

        effeTxt1.SetActive(false);
        effeTxt2.SetActive(false);
        // The level is read after Upgrade has returned true, so the caption shows the value at
        // that point.
        effeTxt1.GetComponent<TextMesh>().text = string.Format("Lv.{0} {1}",secJobInfo.selectedJob.level,effeMaterialHeroItem.heroInfo.jobString);

        effeHeroItem.heroInfo = heroDetail.heroInfo;
        // showSecJob is off so the card does not show a class icon early; the icon is animated
        // separately.
        effeHeroItem.showSecJob = false;
        effeHeroItem.Show();
    }

    IEnumerator ShowEffe()
    {
        EffePrepare();

        // The wrapper turns +720° while the material turns -720° locally, so the card circles the
        // wrapper's pivot while staying upright, sliding into the centre over 3 s.
        HOTweenTo(effeMaterialWrapper,3,"rotation",new Vector3(0,0,720),true,EaseType.Linear,0.0f);
        HOTweenTo(effeMaterial,3,"localRotation",new Vector3(0,0,-720),true,EaseType.Linear,0.0f);
        HOTweenTo(effeMaterial,3,"localPosition",Vector3.zero,false,EaseType.Linear,0.0f);
        effeMaterial.GetComponent<HeroItem>().TweenToTransparent(1.5f,1.5f);

        MasterAudio.PlaySound("se-enhance");

        // The highlight appears at 2.5 s and fades from 3.5 to 4.5 s. Then the shine, captions and
        // class icon appear, and the icon pops to 1.5x and settles back by 4.9 s.
        yield return new WaitForSeconds(2.5f);
        cardHighlight.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        HOTweenTo(cardHighlight,1,"color",new Color(1,1,1,0),false,EaseType.EaseOutSine,0.0f);
        yield return new WaitForSeconds(1.0f);

        cardShining.gameObject.SetActive(true);
        cardShining.enabled = true;
        cardShining.StopPlayback();    

        effeTxt1.SetActive(true);
        effeTxt2.SetActive(true);

        secondaryClassIco.gameObject.SetActive(true);
        HOTweenTo(secondaryClassIco,0.2f,"localScale",new Vector3(1.5f,1.5f,1),false,EaseType.EaseOutSine,0.0f);
        yield return new WaitForSeconds(0.2f);
        HOTweenTo(secondaryClassIco,0.2f,"localScale",Vector3.one,false,EaseType.EaseOutSine,0.0f);

        MasterAudio.PlaySound("se-secondary-class");

        cardLight.gameObject.SetActive(true);
        // The card light turns once every 10 s and loops without end.
        HOTweenTo(cardLight,10,"rotation",new Vector3(0,0,360),true,-1,LoopType.Restart,EaseType.Linear,0.0f);

        StartCoroutine(panelFuncGenerator.StartCheckTapScreen());
    }

    void OnSkillPress()
    {
        popupText.Bind(secJobInfo.selectedJob.skillInfo.GetPopupText(),skillItem.transform,false);
        popupText.Show();
    }

    public override void AnimateOpen(Action onDone=null)
    {
        closeBtn.SetActive(false);
        confirmBtn.SetActive(false);

        // Open position; AnimateClose instead uses x = 0.2 for the centre or -2.5 to slide off to
        // the left.
        Vector3 endPos = new Vector3(1.95f,0,-2f);

        HOTween.To(transform,GameData.gameConfig.funcPanelAnimDura,
                   new TweenParms().Prop("localPosition",endPos)
                                   .OnComplete(delegate(){

            if(secJobInfo.selectedJob.level > 0)confirmBtn.SetActive(true);

            if(onDone!=null)onDone();
        }));
    }
    
    public override void AnimateClose(bool moveToCenter=true,Action onDone=null)
    {
        // The buttons stay hidden through the slide; the panel hides itself when the tween
        // completes, before onDone runs.
        closeBtn.SetActive(false);
        confirmBtn.SetActive(false);


        Vector3 endPos = moveToCenter ? new Vector3(0.2f,0,-2f) :
                                            new Vector3(-2.5f,0,-2f);

        HOTween.To(base.transform,GameData.gameConfig.funcPanelAnimDura,
                   new TweenParms().Prop("localPosition",endPos)
                                   .OnComplete(delegate(){
            Hide();

            if(onDone!=null)onDone();
        }));
    }
}
