/*
 * Starts two tweens at the same time: one scales the object to 3 with x flipped when it starts
 * right of x = 0, the other moves it to x = pX on the opposite side.
 */
using UnityEngine;
using Holoville.HOTween;

public class FrontScale : MonoBehaviour {

	public float scaleTime = 1f;
	public float speedTime = 3f;
	public float pX = 1.5f;
	// Use this for initialization
	void Start () {
		int sign = 1;
		if(transform.position.x > 0){
			sign = -1;
		}
        HOTween.To(transform, scaleTime, "localScale", new Vector3(sign * 3f, 3f, 1f));
        // The duration is distance over speed, 1.5 / 3 = 0.5 seconds by default.
        HOTween.To(transform, pX/speedTime, "position", new Vector3(pX * sign, transform.position.y, transform.position.z));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
