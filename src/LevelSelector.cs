/*
 * Drives the level-select screen: it turns presses and releases on level signs or the back button
 * into a scene load. Awake splits the sign object's one animation clip into one clip per sign and
 * prepares the loading overlay and drawbridge. Update first hides the overlay once, then casts a
 * ray on each press and release. When press and release hit the same target, mustPlayLevel is set
 * and the camera is started. Once the sign animation has stopped and the camera is ready, the
 * scene is loaded.
 */
using UnityEngine;

public class LevelSelector : MonoBehaviour
{
    /// <summary>
    /// ID of the sign hit by the last press, 0 when nothing valid was pressed, or 100 when the back
    /// button was pressed.
    /// </summary>
    private int mLastSelection;
    private GameObject mLoadingMenu;
    /// <summary>
    /// Pending load: 0 means none, 100 means the back button, anything else is a sign ID plus one.
    /// </summary>
    private int mustPlayLevel;

    public GameObject backButton;
	private Renderer backButtonRenderer;

	public GameObject level;
	public GameObject firstLevelArrow;
	public bool loading;
	public Texture2D loadingTexture;

	public GameObject pontlevis;

    void Awake()
    {
        loading = true;

		backButtonRenderer = (Renderer)backButton.GetComponentInChildren( typeof(Renderer) );

        mLoadingMenu = GameObject.FindWithTag("Loading");
        if (mLoadingMenu != null)
        {
            mLoadingMenu.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
        }

        mLastSelection = 0;

        // Each 10-frame slice of the default clip becomes its own clip, so pancarte3 spans frames
        // 20 to 30.
        for (int i = 0; i < 60; ++i)
        {
            level.animation.AddClip(level.animation.clip, "pancarte" + (i + 1), (i) * 10, (i + 1) * 10);
        }

        level.animation.AddClip(level.animation.clip, "idle", 1, 2);

        mustPlayLevel = 0;

        if (PlayerPrefs.GetInt("LastLevel") != 0)
        {
            // Assumes a Loading-tagged object exists whenever LastLevel is stored.
            mLoadingMenu.guiTexture.texture = loadingTexture;
        }

        // Shows the drawbridge at the first frame of "close" until Update decides whether to play
        // or skip that animation.
        pontlevis.SampleAnimation(pontlevis.animation["close"].clip, 0);
		if( ! PlayerPrefs.HasKey("animatePontlevis") )
			PlayerPrefs.SetInt("animatePontlevis", 0);
		if(PlayerPrefs.GetInt("Level0Done") == 1)
			Destroy(firstLevelArrow);
    }

    void Update()
    {
        // Runs on the first Update only, because loading is cleared at the end of this block.
        if (loading)
        {
            if (SaveManager.Instance.IsFirstPartUnlocked)
            {
                if (PlayerPrefs.GetInt("animatePontlevis") == 1)
				{
                    pontlevis.animation.Play("close");
				}
                else
				{
                    // Jumps to the last frame of "close", so the drawbridge is shown in its final
                    // pose without the animation playing.
                    pontlevis.SampleAnimation(pontlevis.animation["close"].clip, pontlevis.animation["close"].clip.length);
				}
            }

            mLoadingMenu.guiTexture.enabled = false;
            mLoadingMenu.guiTexture.texture = loadingTexture;
            loading = false;
        }

        // Waits for the sign animation to finish and then for the camera before loading, and
        // returns so no input is handled while a load is pending.
        if (!level.animation.isPlaying && mustPlayLevel > 0)
        {
            if (CameraFollower.Instance.readyToStart)
            {
                backButtonRenderer.enabled = false;

                if (mLoadingMenu != null)
                {
                    mLoadingMenu.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
                    mLoadingMenu.guiTexture.enabled = true;
                }

                // The back button loads scene 1, because 100 is turned into 0 before the +1 below.
                if (mustPlayLevel == 100)
                {
                    mustPlayLevel = 0;
                }

                PlayerPrefs.SetInt("animateEnd", 0);

                // A sign with ID 3 gives mustPlayLevel 4 and loads scene 5; LevelStatus then
                // stores LastLevel as 5 - 2 = 3.
                Application.LoadLevel(mustPlayLevel + 1);
            }
            return;
        }
        if (mustPlayLevel > 0)
        {
            return;
        }

        // The back button renderer is disabled just before a load; while it stays disabled, the
        // idle and "appear" animations are played.
        if(!backButtonRenderer.enabled)
        {
            level.animation.Play("idle");
            backButton.animation.Play("appear");
        }

        // Main menu
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit = new RaycastHit();
            // Only objects on the Pancarte and Button layers can be hit.
            int mask = (1 << LayerMask.NameToLayer("Pancarte"));
            mask = mask | (1 << LayerMask.NameToLayer("Button"));

            // Aims the ray from this object through the point on the near clip plane under the
            // cursor.
            Vector3 screenPos = camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, camera.nearClipPlane));

            Vector3 dir = screenPos - transform.position;

            if (Physics.Raycast(transform.position, dir, out hit, 100.0f, mask))
            {
	            if (hit.collider.gameObject.GetComponent(typeof(PancarteStatus)) != null)
	            {
	                mLastSelection = ((PancarteStatus)hit.collider.gameObject.GetComponent(typeof(PancarteStatus))).ID;

				    // last level
					if(mLastSelection == 60 && !SaveManager.Instance.IsLastLevelUnlocked)
						mLastSelection = 0;
					else
				        level.animation.Play("pancarte" + mLastSelection);
	            }
                else
                {
                    // Any hit without a PancarteStatus is treated as the back button.
                    mLastSelection = 100;
                    backButton.animation.Play("press");
                }
            }
            else
            {
                mLastSelection = 0;
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            RaycastHit hit = new RaycastHit();
            int mask = (1 << LayerMask.NameToLayer("Pancarte"));
            mask = mask | (1 << LayerMask.NameToLayer("Button"));

            Vector3 screenPos = camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, camera.nearClipPlane));

            Vector3 dir = screenPos - transform.position;

            if (Physics.Raycast(transform.position, dir, out hit, 100.0f, mask))
            {
                if (hit.collider.gameObject.GetComponent(typeof(PancarteStatus)) != null)
                {
                    // A level starts only if the release lands on the same sign as the press.
                    if (mLastSelection == ((PancarteStatus)hit.collider.gameObject.GetComponent(typeof(PancarteStatus))).ID)
                    {
                        mustPlayLevel = mLastSelection + 1;
					    CameraFollower.Instance.StartLevel();
                    }
                }
                else
                {
                    // Back navigation also needs the press to have hit the button.
                    if (mLastSelection == 100)
                    {
                        backButton.animation.PlayQueued("disappear");
                        mustPlayLevel = 100;
						CameraFollower.Instance.StartLevel();
                    }
                }
            }
        }
    }
}
