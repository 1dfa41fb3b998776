/*
 * Plays a timed, fading overlay whose texture scrolls vertically. After Play it stays hidden for
 * startingTime, fades in over startingDelay, holds for lifeTime and fades out over endingDelay,
 * then stops, or restarts when isLooping is set. Instance returns the last component whose Awake
 * ran, and Update does nothing while LevelStatus reports waiting, which freezes both timers.
 */
using UnityEngine;

public class Speed : MonoBehaviour {
	
	public float startingTime = 1.0f;
	public float startingDelay = 1.0f;
	public float lifeTime = 2.0f;
	public float endingDelay = 1.0f;
	
	public bool isLooping;
	
	public float animationLength = 1.0f;
	
	private Renderer mRenderer;
	/// <summary>
	/// Time spent in the current phase; each phase change subtracts the phase length instead of
	/// zeroing, so overshoot carries into the next phase.
	/// </summary>
	private float mCurrentTime;
	private int mState;
	
	private static Speed mInstance;
	public static Speed Instance
	{
		get
		{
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
		// Restarting resets both timers, so calling Play mid-effect hides it and begins again from
		// the waiting phase.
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
				// Here the offset runs from 1 down to 0 each cycle, and in the other branch from 0
				// up to 1; with animationLength 1 and mTranslateTime 0.25 it is 0.75 or 0.25.
				mRenderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, Mathf.Lerp(1.0f, 0.0f, mTranslateTime / animationLength)));
			}
			else
			{
				mRenderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, Mathf.Lerp(0.0f, 1.0f, mTranslateTime / animationLength)));
			}
			
			mTranslateTime += Time.deltaTime;
			if(mTranslateTime >= animationLength)
			{
				// Subtracting keeps the remainder, so 1.1 with animationLength 1 becomes 0.1
				// rather than 0.
				mTranslateTime -= animationLength;
			}
			
			switch(mState)
			{
			case (int)STATE.WAITING_TO_START:
				if(mCurrentTime >= startingTime)
				{
					mCurrentTime -= startingTime;
					mState = (int)STATE.STARTING;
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
				// Without isLooping the effect ends and stays hidden until Play is called again.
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
			// Advanced after the switch, so each phase test sees the time accumulated up to the
			// previous frame.
			mCurrentTime += Time.deltaTime;
		}
	}
}
