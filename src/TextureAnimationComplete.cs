/*
 * Plays a sprite-sheet animation by moving the main texture's offset across a grid of tiles, with
 * optional holds on the first and last frames, alpha fades, back-and-forth play and a loop limit.
 * Start derives the frame time and tile scale and bounds the hold and fade settings. Update then
 * runs a state machine on mState timed by mCurrentTime, which each state resets or reduces by the
 * time it used. Forward play runs IDLE, FIRST_FRAME, ANIMATION and LAST_FRAME; reverse adds
 * BACK_ANIMATION and BACK_FIRST_FRAME before returning to ANIMATION. Playback starts on the first
 * Update.
 */
using UnityEngine;

public class TextureAnimationComplete : MonoBehaviour
{
    private enum ANIMATION_STATE
    {
        IDLE = 0,
        FIRST_FRAME,
        ANIMATION,
        LAST_FRAME,
        BACK_ANIMATION,
        BACK_FIRST_FRAME,
        ENDED,
    }

    /// <summary>
    /// Tile columns and rows of the sheet; offsets treat row 0 as the top row.
    /// </summary>
    public int uvAnimationTileX = 4;
    public int uvAnimationTileY = 4;
    public float animationLength = 1.0f;

    private Renderer mRenderer;
    private float mFrameDuration;
    private Vector2 mSize;
    private float mCurrentTime;
    private int mState;
    /// <summary>
    /// Fade-in clock, kept apart from mCurrentTime so a fade can continue from FIRST_FRAME into
    /// ANIMATION.
    /// </summary>
    private float mCurrentFadingTime;

    /// <summary>
    /// Trailing tiles left out of the sequence, so the used frame count is the tile count minus
    /// this and must stay positive.
    /// </summary>
    public int nbSpriteToIgnore;
    /// <summary>
    /// Passes left before ENDED. It only counts down while above 0, so 0 or less repeats forever,
    /// and 1 stops after the first pass (a forward-and-back pass in reverse mode).
    /// </summary>
    public int loopCount;

    /// <summary>
    /// Total seconds the first and last frames are shown; Start turns negative values into 0.
    /// </summary>
    public float clampFirstFrame;
    public float clampLastFrame;
    public bool reverse;

    /// <summary>
    /// Fade lengths in seconds; Start shrinks both to half of the total play time when their sum
    /// would exceed it.
    /// </summary>
    public float fadeBeginning;
    public float fadeEnding;

    // Use this for initialization
    void Start()
    {
        mRenderer = renderer;
        if (mRenderer == null)
        {
            mRenderer = (Renderer)gameObject.GetComponentInChildren(typeof(Renderer));
        }

        // Example: a 4 by 4 sheet with 2 ignored tiles and animationLength 1.4 gives 14 frames of
        // 0.1 seconds.
        mFrameDuration = (animationLength / (uvAnimationTileX * uvAnimationTileY - nbSpriteToIgnore));
        // Scaling the texture to one tile makes each offset show exactly one frame.
        mSize = new Vector2(1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);

        mRenderer.material.SetTextureScale("_MainTex", mSize);

        // Hidden until IDLE runs on the first Update and shows it.
        mRenderer.enabled = false;
        mState = (int)ANIMATION_STATE.IDLE;
        
        if(clampFirstFrame < 0.0f)
        {
            clampFirstFrame = 0.0f;
        }
        if(clampLastFrame < 0.0f)
        {
            clampLastFrame = 0.0f;
        }
        
        if(fadeBeginning < 0.0f)
        {
            fadeBeginning = 0.0f;
        }
        if(fadeEnding < 0.0f)
        {
            fadeEnding = 0.0f;
        }
        
        // Total visible time, where each hold replaces one regular frame time. Example: length
        // 1.4, frame 0.1, first hold 0.5 and last hold 0.3 give 1.4 + 0.4 + 0.2 = 2.0.
        float maxTimeTotal = animationLength;
        if(clampFirstFrame > 0.0f)
        {
            maxTimeTotal += clampFirstFrame - mFrameDuration;
        }
        if(clampLastFrame > 0.0f)
        {
            maxTimeTotal += clampLastFrame - mFrameDuration;
        }
        
        //be sure that fading time doesn't overpass time
        if(maxTimeTotal < fadeBeginning + fadeEnding)
        {
            // Example: with a total of 2.0 and fades of 1.5 and 1.0, each becomes 1.0.
            fadeBeginning = maxTimeTotal / 2.0f;
            fadeEnding = maxTimeTotal / 2.0f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        int index;
        int indexU;
        int indexV;
        Vector2 offset;


        // Each state sets the offset, and in some cases the alpha, for this frame, and some change
        // mState; the time step is added after the switch, so a new state first runs on the next
        // frame.
        switch (mState)
        {
            case (int)ANIMATION_STATE.IDLE:
                index = 0;
                indexU = 0;
                indexV = 0;
                // The top-left tile, as in the first-frame states.
                offset = new Vector2(0, 1.0f - mSize.y);

                mRenderer.material.SetTextureOffset("_MainTex", offset);
                // Restarts both clocks, which is how a finished forward pass begins again from
                // frame 0.
                mCurrentTime = 0.0f;
                mCurrentFadingTime = 0.0f;
                // Starts transparent only when a fade-in will raise the alpha; otherwise the alpha
                // left from before stays.
                if(fadeBeginning > 0.0f)
                {
                    Color newColor = Color.white;
                    newColor.a = 0.0f;
                    mRenderer.material.SetColor("_Color", newColor);
                }
                mRenderer.enabled = true;
                if(clampFirstFrame > 0.0f)
                {
                    mState = (int)ANIMATION_STATE.FIRST_FRAME;    
                }
                else
                {
                    mState = (int)ANIMATION_STATE.ANIMATION;
                }
                
                index = 0;
                break;
            case (int)ANIMATION_STATE.FIRST_FRAME:
                if(mCurrentFadingTime < fadeBeginning)
                {
                    Color newColor = Color.white;
                    float a = Mathf.Lerp(0.0f, 1.0f, mCurrentFadingTime / fadeBeginning);
                    newColor.a = a;
                    mCurrentFadingTime += Time.deltaTime;
                    mRenderer.material.SetColor("_Color", newColor);
                }
                index = 0;
                indexU = 0;
                indexV = 0;
                offset = new Vector2(0, 1.0f - mSize.y);

                mRenderer.material.SetTextureOffset("_MainTex", offset);
                // FIRST_FRAME covers only the part of the hold beyond the first frame's own time,
                // which ANIMATION still shows. Example: a hold of 0.5 and a frame of 0.1 stay here
                // 0.4 seconds.
                if (mCurrentTime >= clampFirstFrame - mFrameDuration)
                {
                    mCurrentTime -= (clampFirstFrame - mFrameDuration);
                    mState = (int)ANIMATION_STATE.ANIMATION;
                }
                break;
            case (int)ANIMATION_STATE.BACK_FIRST_FRAME:
            {
                // Alpha is timeLeft over fadeBeginning, so it falls as mCurrentTime nears
                // clampFirstFrame. Example: hold 0.5, fade 0.4 and time 0.3 give 0.5.
                float timeLeft = clampFirstFrame - mCurrentTime;
                if(timeLeft < fadeBeginning)
                {
                    Color newColor = Color.white;
                    float a = Mathf.Lerp(0.0f, 1.0f, timeLeft / fadeBeginning);
                    newColor.a = a;
                    mCurrentFadingTime += Time.deltaTime;
                    mRenderer.material.SetColor("_Color", newColor);
                }
                
                index = 0;
                indexU = 0;
                indexV = 0;
                offset = new Vector2(0, 1.0f - mSize.y);

                mRenderer.material.SetTextureOffset("_MainTex", offset);
                if (mCurrentTime >= clampFirstFrame - mFrameDuration)
                {
                    // A back-and-forth round ends here, so the loop is counted before playing
                    // forward again.
                    if(loopCount > 0)
                    {
                        loopCount--;
                        if(loopCount == 0)
                        {
                            mState = (int)ANIMATION_STATE.ENDED;
                            break;
                        }
                    }
                    mCurrentTime -= (clampFirstFrame - mFrameDuration);
                    // Resetting the fade clock lets the forward fade-in run again on the next
                    // pass.
                    mCurrentFadingTime = 0.0f;
                    mState = (int)ANIMATION_STATE.ANIMATION;
                }
                break;
            }
            case (int)ANIMATION_STATE.ANIMATION:
                if(mCurrentFadingTime < fadeBeginning)
                {
                    Color newColor = Color.white;
                    float a = Mathf.Lerp(0.0f, 1.0f, mCurrentFadingTime / fadeBeginning);
                    newColor.a = a;
                    mCurrentFadingTime += Time.deltaTime;
                    mRenderer.material.SetColor("_Color", newColor);
                }
                // Example: frame 0.1 and mCurrentTime 0.65 give index 6; the clamp keeps rounding
                // overshoot on the last used frame.
                index = (int)(mCurrentTime / mFrameDuration);
                if (index >= (uvAnimationTileX * uvAnimationTileY - nbSpriteToIgnore))
                {
                    index = (uvAnimationTileX * uvAnimationTileY - nbSpriteToIgnore) - 1;
                }
                // Tiles count left to right, then top to bottom, while UV y grows upward, so row
                // indexV sits at 1 - (indexV + 1) * tile height. Example: with 4 columns, index 6
                // gives column 2, row 1 and offset (0.5, 0.5).
                indexU = index % uvAnimationTileX;
                indexV = index / uvAnimationTileX;
                offset = new Vector2(indexU * mSize.x, 1.0f - (indexV + 1) * mSize.y);
                // Keeps the offset from going below the texture's bottom edge.
                if (offset.y < 0)
                {
                    offset.y = 0;
                }

                mRenderer.material.SetTextureOffset("_MainTex", offset);
                // With a last-frame hold, ANIMATION hands over when the last frame starts, and
                // LAST_FRAME shows that frame for the whole hold.
                if(clampLastFrame > 0.0f)
                {
                    // Seconds until the last hold ends. Example: length 1.4, frame 0.1, hold 0.3
                    // and time 1.0 give 0.6, and with fadeEnding 0.8 the alpha is 0.75. Because it
                    // is set after the fade-in block, this alpha wins when both apply.
                    float timeLeft = animationLength - mFrameDuration - mCurrentTime + clampLastFrame;
                    if(timeLeft < fadeEnding)
                    {
                        Color newColor = Color.white;
                        float a = Mathf.Lerp(0.0f, 1.0f, timeLeft / fadeEnding);
                        newColor.a = a;
                        mRenderer.material.SetColor("_Color", newColor);
                        mCurrentFadingTime = 0.0f;
                    }
                    if (mCurrentTime >= animationLength - mFrameDuration)
                    {
                        mCurrentTime -= (animationLength - mFrameDuration);
                        mState = (int)ANIMATION_STATE.LAST_FRAME;
                    }
                }
                else
                {
                    // Without a hold, the fade-out ends with the animation itself.
                    float timeLeft = animationLength - mCurrentTime;
                    if(timeLeft < fadeEnding)
                    {
                         Color newColor = Color.white;
                        float a = Mathf.Lerp(0.0f, 1.0f, timeLeft / fadeEnding);
                        newColor.a = a;
                        mRenderer.material.SetColor("_Color", newColor);
                        mCurrentFadingTime = 0.0f;
                    }
                    if (mCurrentTime >= animationLength)
                    {
                        // LAST_FRAME then runs once with clampLastFrame 0 and leaves on that run.
                        mCurrentTime -= animationLength;
                        mState = (int)ANIMATION_STATE.LAST_FRAME;
                    }
                }
                break;
            case (int)ANIMATION_STATE.BACK_ANIMATION:
                // Counts frames down from the end. Example: with length 1.4 and frame 0.1, time 0
                // gives 14, clamped to 13, and time 0.35 gives 10.
                index = (int)((animationLength - mCurrentTime) / mFrameDuration);
                if (index >= (uvAnimationTileX * uvAnimationTileY - nbSpriteToIgnore))
                {
                    index = (uvAnimationTileX * uvAnimationTileY - nbSpriteToIgnore) - 1;
                }
                indexU = index % uvAnimationTileX;
                indexV = index / uvAnimationTileX;
                offset = new Vector2(indexU * mSize.x, 1.0f - (indexV + 1) * mSize.y);
                if (offset.y < 0)
                {
                    offset.y = 0;
                }
                mRenderer.material.SetTextureOffset("_MainTex", offset);
                // Alpha climbs back over fadeEnding at the start of the backward pass, counting
                // from the 0 that the forward fade-out left in mCurrentFadingTime.
                if(mCurrentFadingTime < fadeEnding)
                {
                    Color newColor = Color.white;
                    float a = Mathf.Lerp(0.0f, 1.0f, mCurrentFadingTime / fadeEnding);
                    newColor.a = a;
                    mCurrentFadingTime += Time.deltaTime;
                    mRenderer.material.SetColor("_Color", newColor);
                }
                if(clampFirstFrame > 0.0f)
                {
                    // Seconds until the first-frame hold ends; alpha falls toward 0 over the last
                    // fadeBeginning seconds of it.
                    float timeLeft = animationLength - mFrameDuration - mCurrentTime + clampFirstFrame;
                    if(timeLeft < fadeBeginning)
                    {
                        Color newColor = Color.white;
                        float a = Mathf.Lerp(0.0f, 1.0f, timeLeft / fadeBeginning);
                        newColor.a = a;
                        mRenderer.material.SetColor("_Color", newColor);
                        mCurrentFadingTime = 0.0f;
                    }
                    if(mCurrentTime >= animationLength - mFrameDuration)
                    {
                        mCurrentTime -= (animationLength - mFrameDuration);
                        mState = (int)ANIMATION_STATE.BACK_FIRST_FRAME;
                    }
                }
                else
                {
                    float timeLeft = animationLength - mCurrentTime;
                    if(timeLeft < fadeBeginning)
                    {
                        Color newColor = Color.white;
                        float a = Mathf.Lerp(0.0f, 1.0f, timeLeft / fadeBeginning);
                        newColor.a = a;
                        mRenderer.material.SetColor("_Color", newColor);
                        mCurrentFadingTime = 0.0f;
                    }
                    if (mCurrentTime >= animationLength - mFrameDuration)
                    {
                        if(mCurrentTime >= animationLength && loopCount > 0)
                        {
                            loopCount--;
                            if(loopCount == 0)
                            {
                                mState = (int)ANIMATION_STATE.ENDED;
                                break;
                            }
                        }
                        // Without a first-frame hold it waits for the full length before counting
                        // the loop and going forward, so frame 0 is held one extra frame time.
                        if (mCurrentTime >= animationLength)
                        {
                            mCurrentTime -= animationLength;
                            mState = (int)ANIMATION_STATE.ANIMATION;
                        }
                    }
                }
                break;
            case (int)ANIMATION_STATE.LAST_FRAME:
                // Always the last used tile. Example: 4 by 4 with 2 ignored gives index 13, column
                // 1, row 3 and offset (0.25, 0).
                index = (uvAnimationTileX * uvAnimationTileY - nbSpriteToIgnore) - 1;
                indexU = index % uvAnimationTileX;
                indexV = index / uvAnimationTileX;
                offset = new Vector2(indexU * mSize.x, 1.0f - (indexV + 1) * mSize.y);
                if (offset.y < 0)
                {
                    offset.y = 0;
                }

                mRenderer.material.SetTextureOffset("_MainTex", offset);
                if (reverse)
                {
                    // When reversing, alpha rises from 0 over fadeBeginning from the start of the
                    // hold.
                    if (mCurrentTime < fadeBeginning)
                    {
                        Color newColor = Color.white;
                        float a = Mathf.Lerp(0.0f, 1.0f, mCurrentTime / fadeBeginning);
                        newColor.a = a;
                        mRenderer.material.SetColor("_Color", newColor);
                    }
                }
                else
                {
                    // When not reversing, alpha falls as the hold ends, using fadeEnding as the
                    // fade length.
                    float timeLeft = clampLastFrame - mCurrentTime;
                    if(timeLeft < fadeEnding)
                    {
                        Color newColor = Color.white;
                        float a = Mathf.Lerp(0.0f, 1.0f, timeLeft / fadeEnding);
                        newColor.a = a;
                        mRenderer.material.SetColor("_Color", newColor);
                    }
                }
                
                // Without reverse, a completed pass goes back to IDLE, which restarts from frame 0
                // and drops the time left over.
                if (mCurrentTime >= clampLastFrame)
                {
                    
                    if (reverse)
                    {
                        mState = (int)ANIMATION_STATE.BACK_ANIMATION;
                        mCurrentTime -= clampLastFrame;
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
                // ENDED never changes state; it keeps the renderer enabled with alpha 0 every
                // frame.
                Color newColor1 = Color.white;
                newColor1.a = 0.0f;
                mRenderer.material.SetColor("_Color", newColor1);
                break;
        }

        // The only place mCurrentTime grows; IDLE zeroes it before this, so a new pass starts one
        // frame step in.
        mCurrentTime += Time.deltaTime;
    }
}
