/*
 * Shows and animates a hero's status icons from its StatusManager. Awake builds one endlessly
 * looping HOTween sequence for each animated icon. UpdateStatuses turns each condition into a
 * PlayStatus call. That call either shows the icon and plays its sequence, or hides the icon and
 * rewinds the sequence; icons with a null sequence are only shown or hidden. OnDisable rewinds
 * sequences and hides icons so nothing stays lit while the component is inactive.
 */
using UnityEngine;
using Holoville.HOTween;

public class StatusAnimation : MonoBehaviour {

	public Hero host;

	public GameObject StatusShoot;
	public GameObject StatusPatalysis;
	public GameObject StatusAtkUp;
	public GameObject StatusAtkDown;
	public GameObject StatusDefUp;
	public GameObject StatusDefDown;
	public GameObject StatusSilence;
	public GameObject StatusBlood;
	public GameObject StatusPoison;
	public GameObject StatusHeal;
	public GameObject StatusFire;
	public GameObject StatusStun;
	public GameObject StatusInjure;
	public GameObject StatusBloodThirsty;
	public GameObject StatusAura;

	Sequence animaShoot;
	Sequence animaPatalysis; //电击
	Sequence animaAtkUp;
	Sequence animaAtkDown;
	
	Sequence animaDefUp;
	Sequence animaDefDown;
	Sequence animaBloodTarget; //发红
	Sequence animaPoisonTarget; //发绿
	Sequence animaSilence; //闪烁
	Sequence animaInjure;
	Sequence animaAura;
	Sequence animaBloodthirsty;

	/// <summary>
	/// Read through host on every access, so it always reflects the StatusManager the hero
	/// currently holds.
	/// </summary>
	public StatusManager sm
	{
		get { 
			return host.status; 
		}
	}
	
	/// <summary>
	/// Every flag is recomputed from scratch, but only icons whose state changed are toggled. Stat
	/// icons compare a current value with its initial one, e.g. atk above initial lights
	/// StatusAtkUp. The defence-up icon also lights for a shield status even when def and res are
	/// unchanged.
	/// </summary>
	public void UpdateStatuses()
	{	 
		PlayStatus(sm.isStun,StatusStun,null);
		PlayStatus(sm.isSilent,StatusSilence,animaSilence);
		PlayStatus(sm.CheckStatus(Status.StatusType.poison),StatusPoison,animaPoisonTarget);
		PlayStatus(sm.CheckStatus(Status.StatusType.hot),StatusHeal,null);
		PlayStatus(sm.host.atk > sm.host.atk.initial,StatusAtkUp,animaAtkUp);
		PlayStatus(sm.host.atk < sm.host.atk.initial,StatusAtkDown,animaAtkDown);
		PlayStatus(sm.host.def > sm.host.def.initial || sm.host.res > sm.host.res.initial || sm.CheckStatus(Status.StatusType.shield),StatusDefUp,animaDefUp);
		PlayStatus(sm.host.def < sm.host.def.initial || sm.host.res < sm.host.res.initial,StatusDefDown,animaDefDown);
		PlayStatus(sm.host.beHealRate < sm.host.beHealRate.initial,StatusInjure,animaInjure);

		PlayStatus(sm.host.drains > sm.host.drains.initial,StatusBloodThirsty,animaBloodthirsty);
		PlayStatus(sm.CheckStatus(Status.StatusType.aura),StatusAura,animaAura);
	}

	/// <summary>
	/// An icon that is already active is left alone, so its running sequence keeps its phase
	/// instead of restarting on every update.
	/// </summary>
	public void PlayStatus(bool play, GameObject go,Sequence seq)
	{
		if(!play)
		{
			StopStatus(go,seq);
			return;
		}
		else if(!go.activeSelf)
		{
			go.SetActive(true);
			if(seq != null) seq.Play();
		}
	}

	/// <summary>
	/// Rewinding restores the sequence's start values, so the icon's colour or position is reset
	/// before it is shown again.
	/// </summary>
	public void StopStatus(GameObject go,Sequence seq)
	{
		if(go.activeSelf)
		{
			go.SetActive(false);
			if(seq != null) seq.Rewind();
		}
	}

	/// <summary>
	/// Every sequence loops forever (-1 loops, Restart). The Inspector icons and host.anim must be
	/// assigned before Awake, since each tween captures its target here.
	/// </summary>
	void Awake()
	{		
		animaShoot = new Sequence( new SequenceParms().Loops( -1, LoopType.Restart ) );
		animaShoot.Append( HOTween.To( StatusShoot.renderer,0.5f, "color" , new Color(1,0,0,0) ) );
		animaShoot.AppendInterval( .5f );
		animaShoot.Append( HOTween.To( StatusShoot.renderer,0.5f, "color" , new Color(1,0,0,1) ) );
		animaShoot.AppendInterval( .5f );

		// The final true makes each move relative: -0.05, +0.05, +0.05 and -0.05 on x sum to zero,
		// so the icon shakes and ends where it began, then rests 1 s.
		animaPatalysis = new Sequence( new SequenceParms().Loops( -1, LoopType.Restart ) );
		animaPatalysis.Append( HOTween.To( StatusPatalysis.transform,0.07f, "localPosition" , new Vector3(-0.05f,0,0) , true) );
		animaPatalysis.Append( HOTween.To( StatusPatalysis.transform,0.07f, "localPosition" , new Vector3(0.05f,0,0), true ) );
		animaPatalysis.Append( HOTween.To( StatusPatalysis.transform,0.07f, "localPosition" , new Vector3(0.05f,0,0), true ) );
		animaPatalysis.Append( HOTween.To( StatusPatalysis.transform,0.07f, "localPosition" , new Vector3(-0.05f,0,0), true ) );
		animaPatalysis.AppendInterval( 1 );

		animaAtkUp = new Sequence( new SequenceParms().Loops( -1, LoopType.Restart ) );
		// A relative rise of 0.3 in 0.2 s, a 0.5 s hold, a 0.5 s fade to alpha 0 and a 0.5 s gap
		// give 1.7 s per loop.
		animaAtkUp.Append( HOTween.To( StatusAtkUp.transform,0.2f, "localPosition" , new Vector3(0,0.3f,0) , true) );
		animaAtkUp.AppendInterval( .5f );
		animaAtkUp.Append( HOTween.To( StatusAtkUp.renderer,0.5f, "color" , new Color(1,1,1,0)));
		animaAtkUp.AppendInterval( .5f );

		animaAtkDown = new Sequence( new SequenceParms().Loops( -1, LoopType.Restart ) );
		// Same timing as the attack-up icon, moving down instead.
		animaAtkDown.Append( HOTween.To( StatusAtkDown.transform,0.2f, "localPosition" , new Vector3(0,-0.3f,0) , true) );
		animaAtkDown.AppendInterval( .5f );
		animaAtkDown.Append( HOTween.To( StatusAtkDown.renderer,0.5f, "color" , new Color(1,1,1,0)));
		animaAtkDown.AppendInterval( .5f );

		animaDefUp = new Sequence( new SequenceParms().Loops( -1, LoopType.Restart ) );
		animaDefUp.Append( HOTween.To( StatusDefUp.transform,0.2f, "localPosition" , new Vector3(0,0.3f,0) , true) );
		animaDefUp.AppendInterval( .5f );
		animaDefUp.Append( HOTween.To( StatusDefUp.renderer,0.5f, "color" , new Color(1,1,1,0)));
		animaDefUp.AppendInterval( .5f );

		animaDefDown = new Sequence( new SequenceParms().Loops( -1, LoopType.Restart ) );
		animaDefDown.Append( HOTween.To( StatusDefDown.transform,0.2f, "localPosition" , new Vector3(0,-0.3f,0) , true) );
		animaDefDown.AppendInterval( .5f );
		animaDefDown.Append( HOTween.To( StatusDefDown.renderer,0.5f, "color" , new Color(1,1,1,0)));
		animaDefDown.AppendInterval( .5f );

		animaBloodTarget = new Sequence( new SequenceParms().Loops( -1, LoopType.Restart ) );
		// Tints the hero sprite itself rather than an icon: 0.5 s toward red, a 0.3 s hold, 0.5 s
		// back to white, then 0.6 s rest.
		animaBloodTarget.Append( HOTween.To( host.anim.tk2d_hero,0.5f, "color" , new Color(1,0.5f,0.5f,1.0f)));
		animaBloodTarget.AppendInterval( .3f );
		animaBloodTarget.Append( HOTween.To( host.anim.tk2d_hero,0.5f, "color" , new Color(1,1,1,1f)));
		animaBloodTarget.AppendInterval( .6f );

		animaPoisonTarget = new Sequence( new SequenceParms().Loops( -1, LoopType.Restart ) );
		animaPoisonTarget.Append( HOTween.To( host.anim.tk2d_hero,0.5f, "color" , new Color(0.2f,1,0.2f,1.0f)));
		animaPoisonTarget.AppendInterval( .3f );
		animaPoisonTarget.Append( HOTween.To( host.anim.tk2d_hero,0.5f, "color" , new Color(1,1,1,1f)));
		animaPoisonTarget.AppendInterval( .6f );

		animaSilence = new Sequence( new SequenceParms().Loops( -1, LoopType.Restart ) );
		animaSilence.Append( HOTween.To( StatusSilence.renderer,0.35f, "color" , new Color(1,1,1,0)));
		animaSilence.AppendInterval( .35f );
		animaSilence.Append( HOTween.To( StatusSilence.renderer,0.35f, "color" , new Color(1,1,1,1)));
		animaSilence.AppendInterval( .35f );

		animaAura = new Sequence( new SequenceParms().Loops( -1, LoopType.Restart ) );
		// Relative alpha changes of -0.7 then +0.7 cancel out, so the aura dims and returns to its
		// starting opacity every 1.2 s.
		animaAura.Append( HOTween.To( StatusAura.renderer,0.6f, "color" , new Color(0,0,0,-0.7f) ,true) );
		animaAura.Append( HOTween.To( StatusAura.renderer,0.6f, "color" , new Color(0,0,0,0.7f),true));
		
		animaInjure = new Sequence( new SequenceParms().Loops( -1, LoopType.Restart ) );
		// Alpha drops by 1 and returns over 1.2 s. Meanwhile the rotation inserted at time 0 turns
		// the icon -180 degrees over 2 s, making each loop 2 s long.
		animaInjure.Append( HOTween.To( StatusInjure.renderer,0.6f, "color" , new Color(0,0,0,-1f) ,true) );
		animaInjure.Append( HOTween.To( StatusInjure.renderer,0.6f, "color" , new Color(0,0,0,1f),true));
		animaInjure.Insert(0, HOTween.To( StatusInjure.transform,2f, "localRotation" , new Vector3(0,0,-180) ,true));

		animaBloodthirsty = new Sequence( new SequenceParms().Loops( -1, LoopType.Restart ) );
		// Tweens sharedMaterial, so the texture scroll of 3 units over 3 s shows on every renderer
		// sharing this material.
		animaBloodthirsty.Append( HOTween.To( StatusBloodThirsty.renderer.sharedMaterial,3f, "mainTextureOffset" , new Vector2(3,0) ,true));
	}

	void OnDisable()
	{
		//常驻状态取消
		animaShoot.Rewind();
		animaPatalysis.Rewind();
		animaAtkUp.Rewind();
		animaAtkDown.Rewind();
		animaDefUp.Rewind();
		animaDefDown.Rewind();
		animaBloodTarget.Rewind();
		animaPoisonTarget.Rewind();
		animaSilence.Rewind();
		animaInjure.Rewind();
		animaAura.Rewind();
		animaBloodthirsty.Rewind();
		StatusShoot.SetActive(false);
		StatusPatalysis.SetActive(false);
		StatusAtkUp.SetActive(false);
		StatusAtkDown.SetActive(false);
		StatusDefUp.SetActive(false);
		StatusDefDown.SetActive(false);
		StatusSilence.SetActive(false);
		StatusBlood.SetActive(false);
		StatusPoison.SetActive(false);
		StatusHeal.SetActive(false);
		StatusFire.SetActive(false);
		StatusStun.SetActive(false);
		StatusInjure.SetActive(false);
		StatusAura.SetActive(false);
		StatusBloodThirsty.SetActive(false);
	}
}
