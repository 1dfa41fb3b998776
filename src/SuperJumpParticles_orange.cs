/*
 * Moves a particle emitter 0.4 units below a given point and turns emission on. Update turns it
 * off whenever game time exceeds startTime plus lifeTime, which is one second with these values,
 * unless LevelStatus is waiting.
 */
using UnityEngine;



public class SuperJumpParticles_orange : MonoBehaviour {
	private static SuperJumpParticles_orange mInstance;
	public static SuperJumpParticles_orange Instance
	{
		get
		{
			if(mInstance == null)
			{
				// Falls back to a scene search when no instance has woken yet.
				mInstance = (SuperJumpParticles_orange)FindObjectOfType(typeof(SuperJumpParticles_orange));
			}
			return mInstance;
		}
	}
	
	float lifeTime = 0.0f;
	
	void Awake()
	{
		mInstance = this;
		particleEmitter.emit = false;
	}
	
	float startTime = 1.0f;
	
	public void Emit(Vector3 newPosition)
	{
		newPosition.y -= 0.4f;
		transform.position = newPosition;
		particleEmitter.emit = true;
	}

	// Update is called once per frame
	void Update () {
		if(LevelStatus.Instance.IsWaiting)
		{
			return;
		}
		
		if(Time.time - startTime > lifeTime)
		{
			particleEmitter.emit = false;
		}
	}
}
