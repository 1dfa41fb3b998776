/*
 * Plays a one-shot jump effect at the player's position, or at the camera follower's position when
 * no player exists. PlayStart and PlayEnd show the renderer and play the "begin" or "end" clip,
 * and Update hides the renderer again once that clip stops. mCurrentAnimation holds the index of
 * the playing clip, with -1 meaning none. Awake must run first to fetch the clips and the
 * renderer.
 */
using UnityEngine;

public class JumpEffectManager : MonoBehaviour
{
    private AnimationState[] mAnimationList;
    private Animation mAnimation;
    private int mCurrentAnimation;

    private static JumpEffectManager mInstance;
    public static JumpEffectManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new JumpEffectManager();
            }
            return mInstance;
        }
    }

    void Awake()
    {
        mInstance = this;
        // Index 0 is "begin" and index 1 is "end", matching the values PlayStart and PlayEnd set.
        mAnimationList = new AnimationState[2];

        mAnimation = animation;
        if (mAnimation == null)
        {
            mAnimation = GetComponentInChildren(typeof(Animation)) as Animation;
        }
        mAnimationList[0] = mAnimation["begin"];
        mAnimationList[1] = mAnimation["end"];

        mCurrentAnimation = -1;

        mRenderer = renderer;

        if (mRenderer == null)
        {
            mRenderer = GetComponentInChildren(typeof(Renderer)) as Renderer;
        }

        // Stays hidden until the first Play call.
        mRenderer.enabled = false;
    }

    Renderer mRenderer;
    public void PlayStart()
    {
        if (PlayerStatus.Instance != null)
        {
            transform.position = PlayerStatus.Instance.transform.position;
        }
        else
        {
            transform.position = CameraFollower.Instance.transform.position;
        }
        mRenderer.enabled = true;
        mCurrentAnimation = 0;
        mAnimation.Play(mAnimationList[mCurrentAnimation].name);
    }

    public void PlayEnd()
    {
        if (PlayerStatus.Instance != null)
        {
            transform.position = PlayerStatus.Instance.transform.position;
        }
        else
        {
            transform.position = CameraFollower.Instance.transform.position;
        }
        mRenderer.enabled = true;
        mCurrentAnimation = 1;
        mAnimation.Play(mAnimationList[mCurrentAnimation].name);
    }

    void Update()
    {
        // Checking for -1 first avoids indexing the list when nothing is playing.
        if (mCurrentAnimation != -1 && !mAnimation.IsPlaying(mAnimationList[mCurrentAnimation].name))
        {
            mRenderer.enabled = false;
            mCurrentAnimation = -1;
        }
    }
}
