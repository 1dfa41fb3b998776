/*
 * Places a particle emitter at a point with a fixed height and turns emission on for a short
 * window; Update switches it off once lifeTime seconds have passed since the last Emit.
 */
using UnityEngine;

public class BangParticles : MonoBehaviour {

    /// <summary>
    /// Emission stays on for lifeTime seconds of game time after each Emit.
    /// </summary>
    private float startTime = 1.0f;
    private float lifeTime = 0.35f;

    private static BangParticles mInstance;
    public static BangParticles Instance
    {
        get
        {
            if (mInstance == null)
            {
                // Falls back to a scene search when Awake has not yet run.
                mInstance = (BangParticles)FindObjectOfType(typeof(BangParticles));
            }
            return mInstance;
        }
    }

    void Awake()
    {
        mInstance = this;

        particleEmitter.emit = false;
    }

    public void Emit(Vector3 objectPosition, float height)
    {
        Vector3 targetPosition = objectPosition;
        targetPosition.y = height;

        transform.position = targetPosition;

        // Example: an Emit at Time.time 10 keeps emitting until Update sees Time.time above 10.35.
        startTime = Time.time;
        particleEmitter.emit = true;
    }

     void Update()
     {
		// Time.time keeps running while the level waits, so emission can stop on the first frame
		// after the wait ends.
		if (LevelStatus.Instance.IsWaiting)
			return;
         if (Time.time - startTime > lifeTime)
         {
             particleEmitter.emit = false;
         }
    }
}
