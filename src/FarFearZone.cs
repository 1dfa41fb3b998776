using UnityEngine;

public class FarFearZone : MonoBehaviour {	
	// Use this for initialization
	void Start () {

	}
	
	/** COLLISION **/
	
	public void OnTriggerEnter (Collider collider) {
		
		if(collider.CompareTag("Player")) {
			EvilSushiManager.Instance.EnterFarZone();
		}
		
	}
	
	/// <summary>
	/// Repeated calls are harmless because EnterFarZone only acts from IDLE.
	/// </summary>
	public void OnTriggerStay (Collider collider) {
		
		if(collider.CompareTag("Player")) {
			EvilSushiManager.Instance.EnterFarZone();
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
