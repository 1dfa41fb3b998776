/*
 * Plays a sprite-sheet animation by moving the main texture's UV offset to one cell per frame. A
 * state machine in Update drives it, with mCurrentTime as the shared clock. Boolean flags turn
 * holds on the first and last frames on or off, with their lengths set separately. A reverse flag
 * plays the sheet back after the last frame, and loopCount limits the number of cycles. The
 * renderer starts hidden, is shown when play begins, and is hidden again when the loop count runs
 * out.
 */
using UnityEngine;

public class TextureAnimationLoopClampReverse : MonoBehaviour
{
	public int uvAnimationTileX = 4; //Here you can place the number of columns of your sheet
	public int uvAnimationTileY = 4; //Here you can place the number of rows of your sheet
	public int nbSpriteToIgnore;
	public float animationLength = 1.0f; //Here you can place the time your animation will take to iterate all of the frames
	public int loopCount;
	public bool clampFirstFrame;
	/// <summary>
	/// Hold length in seconds, used only when clampFirstFrame is set; it includes one ordinary
	/// frame duration.
	/// </summary>
	public float clampFirstFrameLength; 
	public bool clampLastFrame;
	public float clampLastFrameLength;
	public bool reverse;
	
	private Renderer mRenderer;
	private float mFrameDuration;
	private Vector2 mSize; //Size of each frame
	/// <summary>
	/// Time in the current state; transitions subtract the span they used, so the overshoot carries
	/// into the next state.
	/// </summary>
	private float mCurrentTime;
	private int mState;
	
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
		mFrameDuration = animationLength / (uvAnimationTileX * uvAnimationTileY - nbSpriteToIgnore);
		mSize = new Vector2(1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);
		// The renderer stays hidden until the first Update runs IDLE.
		mRenderer.enabled = false;
		mState = (int)ANIMATION_STATE.IDLE;
	}
	
	private void Update()
	{
		int index;
		int col;
		int row;
		Vector2 offset;
		
		switch(mState)
		{
			case (int)ANIMATION_STATE.IDLE:
				// IDLE is also re-entered after every forward cycle, which drops that cycle's
				// overshoot.
				mCurrentTime = 0;
				mRenderer.enabled = true;
				if(clampFirstFrame)
				{
					mState = (int)ANIMATION_STATE.FIRST_FRAME;
				}
				else
				{
					mState = (int)ANIMATION_STATE.ANIMATION;
				}
				break;
			case (int)ANIMATION_STATE.FIRST_FRAME:
			index = 0;
			col = 0;
			row = 0;
			offset = new Vector2(0, 1.0f - mSize.y);
			mRenderer.material.SetTextureOffset ("_MainTex", offset);
			// The hold ends one frame early because ANIMATION shows index 0 for its first
			// mFrameDuration.
			if(mCurrentTime >= clampFirstFrameLength - mFrameDuration)
			{
				mCurrentTime-= clampFirstFrameLength - mFrameDuration;
				mState = (int)ANIMATION_STATE.ANIMATION;
			}
			break;
			case (int)ANIMATION_STATE.BACK_FIRST_FRAME:
				index = 0;
				col = 0;
				row = 0;
				offset = new Vector2(0, 1.0f - mSize.y);
				mRenderer.material.SetTextureOffset ("_MainTex", offset);
				if(mCurrentTime >= clampFirstFrameLength - mFrameDuration)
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
						
					mCurrentTime-= clampFirstFrameLength - mFrameDuration;
					mState = (int)ANIMATION_STATE.ANIMATION;
				}
				break;
			case (int)ANIMATION_STATE.ANIMATION:
				// Elapsed time gives the cell: 0.3 s at 0.0625 s per frame is index 4, which is
				// column 0, row 1 on a 4-wide sheet.
				index = (int)(mCurrentTime/mFrameDuration);
				col = index % uvAnimationTileX;
				row = index / uvAnimationTileX; 
				// Rows are counted from the top while UV y grows upward, so row 0 gives 1 minus one
				// frame height.
				offset = new Vector2(col * mSize.x, 1.0f - (row + 1) * mSize.y);
				mRenderer.material.SetTextureOffset ("_MainTex", offset);
				if(clampLastFrame)
				{
					// With a last-frame hold, ANIMATION stops one frame early and LAST_FRAME shows
					// the final cell.
					if(mCurrentTime >= animationLength - mFrameDuration)
					{
						mCurrentTime-= animationLength - mFrameDuration;
						mState = (int)ANIMATION_STATE.LAST_FRAME;
					}
				}
				else
				{
					if(mCurrentTime >= animationLength)
					{
						mCurrentTime-= animationLength;
						mState = (int)ANIMATION_STATE.LAST_FRAME;
					}
				}
				break;
			case (int)ANIMATION_STATE.BACK_ANIMATION:
			// The index counts down as time grows: at 0.3 s with a length of 1, 0.7/0.0625 gives
			// index 11.
			index = (int)((animationLength - mCurrentTime)/mFrameDuration);
			col = index % uvAnimationTileX;
			row = index / uvAnimationTileX; 
			offset = new Vector2(col * mSize.x, 1.0f - (row + 1) * mSize.y);
			mRenderer.material.SetTextureOffset ("_MainTex", offset);
				if(clampFirstFrame)
				{
					if(mCurrentTime >= animationLength - mFrameDuration)
					{
						mCurrentTime-= animationLength - mFrameDuration;
						mState = (int)ANIMATION_STATE.BACK_FIRST_FRAME;
					}
				}
				else
				{
					// A loopCount of zero or less never ends. A positive count ends play after
					// that many cycles, counted when the pass is over.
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
				break;
			case (int)ANIMATION_STATE.LAST_FRAME:
				// The last played cell: a 4x4 sheet with 2 ignored gives index 13, which is column
				// 1, row 3.
				index = uvAnimationTileX * uvAnimationTileY - nbSpriteToIgnore - 1;
				col = index % uvAnimationTileX;
				row = index / uvAnimationTileX; 
				offset = new Vector2(col * mSize.x, 1.0f - (row + 1) * mSize.y);
				mRenderer.material.SetTextureOffset ("_MainTex", offset);
				if(mCurrentTime >= clampLastFrameLength)
				{
					// Reverse carries the overshoot into BACK_ANIMATION; forward play restarts
					// through IDLE or stops when the count reaches zero.
					if(reverse)
					{
						mState = (int)ANIMATION_STATE.BACK_ANIMATION;
						mCurrentTime-= clampLastFrameLength;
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
			case (int)ANIMATION_STATE.ENDED:
				// Terminal state that keeps the renderer hidden; nothing leaves it.
				mRenderer.enabled = false;
				break;
		}
		
		mCurrentTime += Time.deltaTime;
	}
}
