/*
 * Handles the player falling into water: a Player-tagged collider entering this trigger marks the
 * fall and starts the splash effects.
 */
using UnityEngine;


public class DeadZone : MonoBehaviour {


	void Awake()
	{

	}

	void OnTriggerEnter(Collider currentCollider)
	{
		if(currentCollider.CompareTag("Player"))
		{
			PlayerStatus.Instance.FallInWater();
			// Gravity y is negated so a downward speed arrives positive.
			FallInWaterManager.Instance.Play(currentCollider.gameObject.transform.position, -ControllerManager.Instance.GravitySpeed.y,transform.position.y);
			Ploufplus.Instance.Play(currentCollider.gameObject.transform.position, -ControllerManager.Instance.GravitySpeed.y,transform.position.y);
			Splash.Instance.Play();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
