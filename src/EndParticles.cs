/*
 * Turns particle emission on for 1.5 seconds after each Emit call, counting time in Update.
 */
using UnityEngine;

public class EndParticles : MonoBehaviour {
	
	private static EndParticles mInstance;
	
	public static EndParticles Instance
	{
		get {
			if (mInstance == null){
				mInstance = new EndParticles ();
			}
			return mInstance;
		}
	}

	private float time;

	void Awake () {

		// A negative time means no burst is running; Emit sets it to zero to start one.
		time = -1.0f;
		mInstance = this;

		particleEmitter.emit = false;
	}

	public void Emit(){
		time = 0.0f;
	}

	void Update()
	{
		if (time >= 0.0f) {

			time += Time.deltaTime;

			if (time < 1.5f) {
					particleEmitter.emit = true;
			}else{
				particleEmitter.emit = false;
			}
		}
	}

}
