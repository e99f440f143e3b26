/*
 * Loads the sprite at target from Resources once per second, stores it and logs its instance ID,
 * so repeated loads of one asset can be compared.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ResourcesLoadTest : MonoBehaviour {

	public string target;
	public List<Sprite> sprites = new List<Sprite>();

	// Use this for initialization
	void Start () {
		StartCoroutine(Load());
	}
	
	IEnumerator Load () {
		while(true){

			sprites.Add(Resources.Load<Sprite>(target));

			Debug.Log(sprites[sprites.Count-1].GetInstanceID());
			yield return new WaitForSeconds(1f);
		}
	}
}
