/*
 * Plays a one-shot animated effect at a given spot, scales it by speed, fades it over the second
 * half of its clip, then hides and rewinds it. Instance is the last copy to run Awake, or the
 * first one found by search if none has.
 */
using UnityEngine;

public class Ploufplus : MonoBehaviour
{
	Renderer mRenderer;
	Animation mAnimation;
	
	void Awake()
	{
		if(renderer!=null)
			mRenderer=renderer;
		else	
			mRenderer=GetComponentInChildren(typeof(Renderer)) as Renderer;
		if(mRenderer==null)
			Debug.Log("Ploufplus : Renderer missing");
		if(animation!=null)
			mAnimation=animation;
		else	
			mAnimation=GetComponentInChildren(typeof(Animation)) as Animation;
		if(mAnimation==null)
			Debug.Log("Ploufplus : Animation missing");
		if(mAnimation[animationName]==null)
			Debug.Log("Ploufplus : Animation named \""+animationName+"\" missing");
		mInstance=this;
		mRenderer.enabled=false;
		mIsActive=false;
	}
	
	public static Ploufplus Instance
	{
		get
		{
			if(mInstance==null)
			{
				mInstance = (Ploufplus)FindObjectOfType(typeof(Ploufplus));
			}
			return mInstance;
		}
	}
	static Ploufplus mInstance;
	bool mIsActive;
	public bool IsActive
	{
		get{return mIsActive;}
	}
	
	public string animationName;
	public float objectScaleFactor=1.0f;
	public bool sameAsMainPlouf=true;
	
	void Start()
	{
		if(sameAsMainPlouf)
			objectScaleFactor=FallInWaterManager.Instance.objectScaleFactor;
	}
	
	public void Play(Vector3 objectPosition,float speed,float height)
	{
		Vector3 position=objectPosition;
		// Only y is replaced by the height, so the effect keeps the object's x and z.
		position.y=height;
		transform.position=position;
		
		Vector3 scale = Vector3.one;
		// Lerp clamps t, so speeds up to 15 give scale 1 and speeds from 85 up give
		// 2*objectScaleFactor; speed 50 with a factor of 1 gives t 0.5 and scale 1.5.
		scale*=Mathf.Lerp(1.0f,2.0f*objectScaleFactor,(speed-15.0f)/70.0f);
		transform.localScale=scale;
		
		mRenderer.enabled=true;
		mIsActive=true;
		mAnimation.Play(animationName);
		
		if(audio!=null && PlayerPrefs.GetInt("FX")==1)
		{
			audio.Play();
		}
	}
	
	void Update ()
	{
		if(LevelStatus.Instance.IsWaiting)
		{
			return;
		}
		if(mRenderer.enabled)
		{
			if(mAnimation[animationName].normalizedTime>0.5)
			{
				float currentTime = mAnimation[animationName].normalizedTime;
				// Alpha drops linearly from 1 to 0; at normalized time 0.75 it is 0.5.
				float currentAlpha = Mathf.Lerp(1.0f,0.0f,(currentTime-0.5f)*2.0f);
				
				Color color=Color.white;
				color.a=currentAlpha;
				
				mRenderer.material.SetColor("_Color", color);
			}
			else
			{
				mRenderer.material.SetColor("_Color",Color.white);
			}
			if(!mAnimation.IsPlaying(animationName))
			{
				mRenderer.enabled=false;
				mAnimation.gameObject.SampleAnimation(mAnimation[animationName].clip,0f);
				mIsActive=false;
			}
		}
	}
}
