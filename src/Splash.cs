/*
 * Shows a renderer only while a named animation clip plays. Play shows it, starts the clip and
 * plays any attached audio when the FX preference is 1. Once the clip stops, Update hides the
 * renderer and returns the object to the default clip's first pose, and it also hides it while
 * LevelStatus is waiting; Stop does that reset at once.
 */
using UnityEngine;

public class Splash : MonoBehaviour {
	
	public string animationName;
	
	private Renderer mRenderer;
	
	private Animation mAnimation;
	
	private static Splash mInstance;
	public static Splash Instance
	{
		get
		{
			return mInstance;
		}
	}
	
	private bool mIsActive;
	public bool IsActive
	{
		get
		{
			return mIsActive;
		}
	}
	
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
			Debug.Log("Splash : Renderer missing");
		}
		if(animation != null)
		{
			mAnimation = animation;
		}
		else
		{
			mAnimation = (Animation)GetComponentInChildren(typeof(Animation));
		}
		if(mAnimation == null)
		{
			Debug.Log("Splash : Animation missing");
		}
		if(mAnimation[animationName] == null)
		{
			Debug.Log("Splash : Animation named \"" + animationName + "\" missing");
		}
		
		mInstance = this;
		mRenderer.enabled = false;
		mIsActive = false;
	}
	
	public void Play()
	{
		mRenderer.enabled = true;
		mIsActive = true;
		mAnimation.Play(animationName);
		
		if(audio != null && PlayerPrefs.GetInt("FX") == 1)
		{
			audio.Play();
		}
	}
	
	public void Stop()
	{
		mAnimation.Stop();
		gameObject.SampleAnimation(mAnimation.clip, 0.0f);
		mIsActive = false;
		mRenderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(LevelStatus.Instance.IsWaiting)
		{
			mRenderer.enabled = false;
			return;
		}
		mRenderer.enabled = true;
		// The renderer was just enabled, so this test reduces to the clip not playing, and an idle
		// Splash ends each frame hidden.
		if(mRenderer.enabled && !mAnimation.IsPlaying(animationName) )
		{
			mRenderer.enabled = false;
			gameObject.SampleAnimation(mAnimation.clip, 0.0f);
			mIsActive = false;
		}
	}
}
