/*
 * Runs the in-game pause menu as a four-state machine kept in state. In IDLE, Escape pauses the
 * level and starts the Resume, Retry and Quit buttons appearing one after another. When the last
 * one finishes, MENU turns a click into a selection, and ENDANIMATION plays the buttons out before
 * acting on that selection. Awake scales the GUI textures to the screen and sets texture offsets
 * for the buttons and the level messages.
 */
using UnityEngine;

public class PauseManager : MonoBehaviour
{
    public GUITexture pauseButton;
    public GUITexture background;
    public Texture2D buttonOn;
    public Texture2D buttonOff;
    public GameObject buttonResume;
	public GameObject buttonRetry;
	public GameObject buttonQuit;
	
    bool isPaused;
    Vector2 screenResolution;

    int state;
    /// <summary>
    /// Holds the button ID captured on mouse down (0 Resume, 1 Retry, 2 Quit), or -1 when the press
    /// hit no button.
    /// </summary>
    int mMenuSelect;
    enum MENUSTATE
    {
        IDLE=0,
		STARTANIMATION,
        MENU,
		ENDANIMATION
    };
	
	/// <summary>
	/// Tracks which button is animating: 0, 1 and 2 are Resume, Retry and Quit, and -1 waits for
	/// the Resume button's clip to stop before the closing sequence begins.
	/// </summary>
	int currentAnimationState;
	
	float scaleFactor;

    void Awake()
    {
        screenResolution = new Vector2(Screen.width, Screen.height);

        // Takes the larger of the two ratios to a 480x320 layout: 960x640 gives 2, and 1024x768
        // gives max(2.13, 2.4) = 2.4.
        scaleFactor=Screen.width / 480f;

        if (scaleFactor < Screen.height / 320f)
            scaleFactor = Screen.height / 320f;

        isPaused = false;
        background.enabled = isPaused;

		state=(int)MENUSTATE.IDLE;
		
		Vector2 offset;
		
		// Each button gets a different vertical texture offset (0.125, 0.25, 0.375), so each shows
		// a different slice of its texture.
		Renderer renderChildQuit = (Renderer)(buttonQuit.GetComponentInChildren(typeof(Renderer)));
		offset = renderChildQuit.material.mainTextureOffset;
		offset.y=0.125f;
		renderChildQuit.material.mainTextureOffset = offset;
		
		Renderer renderChildResume = (Renderer)(buttonResume.GetComponentInChildren(typeof(Renderer)));
		offset = renderChildResume.material.mainTextureOffset;
		offset.y=0.25f;
		renderChildResume.material.mainTextureOffset = offset;
		
		Renderer renderChildRetry = (Renderer)(buttonRetry.GetComponentInChildren(typeof(Renderer)));
		offset = renderChildRetry.material.mainTextureOffset;
		offset.y=0.375f;
		renderChildRetry.material.mainTextureOffset = offset;
		
		pauseMessage01Renderer = (Renderer)(pauseMessage01.GetComponentInChildren(typeof(Renderer)));
		pauseMessage02Renderer = (Renderer)(pauseMessage02.GetComponentInChildren(typeof(Renderer)));
		
		offset = pauseMessage02Renderer.material.mainTextureOffset;
		// Integer division runs before the multiply: for loadedLevel 15, (15-2)/10 = 1 gives an
		// offset of 0.1, while message 03 below gets 13*0.1 = 1.3.
		offset.x=((Application.loadedLevel-2)/10)*0.1f;
		pauseMessage02Renderer.material.mainTextureOffset = offset;
		
		pauseMessage03Renderer = (Renderer)(pauseMessage03.GetComponentInChildren(typeof(Renderer)));
		
		offset = pauseMessage03Renderer.material.mainTextureOffset;
		offset.x=(Application.loadedLevel-2)*0.1f;
		pauseMessage03Renderer.material.mainTextureOffset = offset;
		
		pauseMessage01Renderer.enabled=false;
		pauseMessage02Renderer.enabled=false;
		pauseMessage03Renderer.enabled=false;
		
		background.pixelInset=new Rect(background.pixelInset.x*scaleFactor,background.pixelInset.y*scaleFactor,background.pixelInset.width*scaleFactor,background.pixelInset.height*scaleFactor);
		// The pause button's inset is also moved to the right edge of the screen.
		pauseButton.pixelInset=new Rect(Screen.width-pauseButton.pixelInset.width*scaleFactor,0,pauseButton.pixelInset.width*scaleFactor,pauseButton.pixelInset.height*scaleFactor);
		
		Destroy(pauseButton);
    }
	
	public GameObject pauseMessage01;
	public GameObject pauseMessage02;
	public GameObject pauseMessage03;
	
	Renderer pauseMessage01Renderer;
	Renderer pauseMessage02Renderer;
	Renderer pauseMessage03Renderer;

    void Update()
    {
		if(LevelStatus.Instance.IsPaused)
			return;
		
        switch (state)
        {
            case (int)MENUSTATE.IDLE:
			// Escape is ignored while the FallInWaterManager renderer is visible.
			if(FallInWaterManager.Instance.mRenderer.enabled)
				break;
			
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                // PauseGame is called here on opening, and again when the menu closes through
                // Resume or Retry.
                LevelStatus.Instance.PauseGame();
				
				
				isPaused = !isPaused;
                background.enabled = isPaused;
				
				state=(int)MENUSTATE.STARTANIMATION;

				buttonResume.animation.Play("appear");
				currentAnimationState=0;
				
				
				pauseMessage01Renderer.enabled=true;
				pauseMessage02Renderer.enabled=true;
				pauseMessage03Renderer.enabled=true;
				
				pauseMessage01.animation.Play("appear");
				pauseMessage02.animation.Play("appear");
				pauseMessage03.animation.Play("appear");
            }
            break;

        case (int)MENUSTATE.MENU:
				// Press and release both cast a ray from the main camera through the cursor's
				// near-plane point, up to 100 units and only against the "ButtonPause" layer; the
				// ButtonStatus ID of the hit object names the button.
				if (Input.GetMouseButtonDown(0))
				{
					RaycastHit hit = new RaycastHit();
					int mask = 1 << LayerMask.NameToLayer("ButtonPause");
					Vector3 near = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.nearClipPlane));
					Vector3 dir = near - Camera.main.transform.position;
				
					if (Physics.Raycast(Camera.main.transform.position, dir, out hit, 100, mask))
					{
						int IDhit = ((ButtonStatus)(hit.collider.gameObject.GetComponent(typeof(ButtonStatus)))).ID;
						mMenuSelect = IDhit;
						switch(IDhit)
						{
							case 0:
								buttonResume.animation.Play("press");
								break;
							case 1:
								buttonRetry.animation.Play("press");
								break;
							case 2:
								buttonQuit.animation.Play("press");
								break;		
						}
					}
					else
					{
						mMenuSelect=-1;
					}
				}
				else
				{
					if (Input.GetMouseButtonUp(0))
					{
						RaycastHit hit = new RaycastHit();
						int mask = 1 << LayerMask.NameToLayer("ButtonPause");
						Vector3 near = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.nearClipPlane));
						Vector3 dir = near - Camera.main.transform.position;
					
						if (Physics.Raycast(Camera.main.transform.position, dir, out hit, 100, mask))
						{
							int IDhit = ((ButtonStatus)(hit.collider.gameObject.GetComponent(typeof(ButtonStatus)))).ID;
							// A click counts only when the release lands on the button that was
							// pressed; a release over another button changes nothing.
							if(IDhit==mMenuSelect)
							{
								mMenuSelect = IDhit;
								
								//va pour anim sortie
								state=(int)MENUSTATE.ENDANIMATION;
								currentAnimationState=-1;
								
								
								
							}
						}
						else
						{
							mMenuSelect=-1;
						}
					}
				}
            break;
				
			case (int)MENUSTATE.STARTANIMATION:
			
				// Each button starts once the previous clip is past 20% of its length or has
				// stopped, so the clips overlap; MENU begins only after Quit's clip ends.
				if(currentAnimationState==0 && (buttonResume.animation["appear"].normalizedTime>0.20f || !buttonResume.animation.isPlaying))
				{
					currentAnimationState=1;
					buttonRetry.animation.Play("appear");
				}
				else if(currentAnimationState==1 && (buttonRetry.animation["appear"].normalizedTime>0.20f || !buttonRetry.animation.isPlaying))
				{
					currentAnimationState=2;
					buttonQuit.animation.Play("appear");
				}
				else if(currentAnimationState==2  && !buttonQuit.animation.isPlaying)
				{
					state=(int)MENUSTATE.MENU;
				}
				break;
			
            case (int)MENUSTATE.ENDANIMATION:
				
				if(mMenuSelect==2)
				{
					// When Quit is chosen, this flag is set on every frame of the closing
					// sequence.
					GameHUD.Instance.mStopDrawing=true;
				}
				
				if(currentAnimationState==-1 && !buttonResume.animation.isPlaying)
				{
					currentAnimationState=0;
					buttonResume.animation.Play("disappear");
					
					pauseMessage01.animation.Play("disappear");
					pauseMessage02.animation.Play("disappear");
					pauseMessage03.animation.Play("disappear");
				}
				else if(currentAnimationState==0 && (buttonResume.animation["disappear"].normalizedTime>0.20f || !buttonResume.animation.isPlaying))
				{
					currentAnimationState=1;
					buttonRetry.animation.Play("disappear");
				}
				else if(currentAnimationState==1 && (buttonRetry.animation["disappear"].normalizedTime>0.20f || !buttonRetry.animation.isPlaying))
				{
					currentAnimationState=2;
					buttonQuit.animation.Play("disappear");
				}
				else if(currentAnimationState==2 && !buttonQuit.animation.isPlaying)
				{
					pauseMessage01Renderer.enabled=false;
					pauseMessage02Renderer.enabled=false;
					pauseMessage03Renderer.enabled=false;
					
					isPaused = !isPaused;
					background.enabled = isPaused;
					
					// Retry returns to IDLE, calls PauseGame and kills the player. Quit shows the
					// object tagged "Loading" full-screen, if there is one, and loads scene 2
					// without going back to IDLE. Any other choice returns to IDLE and calls
					// PauseGame.
					switch(mMenuSelect)
					{
						case 1:
							state=(int)MENUSTATE.IDLE;
							LevelStatus.Instance.PauseGame();
							PlayerStatus.Instance.Kill();
							break;
						case 2:
							GameObject currentLoading=GameObject.FindWithTag("Loading");
							if(currentLoading!=null)
							{
								currentLoading.guiTexture.pixelInset=new Rect(0,0,Screen.width,Screen.height);
								currentLoading.guiTexture.enabled=true;
							}
							Application.LoadLevel(2);
							break;
						default:
							state=(int)MENUSTATE.IDLE;
							LevelStatus.Instance.PauseGame();
							break;
					}
					
				}
				break;
        }
    }
}
