/*
 * Drives the level-selector camera with horizontal mouse drags clamped to minimumX..maximumX, and
 * keeps CameraFollower's target x in step. Start places lockers beside level signs based on saved
 * progress, then sets the starting camera x from PlayerPrefs flags or the last played level. The
 * first Update triggers the follower's entry sequence. After the button is released, the camera
 * keeps gliding at a decaying speed from the last drag. IsBlocked reports whether the camera sits
 * exactly at maximumX.
 */
using UnityEngine;

public class CameraDragging : MonoBehaviour {

	public float cameraSpeed = 1f;
	public float cameraSmoothing = 1f;

	public float minimumX;
	public float maximumX;

	private enum BUTTON_STATE
	{
		IDLE,
		ACTIVE
	}

	private float mLastPositionX;
	/// <summary>
	/// Stored as an int BUTTON_STATE; it starts at 0, which is IDLE.
	/// </summary>
	private int mButtonState;

	private float mCurrentSpeed;

	private CameraFollower mPlayer;
	
	// Use this for initialization
	void Awake()
	{
		mInstance = this;

		mCurrentSpeed = 0.0f;
		hasStart = false;
	}
	
	/// <summary>
	/// Exact float equality works because both movement paths clamp position.x to maximumX itself.
	/// </summary>
	public bool IsBlocked { get { return transform.position.x==maximumX; } }

	public GameObject [] pancartes;
	public GameObject locker;
	void Start () {
		GameObject cf = GameObject.FindWithTag("Player");
		mPlayer = (CameraFollower) (cf.GetComponentInChildren(typeof(CameraFollower)));
		pancartes = GameObject.FindGameObjectsWithTag("Pancarte");
	
		// The found signs are matched by their PancarteStatus ID, not by array index.
		for(int i = 0; i < 60 ; ++i)
		{
			// Sign 60, while the last level is locked, moves the one shared locker beside it.
			// Every other sign whose previous level is marked done gets its own locker copy with
			// validateTexture; for example, sign ID 12 checks Level11Done.
			if(((PancarteStatus)pancartes[i].GetComponent(typeof(PancarteStatus))).ID == 60 && !SaveManager.Instance.IsLastLevelUnlocked)
			{
				Vector3 p = locker.transform.position;
				p.x = pancartes[i].transform.position.x + 0.545f;
				locker.transform.position = p;
			}else
			{
				int curLevel = ((PancarteStatus)pancartes[i].GetComponent(typeof(PancarteStatus))).ID - 1;
				if(PlayerPrefs.GetInt("Level"+curLevel+"Done") == 1)
				{
					GameObject temporaryLocker = Instantiate(locker) as GameObject;
					Vector3 p = locker.transform.position;
					p.x = pancartes[i].transform.position.x + 0.545f;
					temporaryLocker.transform.position = p;
					temporaryLocker.GetComponentInChildren<Renderer>().material.SetTexture("_MainTex",validateTexture);
				}
			}
		}

		// With the last level unlocked, the original locker is removed; copies made above stay.
		if(SaveManager.Instance.IsLastLevelUnlocked)
		{
			Destroy(locker);
		}
		if(!SaveManager.Instance.IsFirstPartUnlocked)
		{
			// A locked first part caps dragging at -198, the same x used for the animatePontlevis
			// start.
			maximumX = -198f;
		}
		// These flags override LastLevel before the start position is chosen; animatePontlevis
		// wins when both flags are set.
		if(PlayerPrefs.GetInt("animatePontlevis")==1)
		{
			PlayerPrefs.SetInt("LastLevel", 5);
		}else if(PlayerPrefs.GetInt("animateEnd")==1)
		{
			PlayerPrefs.SetInt("LastLevel", 59);
		}
		if(PlayerPrefs.GetInt("animatePontlevis")==1)
		{
			Vector3 p = Camera.main.transform.position;
			p.x = -198;
			Camera.main.transform.position = p;
			CameraFollower.Instance.ForcePositionX(p.x);
		}else if(PlayerPrefs.GetInt("animateEnd")==1)
		{
			Vector3 p = Camera.main.transform.position;
			p.x = 231;
			Camera.main.transform.position = p;
			CameraFollower.Instance.ForcePositionX(p.x);
		}else
		{
			for(int i = 0; i<60; ++i)
			{
				if(((PancarteStatus)pancartes[i].GetComponent(typeof(PancarteStatus))).ID == PlayerPrefs.GetInt("LastLevel"))
				{
					Vector3 p = Camera.main.transform.position;
					// The camera sits 1 unit left of the last level's sign, capped at maximumX;
					// ForcePositionX snaps the follower there too, so it does not walk there.
					p.x = pancartes[i].transform.position.x - 1f;
					if(p.x > maximumX)
						p.x = maximumX;
					Camera.main.transform.position = p;
					CameraFollower.Instance.ForcePositionX(p.x);
					break;
				}
			}
		}
	}

	public Texture2D validateTexture;
	private bool hasStart;
    private static CameraDragging mInstance;
    public static CameraDragging Instance { get { return mInstance; } }

	void Update ()
	{
		// Done on the first frame, not in Start, so every Start has already run, including
		// CameraFollower's reset of its state to -1.
		if(!hasStart)
		{
			hasStart = true;
			CameraFollower.Instance.EnterSelector();
		}

            if (Input.GetMouseButtonDown(0))
            {
                mButtonState = (int)BUTTON_STATE.ACTIVE;
                mCurrentSpeed = 0.0f;
                mLastPositionX = Input.mousePosition.x;
            }
            else if (Input.GetMouseButtonUp(0))
            {
                mButtonState = (int)BUTTON_STATE.IDLE;
            }
            else if (Input.GetMouseButton(0))
            {
                Vector3 position = transform.position;
                // Dragging left moves the camera right: a 20-pixel move left with cameraSpeed 1
                // adds 5 units.
                mCurrentSpeed = (mLastPositionX - Input.mousePosition.x) / 4 * cameraSpeed;
                position.x += mCurrentSpeed;
                if (position.x < minimumX)
                {
                    position.x = minimumX;
                }
                if (position.x > maximumX)
                    position.x = maximumX;

                transform.position = position;
                mLastPositionX = Input.mousePosition.x;

                // Each drag frame retargets the follower and clears firstLaunch, which stops
                // CameraFollower from forcing its zero rotation.
                mPlayer.mTargetPositionX = transform.position.x;
				mPlayer.firstLaunch = false;
            }
        // After release, Lerp shrinks the speed by a fraction each frame; for example, speed 2
        // with deltaTime 0.02 and cameraSmoothing 1 becomes 1.96. A new press resets the speed to
        // zero, which ends the glide.
        if (mButtonState == (int)BUTTON_STATE.IDLE && mCurrentSpeed != 0.0f)
        {
			mCurrentSpeed = Mathf.Lerp(mCurrentSpeed, 0, Time.deltaTime * cameraSmoothing);
            Vector3 position = transform.position;
            position.x += mCurrentSpeed;
            if (position.x < minimumX)
            {
                position.x = minimumX;
	        }
            if (position.x > maximumX)
                position.x = maximumX;
			
			transform.position = position;
            mPlayer.mTargetPositionX = transform.position.x;
			mPlayer.firstLaunch = false;
        }
    }
}
