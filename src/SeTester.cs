/*
 * Plays a test attack so its animations can be checked. The packet's targets and preface,
 * transmission and hit animations come either from a preset SkillAnimTest or from index arrays.
 * The packet is then applied and the battle's animation coroutine is awaited. A positive
 * lootTimeDuration replays the attack on that period.
 */
using System;
using System.Collections;
using UnityEngine;
using Model;


[Serializable]
public class SkillAnimTest
{
	public string name;
	public TargetChoice targetChoice;
	public bool isUseBasicAnims;

	public AnimationDesc[] preAnim;
	public AnimationDesc[] tranAnim;
	public AnimationDesc[] hitAnim;
}

public class SeTester : MonoBehaviour {

	/// <summary>
	/// Zero or less means the attack plays only once, from Start.
	/// </summary>
	public float lootTimeDuration = 0f;

	public bool isFromSKill;
	public int skillIndex = 0;
	public SkillAnimTest[] skillAnims;

	public Hero source;
	public TargetChoice targetChoice;
	public AttackPacket attackPacket;
	public AnimationDesc[] animationDesc;
	public int[] preAnimIndexs;
	public int[] tranAnimIndexs;
	public int[] hitAnimIndexs;
	public Battle battle;
	public Board board;

	bool isPlaying = false;
	float elapsed = 0f;

	public IEnumerator Play()
	{
		isPlaying = true;
		attackPacket.source = source;
		// The skill path gets targets from the board field, while the index path uses
		// Singleton<Board>.Instance.
		if (isFromSKill) {
			SkillAnimTest skill = skillAnims [skillIndex];
			attackPacket.targetChoice = skill.targetChoice;
			attackPacket.targets = board.GetTargets (source, skill.targetChoice);
			attackPacket.attack.prefaceAnims = skill.preAnim;
			attackPacket.attack.transmissionAnims = skill.tranAnim;
			attackPacket.attack.finalAnims = skill.hitAnim;
		} else {
			attackPacket.targetChoice = targetChoice;
			attackPacket.targets = Singleton<Board>.Instance.GetTargets (source, targetChoice);
			// An empty index array leaves whatever animations the packet already holds for that
			// phase.
			if(preAnimIndexs.Length > 0)
			{
				attackPacket.attack.prefaceAnims = new AnimationDesc[preAnimIndexs.Length];
				for(int i = 0; i < preAnimIndexs.Length; ++i)
				{
					// A negative index selects from GameData.data.animationCsvs by its absolute
					// value, so -3 gives animationCsvs[3]. Zero and above index the local
					// animationDesc array, so 0 always picks a local entry.
					if(preAnimIndexs[i] < 0)
					{
						attackPacket.attack.prefaceAnims[i] = GameData.data.animationCsvs[-preAnimIndexs[i]];
					}
					else
						attackPacket.attack.prefaceAnims[i] = animationDesc [ preAnimIndexs [i]];
				}
			}
			if(tranAnimIndexs.Length > 0)
			{
				attackPacket.attack.transmissionAnims = new AnimationDesc[tranAnimIndexs.Length];
				for(int i = 0; i < tranAnimIndexs.Length; ++i)
				{
					if(tranAnimIndexs[i] < 0)
					{
						attackPacket.attack.transmissionAnims[i] = GameData.data.animationCsvs[-tranAnimIndexs[i]];
					}
					else
						attackPacket.attack.transmissionAnims [i] = animationDesc [tranAnimIndexs [i]];
				}
			}
			if(hitAnimIndexs.Length > 0)
			{
				attackPacket.attack.finalAnims = new AnimationDesc[hitAnimIndexs.Length];
				for(int i = 0; i < hitAnimIndexs.Length; ++i)
				{
					if(hitAnimIndexs[i] < 0)
					{
						attackPacket.attack.finalAnims[i] = GameData.data.animationCsvs[-hitAnimIndexs[i]];
					}
					else
						attackPacket.attack.finalAnims [i] = animationDesc [hitAnimIndexs [i]];
				}
			}
		}

		attackPacket.Apply ();
		// isPlaying is cleared only after the battle animation coroutine completes.
		yield return StartCoroutine (battle.PlayAnimations ());
		isPlaying = false;
	}

	void Start()
	{
		StartCoroutine (Play ());
	}

	void Update()
	{
		if (lootTimeDuration > 0) {
			elapsed += Time.smoothDeltaTime;
			if (elapsed >= lootTimeDuration) {
				// Subtracting keeps the overshoot. With a duration of 2 and an elapsed time of
				// 2.1, the next count starts at 0.1.
				elapsed -= lootTimeDuration;
				// A replay waits for the previous play to finish, since both share attackPacket.
				if (!isPlaying) StartCoroutine (Play ());
			}

		}
	}
}
