/*
 * Shows a hero's power-up screen: base and bonus stat rows in two grid windows, the three
 * equipment pieces with power against max next to their powered-up versions, and the current and
 * next power level. Refresh runs on Show and whenever the hero raises onDetailChange, through the
 * delegates added and removed here. Confirming either powers the hero up and plays a
 * bounce-and-shine effect, or explains why it can't. The tap after the effect hides the panel.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using Holoville.HOTween;

public class PowerUp : UIGridWindowContainer {
    public HeroInfo heroInfo;

    public TextMesh warning;
    public GameObject effeRoot;
    public HeroItem heroItem;
    public TextMesh[] tms;
    public SlotItem[] slotItems;
    public Transform powerTxt1;
    public Transform cardLight;
    public Animator cardShining;
    public HeroItem effeHeroItem;
    public BFMessageBox messageBox;
    PowerUpInfo pui;

    public override void Show () {
        base.Show();

        // Taken once per Show; later Refresh calls from onDetailChange reuse this same object.
        pui = heroInfo.GetPowerUpInfo();

        Refresh();
        // Installed only when no tap action is set yet, so an existing one is kept.
        if(panelFuncGenerator.tapScreenAction == null){
            panelFuncGenerator.tapScreenAction = delegate {
                effeRoot.SetActive(false);
                Hide();
            };
        }
    }
    
    protected override void AddDelegate(){
        base.AddDelegate();
        heroInfo.onDetailChange += Refresh;
    }
    
    protected override void RemoveDelegate(){
        base.RemoveDelegate();
        heroInfo.onDetailChange -= Refresh;
    }
    
    private void Refresh(){
        heroItem.heroInfo = heroInfo;
        heroItem.Show();
        heroItem.SetSortingLayer("Powerup", true);

        // Grid 0 lists base properties and grid 1 the power properties; each row is filled in
        // OnItemUpdate.
        RefreshGw(0,pui.properties.Count);
        RefreshGw(1,pui.powerProperties.Count);
    
        // Needs at least three equipments, six slot items and eight text meshes. Indices 0 to 2
        // hold current gear, 3 to 5 the powered-up gear, 6 the current power and 7 the next power.
        for(int i = 0; i < 3; i++){
		
            var ei = heroInfo.equipments[i];
		
            //hero info
            bool addPower = ei.power < ei.maxPower;
            SlotInfo slotInfo =	SlotInfo.GenFromEquipInfo(ei, false, addPower);
            slotItems[i].slotInfo = slotInfo;
            slotItems[i].Show();
            tms[i].text = string.Format("{0}/{1}",ei.power, ei.maxPower);
            tms[i].color = (ei.power < ei.maxPower)? Color.red : Color.black;

		
            //bonus info
            var powerUpEi = ei.PowerUpEquipmentInfo();
            slotItems[i+3].slotInfo = SlotInfo.GenFromEquipInfo(powerUpEi,false,false);
            slotItems[i+3].Show();
            tms[i+3].text = string.Format("{0}/{1}",0, powerUpEi.maxPower);
	
        }
		
	
        tms[6].text = heroInfo.power.ToString();
        tms[7].text = string.Format("{0}",heroInfo.power+1);
		
        //warning if have
        warning.gameObject.SetActive(!heroInfo.CanPowerUp);
        warning.text = heroInfo.cantPowerupString; 
		
		

    }

    /// <summary>
    /// Background striping follows the row index: even rows get a background. Only rows in the
    /// second grid are drawn green.
    /// </summary>
    protected override void OnItemUpdate(Transform t, int index, UIGridWindow gw){
        var dsb = t.GetComponent<DetailStatusBar>();

        if(gw == gws[0]){
            dsb.data = pui.properties[index];
        }
        else{
            dsb.data = pui.powerProperties[index];
        }

        dsb.showBg = index %2 == 0;
        dsb.showGreen = gw == gws[1];
        dsb.Show();
    }

    /// <summary>
    /// PowerUp runs before the effect starts. On failure, a one-button box shows the hero's reason.
    /// </summary>
    void confirm(){
        if(heroInfo.CanPowerUp){
            heroInfo.PowerUp();
            StartCoroutine(ShowPowerupEffe());
        }else{
            messageBox.info = BFMessageBoxInfo.GetInfo(Model.MessageBoxType.btnX1,
                                                       "Warning",
                                                       heroInfo.cantPowerupString,
                                                       "OK", "No");
            messageBox.Show();
        }
    }

    void EffePrepare(){
        effeRoot.SetActive(true);
        powerTxt1.localScale = Vector3.zero;
        powerTxt1.localPosition = new Vector3(0.65f, -1.5f, -1);
        // Read after PowerUp has already run in confirm, so it shows the hero's power after the
        // power-up.
        powerTxt1.GetComponent<TextMesh>().text = string.Format("+{0}",heroInfo.power);
        cardShining.gameObject.SetActive(false);
        cardShining.enabled = false;
        effeHeroItem.heroInfo = heroInfo;
        effeHeroItem.Show();
    }

    /// <summary>
    /// Timeline: the power text pops to 2.2x in 0.4s, then after 0.5s shrinks back to 1 in 0.2s.
    /// The card light spins endlessly with a 10s period. After 0.5s more the shine animator is
    /// switched on and the endless bounce starts, and the tap check is armed with no delay.
    /// </summary>
    IEnumerator ShowPowerupEffe(){
        EffePrepare();
        MasterAudio.PlaySound("se-evolve2");

        HOTween.To(powerTxt1, 0.4f, "localScale", new Vector3(2.2f,2.2f,1));
        yield return new WaitForSeconds(0.5f);
        HOTween.To(powerTxt1, 0.2f, "localScale", Vector3.one);
        //转旋转光圈
        var tw = HOTween.To(cardLight, 10, 
                         new TweenParms()
                                   .Prop("localRotation", new Vector3(0, 0, 360))
                                   .Loops(-1, LoopType.Restart)
                                   .Ease(EaseType.Linear)
                   );
        ManageTweenComponent(tw);

        yield return new WaitForSeconds(0.5f);
        cardShining.gameObject.SetActive(true);
        cardShining.enabled = true;

        //弹跳

        var seq = new Sequence(new SequenceParms().Loops(-1));
        seq.Append(HOTween.To(powerTxt1, 0.2f,
                              new TweenParms()
                                     .Prop("localPosition",
                                           new Vector3(0,+0.07f,0), true)
                                     .Ease(EaseType.Linear)

                              ));
        seq.Append(HOTween.To(powerTxt1, 0.2f,
                              new TweenParms()
                                     .Prop("localPosition",
                                           new Vector3(0,-0.07f,0), true)
                                     .Ease(EaseType.Linear)
                              ));
        seq.Append(HOTween.To(powerTxt1, 0.2f,
                              new TweenParms()
                                     .Prop("localPosition",
                                           new Vector3(0,+0.05f,0), true)
                                     .Ease(EaseType.Linear)
                              ));
        seq.Append(HOTween.To(powerTxt1, 0.2f,
                              new TweenParms()
                                     .Prop("localPosition",
                                           new Vector3(0,-0.05f,0), true)
                                     .Ease(EaseType.Linear)
                              ));

        seq.AppendInterval(1);
        seq.Play();
        ManageTweenComponent(seq);
        StartCoroutine(panelFuncGenerator.StartCheckTapScreen(0));
    }
	

}
