/*
 * Tracks a hero's temporary statuses as Status records carrying tick and removal callbacks. Stun
 * and silence also keep counters that canAction and canUseSkill read, and shields keep a running
 * total in shield. Tick runs each onTick and counts its turn down; End drops records at zero or
 * below, firing onRemove. AddStatus and End refresh host.statusAnimation, so host must be set
 * first.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class StatusManager 
{		
	public Hero host;

	private int stunCount = 0;		

	private int silentCount = 0;		
	
	public float shield = 0;

	public List<Status> list = new List<Status>();

	public bool canAction
	{
		get{ return stunCount == 0 ;}
	}

	public bool canUseSkill
	{
		get{ return silentCount == 0;}
	}

	public bool isStun
	{
		get{ return stunCount > 0 ;}
	}

	public bool isSilent
	{
		get{ return silentCount > 0 ;}
	}

	//检查是否有特定状态
	public bool CheckStatus(Status.StatusType sType)
	{
		return ( list.Exists( b => b.type == sType) );
	}

	public void AddStatus(Status.StatusType type, float turn, bool isDebuff = false)
	{
		AddStatus(new Status{ type = type, turn = turn, isDebuff = isDebuff});
	}
	
	//减少护盾，并返回超出部分的数值，没有盾会原封不动返回
	public float ReduceShield(float damage)
	{
		// Example: shields of 4 and 6 (total 10) take 5 damage. The loop removes the 4, carries 1
		// over and leaves the second at 5. Removed shields skip onRemove because the total was
		// already reduced.
		if(shield <= 0) return damage;
		shield -= damage;
		if(shield <= 0)
		{
			list.RemoveAll( b => b.type == Status.StatusType.shield);
			// A negative total is the overflow: a total of 3 hit by 5 gives -2, so 2 damage passes
			// through.
			damage = - shield;
			shield = 0;
			return damage;
		}
		else
		{
			var shields = list.FindAll( b => b.type == Status.StatusType.shield);
			int i = 0;
			while(true)
			{
				damage -= shields[i].value;
				shields[i].value = -damage;
				if(shields[i].value <= 0)
				{
					list.Remove(shields[i]);
				}
				if(damage <= 0) break;
				i++;
			}
			return 0;
		}
	}

	public void Shield(float value, float turn)
	{
		var shieldInstance = new Status{type = Status.StatusType.shield, value = value, turn = turn};
		// Subtracts the remaining value, keeping the total equal to the live shields when this one
		// expires by turn.
		shieldInstance.onRemove = delegate(){shield -= shieldInstance.value;};
		shield +=value;
		AddStatus(shieldInstance);
	}
	
	public void AddHot(float healPerTurn, float turn)
	{
		AddStatus(new Status{ type = Status.StatusType.hot, value = healPerTurn, turn = turn, onTick = delegate() {Debug.Log("hot tick");host.Heal(healPerTurn,0);}});
	}

	public void Stun(float turn)
	{
		stunCount ++;
		// The record keeps type any; overlapping stuns each add to the count, so all must expire
		// before canAction is true again.
		AddStatus(new Status{turn = turn, isDebuff = true, onRemove = delegate() {stunCount --;}});
	}

	public void Silent(float turn)
	{
		silentCount ++;
		AddStatus(new Status{turn = turn, isDebuff = true, onRemove = delegate() {silentCount --;}});

	}

	public void AddAtkIncrease(float value, int turn)
	{
		// The enhancement is applied on every tick rather than when the status is added; removal
		// cancels what the ticks added.
		int ticks = 0;
		AddStatus(new Status{ value = value, turn = turn, onTick = delegate() {
		host.GetProperty("atk").Enhance(0, value); ticks++;}, onRemove = delegate() {
		host.GetProperty("atk").CancelEnhance(0, value * ticks);}});
	}

	public void AddAtkBuff(float value, float turn)
	{
		host.GetProperty("atk").Enhance(0, value);
		Debug.LogWarning( string.Format("AddAtkBuff {0} to {1}",value,host.name));
		AddStatus(new Status{ value = value, turn = turn, onRemove = delegate() {
				host.GetProperty("atk").CancelEnhance(0, value);}});
	}

	public void BePoison(float dmgPerTurn, float turn)
	{
		if(dmgPerTurn == 0) return;
		AddStatus(new Status{type = Status.StatusType.poison, value = dmgPerTurn, turn = turn, isDebuff = true, onTick = delegate() {Debug.Log("poison tick");host.PoisonDamage(dmgPerTurn, false, 0);}});
	}

	public void Tick()
	{
		list.ForEach( b => {b.onTick(); b.turn --;});
	}

	public void End()
	{
		list.RemoveAll( 
			(Status b) =>{
				if(b.turn <= 0) {b.onRemove(); return true;}
				else return false;
			} 
		);
		host.statusAnimation.UpdateStatuses();
	}

	public void AddStatus(Status sts)
	{
		list.Add(sts);
		host.statusAnimation.UpdateStatuses();
	}

}
