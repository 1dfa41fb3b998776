/*
 * Switches a character between crying and idle as the Player-tagged collider enters and leaves its
 * trigger. Once the Level59Done preference is 1 it instead moves the character to a fixed spot,
 * plays the dance animation and activates panier. Start chooses the mode once, and each trigger
 * callback returns early in the dancing mode; isInZone lets each transition play only once per
 * entry or exit.
 */
using UnityEngine;

public class PulpaZone : MonoBehaviour {	
	public GameObject tears;
	private Renderer tearsRenderer;
	private bool isInZone;
	
	public GameObject panier;
	
	// Use this for initialization
	void Start () {
		tearsRenderer = tears.GetComponent<Renderer>();
		// Starts true because crying already plays, so the first entry does not replay the
		// idle-to-cry transition.
		isInZone = true;
		
		if(PlayerPrefs.GetInt("Level59Done") == 1)
		{
			tearsRenderer.enabled = false;
			transform.position = new Vector3(-260.4696f, 1.0f, 4.998344f);
			transform.rotation = Quaternion.Euler(0, 164.9998f, 0);
			animation.Stop();
			animation.Play("dance");
			panier.SetActiveRecursively(true);
		}
		else
		{
			animation.Play("cry");
			tearsRenderer.enabled = true;
			panier.SetActiveRecursively(false);
		}
	}
	
	void EnterZone()
	{
		animation.Play("idleToCry");
		animation.PlayQueued("cry");
		tearsRenderer.enabled = true;
		isInZone = true;
	}
	
	void ExitZone()
	{
		animation.Play("cryToIdle");
		animation.PlayQueued("idle");
		tearsRenderer.enabled = false;
		isInZone = false;
	}
	
	void OnTriggerEnter(Collider collider)
    {
		if(PlayerPrefs.GetInt("Level59Done") == 1)
		{
			return;
		}
        if(collider.CompareTag("Player") && !isInZone)
		{
			EnterZone();
		}
    }
	
	void OnTriggerStay(Collider collider)
    {
		if(PlayerPrefs.GetInt("Level59Done") == 1)
		{
			return;
		}
        if(collider.CompareTag("Player") && !isInZone)
		{
			EnterZone();
		}
    }
	
	void OnTriggerExit(Collider collider)
    {
		if(PlayerPrefs.GetInt("Level59Done") == 1)
		{
			return;
		}
        if(collider.CompareTag("Player") && isInZone)
		{
			ExitZone();
		}
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
