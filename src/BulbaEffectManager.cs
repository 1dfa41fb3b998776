/*
 * Plays one of three named clips on a single effect object at the player's current position,
 * keeping the renderer shown only while that clip runs. The play methods store the clip's index in
 * mAnimationList as mCurrentAnimation. Update hides the renderer and resets the index to -1 once
 * that clip stops. IsActive simply mirrors the renderer's visibility.
 */
using UnityEngine;

public class BulbaEffectManager : MonoBehaviour
{

    private AnimationState[] mAnimationList;
    private Animation mAnimation;
    private int mCurrentAnimation;

    private Renderer mRenderer;

    private static BulbaEffectManager mInstance;
    public static BulbaEffectManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new BulbaEffectManager();
            }
            return mInstance;
        }
    }

    public bool IsActive { get { return mRenderer.enabled; } }

    void Awake()
    {
        mInstance = this;

        // The array order fixes the indices the play methods use: 0 dust, 1 superjump, 2 mort.
        mAnimationList = new AnimationState[3];
        mAnimation = this.animation;
        if (mAnimation == null)
        {
            mAnimation = GetComponentInChildren(typeof(Animation)) as Animation;
        }

        mAnimationList[0] = mAnimation["dust"];
        mAnimationList[1] = mAnimation["superjump"];
        mAnimationList[2] = mAnimation["mort"];

        // -1 means no clip is tracked, so Update leaves the renderer alone.
        mCurrentAnimation = -1;

        mRenderer = renderer;
        if (mRenderer == null)
            mRenderer = GetComponentInChildren(typeof(Renderer)) as Renderer;
        mRenderer.enabled = false;
    }

    public void PlayJump()
    {
        // The position is copied once, so the effect does not follow the player while the clip
        // plays.
        transform.position = PlayerStatus.Instance.transform.position;
        mRenderer.enabled = true;
        mCurrentAnimation = 0;
        mAnimation.Play(mAnimationList[0].name);
    }

    public void PlaySuperJump()
    {
        transform.position = PlayerStatus.Instance.transform.position;
        mRenderer.enabled = true;
        mCurrentAnimation = 1;
        mAnimation.Play(mAnimationList[1].name);
    }

    public void PlayDeath()
    {
        transform.position = PlayerStatus.Instance.transform.position;
        mRenderer.enabled = true;
        mCurrentAnimation = 2;
        mAnimation.Play(mAnimationList[2].name);
    }

    void Update()
    {
		// While the level waits, the renderer stays in whatever state it was in.
		if (LevelStatus.Instance.IsWaiting)
			return;
        // Only the clip that was started last is checked; starting another clip replaces the
        // index, and that clip then decides when to hide.
        if (mCurrentAnimation != -1 && !mAnimation.IsPlaying(mAnimationList[mCurrentAnimation].name))
        {
            mRenderer.enabled = false;
            mCurrentAnimation = -1;
        }
    }
}
