/*
 * Drives the in-level overlay: a score image drawn in OnGUI, a 3D cursor that follows the mouse,
 * and animated start and end message sequences. Update runs a small state machine kept in
 * currentState, but only while LevelStatus reports a pause. The player's state picks the path. The
 * start path runs from IDLE through BEGINSTARTLEVEL, STARTLEVEL and ENDSTARTLEVEL back to IDLE,
 * and the end path runs from IDLE through BEGINENDLEVEL and ENDLEVEL to ENDENDLEVEL. Mouse
 * releases push the machine on: a release during the blinking start message begins its fade-out,
 * and one on the next button ends the level. Awake must run first, since it caches every message
 * renderer, hides the messages and builds the cursor.
 */
using UnityEngine;

public class GameHUD : MonoBehaviour
{
	/// <summary>
	/// Indexed by the player's item count in OnGUI, so it needs a texture for every count from zero
	/// up to the most items a level can hold.
	/// </summary>
	public Texture2D[] scores;
	/// <summary>
	/// Screen size captured once in Awake; DrawImage uses its height to measure from the bottom
	/// edge.
	/// </summary>
	private Vector2 mScreenResolution;
    private enum BUTTON_STATE { IDLE, ACTIVE }
    /// <summary>
    /// Object tagged "Loading", which may be absent, so every use is null-checked; Awake hides it
    /// and the end sequence shows it again just before another scene loads.
    /// </summary>
    private GameObject mLoadingMenu;

    public GameObject startMessage01;

    public GameObject startMessage02;

    public GameObject startMessage03;

    public GameObject startMessage04;
    
    private Renderer startMessage01Renderer;

    private Renderer startMessage02Renderer;

    private Renderer startMessage03Renderer;

    private Renderer startMessage04Renderer;

    public GameObject endMessage01;

    public GameObject endMessage02;

    public GameObject endMessage03;

    public GameObject endMessage04;

    public GameObject endMessage05;

    private Renderer endMessage01Renderer;

    private Renderer endMessage02Renderer;

    private Renderer endMessage03Renderer;

    private Renderer endMessage04Renderer;

    private Renderer endMessage05Renderer;

    public GameObject readyMessage;

    private Renderer readyMessageRenderer;

    /// <summary>
    /// Holds a MENUSTATE value as an int; it starts at IDLE and returns there after each sequence.
    /// </summary>
    private int currentState;

    /// <summary>
    /// Seconds timer with two uses: the blink cycle in STARTLEVEL and the automatic end delay in
    /// scene 61.
    /// </summary>
    private float currentTime;
    /// <summary>
    /// Only scene 61 reads it: the seconds ENDLEVEL waits before calling EndEndLevel itself, since
    /// that scene shows no next button.
    /// </summary>
    public float timeToEndLevel = 3f;

    /// <summary>
    /// Alpha the ready message had when EndStartLevel ran, so the fade-out starts from wherever the
    /// blink was instead of jumping to full opacity.
    /// </summary>
    private float stopAlpha;
    
    /// <summary>
    /// Uniform GUI scale relative to a 480x320 layout, set in Awake.
    /// </summary>
    private float scaleFactor;

    private enum MENUSTATE { IDLE, BEGINSTARTLEVEL, STARTLEVEL, ENDSTARTLEVEL, BEGINENDLEVEL, ENDLEVEL, ENDENDLEVEL }

    public GameObject nextButton;

    private static GameHUD mInstance;
    /// <summary>
    /// Returns the component that Awake registered in mInstance, or the scene's one when read
    /// before that Awake.
    /// </summary>
    public static GameHUD Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = (GameHUD)FindObjectOfType(typeof(GameHUD));
            }
            return mInstance;
        }
    }

    /// <summary>
    /// Set when the loading screen appears so the score image stops drawing over it.
    /// </summary>
    public bool mStopDrawing;

    /// <summary>
    /// Built from the "cursor" resource in Awake and moved every frame by UpdateCursor.
    /// </summary>
    private GameObject cursor;
    Vector2 screenCenter;

    /// <summary>
    /// Prepares everything Update and the sequence methods touch, so all the message objects and
    /// nextButton must be assigned in the scene.
    /// </summary>
    void Awake()
    {
        // Scene 61 moves every end message to the same local spot, with the third one half a unit
        // lower.
        if (Application.loadedLevel == 61)
        {
            endMessage01.transform.localPosition = new Vector3(0, 0.2f, 3);
            endMessage02.transform.localPosition = new Vector3(0, 0.2f, 3);
            endMessage03.transform.localPosition = new Vector3(0, -0.3f, 3);
            endMessage04.transform.localPosition = new Vector3(0, 0.2f, 3);
            endMessage05.transform.localPosition = new Vector3(0, 0.2f, 3);
        }

		// Registered here so Instance needs no scene search once Awake has run.
		mInstance = this;
        mStopDrawing = false;
		mScreenResolution = new Vector2(Screen.width, Screen.height);

        // Takes the smaller of the two axis ratios so scaled art fits both ways; at 960x480,
        // 960/480 = 2 and 480/320 = 1.5, so scaleFactor is 1.5.
        scaleFactor = Screen.width / 480F;
        if( scaleFactor > (Screen.height / 320F))
            scaleFactor = Screen.height / 320F;

        // loading menu
        mLoadingMenu = GameObject.FindWithTag("Loading");
        if (mLoadingMenu != null)
        {
            // Stretched to the full screen before being hidden at the end of Awake, so it already
            // fits when shown later.
            mLoadingMenu.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
        }

        startMessage01Renderer = (Renderer)startMessage01.GetComponentInChildren(typeof(Renderer));
        
        startMessage02Renderer = (Renderer)startMessage02.GetComponentInChildren(typeof(Renderer));
        Vector2 offset = startMessage02Renderer.material.mainTextureOffset;
        // Integer division keeps only the tens of loadedLevel - 2: for scene 25, 23 / 10 = 2, so
        // the offset is 0.2.
        offset.x = ((Application.loadedLevel-2)/10) * 0.1f;
        startMessage02Renderer.material.mainTextureOffset = offset;

        startMessage03Renderer = (Renderer)startMessage03.GetComponentInChildren(typeof(Renderer));
        offset = startMessage03Renderer.material.mainTextureOffset;
        // No division here, so the offset grows by 0.1 per scene: scene 25 gives 23 * 0.1 = 2.3.
        offset.x = ((Application.loadedLevel-2)) * 0.1f;
        startMessage03Renderer.material.mainTextureOffset = offset;

        startMessage04Renderer = (Renderer)startMessage04.GetComponentInChildren(typeof(Renderer));

        startMessage01Renderer.enabled = false;
        startMessage02Renderer.enabled = false;
        startMessage03Renderer.enabled = false;
        startMessage04Renderer.enabled = false;

        endMessage01Renderer = (Renderer)endMessage01.GetComponentInChildren(typeof(Renderer));
        
        endMessage02Renderer = (Renderer)endMessage02.GetComponentInChildren(typeof(Renderer));
        
        endMessage03Renderer = (Renderer)endMessage03.GetComponentInChildren(typeof(Renderer));
        
        endMessage04Renderer = (Renderer)endMessage04.GetComponentInChildren(typeof(Renderer));
        // Same tens-only offset as startMessage02.
        offset = endMessage04Renderer.material.mainTextureOffset;
        offset.x = ((Application.loadedLevel-2)/10) * 0.1f;
        endMessage04Renderer.material.mainTextureOffset = offset;

        endMessage05Renderer = (Renderer)endMessage05.GetComponentInChildren(typeof(Renderer));
        // Same per-scene offset as startMessage03.
        offset = endMessage05Renderer.material.mainTextureOffset;
        offset.x = ((Application.loadedLevel-2)) * 0.1f;

        endMessage05Renderer.material.mainTextureOffset = offset;

        endMessage01Renderer.enabled = false;
        endMessage02Renderer.enabled = false;
        endMessage03Renderer.enabled = false;
        endMessage04Renderer.enabled = false;
        endMessage05Renderer.enabled = false;

        readyMessageRenderer = (Renderer)readyMessage.GetComponentInChildren(typeof(Renderer));
        offset = readyMessageRenderer.material.mainTextureOffset;
        offset.y = 0.5F;
        readyMessageRenderer.material.mainTextureOffset = offset;
        readyMessageRenderer.enabled = false;

        currentState = (int) MENUSTATE.IDLE;

        Renderer nextButtonRenderer = (Renderer)nextButton.GetComponentInChildren(typeof(Renderer));
        offset = nextButtonRenderer.material.mainTextureOffset;
        offset.y = 0.625f;
        nextButtonRenderer.material.mainTextureOffset = offset;

        // Both flags start each scene at 0, so only a write made after this point can send the
        // level's end to scene 2 through them.
        PlayerPrefs.SetInt("animatePontlevis", 0);
        PlayerPrefs.SetInt("animateEnd", 0);

        // The cursor becomes a child of the HUD at depth 3, the same depth UpdateCursor keeps it
        // at.
        cursor = Instantiate(Resources.Load("cursor")) as GameObject;
        cursor.transform.parent = transform;
        cursor.transform.localPosition = new Vector3(0, 0, 3);
        cursor.transform.localRotation = Quaternion.Euler(new Vector3(0, 90, 90));
        cursor.GetComponentInChildren<Renderer>().gameObject.transform.localRotation = Quaternion.Euler(new Vector3(270, -90, 0));

        screenCenter = new Vector2(Screen.width / 2f, Screen.height / 2f);

        if (mLoadingMenu != null)
        {
            mLoadingMenu.guiTexture.enabled = false;
        }
    }

    /// <summary>
    /// Hides the cursor while the level is paused or waiting, turns it toward the pointer and maps
    /// the mouse's screen fraction into a 4 by 2.8 local box; it runs every frame, before Update's
    /// early return.
    /// </summary>
    void UpdateCursor()
    {
        cursor.GetComponentInChildren<Renderer>().enabled = !(LevelStatus.Instance.IsPaused || LevelStatus.Instance.IsWaiting);
        Vector3 normalizedPosition = Input.mousePosition;
        normalizedPosition.x = normalizedPosition.x / Screen.width;
        normalizedPosition.y = normalizedPosition.y / Screen.height;
        cursor.transform.LookAt(camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 3)));
        // Mouse at the screen centre maps to local (0, 0, 3); at the top-right corner it maps to
        // (2, 1.4, 3).
        cursor.transform.localPosition = new Vector3(Mathf.Lerp(-2, 2, normalizedPosition.x), Mathf.Lerp(-1.4f, 1.4f, normalizedPosition.y), 3);

        {
            Vector2 offsetFromCenter = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            // Clamping to the screen stops a pointer outside the window from growing the cursor
            // further.
            offsetFromCenter.x = Mathf.Clamp(offsetFromCenter.x, 0, Screen.width) - screenCenter.x;
            offsetFromCenter.y = Mathf.Clamp(offsetFromCenter.y, 0, Screen.height) - screenCenter.y;

            // Mathf.Lerp clamps its fraction to 0..1, so scale runs from 0.2 at the centre to 1 at
            // about 126 pixels out (126² ≈ 16000); a pointer 100 pixels right of centre gives
            // 10000 / 16000 = 0.625 and scale 0.2 + 0.8 × 0.625 = 0.7.
            float scale = Mathf.Lerp(0.2f, 1f, offsetFromCenter.sqrMagnitude / (16000));
            cursor.transform.localScale = new Vector3(scale, scale, scale);
        }
    }

    /// <summary>
    /// Shows the start messages and the ready text and starts their appear clips; the caller sets
    /// BEGINSTARTLEVEL, and Update waits on startMessage01's clip before moving on.
    /// </summary>
    void BeginStartLevel()
    {
        startMessage01Renderer.enabled = true;
        startMessage02Renderer.enabled = true;
        startMessage03Renderer.enabled = true;
        startMessage04Renderer.enabled = true;

        readyMessageRenderer.enabled = true;

        startMessage01.animation.Play("appear");
        startMessage02.animation.Play("appear");
        startMessage03.animation.Play("appear");
        startMessage04.animation.Play("appear");
    }

    /// <summary>
    /// Unlike the Begin methods it sets its own state, because it is called from the mouse handling
    /// rather than from the state switch.
    /// </summary>
    void EndStartLevel()
    {
        startMessage01.animation.Play("disappear");
        startMessage02.animation.Play("disappear");
        startMessage03.animation.Play("disappear");
        startMessage04.animation.Play("disappear");

        readyMessage.animation.Play("disappear");

        Color oldColor = readyMessageRenderer.material.GetColor("_Color");
        stopAlpha = oldColor.a;
        
        currentState = (int) MENUSTATE.ENDSTARTLEVEL;
    }

    /// <summary>
    /// Shows the end messages; outside scene 61 the next button appears and waits for a click,
    /// while scene 61 resets the timer so ENDLEVEL can count up to timeToEndLevel.
    /// </summary>
    void BeginEndLevel()
    {
        endMessage01Renderer.enabled = true;
        endMessage02Renderer.enabled = true;
        endMessage03Renderer.enabled = true;
        endMessage04Renderer.enabled = true;
        endMessage05Renderer.enabled = true;

        endMessage01.animation.Play("appear");
        endMessage02.animation.Play("appear");
        endMessage03.animation.Play("appear");
        endMessage04.animation.Play("appear");
        endMessage05.animation.Play("appear");

        if (Application.loadedLevel != 61)
        {
            nextButton.animation.Play("appear");
        }
        else
        {
            currentTime = 0;
        }
    }

    void EndEndLevel()
    {
        endMessage01.animation.Play("disappear");
        endMessage02.animation.Play("disappear");
        endMessage03.animation.Play("disappear");
        endMessage04.animation.Play("disappear");
        endMessage05.animation.Play("disappear");

        if (Application.loadedLevel != 61)
        {
            // PlayQueued lets clips already playing on the button, such as "press" from the
            // mouse-down, finish before "disappear" starts.
            nextButton.animation.PlayQueued("disappear");
        }

        currentState = (int) MENUSTATE.ENDENDLEVEL;
    }

    void OnGUI()
    {
        if (mStopDrawing)
        {
            return;
        }

		// Levels without items draw no score image.
		if (LevelStatus.Instance.maxItemCount > 0)
		{
            DrawImage(Vector2.zero, scores[PlayerStatus.Instance.ItemCount]);
		}
    }

    /// <summary>
    /// Resumes the level only if it is still paused.
    /// </summary>
    void ReleaseEffect()
    {
        if (LevelStatus.Instance.IsPaused)
        {
            LevelStatus.Instance.Resume();
        }
    }

	void DrawImage(Vector2 texturePosition, Texture2D textureToDraw)
	{
		// GUI rectangles count y from the top, so subtracting the scaled height from the screen
		// height anchors the image at the bottom; a 64-pixel-tall texture at scale 1.5 on a
		// 480-pixel screen has its top edge at 480 - 96 = 384.
		GUI.DrawTexture(new Rect(texturePosition.x, mScreenResolution.y - (textureToDraw.height * scaleFactor) - texturePosition.y, textureToDraw.width * scaleFactor, textureToDraw.height * scaleFactor), textureToDraw);
	}

    void Update()
    {
        UpdateCursor();

        // While waiting, only the cursor updates; no sequence or click handling runs.
        if (LevelStatus.Instance.IsWaiting)
        {
            return;
        }

        // The sequences advance only while the level is paused; the start sequence's last step
        // resumes it.
        if (LevelStatus.Instance.IsPaused)
        {
            switch (PlayerStatus.Instance.State)
            {
                // Player states WAITING_START and PAUSED run the start sequence. LEVEL_FINISHED runs
                // the end sequence.
                case (int)PLAYER_STATE.WAITING_START:
                case (int)PLAYER_STATE.PAUSED:
                    switch (currentState)
                    {
                        case (int)MENUSTATE.IDLE:
                            currentState = (int)MENUSTATE.BEGINSTARTLEVEL;
                            BeginStartLevel();
                            break;
                        case (int)MENUSTATE.BEGINSTARTLEVEL:
                            Color appearColor = Color.white;
                            // The ready text fades in with the appear clip's normalized time, and
                            // a reading of 0 is drawn as fully opaque.
                            appearColor.a = startMessage01.animation["appear"].normalizedTime;
                            if (appearColor.a == 0)
                            {
                                appearColor.a = 1;
                            }
                            readyMessageRenderer.material.SetColor("_Color", appearColor);

                            // startMessage01's clip alone decides when all four messages have
                            // appeared.
                            if (!startMessage01.animation.isPlaying)
                            {
                                currentState = (int)MENUSTATE.STARTLEVEL;
                                currentTime = 0;
                            }
                            break;
                        // A 1.5-second blink loop: 0.5 s opaque, 0.5 s fading out, 0.5 s fading
                        // in; currentTime 0.75 gives alpha Lerp(1, 0, 0.5) = 0.5.
                        case (int)MENUSTATE.STARTLEVEL:
                            Color blinkColor = Color.white;
                            if (currentTime < 0.5f)
                            {
                                blinkColor.a = 1;
                                currentTime += Time.deltaTime;
                            }
                            else if (currentTime < 1)
                            {
                                blinkColor.a = Mathf.Lerp(1f, 0f, (currentTime - 0.5f) / 0.5f);
                                currentTime += Time.deltaTime;
                            }
                            else if (currentTime < 1.5f)
                            {
                                blinkColor.a = Mathf.Lerp(0f, 1f, (currentTime - 1) / 0.5f);
                                currentTime += Time.deltaTime;
                            }
                            else
                            {
                                blinkColor.a = 1;
                                // Subtracting 1.5 instead of zeroing keeps the overshoot, so the
                                // loop stays in step with elapsed time.
                                currentTime -= 1.5f;
                                currentTime += Time.deltaTime;
                            }
                            readyMessageRenderer.material.SetColor("_Color", blinkColor);
                            break;
                        case (int)MENUSTATE.ENDSTARTLEVEL:
                            Color fadeOutColor = Color.white;
                            fadeOutColor.a = Mathf.Lerp(stopAlpha, 0f, readyMessage.animation["disappear"].normalizedTime);
                            // Once the clip stops, alpha is forced to 0 so the text does not stay
                            // at a partial value.
                            if (!readyMessage.animation.isPlaying)
                            {
                                fadeOutColor.a = 0;
                            }
                            readyMessageRenderer.material.SetColor("_Color", fadeOutColor);
                            if (!startMessage01.animation.isPlaying)
                            {
                                // Samples the clip at time 0 to return the ready message to its
                                // starting pose for a later start sequence.
                                readyMessage.SampleAnimation(readyMessage.animation.clip, 0);
                                startMessage01Renderer.enabled = false;
                                startMessage02Renderer.enabled = false;
                                startMessage03Renderer.enabled = false;
                                startMessage04Renderer.enabled = false;
                                readyMessageRenderer.enabled = false;

                                // State returns to IDLE before the level resumes, so a later pause
                                // with WAITING_START or PAUSED replays the whole start sequence.
                                currentState = (int)MENUSTATE.IDLE;
                                ReleaseEffect();

                                if (EvilSushiManager.Instance != null)
                                {
                                    EvilSushiManager.Instance.StartTimer();
                                }
                            }
                            break;
                    }
                    break;
                case (int)PLAYER_STATE.LEVEL_FINISHED:
                    switch (currentState)
                    {
                        case (int)MENUSTATE.IDLE:
                            currentState = (int)MENUSTATE.BEGINENDLEVEL;
                            BeginEndLevel();
                            break;
                        case (int)MENUSTATE.BEGINENDLEVEL:
                            // Only endMessage01's clip is checked before clicks are accepted.
                            if (!endMessage01.animation.isPlaying)
                            {
                                currentState = (int)MENUSTATE.ENDLEVEL;
                            }
                            break;
                        // Outside scene 61, ENDLEVEL only waits; the mouse handling below ends it
                        // when the next button is released on.
                        case (int)MENUSTATE.ENDLEVEL:
                            if (Application.loadedLevel == 61)
                            {
                                if (currentTime > timeToEndLevel)
                                {
                                    EndEndLevel();
                                }
                                else
                                {
                                    currentTime += Time.deltaTime;
                                }
                            }
                            break;
                        case (int)MENUSTATE.ENDENDLEVEL:
                            // Waits for the button's queued disappear clip, then hides the
                            // messages, shows the loading screen and picks the next scene.
                            if (!nextButton.animation.isPlaying)
                            {
                                Renderer nextButtonRenderer = nextButton.GetComponentInChildren<Renderer>();
                                nextButtonRenderer.enabled = false;
                                endMessage01Renderer.enabled = false;
                                endMessage02Renderer.enabled = false;
                                endMessage03Renderer.enabled = false;
                                endMessage04Renderer.enabled = false;
                                endMessage05Renderer.enabled = false;
                                currentState = (int)MENUSTATE.IDLE;

                                if (mLoadingMenu != null)
                                {
                                    mStopDrawing = true;
                                    mLoadingMenu.guiTexture.enabled = true;
                                }

                                // Scenes below 61 load scene 2 when either flag is set (the
                                // first-part check applies only in scene 7) or after scene 32, and
                                // otherwise load the next index; scene 61 and above load scene 64.
                                if (Application.loadedLevel < 61)
                                {
                                    if ((Application.loadedLevel <= 7 && PlayerPrefs.GetInt("animatePontlevis") == 1) || (!SaveManager.Instance.IsFirstPartUnlocked && Application.loadedLevel == 7))
                                    {
                                        Application.LoadLevel(2);
                                    }
                                    else if ((Application.loadedLevel <= 61 && PlayerPrefs.GetInt("animateEnd") == 1) || (!SaveManager.Instance.IsLastLevelUnlocked && Application.loadedLevel == 61))
                                    {
                                        Application.LoadLevel(2);
                                    }
                                    else if(Application.loadedLevel == 32)
                                    {
                                        Application.LoadLevel(2);
                                    }
                                    else
                                    {
                                        Application.LoadLevel(Application.loadedLevel+1);
                                    }
                                }
                                else
                                {
                                    Application.LoadLevel(64);
                                }
                            }
                            break;
                    }
                    break;
            }
        }

        // A press on the button only plays its press clip; the level ends on the release, which
        // repeats the same raycast.
        if (Input.GetMouseButtonDown(0))
        {
            if (LevelStatus.Instance.IsFinished)
            {
                switch (currentState)
                {
                    // Scene 61 has no next button, so clicks are ignored there.
                    case (int)MENUSTATE.ENDLEVEL:
                        if (Application.loadedLevel == 61)
                        {
                            break;
                        }

                        RaycastHit hit = new RaycastHit();
                        // Only colliders on the ButtonPause layer can be hit.
                        int mask = 1 << LayerMask.NameToLayer("ButtonPause");

                        // The ray runs from the camera through the mouse point on the near clip
                        // plane, up to 100 units.
                        Vector3 wp = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.nearClipPlane));
                        Vector3 hitDir = wp - Camera.main.transform.position;
                        if (Physics.Raycast(Camera.main.transform.position, hitDir, out hit, 100, mask))
                        {
                            nextButton.animation.Play("press");
                        }

                        break;
                }
            }
        }
        else 
        {
            if (Input.GetMouseButtonUp(0))
            {
                if (LevelStatus.Instance.IsFinished)
                {
                    switch (currentState)
                    {
                        case (int)MENUSTATE.ENDLEVEL:
                            if (Application.loadedLevel == 61)
                            {
                                break;
                            }

                            RaycastHit hit = new RaycastHit();
                            int mask = 1 << LayerMask.NameToLayer("ButtonPause");

                            Vector3 wp = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.nearClipPlane));
                            Vector3 hitDir = wp - Camera.main.transform.position;
                            if (Physics.Raycast(Camera.main.transform.position, hitDir, out hit, 100, mask))
                            {
                                EndEndLevel();
                            }
                            break;
                    }
                }
                else
                {
                    // Before the level finishes, a release anywhere during the blink starts the
                    // fade-out.
                    switch (currentState)
                    {
                        case (int)MENUSTATE.STARTLEVEL:
                            EndStartLevel();
                            break;
                    }
                }
            }
        }
    }
}
