/*
 * Calls EnterNearZone on EvilSushiManager's Instance when a collider tagged Player enters this
 * trigger, and again on every physics step while it stays inside.
 */
using UnityEngine;

public class NearFearZone : MonoBehaviour
{
	void Start ()
	{
		
	}
	
    public void OnTriggerEnter(Collider collider)
	{
		if(collider.CompareTag("Player"))
		{
			EvilSushiManager.Instance.EnterNearZone();
		}
	}
	
	public void OnTriggerStay(Collider collider)
	{
		if(collider.CompareTag("Player"))
		{
			EvilSushiManager.Instance.EnterNearZone();
		}
	}
	
	void Update ()
	{
		
	}
}
