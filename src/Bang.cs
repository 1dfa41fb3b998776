/*
 * A single scene-wide hit effect. Awake finds a renderer and animation on the object or its
 * children, hides the renderer and registers itself as Instance. Play moves the effect to a given
 * x and z at a fixed height, shows it, and starts the named clip, plus the sound when the FX
 * preference is 1. Update hides and rewinds the effect once the clip stops, which is what Stop
 * does at once.
 */
using UnityEngine;

public class Bang : MonoBehaviour {

    public string animationName;

    private Renderer mRenderer;
    private Animation mAnimation;

    private static Bang mInstance;
    public static Bang Instance { get { return mInstance; } }

    private bool mIsActive;
    public bool IsActive { get { return mIsActive; } }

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
            Debug.Log("Bang : Renderer missing");
        }

        if (animation != null)
        {
            mAnimation = animation;
        }
        else
        {
            mAnimation = GetComponentInChildren(typeof(Animation)) as Animation;
        }
        if (mAnimation == null)
        {
            Debug.Log("Bang : Animation missing");
        }
        if (mAnimation[animationName] == null)
        {
            Debug.Log("Bang : Animation named \"" + animationName + "\" missing");
        }

        mInstance = this;

        mRenderer.enabled = false;
        mIsActive = false;
    }

    public void Play(Vector3 objectPosition, float height)
    {
        Vector3 targetPosition = objectPosition;
        // Example: objectPosition (3, 0.5, 7) with height 2 places the effect at (3, 2, 7).
        targetPosition.y = height;

        transform.position = targetPosition;

        mRenderer.enabled = true;
        mIsActive = true;
        mAnimation.Play(animationName);
        if (audio != null)
        {
            // Sound plays only when the stored FX preference equals 1; a key that was never set
            // reads 0.
            if (PlayerPrefs.GetInt("FX") == 1)
                audio.Play();
        }
    }

    public void Stop()
    {
        mAnimation.Stop();

        // Sampling the default clip at time 0 resets the object to the clip's first frame, so the
        // next Play starts from the same pose.
        gameObject.SampleAnimation(mAnimation.clip, 0F);

        mIsActive = false;
        mRenderer.enabled = false;
    }

    void Update()
    {
        // While the level waits, the end-of-clip check is skipped, so the effect stays shown and
        // active.
        if (LevelStatus.Instance.IsWaiting)
            return;
        if (mRenderer.enabled)
        {
            if (!mAnimation.IsPlaying(animationName))
            {
                mRenderer.enabled = false;
                mAnimation.Stop();

                gameObject.SampleAnimation(mAnimation.clip, 0F);
                mIsActive = false;
            }
        }
    }
}
