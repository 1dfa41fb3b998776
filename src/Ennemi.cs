/*
 * Reports a hit to PlayerStatus whenever a Player-tagged object collides with this object's
 * collider.
 */
using UnityEngine;


[RequireComponent( typeof(Collider) )]
public class Ennemi : MonoBehaviour
{
	public Ennemi()
	{

	}
	
	void Awake()
	{

	}

	public void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.CompareTag("Player"))
		{
			PlayerStatus.Instance.EnnemiHit();
		}
	}

	private void Update()
	{

	}
}
