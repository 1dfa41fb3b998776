/*
 * Plays a sprite-sheet animation by moving the main texture's UV offset to one sheet cell per
 * frame, with an optional fade in and out of the `_Color` alpha. A state machine in Update drives
 * it, and mCurrentTime is the clock that every state shares. The machine can hold the first and
 * last frames, play the sheet backwards, and repeat for a set count. When the count runs out, the
 * renderer is left fully transparent. Start must run first, because it derives the frame duration
 * and cell size and bounds the fade times by the total visible length.
 */
using UnityEngine;

public class TextureAnimationCompletePulpa : MonoBehaviour
{
	public int uvAnimationTileX = 4; //Here you can place the number of columns of your sheet
	public int uvAnimationTileY = 4; //Here you can place the number of rows of your sheet
	/// <summary>
	/// Cells at the end of the sheet that are not played; a 4x4 sheet with 2 ignored plays 14
	/// frames.
	/// </summary>
	public int nbSpriteToIgnore;
	public float animationLength = 1.0f; //Here you can place the time your animation will take to iterate all of the frames
	/// <summary>
	/// Zero or less loops forever; a positive value is decremented at the end of each cycle, and
	/// reaching zero goes to ENDED.
	/// </summary>
	public int loopCount;
	/// <summary>
	/// Seconds to hold the first frame, with 0 for no hold; the hold includes the one ordinary
	/// frame duration that ANIMATION would give index 0 anyway.
	/// </summary>
	public float clampFirstFrame; 
	public float clampLastFrame;
	public bool reverse;
	
	/// <summary>
	/// Fade-in and fade-out durations in seconds; Start raises negatives to 0 and may shrink both
	/// to fit the visible length.
	/// </summary>
	public float fadeBeginning;
	public float fadeEnding;
	
	private Renderer mRenderer;
	private float mFrameDuration;
	private Vector2 mSize; //Size of each frame
	/// <summary>
	/// Time spent in the current state. Transitions subtract the span they consumed instead of
	/// zeroing it, so a frame's overshoot carries into the next state.
	/// </summary>
	private float mCurrentTime;
	private int mState;
	/// <summary>
	/// Progress of the fade-in; fade-out code resets it to 0 so the next pass fades in from
	/// transparent.
	/// </summary>
	private float mCurrentFadingTime;
	
	/// <summary>
	/// Flow is IDLE, then FIRST_FRAME if held, then ANIMATION and LAST_FRAME. After that it goes
	/// back to IDLE, or with reverse to BACK_ANIMATION and BACK_FIRST_FRAME and then ANIMATION
	/// again. ENDED has no exit.
	/// </summary>
	private enum ANIMATION_STATE
	{
		IDLE,
		FIRST_FRAME,
		ANIMATION, 
		LAST_FRAME,
		BACK_ANIMATION,
		BACK_FIRST_FRAME,
		ENDED
	}
	
	void Start()
	{
		mRenderer = renderer;
		if(mRenderer == null)
		{
			mRenderer = (Renderer)gameObject.GetComponentInChildren(typeof(Renderer)); 
		}
		// Seconds per played frame: a length of 1 on a 4x4 sheet with none ignored gives 1/16 =
		// 0.0625.
		mFrameDuration = animationLength / (uvAnimationTileX * uvAnimationTileY - nbSpriteToIgnore);
		// One cell as a UV fraction; 4 columns and 4 rows give 0.25 by 0.25.
		mSize = new Vector2(1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);
		mState = (int)ANIMATION_STATE.IDLE;
		
		if(clampFirstFrame < 0)
		{
			clampFirstFrame = 0;
		}
		if(clampLastFrame < 0)
		{
			clampLastFrame = 0;
		}
		
		if(fadeBeginning < 0)
		{
			fadeBeginning = 0;
		}
		
		if(fadeEnding < 0)
		{
			fadeEnding = 0;
		}
		
		// Visible length adds each hold beyond the frame it already covers: 1 + (0.5 - 0.0625) =
		// 1.4375 for a 0.5 s first hold. If both fades together exceed it, each becomes half, here
		// 0.71875.
		float length = animationLength;
		if(clampFirstFrame > 0)
		{
			length += clampFirstFrame - mFrameDuration;
		}
		
		if(clampLastFrame > 0)
		{
			length += clampLastFrame - mFrameDuration;
		}
		
		if(length < fadeBeginning + fadeEnding)
		{
			fadeBeginning = length / 2;
			fadeEnding = length / 2;
		}
	}
	
	/// <summary>
	/// Each call runs only the current state's branch and then advances the clock, so a newly
	/// entered state first acts on the next call.
	/// </summary>
	private void Update()
	{
		int index;
		int col;
		int row;
		Vector2 offset;
		switch(mState)
		{
		case (int)ANIMATION_STATE.IDLE:
			index = 0;
			col = 0;
			row = 0;
			// The first frame sits in the top row.
			offset = new Vector2(0, 1.0f - mSize.y);
			mRenderer.material.SetTextureOffset ("_MainTex", offset);
			
			// Both clocks restart here, so a forward loop drops any overshoot left over from
			// LAST_FRAME.
			mCurrentTime = 0;
			mCurrentFadingTime = 0;
			
			// Starting from zero alpha lets the fade-in ramp up without a flash of full opacity.
			if(fadeBeginning > 0)
			{
				Color color = Color.white;
				color.a = 0;
				
				mRenderer.material.SetColor("_Color", color);
			}
			
			if(clampFirstFrame > 0)
			{
				mState = (int)ANIMATION_STATE.FIRST_FRAME;
			}
			else
			{
				mState = (int)ANIMATION_STATE.ANIMATION;
			}
			break;
		case (int)ANIMATION_STATE.FIRST_FRAME:
			// The fade-in spans the hold and carries on into ANIMATION, because mCurrentFadingTime
			// is not reset on that transition.
			if(mCurrentFadingTime < fadeBeginning)
			{
				Color color = Color.white;
				float alpha = Mathf.Lerp(0, 1.0f, (mCurrentFadingTime / fadeBeginning));
				color.a = alpha;
				mCurrentFadingTime+= Time.deltaTime;
				
				mRenderer.material.SetColor("_Color", color);
			}
			index = 0;
			col = 0;
			row = 0;
			offset = new Vector2(0, 1.0f - mSize.y);
			mRenderer.material.SetTextureOffset ("_MainTex", offset);
			
			// The hold ends one frame early because ANIMATION shows index 0 for the first
			// mFrameDuration; the overshoot is kept.
			if(mCurrentTime >= clampFirstFrame - mFrameDuration)
			{
				mCurrentTime-= (clampFirstFrame - mFrameDuration);
				mState = (int)ANIMATION_STATE.ANIMATION;
			}
			break;
		case (int)ANIMATION_STATE.BACK_FIRST_FRAME:
			// Alpha follows the hold time remaining, so the image fades out toward the end of a
			// reverse cycle.
			float holdTimeLeft = clampFirstFrame - mCurrentTime;
			if(holdTimeLeft < fadeBeginning)
			{
				Color color = Color.white;
				float alpha = Mathf.Lerp(0, 1.0f, (holdTimeLeft / fadeBeginning));
				color.a = alpha;
				mCurrentFadingTime+= Time.deltaTime;
				
				mRenderer.material.SetColor("_Color", color);
			}
			index = 0;
			col = 0;
			row = 0;
			offset = new Vector2(0, 1.0f - mSize.y);
			mRenderer.material.SetTextureOffset ("_MainTex", offset);
			
			if(mCurrentTime >= clampFirstFrame - mFrameDuration)
			{
				// A finished reverse cycle counts as one loop; reaching zero jumps to ENDED before
				// the clock is adjusted.
				if(loopCount > 0)
				{
					loopCount--;
					if(loopCount == 0)
					{
						mState = (int)ANIMATION_STATE.ENDED;
						break;
					}
				}
				
				mCurrentTime-= (clampFirstFrame - mFrameDuration);
				mCurrentFadingTime = 0;
				mState = (int)ANIMATION_STATE.ANIMATION;
			}
			break;
		case (int)ANIMATION_STATE.ANIMATION:
			if(mCurrentFadingTime < fadeBeginning)
			{
				Color color = Color.white;
				float alpha = Mathf.Lerp(0, 1.0f, (mCurrentFadingTime / fadeBeginning));
				color.a = alpha;
				mCurrentFadingTime+= Time.deltaTime;
				
				mRenderer.material.SetColor("_Color", color);
			}
			
			// The frame comes from elapsed time: 0.3 s at 0.0625 s per frame is index 4, which on
			// a 4-wide sheet is column 0, row 1.
			index = (int)(mCurrentTime/mFrameDuration);
			
			// The exit check runs after drawing, so the clock can pass the last frame; the index
			// is capped at the last played cell.
			if(index >= uvAnimationTileX * uvAnimationTileY - nbSpriteToIgnore)
			{
				index = uvAnimationTileX * uvAnimationTileY -1 - nbSpriteToIgnore;
			}
			
			col = index % uvAnimationTileX;
			row = index / uvAnimationTileX;
			
			// Row 1 of a 4-row sheet gives y = 1 - 2*0.25 = 0.5. A negative y from rounding is
			// raised to 0.
			offset = new Vector2(col * mSize.x, 1.0f - (row + 1 ) * mSize.y);
			if(offset.y < 0 )
			{
				offset.y = 0;
			}
			mRenderer.material.SetTextureOffset ("_MainTex", offset);
			
			if(clampLastFrame > 0)
			{
				// The time left covers the rest of the animation plus the last-frame hold, so one
				// fade-out spans both states. This SetColor runs after the fade-in one and
				// overrides it.
				float timeLeft = animationLength - mFrameDuration - mCurrentTime + clampLastFrame;
				if(timeLeft < fadeEnding)
				{
					Color color = Color.white;
					float alpha = Mathf.Lerp(0, 1.0f, (timeLeft  / fadeEnding));
					color.a = alpha;
					
					mRenderer.material.SetColor("_Color", color);
					
					mCurrentFadingTime = 0;
				}
				
				// LAST_FRAME takes over one frame early because its hold already shows the final
				// cell.
				if(mCurrentTime >= animationLength - mFrameDuration)
				{
					mCurrentTime-= (animationLength - mFrameDuration);
					mState = (int)ANIMATION_STATE.LAST_FRAME;
				}
			}
			else
			{
				float timeLeft = animationLength - mCurrentTime;
				if(timeLeft < fadeEnding)
				{
					Color color = Color.white;
					float alpha = Mathf.Lerp(0, 1.0f, (timeLeft / fadeEnding));
					color.a = alpha;
					
					mRenderer.material.SetColor("_Color", color);
					
					mCurrentFadingTime = 0;
				}
				
				if(mCurrentTime >= animationLength)
				{
					mCurrentTime-= animationLength;
					mState = (int)ANIMATION_STATE.LAST_FRAME;
				}
			}
			break;
		case (int)ANIMATION_STATE.BACK_ANIMATION:
			// Reverse index counts down as time grows: at 0.3 s, (1 - 0.3)/0.0625 gives index 11.
			// At time 0 it would be 16 and is capped to 15.
			index = (int)((animationLength - mCurrentTime)/mFrameDuration);
			
			if(index >= uvAnimationTileX * uvAnimationTileY - nbSpriteToIgnore)
			{
				index = uvAnimationTileX * uvAnimationTileY -1 - nbSpriteToIgnore;
			}
			
			col = index % uvAnimationTileX;
			row = index / uvAnimationTileX; 
			
			offset = new Vector2(col * mSize.x, 1.0f - (row + 1 ) * mSize.y);
			if(offset.y < 0 )
			{
				offset.y = 0;
			}
			mRenderer.material.SetTextureOffset ("_MainTex", offset);
			
			// Alpha rises over fadeEnding as the reverse pass starts, mirroring the forward
			// fade-out.
			if(mCurrentFadingTime < fadeEnding)
			{
				Color color = Color.white;
				float alpha = Mathf.Lerp(0, 1.0f, (mCurrentFadingTime / fadeEnding));
				color.a = alpha;
				mCurrentFadingTime+= Time.deltaTime;
				
				mRenderer.material.SetColor("_Color", color);
			}
			
			if(clampFirstFrame > 0)
			{
				// The time left to the end of the reverse pass includes the first-frame hold, so
				// the fade-out reaches through BACK_FIRST_FRAME.
				float timeLeft = animationLength - mFrameDuration - mCurrentTime + clampFirstFrame;
				if(timeLeft < fadeBeginning)
				{
					Color color = Color.white;
					float alpha = Mathf.Lerp(0, 1.0f, (timeLeft  / fadeBeginning));
					color.a = alpha;
					
					mRenderer.material.SetColor("_Color", color);
					
					mCurrentFadingTime = 0;
				}
				if(mCurrentTime >= animationLength - mFrameDuration)
				{
					mCurrentTime-= (animationLength - mFrameDuration);
					mState = (int)ANIMATION_STATE.BACK_FIRST_FRAME;
				}
			}
			else
			{
				float timeLeft = animationLength - mCurrentTime;
				if(timeLeft < fadeBeginning)
				{
					Color color = Color.white;
					float alpha = Mathf.Lerp(0, 1.0f, (timeLeft / fadeBeginning));
					color.a = alpha;
					
					mRenderer.material.SetColor("_Color", color);
					
					mCurrentFadingTime = 0;
				}
				
				if(mCurrentTime >= animationLength - mFrameDuration)
				{
					// A loop is counted only once the full length has elapsed; in the last frame's
					// span before that, the state does not change.
					if(mCurrentTime >= animationLength && loopCount > 0)
					{
						loopCount--;
						if(loopCount == 0)
						{
							mState = (int)ANIMATION_STATE.ENDED;
							break;
						}
					}
					
					if(mCurrentTime >= animationLength)
					{
						mCurrentTime-= animationLength;
						mState = (int)ANIMATION_STATE.ANIMATION;
					}
				}
			}
			break;
		case (int)ANIMATION_STATE.LAST_FRAME:
			// The last played cell: a 4x4 sheet ignoring 2 gives index 13, column 1, row 3, offset
			// (0.25, 0).
			index = uvAnimationTileX * uvAnimationTileY - nbSpriteToIgnore - 1;
			
			col = index % uvAnimationTileX;
			row = index / uvAnimationTileX; 
			
			offset = new Vector2(col * mSize.x, 1.0f - (row + 1 ) * mSize.y);
			if(offset.y < 0 )
			{
				offset.y = 0;
			}
			mRenderer.material.SetTextureOffset ("_MainTex", offset);
			
			// When reversing, the image fades in across the hold from its start; otherwise it
			// fades out toward the hold's end.
			if(reverse)
			{
				if(mCurrentTime < fadeBeginning)
				{
					Color color = Color.white;
					float alpha = Mathf.Lerp(0, 1.0f, (mCurrentTime / fadeBeginning));
					color.a = alpha;
					
					mRenderer.material.SetColor("_Color", color);
				}
			}
			else
			{
				float timeLeft = clampLastFrame - mCurrentTime;
				if(timeLeft < fadeEnding)
				{
					Color color = Color.white;
					float alpha = Mathf.Lerp(0, 1.0f, (timeLeft / fadeEnding));
					color.a = alpha;
					
					mRenderer.material.SetColor("_Color", color);
				}
			}
			
			// Reverse carries the overshoot into BACK_ANIMATION; a forward loop restarts through
			// IDLE, which resets the time.
			if(mCurrentTime >= clampLastFrame)
			{
				if(reverse)
				{
					mState = (int)ANIMATION_STATE.BACK_ANIMATION;
					mCurrentTime-= clampLastFrame;
				}
				else
				{
					if(loopCount > 0)
					{
						loopCount--;
						if(loopCount == 0)
						{
							mState = (int)ANIMATION_STATE.ENDED;
							break;
						}
					}
					
					mState = (int)ANIMATION_STATE.IDLE;
				}
			}
			break;
		// Terminal state: the colour is rewritten to transparent on every frame, and no branch
		// leaves it.
		case (int)ANIMATION_STATE.ENDED:
		{
			Color color = Color.white;
			color.a = 0;
			
			mRenderer.material.SetColor("_Color", color);
			break;
		}
		}
		
		// The clock advances after the switch, so a state change in this call and the next call's
		// checks see the time this frame added.
		mCurrentTime += Time.deltaTime;
	}
}
