using UnityEngine;

/// <summary>
/// Moves a particle emitter to a point at a given height and switches emission on.
/// </summary>
public class BangParticles : MonoBehaviour {

    /// <summary>
    /// lifeTime is never assigned, so it stays 0 and emission stops on the first unpaused frame
    /// after one second of game time.
    /// </summary>
    private float startTime = 1.0f;
    private float lifeTime;

    private static BangParticles mInstance;
    public static BangParticles Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new BangParticles();
            }
            return mInstance;
        }
    }

    void Awake()
    {
        mInstance = this;

        // The emitter stays off until Emit is called.
        particleEmitter.emit = false;
    }

    public void Emit(Vector3 objectPosition, float height)
    {
        Vector3 targetPosition = objectPosition;
        targetPosition.y = height;

        transform.position = targetPosition;

        particleEmitter.emit = true;
    }

     void Update()
     {
		if (LevelStatus.Instance.IsWaiting)
			return;
         if (Time.time - startTime > lifeTime)
         {
             particleEmitter.emit = false;
         }
    }
}
