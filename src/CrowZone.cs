/*
 * Makes the crow play its flyAway animation the first time a Player-tagged collider enters or
 * stays in this trigger; isInZone keeps later trigger calls from restarting it.
 */
using UnityEngine;

public class CrowZone : MonoBehaviour {

	private bool isInZone;

	// Use this for initialization
	void Start () {
		isInZone = false;
	}

	private void EnterZone () {
		animation.Play ("flyAway");
		isInZone = true;
	}

	private void ExitZone () {
		animation.Play ("stand");
		isInZone = false;
	}

	/** COLLISION **/

	public void OnTriggerEnter (Collider collider) {
		
		if(collider.CompareTag("Player") && !isInZone) {
			EnterZone();
		}
		
	}

	public void OnTriggerStay (Collider collider) {
		
		if(collider.CompareTag("Player") && !isInZone) {
			EnterZone();
		}
		
	}

}
