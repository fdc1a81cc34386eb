/*
 * While a Goat-tagged collider stays in this trigger it loses 10 HP at once and then every second;
 * leaving stops every coroutine on this component, which ends the damage loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Lava : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider other) {
		if(other.tag.CompareTo("Goat") == 0){
			SoundManager.instance.PlayLavaLoop();
			StartCoroutine(Damage(other));
		}
	}
	void OnTriggerExit(Collider other) {
		if(other.tag.CompareTo("Goat") == 0)
			StopAllCoroutines();
	}

	IEnumerator Damage(Collider other)
	{
		while(true)
		{
			other.GetComponent<GoatController>().HP -= 10;
			yield return new WaitForSeconds(1);
		}
	}
}
