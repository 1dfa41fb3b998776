/*
 * Starts the main animation and returns the configured jump factor to the caller.
 */
using UnityEngine;

public class BigJumper : MonoBehaviour {

    public Animation mMainAnimation;

	public Vector3 jumpFactor;

	public Vector3 Play()
	{
		mMainAnimation.Play();
		return jumpFactor;
	}
}
