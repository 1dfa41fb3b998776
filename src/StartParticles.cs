/*
 * Emits particles in a short burst: time stays at -1 while idle, Emit sets it to 0, and Update
 * keeps the emitter on until 0.35 seconds have passed, then switches it off.
 */
using UnityEngine;

public class StartParticles : MonoBehaviour {
	private static StartParticles mInstance;
	public static StartParticles Instance
	{
		get
		{
			if(mInstance == null)
			{
				mInstance = new StartParticles();
			}
			return mInstance;
		}
	}
	
	float time = 0.0f;
	
	void Awake()
	{
		time = -1.0f;
		mInstance = this;
		particleEmitter.emit = false;
	}
	
	public void Emit()
	{
		time = 0.0f;
	}

	// Update is called once per frame
	void Update () {
		if(time >= 0)
		{
			time += Time.deltaTime;
			if(time >= 0.0001f)
			{
				if(time < 0.35f)
				{
					particleEmitter.emit = true;
				}
				else
				{
					particleEmitter.emit = false;
				}
			}
		}
	}
}
