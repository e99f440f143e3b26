/*
 * Plain record for one timed effect. The callbacks default to empty delegates, so Tick and End can
 * call them without null checks.
 */
using UnityEngine;

[System.Serializable]
public class Status  {

	public Status()
	{
	}

	public enum StatusType
	{
		any, //0
		hot,
		poison,
		shield,
		injury,
		atkUp,
		resDown, //6
		drain,
		aura
	}

	public StatusType type;
	public System.Action onRemove = delegate() {};
	public System.Action onTick = delegate() {};
	public float value;
	public float turn;
	public bool isDebuff;

}
