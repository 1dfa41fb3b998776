/*
 * Keeps the renderer hidden for startingTime, then fades the `_Color` alpha in over startingDelay.
 * It holds full opacity for lifeTime, fades out over endingDelay and hides again. With isLooping
 * it then starts over from waiting. Each transition subtracts the time it used, so overshoot
 * carries forward. Nothing advances while the level reports it is waiting.
 */
using UnityEngine;

public class TimedFading : MonoBehaviour
{
    private enum STATE
    {
	    WAITING_TO_START,
		STARTING,
	    LIVING,
        DYING,
        ISDEAD
    }
	private Renderer mRenderer;
	
	public float startingTime = 1.0f;
	public float startingDelay = 1.0f;
	public float lifeTime = 2.0f;
	public float endingDelay = 1.0f;
	
	public bool isLooping;
	
	private float mCurrentTime;
	private int mState;
	
	// Use this for initialization
	void Awake ()
	{
		if(renderer != null)
		{
			mRenderer = renderer;
		}
		else
		{
			mRenderer = GetComponentInChildren(typeof(Renderer)) as Renderer;
		}
		
		if(mRenderer == null)
		{
			Debug.Log("TimedFading : Renderer missing");
		}
		
		// Hidden here and shown only when WAITING_TO_START ends.
		mRenderer.enabled = false;
		
		mState = (int)STATE.WAITING_TO_START;
	}
	
	void Update ()
    {
		// Returning before the clock update freezes the whole sequence while waiting.
		if (LevelStatus.Instance.IsWaiting == true) 
		{
			return;
		}
		
		Color col;
		float val;
		switch(mState)
		{
			case (int)STATE.WAITING_TO_START:
		        if(mCurrentTime >= startingTime)
		        {
					mCurrentTime-= startingTime;
		            mState = (int)STATE.STARTING;
					mRenderer.enabled = true;

					col = Color.white;
					col.a = 0;
					
					mRenderer.material.SetColor("_Color", col);
		        }
				break;
			case (int)STATE.STARTING:
				col = Color.white;
				if(mCurrentTime < startingDelay)
				{
					val = Mathf.Lerp(0, 1.0f, (mCurrentTime/startingDelay));
					col.a = val;
				}
				else
				{
					mCurrentTime-=startingDelay;
					col.a = 1.0f;
					mState = (int)STATE.LIVING;
				}
				
				mRenderer.material.SetColor("_Color", col);
				break;
			case (int)STATE.LIVING:
				if(mCurrentTime >= lifeTime)
				{
					mCurrentTime-= lifeTime;
					mState = (int)STATE.DYING;
				}
				
				break;
			case (int)STATE.DYING:
				col = Color.white;
				if(mCurrentTime < endingDelay)
				{
					val = Mathf.Lerp(1, 0, (mCurrentTime/endingDelay));
					col.a = val;
				}
				else
				{
					mCurrentTime-=endingDelay;
					col.a = 0;
					mState = (int)STATE.ISDEAD;
				}
				mRenderer.material.SetColor("_Color", col);
				break;
			case (int)STATE.ISDEAD:
				if(isLooping)
				{
					// The clock is not reset, so the time left over from the fade-out counts
					// toward the next wait.
					mState = (int)STATE.WAITING_TO_START;
				}
				mRenderer.enabled = false;
				break;
		}
		mCurrentTime+=Time.deltaTime;
    }
}
