/*
 * Trigger volume that applies jumpFactor to the player on entry and again on every physics step
 * the player stays inside, and calls ExitJump when the player leaves.
 */
using UnityEngine;

public class JumpZone : MonoBehaviour 
{
    public Vector3 jumpFactor;
	// Use this for initialization
	void Start () 
    {
	}

    void OnTriggerEnter(Collider currentCollider)
    {
        if (currentCollider.CompareTag("Player"))
        {
            PlayerStatus.Instance.Jump(jumpFactor);
        }
    }

    void OnTriggerExit(Collider currentCollider)
    {
        if (currentCollider.CompareTag("Player"))
        {
            PlayerStatus.Instance.ExitJump();
        }
    }

    void OnTriggerStay(Collider currentCollider)
    {
        if (currentCollider.CompareTag("Player"))
        {
            PlayerStatus.Instance.Jump(jumpFactor);
        }
    }
}
