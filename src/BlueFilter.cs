/*
 * Runs a timed fade on a renderer's white color. After Play, Update waits startingTime, fades
 * alpha from 0 to maxOpacity over startingDelay, holds for lifeTime, then fades back over
 * endingDelay before it loops or deactivates. mCurrentTime accumulates deltaTime, and each phase
 * subtracts its own duration on exit, so any overshoot carries into the next phase. The renderer
 * is hidden outside the fade phases, and the whole sequence pauses while the level waits.
 */
using UnityEngine;

public class BlueFilter : MonoBehaviour
{

    public bool isLooping;
	
    public float startingTime = 1.0f;
	public float startingDelay = 1.0f;
    public float lifeTime = 2.0f;
    public float endingDelay = 1.0f;

	public float maxOpacity = 1.0f;

    private Renderer mRenderer;
	private float mCurrentTime;
    /// <summary>
    /// Holds a STATE value as an int; it only matters while mIsActive is true.
    /// </summary>
    private int mState;
    private enum STATE
    {
        WAITING_TO_START,
        STARTING,
        LIVING,
        DYING,
        ISDEAD
    }

 
    private static BlueFilter mInstance;
    public static BlueFilter Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = (BlueFilter)FindObjectOfType(typeof(BlueFilter));
            }
            return mInstance;
        }
    }

    private bool mIsActive;
    public bool IsActive { get { return mIsActive; } }

    // Use this for initialization
    void Awake()
    {
        if (renderer != null)
        {
            mRenderer = renderer;
        }
        else
        {
            mRenderer = GetComponentInChildren(typeof(Renderer)) as Renderer;
        }
        if (mRenderer == null)
        {
            Debug.Log("speed : Renderer missing");
        }

        mInstance = this;

        mRenderer.enabled = false;
        mIsActive = false;
    }

    public void Play()
    {
        // Play restarts from the wait even in the middle of a fade, hiding the renderer at once.
        mRenderer.enabled = false;
        mIsActive = true;
        mCurrentTime = 0.0f;

        mState = (int)STATE.WAITING_TO_START;
    }

    void Update()
    {
		if (LevelStatus.Instance.IsWaiting)
			return;
        if (mIsActive)
        {
            switch (mState)
            {
                case (int)STATE.WAITING_TO_START:
                    {
                        if (mCurrentTime >= startingTime)
                        {
                            // Subtracting instead of zeroing keeps leftover time: with
                            // startingTime 1 and mCurrentTime 1.02, STARTING begins at 0.02.
                            mCurrentTime -= startingTime;
                            mState = (int)STATE.STARTING;
                            mRenderer.enabled = true;

                            // Alpha is set to 0 before the first visible frame, so the material's
                            // previous color never shows.
                            Color colorWith0toMaxAlpha = Color.white;
                            colorWith0toMaxAlpha.a = 0.0f;
                            mRenderer.material.SetColor("_Color", colorWith0toMaxAlpha);
                        }
                    } break;
                case (int)STATE.STARTING:
                    {
						Color colorWithVariableAlpha = Color.white;
						if (mCurrentTime < startingDelay)
						{
							// Example: startingDelay 1, maxOpacity 1 and mCurrentTime 0.25 give
							// alpha 0.25.
							float finalAlpha = Mathf.Lerp(0.0f, maxOpacity, mCurrentTime / startingDelay);
							colorWithVariableAlpha.a = finalAlpha;
						}
						else
						{
							// The switch happens on the first frame past the delay, and alpha is
							// set exactly to maxOpacity.
							mCurrentTime -= startingDelay;
							colorWithVariableAlpha.a = maxOpacity;
							mState = (int)STATE.LIVING;
						}

						mRenderer.material.SetColor("_Color", colorWithVariableAlpha);
					} break;
				case (int)STATE.LIVING:
					{
						// Nothing is written here; the last STARTING frame left alpha at
						// maxOpacity.
						if (mCurrentTime >= lifeTime)
						{
							mCurrentTime -= lifeTime;
							mState = (int)STATE.DYING;
						}
					} break;
				case (int)STATE.DYING:
                    {
                        Color colorWithVariableAlpha = Color.white;
                        if (mCurrentTime < endingDelay)
                        {
                            // Example: endingDelay 1, maxOpacity 0.8 and mCurrentTime 0.5 give
                            // alpha 0.4.
                            float finalAlpha = Mathf.Lerp(maxOpacity, 0.0f, mCurrentTime / endingDelay);
							colorWithVariableAlpha.a = finalAlpha;
                        }
						else
						{
							mCurrentTime -= endingDelay;
							colorWithVariableAlpha.a = 0.0f;
                            mState = (int)STATE.ISDEAD;
						}

                        mRenderer.material.SetColor("_Color", colorWithVariableAlpha);
					} break;
                case (int)STATE.ISDEAD:
                    {
                        // With looping on, the cycle restarts from the wait, using the time left
                        // over from the previous cycle; otherwise the effect ends.
                        if (isLooping)
                        {
                            mState = (int)STATE.WAITING_TO_START;
                        }
                        else
                        {
                            mIsActive = false;
                        }
						mRenderer.enabled = false;
                    } break;
            }
			// Time is added after the switch, so on the first frame after Play the wait check sees
			// 0.
			mCurrentTime += Time.deltaTime;
        }
    }
}
