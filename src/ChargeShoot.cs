/*
 * Waits chargeTime seconds, then tweens the local position over twice shootTime toward targetVec3,
 * mirrored to negative x when localScale.x is negative.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class ChargeShoot : MonoBehaviour {

	//蓄力时间
	public float chargeTime = 0f;

	//发射时间
	public float shootTime = 0f;

	/// <summary>
	/// Static, so changing it moves the target of every instance.
	/// </summary>
	public static Vector3 targetVec3 = new Vector3(12,0,0);

	void Start () {
		StartCoroutine(Apply());
	}

	IEnumerator Apply() {
		int side = 1;
		if(transform.localScale.x < 0){
			side = -1;
		}
		yield return new WaitForSeconds(chargeTime);
        HOTween.To(transform, shootTime*2, "localPosition", side * targetVec3);
	}

	void Update () {
	
	}

}
