/*
 * Drives the same timed overlay as a separate component. After Play it is hidden for startingTime,
 * its alpha rises over startingDelay, stays full for lifeTime and falls over endingDelay, then it
 * ends or repeats with isLooping, while the texture scrolls vertically every animationLength
 * seconds. Instance gives the last awakened component, or searches the scene when none has woken,
 * and a waiting LevelStatus pauses Update and its timers.
 */
using UnityEngine;

public class Speed2 : MonoBehaviour {
	
	public float startingTime = 1.0f;
	public float startingDelay = 1.0f;
	public float lifeTime = 2.0f;
	public float endingDelay = 1.0f;
	
	public bool isLooping;
	
	public float animationLength = 1.0f;
	
	private Renderer mRenderer;
	/// <summary>
	/// Seconds in the current phase; transitions subtract the finished phase's length, carrying any
	/// overshoot forward.
	/// </summary>
	private float mCurrentTime;
	private int mState;
	
	private static Speed2 mInstance;
	public static Speed2 Instance
	{
		get
		{
			// When no Speed2 has woken yet, the scene's one is looked up.
			if(mInstance == null)
			{
				mInstance = (Speed2)FindObjectOfType(typeof(Speed2));
			}
			return mInstance;
		}
	}
	
	private enum STATE
	{
		WAITING_TO_START,
		STARTING,
		LIVING,
		DYING,
		ISDEAD,
	}
	
	private bool mIsActive;
	public bool IsActive
	{
		get
		{
			return mIsActive;
		}
	}
	
	private float mTranslateTime;
	public bool changeWay;
	
	void Awake()
	{
		if(renderer != null)
		{
			mRenderer = renderer;
		}
		else
		{
			mRenderer = (Renderer)GetComponentInChildren(typeof(Renderer));
		}
		if(mRenderer == null)
		{
			Debug.Log("speed : Renderer missing");
		}
		
		mInstance = this;
		mRenderer.enabled = false;
		mIsActive = false;
	}
	
	public void Play()
	{
		mRenderer.enabled = false;
		mIsActive = true;
		mCurrentTime = 0.0f;
		mTranslateTime = 0.0f;
		// Every Play starts over from the hidden waiting phase, even if the effect was running.
		mState = (int)STATE.WAITING_TO_START;
	}
	
	// Update is called once per frame
	void Update () {
		if(LevelStatus.Instance.IsWaiting)
		{
			return;
		}
		
		if(mIsActive)
		{
			if(changeWay)
			{
				mRenderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, Mathf.Lerp(1.0f, 0.0f, mTranslateTime / animationLength)));
			}
			else
			{
				mRenderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, Mathf.Lerp(0.0f, 1.0f, mTranslateTime / animationLength)));
			}
			
			mTranslateTime += Time.deltaTime;
			// Wraps the scroll timer by subtracting, so overshoot past animationLength is kept.
			if(mTranslateTime >= animationLength)
			{
				mTranslateTime -= animationLength;
			}
			
			switch(mState)
			{
			case (int)STATE.WAITING_TO_START:
				if(mCurrentTime >= startingTime)
				{
					mCurrentTime -= startingTime;
					mState = (int)STATE.STARTING;
					// The renderer is shown with alpha 0 so the fade-in starts from transparent.
					mRenderer.enabled = true;
					Color newColor = Color.white;
					newColor.a = 0.0f;
					mRenderer.material.SetColor("_Color", newColor);
				}
				break;
			case (int)STATE.STARTING:
				Color c = Color.white;
				if(mCurrentTime < startingDelay)
				{
					// Example: startingDelay 0.5 and mCurrentTime 0.2 give alpha 0.4.
					float f = Mathf.Lerp(0.0f, 1.0f, mCurrentTime / startingDelay);
					c.a = f;
				}
				else
				{
					mCurrentTime -= startingDelay;
					c.a = 1.0f;
					mState = (int)STATE.LIVING;
				}
				mRenderer.material.SetColor("_Color", c);
				break;
			case (int)STATE.LIVING:
				if(mCurrentTime >= lifeTime)
				{
					mCurrentTime -= lifeTime;
					mState = (int)STATE.DYING;
				}
				break;
			case (int)STATE.DYING:
				Color c1 = Color.white;
				if(mCurrentTime < endingDelay)
				{
					// Example: endingDelay 1 and mCurrentTime 0.25 give alpha 0.75.
					float f1 = Mathf.Lerp(1.0f, 0.0f, mCurrentTime / endingDelay);
					c1.a = f1;
				}
				else
				{
					mCurrentTime -= endingDelay;
					c1.a = 0.0f;
					mState = (int)STATE.ISDEAD;
				}
				mRenderer.material.SetColor("_Color", c1);
				break;
			case (int)STATE.ISDEAD:
				// With isLooping the cycle restarts from the waiting delay; otherwise the effect
				// ends and stays hidden.
				if(isLooping)
				{
					mState = (int)STATE.WAITING_TO_START;
				}
				else
				{
					mIsActive = false;
				}
				mRenderer.enabled = false;
			break;
			}
			// Incremented last, so the phase checks above use the time as of the previous frame.
			mCurrentTime += Time.deltaTime;
		}
	}
}
