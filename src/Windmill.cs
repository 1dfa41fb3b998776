/*
 * Switches a windmill between idle and blowing phases on a timer. Each switch turns the wind
 * particles and the BlowZone's IsActive on or off together. Awake collects the animation state,
 * the emitter under the "Wind" child and the BlowZone. Start then passes blowPower into that zone.
 * Everything pauses while the level waits.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class Windmill : MonoBehaviour
{
	public float timeBetweenBlow = 1f;
	public float blowDuration = 1f;
	public float blowPower = 1f;
	
	private float mCurrentTime;
	private bool mIsBlowing;
	
	private AnimationState mWindmillAnimation;
	private ParticleEmitter mWindEmitter;
	private BlowZone mBlowZone;
	
	// Use this for initialization
	void Awake ()
	{		
		mWindmillAnimation = animation[animation.clip.name];
		
		Transform child = transform.Find("Wind");
		
		mWindEmitter = child.particleEmitter;
		if(mWindEmitter == null)
		{
			mWindEmitter = (ParticleEmitter)child.GetComponentInChildren(typeof(ParticleEmitter));
		}
		
		mWindEmitter.emit = false;
		
		mBlowZone = (BlowZone)GetComponentInChildren(typeof(BlowZone));
	}
	
	void Start()
	{
		mBlowZone.mPower = blowPower;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (LevelStatus.Instance.IsWaiting == true) 
		{
			return;
		}
		
		if(mIsBlowing)
		{
			// Speed eases toward 30 by a factor of deltaTime*10, so at 0.05 s per frame it closes
			// half the gap each frame.
			mWindmillAnimation.speed = Mathf.Lerp(mWindmillAnimation.speed, 30f, Time.deltaTime * 10f);
			if(mCurrentTime >= blowDuration)
			{
				mIsBlowing = false;
				mWindEmitter.emit = false;
				mCurrentTime = 0;
				mBlowZone.IsActive = false;
			}
		}
		else
		{
			mWindmillAnimation.speed = Mathf.Lerp(mWindmillAnimation.speed, 1.0f, Time.deltaTime * 10f);
			if(mCurrentTime >= timeBetweenBlow)
			{
				mIsBlowing = true;
				
				mWindEmitter.emit = true;
				mCurrentTime = 0;
				mBlowZone.IsActive = true;
			}
		}
		
		mCurrentTime += Time.deltaTime;
	}
}
