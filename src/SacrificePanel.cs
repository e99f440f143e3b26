/*
 * Runs the hero sacrifice flow. Show fills two slots: one with the hero card and one with the
 * spirit item it yields. Confirm asks the player to confirm, and only if info.Sacrifice() succeeds
 * does it play a timed animation of the card dissolving into its spirit. The closing tap action is
 * set in Start, and set again in Show if it was cleared; it closes the effect, hides the panel and
 * sends heroPanel back to an empty card stock. The tap check starts only at the end of the
 * animation, so the tap action cannot fire while the effect is playing.
 */
using UnityEngine;

using System.Collections;
using Holoville.HOTween;
using Model;

public class SacrificePanel : Panel
{
    public SacrificeInfo info;

    public SlotItem heroItem;

    public SlotItem heroSpiritItem;
    public SlotItem effeHeroSpirit;

    public ParticleSystem effeParticleSys;
    public HeroItem effeHeroItem;
    public GameObject effeRoot;
    public SpriteRenderer cardHighlight;
    public Transform effeText;

    public HeroPanel heroPanel;

    public BFMessageBox messageBox;

    void Start()
    {
        panelFuncGenerator.tapScreenAction = () => {
            effeRoot.SetActive(false);
            Hide();
            heroPanel.Back();
            heroPanel.CreateEmptyCardStock();
        };
    }

    public override void Show()
    {
        base.Show();

        heroItem.Show(SlotInfo.GenFromHeroInfo(info.heroInfo,true,false,false,false),"Popup",true);

        var amountConfig = AmountConfig.GetInfo(string.Empty, "black",false,true,-1, 0.75f);
        // The spirit slot shows info.numberString rather than a count read from the item, styled
        // by the amount config built on the line above.
        heroSpiritItem.Show(SlotInfo.GenFromItemInfo(info.heroSpirit, true, amountConfig,info.numberString),"Popup",true);

        if(panelFuncGenerator.tapScreenAction == null)
        {
            panelFuncGenerator.tapScreenAction = () => {
                effeRoot.SetActive(false);
                Hide();
                heroPanel.Back();
                heroPanel.CreateEmptyCardStock();
            };
        }
    }

    void Confirm()
    {
        messageBox.info = 
            BFMessageBoxInfo.GetInfo(MessageBoxType.btnX2 | MessageBoxType.customAction,"Sacrifice",
                                     string.Format(Language.GetString("Sacrifice warning"),5),"Yes","No");

        // Runs only when the player accepts; a false result from Sacrifice leaves the panel as it
        // is, with no effect played.
        messageBox.action = () => {
            if(info.Sacrifice())
            {
                StartCoroutine(ShowSacrificeEffe());
            }
        };
        messageBox.Show();
    }

    void EffePrepare()
    {
        effeRoot.SetActive(true);

        // Card and caption start flattened to zero height so their tweens grow them open; the
        // caption also starts one unit below centre.
        effeHeroItem.transform.localScale = new Vector3(1.0f,0.0f,1.0f);

        effeText.transform.localScale = new Vector3(1.0f,0.0f,1.0f);
        effeText.transform.localPosition = new Vector3(0.0f,-1.0f,0.0f);
        effeText.GetComponent<TextMesh>().text = string.Format(Language.GetString("Spirit of {0} X{1}"),info.heroInfo.jobString,info.heroSpirit.quantity);

        // Highlight starts fully transparent at double size; the animation fades it in, squashes
        // it and fades it out.
        cardHighlight.color = new Color(1,1,1,0.0f);
        cardHighlight.transform.localScale = new Vector3(2.0f,2.0f,1.0f);

        effeHeroItem.heroInfo = info.heroInfo;
        effeHeroItem.Show();

        effeHeroSpirit.Show(SlotInfo.GenFromItemInfo(info.heroSpirit));
        // The spirit icon is prepared here but stays hidden until the card has vanished.
        effeHeroSpirit.gameObject.SetActive(false);
    }

    /// <summary>
    /// Timeline: the card opens in 0.2 s, particles and sound start at 0.6 s, and the highlight
    /// brightens until 1.6 s. The card then vanishes and the highlight squashes until 2.6 s, when
    /// the spirit appears as the highlight fades out by 3.6 s. The caption pops between 3.6 and 4.1
    /// s, and from 4.9 s it bobs without end.
    /// </summary>
    IEnumerator ShowSacrificeEffe()
    {
        EffePrepare();

        HOTween.To(effeHeroItem.transform,0.2f,
                   new TweenParms().Prop("localScale",Vector3.one)
                                   .Ease(EaseType.EaseOutSine));
        yield return new WaitForSeconds(0.6f);
        effeParticleSys.Play();
        MasterAudio.PlaySound("se-sacrifice");
        HOTween.To(cardHighlight, 1f,
                   new TweenParms().Prop("color",new Color(1,1,1,1))
                                   .Ease(EaseType.EaseOutSine));
        yield return new WaitForSeconds(1.0f);

        // The card is collapsed instantly, not tweened, while the bright highlight covers it.
        effeHeroItem.transform.localScale = new Vector3(1,0.0f,1);
        HOTween.To(cardHighlight.transform, 1f,
                   new TweenParms().Prop("localScale",new Vector3(1.2f,0.8f,1f))
                                   .Ease(EaseType.EaseOutSine));
        yield return new WaitForSeconds(1.0f);
        effeParticleSys.Stop();
        HOTween.To(cardHighlight, 1f,
                   new TweenParms().Prop("color",new Color(1,1,1,0))
                                   .Ease(EaseType.EaseOutSine));

        effeHeroSpirit.gameObject.SetActive(true);

        yield return new WaitForSeconds(1.0f);
        
        HOTween.To(effeText,0.2f,
                   new TweenParms().Prop("localScale",new Vector3(1.2f,1.1f,1f))
                                   .Ease(EaseType.Linear));
        yield return new WaitForSeconds(0.3f);
        HOTween.To(effeText,0.2f,
                   new TweenParms().Prop("localScale",Vector3.one)
                                   .Ease(EaseType.Linear));
        
        yield return new WaitForSeconds(1.0f);
        // Relative moves of +0.07, -0.07, +0.05 and -0.05 cancel out, so each pass brings the
        // caption back to where it began before the 1 s pause; Loops(-1) repeats this without end.
        Sequence seq = new Sequence(new SequenceParms().Loops(-1));
        seq.Append(
				   HOTween.To(effeText,0.2f,
                              new TweenParms().Prop("localPosition",new Vector3(0,0.07f,0),true)
                                              .Ease(EaseType.Linear))
				   );
        seq.Append(
                   HOTween.To(effeText,0.2f,
                              new TweenParms().Prop("localPosition",new Vector3(0,-0.07f,0),true)
                                              .Ease(EaseType.Linear))
                   );
        seq.Append(
                   HOTween.To(effeText,0.2f,
                              new TweenParms().Prop("localPosition",new Vector3(0,0.05f,0),true)
                                              .Ease(EaseType.Linear))
                   );
		seq.Append(
				   HOTween.To(effeText,0.2f,
                              new TweenParms().Prop("localPosition",new Vector3(0,-0.05f,0),true)
                                               .Ease(EaseType.Linear))
				   );
		seq.AppendInterval(1.0f);
		seq.Play();
		ManageTweenComponent(seq);

        // Only from this point can a tap close the panel.
        StartCoroutine(panelFuncGenerator.StartCheckTapScreen());
    }
}
