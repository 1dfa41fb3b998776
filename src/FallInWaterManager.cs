/*
 * Plays the splash effect shown when the player falls into water, and kills the player when it
 * ends. Play places and scales the effect and starts its animation. Update fades it out over the
 * second half of the clip. Either the clip finishing or a mouse-button release kills the player,
 * hides the renderer and rewinds the pose to frame zero.
 */
using UnityEngine;

public class FallInWaterManager : MonoBehaviour {

	public string animationName;
	public Renderer mRenderer;
	public float objectScaleFactor = 1.0f;
	
	private Animation mAnimation;
	
	/** SINGLETON **/
	private static FallInWaterManager mInstance;
	
	public static FallInWaterManager Instance 
	{
		get {
			// Falls back to a scene search if Instance is read before Awake has set it.
			if (mInstance == null) 
				mInstance = (FallInWaterManager)FindObjectOfType (typeof(FallInWaterManager));
			
			return mInstance;
		}
	}
	
	
	private bool mIsActive;

	public bool IsActive
	{
		get {
			return mIsActive;
		}
	}
	
	void Awake () {
		
		if (renderer != null)
			mRenderer = this.renderer;
		else
			mRenderer = GetComponentInChildren (typeof(Renderer)) as Renderer;
		
		if (mRenderer == null)
			Debug.Log ("FadingAnimatedObject : Renderer missing");
		
		if (animation != null)
			mAnimation = this.animation;
		else
			mAnimation = GetComponentInChildren (typeof(Animation)) as Animation;
		
		if (mAnimation == null)
			Debug.Log ("FadingAnimatedObject : Animation missing");
		
		if (mAnimation [animationName] == null)
			Debug.Log ("FadingAnimatedObject : Animation named \"" + animationName + "\" missing");
		
		mInstance = this;
		
		mRenderer.enabled = false;
		mIsActive = false;
	}

	public void Play (Vector3 objectPosition, float speed, float height) 
	{
		Vector3 newPosition = objectPosition;
		newPosition.y = height;

		transform.position = newPosition;

		Vector3 scaleVector = Vector3.one;
		// Lerp clamps its input: speed 15 or less gives scale 1, 85 or more gives 2 ×
		// objectScaleFactor, and speed 50 with factor 1 gives 1.5.
		scaleVector *= Mathf.Lerp (1, 2*objectScaleFactor, (speed-15) / 70.0f);
		transform.localScale = scaleVector;

		mRenderer.enabled = true;

		mIsActive = true;

		mAnimation.Play (animationName);

		if(audio!=null && PlayerPrefs.GetInt("FX")==1)
			audio.Play();
	}

	void Update () {

		if (LevelStatus.Instance.IsWaiting)
		{
			return;
		}

		if (mRenderer.enabled) {
			
			if (Input.GetMouseButtonUp (0)) {

				Splash.Instance.Stop();
				if(Bang.Instance!=null)
					Bang.Instance.Stop ();
				mAnimation.Stop ();
				PlayerStatus.Instance.Kill ();
				mRenderer.enabled = false;

				// Rewinds the object to the clip's first frame so the next Play starts from the
				// initial pose.
				mAnimation.gameObject.SampleAnimation(mAnimation [animationName].clip, 0);
			
				mIsActive = false;
				return;

			} else if (mAnimation [animationName].normalizedTime > 0.5) {
				
				float normalizedTime = mAnimation [animationName].normalizedTime;
				
				// normalizedTime 0.75 maps to alpha 0.5, and 1.0 maps to fully transparent.
				float alpha = Mathf.Lerp (1, 0, (normalizedTime - 0.5f) * 2);

				Color newColor = Color.white;
				newColor.a = alpha;
				mRenderer.material.SetColor ("_Color", newColor);
			} else {
				
				mRenderer.material.SetColor ("_Color", Color.white);
			}
			
			if (!mAnimation.IsPlaying (animationName)) {

				PlayerStatus.Instance.Kill ();
				mRenderer.enabled = false;

				mAnimation.gameObject.SampleAnimation(mAnimation [animationName].clip, 0);
				
				mIsActive = false;
			}
		}
	
	}
}
