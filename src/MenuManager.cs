/*
 * Drives a Unity title-and-menu screen as a per-frame state machine: the title intro, a blinking
 * touch prompt, a main menu with staggered button animations, an options page, eight help pages
 * and a credits page. Start and End methods set mState, start animations or fades and play sounds.
 * Update then polls animation progress or the mCurrentTime timer to move into the next state.
 * Press and release are handled separately. Pressing raycasts the cursor to pick a ButtonStatus ID
 * into mMenuSelect and plays its "press" animation. Releasing acts on that ID. Music and FX on/off
 * live in PlayerPrefs and are read before every sound.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour 
{
	/// <summary>
	/// States are stored as ints in mState. Counting from START=0, the values are MENU=1 through
	/// ENDOPTIONSMENU=8. STARTHELPMENU restarts the count at 12, so 9 to 11 are unused and
	/// CREDITSMENU ends at 17. INIT=-5 means only "call StartMenu on the next frame".
	/// </summary>
	private enum MENUSTATE {INIT=-5, START=0, MENU, ENDMENU, STARTMAINMENU, MAINMENU, ENDMAINMENU,STARTOPTIONSMENU,OPTIONSMENU,ENDOPTIONSMENU
						,STARTHELPMENU=12,HELPMENU,ENDHELPMENU,STARTCREDITSMENU,CREDITSMENU,ENDCREDITSMENU};
	
	public AudioClip titleIn;
	public AudioClip titleOut;
	
	public AudioClip buttonIn;
	public AudioClip buttonOut;
	
	public AudioClip helpChange;
	
	public AudioClip selectLanguageSound;
	public AudioClip languageOut;
	
	public AudioClip bulbaIn;
	public AudioClip bulbaOut;
	
	public AudioSource musicPlayer;
	
	/// <summary>
	/// Eight help page images, chosen in UpdateHelpScreen by mCurrentHelpScreen 0 to 7.
	/// </summary>
	public Texture2D HelpScreen01;
	public Texture2D HelpScreen02;
	public Texture2D HelpScreen03;
	public Texture2D HelpScreen04;
	public Texture2D HelpScreen05;
	public Texture2D HelpScreen06;
	public Texture2D HelpScreen07;
	public Texture2D HelpScreen08;
	public Texture2D Credits;
	
	/// <summary>
	/// Plain texture put on whiteScreen when Play is chosen, so the screen can fade to it while the
	/// background disappears.
	/// </summary>
	public Texture2D WhiteScreen;
	
	public GameObject background;
	public GameObject bulba;
	public GameObject title;
	public GameObject naviBack;
	public GameObject naviOk;
	public GameObject naviPrevius;
    public GameObject naviNext;
	public GameObject touchScreen;
	/// <summary>
	/// A single quad reused for three jobs: the Play fade-out, the help pages and the credits page.
	/// Each entry point resets its texture, color and enabled flag.
	/// </summary>
	public GameObject whiteScreen;
	
	/// <summary>
	/// Cached in Awake. Every later method toggles visibility through these fields, so Awake must
	/// run first.
	/// </summary>
	private Renderer naviBackRender;
	private Renderer naviOkRender;
	private Renderer naviPreviusRender;
    private Renderer naviNextRender;
	private Renderer touchScreenRenderer;
	
	
	public GameObject buttonPlay;
	public GameObject buttonHelp;
	public GameObject buttonOptions;
	public GameObject buttonCredits;
	public GameObject buttonMusic;
	public GameObject buttonFX;
	public GameObject c4mlogo;
		
	private Renderer buttonPlayRenderer;
	private Renderer buttonHelpRenderer;
	private Renderer buttonOptionsRenderer;
	private Renderer buttonCreditsRenderer;
	private Renderer buttonMusicRenderer;
	private Renderer buttonFXRenderer;
		
	/// <summary>
	/// Holds a MENUSTATE value cast to int. Update switches on it each frame.
	/// </summary>
	private int mState;
	/// <summary>
	/// Shared seconds counter, reset on entry to each timed state: touch fade-in, blink, and the
	/// credits fade in and out.
	/// </summary>
	private float mCurrentTime;
	/// <summary>
	/// Touch prompt alpha captured at the moment EndMenu runs. The fade-out starts from it, so the
	/// blink does not jump to full alpha.
	/// </summary>
	private float mStopAlpha;
	/// <summary>
	/// ID of the button last hit by a press. -1 means none. Main menu uses 0 to 3, options uses 0,
	/// 1, 2, 10 and 12, help uses 10 to 13, and 100 opens a web page.
	/// </summary>
	private int mMenuSelect;
	/// <summary>
	/// Step index of a staggered button sequence. Each Start or End method that begins a sequence
	/// resets it to 0.
	/// </summary>
	private int mAnimationState;
	/// <summary>
	/// Current help page, normally 0 to 7. EndHelpMenu reads it going below 0 as backing out and
	/// above 7 as finishing.
	/// </summary>
	private int mCurrentHelpScreen;
	/// <summary>
	/// True while a help page change is in progress. It is set on release and cleared when the new
	/// navigation buttons are shown.
	/// </summary>
	private bool mHelpAnimation;
	
	private GameObject mLoadingMenu;
	
	/// <summary>
	/// Used by both help and credits. In help it means a release still has to be acted on. In
	/// credits it means the back corner was released.
	/// </summary>
	private bool mWaitingForPress;
	
	/// <summary>
	/// One-shot flags, so each intro or outro sound fires once even though its time check stays
	/// true for many frames.
	/// </summary>
	private bool soundPlayed;
	private bool soundBulbaPlayed;
	
	public GameObject helpText01;
	public GameObject helpText02;
	
	/// <summary>
	/// Separate source for the click sound, so it does not replace the clip on the shared audio
	/// source.
	/// </summary>
	public AudioSource selectionAudioSource;
	
	/// <summary>
	/// Scrolls the Music and FX button textures vertically to show the on or off frame. Music gets
	/// y 0.5 when on and 2/16*3 = 0.375 when off. FX gets y 0.25 when on and 2/16 = 0.125 when off.
	/// A missing key counts as on and is written as 1. After this runs, both keys always exist.
	/// </summary>
	private void UpdateOptionsMenu()
	{
		if(PlayerPrefs.HasKey("Music"))
		{
			if(PlayerPrefs.GetInt("Music")==1)
			{
				Vector2 textureOffSet = buttonMusicRenderer.material.mainTextureOffset;
				textureOffSet.y=1f/2f;
				buttonMusicRenderer.material.mainTextureOffset=textureOffSet;					
			}else
			{
				Vector2 textureOffSet = buttonMusicRenderer.material.mainTextureOffset;
				textureOffSet.y=2f/16f*3f;
				buttonMusicRenderer.material.mainTextureOffset=textureOffSet;						
			}
		}else
		{
			Vector2 textureOffSet = buttonMusicRenderer.material.mainTextureOffset;
			textureOffSet.y=1f/2f;
			buttonMusicRenderer.material.mainTextureOffset=textureOffSet;	
			PlayerPrefs.SetInt("Music",1);
		}
		
		if(PlayerPrefs.HasKey("FX"))
		{
			if(PlayerPrefs.GetInt("FX")==1)
			{
				Vector2 textureOffSet = buttonFXRenderer.material.mainTextureOffset ;
				textureOffSet.y=1f/4f;
				buttonFXRenderer.material.mainTextureOffset =textureOffSet;					
			}else
			{
				Vector2 textureOffSet = buttonFXRenderer.material.mainTextureOffset;
				textureOffSet.y=1f/16f*2f;
				buttonFXRenderer.material.mainTextureOffset=textureOffSet;						
			}
		}else
		{
			Vector2 textureOffSet = buttonFXRenderer.material.mainTextureOffset;
			textureOffSet.y=1f/4f;
			buttonFXRenderer.material.mainTextureOffset=textureOffSet;	
			PlayerPrefs.SetInt("FX",1);
		}
	}
	
	/// <summary>
	/// Plays the page-change sound, then points both caption quads and the whiteScreen image at
	/// page mCurrentHelpScreen. Values outside 0 to 7 still move the captions but leave the image
	/// unchanged.
	/// </summary>
	private void UpdateHelpScreen()
	{
		audio.clip = helpChange;
		if(PlayerPrefs.GetInt("FX")==1)
		{
			audio.Play();	
		}		
		
		Vector2 textureOffSet = helpText01.renderer.material.mainTextureOffset;
		// Each page uses two caption rows, 1/16 of the texture each. For page 2, helpText01 gets 1
		// - 4/16 = 0.75.
		textureOffSet.y=1f-1f/16f*2f*mCurrentHelpScreen;
		helpText01.renderer.material.mainTextureOffset=textureOffSet;
		
		textureOffSet = helpText02.renderer.material.mainTextureOffset;
		// Takes the row below the first caption. For page 2 that is 1 - 5/16 = 0.6875.
		textureOffSet.y=1f-1f/16f*(mCurrentHelpScreen*2+1);
		helpText02.renderer.material.mainTextureOffset=textureOffSet;	 
		
		switch(mCurrentHelpScreen)
		{
			case 0:
				whiteScreen.renderer.material.SetTexture("_MainTex",HelpScreen01);
				break;
			case 1:
				whiteScreen.renderer.material.SetTexture("_MainTex",HelpScreen02);
				break;
			case 2:
				whiteScreen.renderer.material.SetTexture("_MainTex",HelpScreen03);
				break;
			case 3:
				whiteScreen.renderer.material.SetTexture("_MainTex",HelpScreen04);
				break;
			case 4:
				whiteScreen.renderer.material.SetTexture("_MainTex",HelpScreen05);
				break;
			case 5:
				whiteScreen.renderer.material.SetTexture("_MainTex",HelpScreen06);
				break;
			case 6:
				whiteScreen.renderer.material.SetTexture("_MainTex",HelpScreen07);
				break;
			case 7:
				whiteScreen.renderer.material.SetTexture("_MainTex",HelpScreen08);
				break;
		}
	}

	// Use this for initialization
	void Awake () 
	{		
		// With multitouch off, only one touch drives the mouse-button input that Update reads.
		Input.multiTouchEnabled = false;
		
		// The logo stays hidden during the intro. StartMainMenu shows it, and it is hidden again
		// before help, credits or loading.
		c4mlogo.GetComponentInChildren<Renderer>().enabled = false;
			
		naviBackRender=naviBack.GetComponentInChildren(typeof(Renderer)) as Renderer;
		naviOkRender=naviOk.GetComponentInChildren(typeof(Renderer)) as Renderer;
		naviPreviusRender=naviPrevius.GetComponentInChildren(typeof(Renderer)) as Renderer;
        naviNextRender = naviNext.GetComponentInChildren(typeof(Renderer)) as Renderer;
		touchScreenRenderer=touchScreen.GetComponentInChildren(typeof(Renderer)) as Renderer;
		
		buttonPlayRenderer=buttonPlay.GetComponentInChildren(typeof(Renderer)) as Renderer;
		buttonHelpRenderer=buttonHelp.GetComponentInChildren(typeof(Renderer)) as Renderer;
		// Scroll each main-menu button texture to its own row of the shared atlas. Help uses 7/8,
		// Options uses 3/4 and Credits uses 5/8. Play keeps whatever offset its material has.
		Vector2 textureOffSet = buttonHelpRenderer.material.mainTextureOffset;
		textureOffSet.y=1f/8f*7f;
		buttonHelpRenderer.material.mainTextureOffset=textureOffSet;
		
		buttonOptionsRenderer=buttonOptions.GetComponentInChildren(typeof(Renderer)) as Renderer;
		textureOffSet = buttonOptionsRenderer.material.mainTextureOffset;
		textureOffSet.y=1f/4f*3f;
		buttonOptionsRenderer.material.mainTextureOffset=textureOffSet;
		
		buttonCreditsRenderer=buttonCredits.GetComponentInChildren(typeof(Renderer)) as Renderer;
		textureOffSet = buttonCreditsRenderer.material.mainTextureOffset;
		textureOffSet.y=1f/8f*5f;
		buttonCreditsRenderer.material.mainTextureOffset=textureOffSet;
		
		buttonMusicRenderer=buttonMusic.GetComponentInChildren(typeof(Renderer)) as Renderer;
		buttonFXRenderer=buttonFX.GetComponentInChildren(typeof(Renderer)) as Renderer;
		
		// Must come after the Music and FX renderers are cached. It also creates the Music and FX
		// keys if missing, which Start then relies on.
		UpdateOptionsMenu();
		
		naviBackRender.enabled=false;
		naviOkRender.enabled=false;
		naviPreviusRender.enabled=false;
		naviNextRender.enabled=false;
		touchScreenRenderer.enabled=false;
		whiteScreen.renderer.enabled=false;
		
		// The loading overlay is found by tag and stretched to the full screen size. It is shown
		// only just before the Play scene loads.
		mLoadingMenu = GameObject.FindWithTag("Loading");
		mLoadingMenu.guiTexture.pixelInset = new Rect(0,0,Screen.width,Screen.height);
		
		// If "LastLevelDone" exists but "Level0Done" does not, the flags Level0Done to Level4Done
		// are all written as 1.
		if(PlayerPrefs.HasKey("LastLevelDone")&&!PlayerPrefs.HasKey("Level0Done"))
		{
			PlayerPrefs.SetInt("Level0Done",1);
			PlayerPrefs.SetInt("Level1Done",1);
			PlayerPrefs.SetInt("Level2Done",1);
			PlayerPrefs.SetInt("Level3Done",1);
			PlayerPrefs.SetInt("Level4Done",1);
		}
		
		PlayerPrefs.SetInt("LastLevel",0);
		
		// Caption quads stay hidden until StartHelpMenu shows them.
		helpText01.renderer.enabled = false;
		helpText02.renderer.enabled = false;
	}
	
	
	// Use this for initialization
	void Start () 
	{
		// The language is written as "EN" on every start, whatever was stored before.
		PlayerPrefs.SetString("Language","EN");
		// The first Update frame sees INIT and calls StartMenu, so the intro begins one frame
		// after Start.
		mState = (int)MENUSTATE.INIT;
		
		// Music was already defaulted to 1 in Awake, so this stops the player only after an
		// explicit off.
		if(PlayerPrefs.GetInt("Music")==0)
		{
			musicPlayer.Stop();	
		}
		
		// Awake runs before Start, so mLoadingMenu is already set here.
		mLoadingMenu.guiTexture.enabled=false;
	}
	
		
	/// <summary>
	/// Starts the intro animations and clears both sound flags. Update's START case then fires the
	/// sounds at set points in the title animation.
	/// </summary>
	private void StartMenu()
	{
		mState = (int)MENUSTATE.START;
		mAnimationState=0;
		background.animation.Play("appear");
		bulba.animation.Play("appear");
		title.animation.Play("appear");
		soundPlayed=false;
		soundBulbaPlayed = false;
	}
	
	/// <summary>
	/// Everything that follows the touch is driven by the ENDMENU case. The main menu opens once
	/// the title animation has stopped.
	/// </summary>
	private void EndMenu()
	{
		mState = (int)MENUSTATE.ENDMENU;
		bulba.animation.Play("disappear");
		title.animation.Play("disappear");
		
        touchScreen.animation.Play("disappear");
        
		mCurrentTime = 0;
		
		Color touchScreenColor = touchScreenRenderer.material.GetColor("_Color");
		mStopAlpha = touchScreenColor.a;
		
		soundPlayed = false;
		
		// The shared audio source gets a new clip and restarts. Any sound still playing on it is
		// cut off.
		audio.clip = bulbaOut;
		
		if(PlayerPrefs.GetInt("FX")==1)
		{
			audio.Play();	
		}
	}

	/// <summary>
	/// Shared return point from intro, options, help and credits. It hides the navigation arrows
	/// and title, then starts the four-button cascade with Play. mMenuSelect goes back to -1, so a
	/// stale choice cannot trigger a release.
	/// </summary>
	private void StartMainMenu()
	{
		c4mlogo.GetComponentInChildren<Renderer>().enabled = true;
	
		naviBackRender.enabled = false;
		naviOkRender.enabled=false;
		naviPreviusRender.enabled=false;
		naviNextRender.enabled=false;
		
		Renderer titleRenderer = title.GetComponentInChildren<Renderer>();
		titleRenderer.enabled=false;
		
		mState = (int)MENUSTATE.STARTMAINMENU;
		touchScreenRenderer.enabled=false;
		
		buttonPlay.animation.Play("appear");
		
		// Reset so the STARTMAINMENU cascade begins at the Help step.
		mMenuSelect=-1;
		mAnimationState=0;
		
		audio.clip = buttonIn;
		if(PlayerPrefs.GetInt("FX")==1)
		{
			audio.Play();	
		}	
	}
	
	/// <summary>
	/// Starts the reverse button cascade. For Play (ID 0) it also fades the background out and arms
	/// a fully transparent white overlay for the ENDMAINMENU case to fade in.
	/// </summary>
	private void EndMainMenu()
	{
		mAnimationState=0;
		mState = (int)MENUSTATE.ENDMAINMENU;
		buttonPlay.animation.Play("disappear");	
		if(mMenuSelect==0)
		{
			background.animation.Play("disappear");	
			
			whiteScreen.renderer.material.SetTexture("_MainTex",WhiteScreen);
			
			
			Color fadeColor = Color.white;
			fadeColor.a=0;
			whiteScreen.renderer.material.SetColor("_Color",fadeColor);
			whiteScreen.renderer.enabled=true;
		}
		
		
		audio.clip = buttonOut;
		if(PlayerPrefs.GetInt("FX")==1)
		{
			audio.Play();	
		}
	}
	
	/// <summary>
	/// Shows the Music button first. The STARTOPTIONSMENU case chains FX and then the back arrow.
	/// </summary>
	private void StartOptionsMenu()
	{
		mAnimationState=0;
		mState = (int)MENUSTATE.STARTOPTIONSMENU;
		buttonMusic.animation.Play("appear");
		
		mMenuSelect=-1;
		
		audio.clip = buttonIn;
		if(PlayerPrefs.GetInt("FX")==1)
		{
			audio.Play();	
		}
	}
	
	/// <summary>
	/// Mirrors StartOptionsMenu. ENDOPTIONSMENU hides FX and the back arrow in turn before the main
	/// menu returns.
	/// </summary>
	private void EndOptionsMenu()
	{
		mAnimationState=0;
		mState = (int)MENUSTATE.ENDOPTIONSMENU;
		
		buttonMusic.animation.Play("disappear");	
	
		
		audio.clip = buttonOut;
		if(PlayerPrefs.GetInt("FX")==1)
		{
			audio.Play();	
		}
	}
	
	/// <summary>
	/// Opens help on page 0 with the white quad transparent. STARTHELPMENU fades it in while
	/// naviNext's appear animation runs. Page 0 shows Back on the left instead of Previus.
	/// </summary>
	private void StartHelpMenu()
	{
		mHelpAnimation=false;
		mState = (int)MENUSTATE.STARTHELPMENU;
		
		Color fadeColor = Color.white;
		fadeColor.a=0;
		whiteScreen.renderer.material.SetColor("_Color",fadeColor);
		
		mCurrentHelpScreen=0;
		
		// Loads page 0's image and captions before the quad is made visible.
		UpdateHelpScreen();
		
		whiteScreen.renderer.enabled=true;
		naviBackRender.enabled = true;
		naviBack.animation.Play("appear");
		naviNextRender.enabled = true;
		naviNext.animation.Play("appear");
		
		audio.clip = helpChange;
		if(PlayerPrefs.GetInt("FX")==1)
		{
			audio.Play();	
		}
		
		helpText01.renderer.enabled = true;
		helpText02.renderer.enabled = true;
	}
	
	/// <summary>
	/// Which pair to animate out depends on how help was left. Backing out from page 0 leaves the
	/// index at -1, where Back and Next are showing. Going past page 7 leaves it at 8, where
	/// Previus and Ok are showing.
	/// </summary>
	private void EndHelpMenu()
	{
		mState = (int)MENUSTATE.ENDHELPMENU;
		if(mCurrentHelpScreen<0)
		{
			naviBack.animation.Play("disappear");
			naviNext.animation.Play("disappear");
		}else
		{
			naviPrevius.animation.Play("disappear");
			naviOk.animation.Play("disappear");		
		}
		
		audio.clip = helpChange;
		if(PlayerPrefs.GetInt("FX")==1)
		{
			audio.Play();	
		}
	}
	
	/// <summary>
	/// Shows the credits image on the transparent white quad and resets the timer for
	/// STARTCREDITSMENU's 0.5 s fade-in. mWaitingForPress is cleared so only a new release can
	/// close the page.
	/// </summary>
	private void StartCreditsMenu()
	{
		mState = (int)MENUSTATE.STARTCREDITSMENU;
		whiteScreen.renderer.material.SetTexture("_MainTex",Credits);
		
		Color fadeColor = Color.white;
		fadeColor.a=0;
		whiteScreen.renderer.material.SetColor("_Color",fadeColor);
		whiteScreen.renderer.enabled=true;
		
		mCurrentTime = 0;
		
		naviBackRender.enabled=true;
		naviBack.animation.Play("appear");
		
		mWaitingForPress=false;
	}
	
	/// <summary>
	/// The timer is reset so ENDCREDITSMENU can fade the quad out over 0.5 s.
	/// </summary>
	private void EndCreditsMenu()
	{
		mState = (int)MENUSTATE.ENDCREDITSMENU;
		naviBack.animation.Play("disappear");
		mCurrentTime = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{		
		// One state per frame is advanced here. The input blocks below then handle press and
		// release for the state that results.
		switch(mState)
		{
		case (int)MENUSTATE.INIT:
			StartMenu();
			break;
			
		case (int)MENUSTATE.START:
			// The sounds are timed by how far the title's appear clip has played: the bulba sound
			// after 34%, the title sound after 62%.
			if(title.animation["appear"].normalizedTime>0.34 && !soundBulbaPlayed)
			{
				soundBulbaPlayed=true;
				
				audio.clip = bulbaIn;
				
				if(PlayerPrefs.GetInt("FX")==1)
				{
					audio.Play();	
				}
			}
			
			if(title.animation["appear"].normalizedTime>0.62 && !soundPlayed)
			{
				soundPlayed=true;
				
				audio.clip = titleIn;
				
				if(PlayerPrefs.GetInt("FX")==1)
				{
					audio.Play();	
				}
			}
			
			// Once the bulba animation ends, the touch prompt is enabled at alpha 0. Step 1 then
			// fades it to 1 over 0.5 s, so at 0.25 s the alpha is 0.5, and then the state moves to
			// MENU.
			if(!bulba.animation.isPlaying && mAnimationState==0)
			{
				mAnimationState=1;
				mCurrentTime = 0;
				
				Color touchStartColor = Color.white;
				touchStartColor.a=0;
				touchScreenRenderer.material.SetColor("_Color",touchStartColor);
				touchScreenRenderer.enabled = true;
			}else
			if(mAnimationState==1)
			{
				Color fadeColor = Color.white;
				fadeColor.a = Mathf.Lerp(0,1,mCurrentTime/(0.5f));
				touchScreenRenderer.material.SetColor("_Color",fadeColor);
				
				mCurrentTime+=Time.deltaTime;
				
				if(mCurrentTime > 0.5f)
				{
					mState = (int)MENUSTATE.MENU;
					mCurrentTime = 0;
				}
			}
			break;
		case (int)MENUSTATE.MENU:
			// A 1.5 s blink loop. The prompt is solid for 0 to 0.5 s, fades out over 0.5 to 1 s,
			// and fades back in over 1 to 1.5 s. At 0.75 s the alpha is Lerp(1,0,0.5) = 0.5.
			Color blinkColor = Color.white;
			
			if(mCurrentTime<0.5f)
			{
				blinkColor.a=1;
				mCurrentTime +=Time.deltaTime;
			}
			
			else if(mCurrentTime < 1f)
			{
				blinkColor.a=Mathf.Lerp(1,0,(mCurrentTime-0.5f)/(1f-0.5f));
				mCurrentTime +=Time.deltaTime;
			}else if(mCurrentTime < 1.5f)
			{
				blinkColor.a=Mathf.Lerp(0,1,(mCurrentTime-(1f))/(1.5f-1f));
				mCurrentTime +=Time.deltaTime;
			}else
			{
				blinkColor.a = 1;
				// Subtracting 1.5 rather than zeroing keeps the overshoot from the last frame. At
				// 1.52 the timer continues from 0.02.
				mCurrentTime -=1.5f;
				mCurrentTime +=Time.deltaTime;
			}
			
			touchScreenRenderer.material.SetColor("_Color",blinkColor);
			break;
		case (int)MENUSTATE.ENDMENU:
			if(title.animation["disappear"].normalizedTime > 0.68 && !soundPlayed)
			{
				soundPlayed=true;
				
				audio.clip = titleOut;
				
				if(PlayerPrefs.GetInt("FX")==1)
				{
					audio.Play();	
				}
			}
			
			Color touchColor = Color.white;
			// Follows the touch prompt's disappear clip from the alpha captured in EndMenu down to
			// 0. Mathf.Lerp clamps its parameter to 0..1.
			touchColor.a = Mathf.Lerp(mStopAlpha,0,(touchScreen.animation["disappear"].normalizedTime));
			
			// Forced to 0 once the clip stops, so the prompt never stays partly visible.
			if(!touchScreen.animation.isPlaying)
			{
				touchColor.a=0;
			}
			
			touchScreenRenderer.material.SetColor("_Color",touchColor);
			mCurrentTime+=Time.deltaTime;
			
			// The main menu opens only when the title clip ends, even if the touch fade finished
			// earlier.
			if(!title.animation.isPlaying)
			{
				StartMainMenu();
			}
			break;
			
		case (int)MENUSTATE.STARTMAINMENU:
			// Cascade: each button starts once the previous one passes 20% of its appear clip, or
			// has stopped. MAINMENU is entered only after Credits fully finishes.
			if(mAnimationState==0)
			{
				if(buttonPlay.animation["appear"].normalizedTime>0.2f || !buttonPlay.animation.isPlaying)
				{
					mAnimationState=1;
					buttonHelp.animation.Play("appear");	
				}	
			}else
			if(mAnimationState==1)
			{
				if(buttonHelp.animation["appear"].normalizedTime>0.2f || !buttonHelp.animation.isPlaying)
				{
					mAnimationState=2;
					buttonOptions.animation.Play("appear");	
				}
			}else
			if(mAnimationState==2)
			{
				if(buttonOptions.animation["appear"].normalizedTime>0.2f || !buttonOptions.animation.isPlaying)
				{
					mAnimationState=3;
					buttonCredits.animation.Play("appear");	
				}
			}else
			if(mAnimationState==3)
			{
				if(!buttonCredits.animation.isPlaying)
				{
					mState = (int)MENUSTATE.MAINMENU;	
				}
			}
			break;
		case (int)MENUSTATE.ENDMAINMENU:
			// For Play, the white overlay's alpha tracks the background's disappear clip, so the
			// screen reaches white as the background goes.
			if(mMenuSelect==0)
			{
				Renderer logoRenderer = c4mlogo.GetComponentInChildren<Renderer>();
				logoRenderer.enabled = false;
				
				Color backFadeColor = Color.white;
				backFadeColor.a = Mathf.Lerp(0,1,background.animation["disappear"].normalizedTime);
				whiteScreen.renderer.material.SetColor("_Color",backFadeColor);				
			}
			// The disappear cascade follows the same 20% rule as the appear cascade.
			if(mAnimationState==0)
			{
				if(buttonPlay.animation["disappear"].normalizedTime>0.2f || !buttonPlay.animation.isPlaying)
				{
					mAnimationState=1;
					buttonHelp.animation.Play("disappear");	
				}	
			}else
			if(mAnimationState==1)
			{
				if(buttonHelp.animation["disappear"].normalizedTime>0.2f || !buttonHelp.animation.isPlaying)
				{
					mAnimationState=2;
					buttonOptions.animation.Play("disappear");	
				}
			}else
			if(mAnimationState==2)
			{
				if(buttonOptions.animation["disappear"].normalizedTime>0.2f || !buttonOptions.animation.isPlaying)
				{
					mAnimationState=3;
					buttonCredits.animation.Play("disappear");	
				}
			}else
			if(mAnimationState==3)
			{
				// The choice is acted on only after both the last button and the background
				// animation stop. For Play, this keeps the scene load from starting mid-fade.
				if(!buttonCredits.animation.isPlaying && !background.animation.isPlaying)
				{
					// ID 3 and any unexpected value both open the credits.
					switch(mMenuSelect)
					{
					case 0:
						if(mLoadingMenu!=null)
						{
							mLoadingMenu.guiTexture.enabled = true;
						}
						
						naviBackRender.enabled = false;
						naviOkRender.enabled=false;
						naviPreviusRender.enabled=false;
						naviNextRender.enabled=false;
						touchScreenRenderer.enabled=false;
						
						buttonPlayRenderer.enabled=false;
						buttonHelpRenderer.enabled=false;
						buttonOptionsRenderer.enabled=false;
						buttonCreditsRenderer.enabled=false;
						buttonMusicRenderer.enabled=false;
						buttonFXRenderer.enabled=false;
						
						// Shows the loading overlay and hides all menu renderers first, then loads
						// the scene at build index 65.
						Application.LoadLevel(65);
						break;
					case 1:
						Renderer logoRenderer = c4mlogo.GetComponentInChildren<Renderer>();
						logoRenderer.enabled = false;				
						
						StartHelpMenu();
						break;
						
					case 2:
						StartOptionsMenu();
						break;
						
					case 3:
					default:
						Renderer creditsLogoRenderer = c4mlogo.GetComponentInChildren<Renderer>();
						creditsLogoRenderer.enabled = false;				
						
						StartCreditsMenu();					
						break;
					}
				}	
			}
			
			break;
		case (int)MENUSTATE.STARTOPTIONSMENU:
			// Music, FX and then the back arrow appear in turn. Input is accepted in OPTIONSMENU
			// only after the arrow finishes.
			if(mAnimationState==0)
			{
				if(buttonMusic.animation["appear"].normalizedTime>0.2f || !buttonMusic.animation.isPlaying)
				{
					mAnimationState=1;
					buttonFX.animation.Play("appear");	
				}	
			}else
			if(mAnimationState==1)
			{
				if(buttonFX.animation["appear"].normalizedTime>0.2f || !buttonFX.animation.isPlaying)
				{
					mAnimationState=2;
					naviBack.animation.Play("appear");
					naviBackRender.enabled=true;
				}
			}else
			if(mAnimationState==2)
			{
				if(!naviBack.animation.isPlaying)
				{
					mState = (int)MENUSTATE.OPTIONSMENU;	
				}
			}
			break;
		case (int)MENUSTATE.ENDOPTIONSMENU:
			if(mAnimationState==0)
			{
				if(buttonMusic.animation["disappear"].normalizedTime>0.2f || !buttonMusic.animation.isPlaying)
				{
					mAnimationState=1;
					buttonFX.animation.Play("disappear");	
				}	
			}else
			if(mAnimationState==1)
			{
				if(buttonFX.animation["disappear"].normalizedTime>0.2f || !buttonFX.animation.isPlaying)
				{
					mAnimationState=2;
					naviBack.animation.Play("disappear");
				}
			}else
			if(mAnimationState==2)
			{
				if(!naviBack.animation.isPlaying)
				{
					naviBackRender.enabled=false;
				
					// Ids 2, 10 and 12 lead back to the main menu.
					switch(mMenuSelect)
					{
					case 2:
					case 10:
						StartMainMenu();
						break;
					case 12:
						StartMainMenu();
						break;
					}
				}
			}
			break;
		case (int)MENUSTATE.STARTHELPMENU:
			// The white quad fades in at the same pace as the Next arrow's appear clip. It is set
			// to exactly 1 once the arrow stops.
			if(naviNext.animation.isPlaying)
			{
				Color whiteFade = Color.white;
				whiteFade.a = Mathf.Lerp(0,1,naviNext.animation["appear"].normalizedTime);
				whiteScreen.renderer.material.SetColor("_Color",whiteFade);
			}else
			{
				mState = (int)MENUSTATE.HELPMENU;
				Color whiteFade = Color.white;
				whiteFade.a = 1;
				whiteScreen.renderer.material.SetColor("_Color",whiteFade);
			}
			break;
		case (int)MENUSTATE.HELPMENU:
			// A page change runs in two phases. First the pending release is acted on and the old
			// arrows animate out. Then the new arrows are shown and the page content is swapped.
			if(mHelpAnimation)
			{
				if(mWaitingForPress)
				{
					// No input is acted on while any navigation arrow is still animating.
					if(naviOk.animation.isPlaying || naviNext.animation.isPlaying || naviBack.animation.isPlaying || naviPrevius.animation.isPlaying)
					{
						//IGNORE TOUCKES
					}else
					{
						// IDs 10 and 12 go back a page, and 11 and 13 go forward. Going back from
						// page 7 to 6 removes Ok rather than Next. Going forward from 0 to 1
						// removes Back rather than Previus.
						switch(mMenuSelect)
						{
						case 10:
							mCurrentHelpScreen--;
							if(mCurrentHelpScreen<0)
							{
								EndHelpMenu();
							}else
							{
								if(mCurrentHelpScreen==6)
								{
									naviOk.animation.Play("disappear");
								}else
								{
									naviNext.animation.Play("disappear");
								}
								naviPrevius.animation.Play("disappear");
							}
							mWaitingForPress=false;
							break;
						case 11:
							mCurrentHelpScreen++;
							if(mCurrentHelpScreen>7)
							{
								EndHelpMenu();
							}else
							{
								if(mCurrentHelpScreen==1)
								{
									naviBack.animation.Play("disappear");
								}else
								{
									naviPrevius.animation.Play("disappear");
								}
								naviNext.animation.Play("disappear");
							}
							mWaitingForPress=false;
							break;
						case 12:
							mCurrentHelpScreen--;
							if(mCurrentHelpScreen<0)
							{
								EndHelpMenu();
							}else
							{
								if(mCurrentHelpScreen==6)
								{
									naviOk.animation.Play("disappear");
								}else
								{
									naviNext.animation.Play("disappear");
								}
								naviPrevius.animation.Play("disappear");
							}
							mWaitingForPress=false;
							break;
						case 13:
							mCurrentHelpScreen++;
							if(mCurrentHelpScreen>7)
							{
								EndHelpMenu();
							}else
							{
								if(mCurrentHelpScreen==1)
								{
									naviBack.animation.Play("disappear");
								}else
								{
									naviPrevius.animation.Play("disappear");
								}
								naviNext.animation.Play("disappear");
							}
							mWaitingForPress=false;
							break;
						}
						// Cleared so the next page change needs a new press.
						mMenuSelect=-1;
					}
				}else if(mCurrentHelpScreen!=1)
				{
					// Phase two waits for the left arrow's disappear clip to end. That arrow is
					// Previus, or Back when arriving at page 1, which the else branch handles.
					if(!naviPrevius.animation.isPlaying)
					{
						mHelpAnimation = false;
						naviPreviusRender.enabled=false;
						// The right arrow shown before the change is hidden first. Then the arrows
						// that fit the new page are shown: Back on page 0 and Previus otherwise,
						// Ok on page 7 and Next otherwise.
						if(mCurrentHelpScreen!=7)
						{
							naviNextRender.enabled=false;
						}else
						{
							naviOkRender.enabled=false;
						}
						
						if(mCurrentHelpScreen!=0)
						{
							naviPreviusRender.enabled=true;
							naviPrevius.animation.Play("appear");	
						}else
						{
							naviBackRender.enabled = true;
							naviBack.animation.Play("appear");
						}
						
						if(mCurrentHelpScreen!=7)
						{
							naviNextRender.enabled=true;
							naviNext.animation.Play("appear");
						}else
						{
							naviOkRender.enabled=true;
							naviOk.animation.Play("appear");
						}
						
						UpdateHelpScreen();
					}
				}else
				{
					// Arriving at page 1 from page 0: Back is replaced by Previus and Next is
					// played again, because page 1 is neither the first nor the last page.
					if(!naviBack.animation.isPlaying)
					{
						mHelpAnimation = false;
						naviBackRender.enabled=false;
						naviNextRender.enabled=false;
						naviPreviusRender.enabled=true;
						naviPrevius.animation.Play("appear");
						naviNextRender.enabled=true;
						naviNext.animation.Play("appear");
						UpdateHelpScreen();
					}
				}
			}
			break;
		case (int)MENUSTATE.ENDHELPMENU:
			// While the disappearing arrow animates, the white quad fades from 1 toward 0 along
			// its clip. An alpha of exactly 0 is replaced by 1.
			if(naviNext.animation.isPlaying || naviPrevius.animation.isPlaying)
			{
				Color whiteFade = Color.white;
				if(naviNext.animation.isPlaying)
				{
					whiteFade.a = Mathf.Lerp(1,0,naviNext.animation["disappear"].normalizedTime);
				}else
				{
					whiteFade.a = Mathf.Lerp(1,0,naviPrevius.animation["disappear"].normalizedTime);
				}
				
				if(whiteFade.a==0)
				{
					whiteFade.a = 1;
				}
				whiteScreen.renderer.material.SetColor("_Color",whiteFade);
			}else
			{
				// Once both arrows stop, the quad, every arrow and both captions are hidden before
				// returning to the main menu.
				whiteScreen.renderer.enabled = false;
				
				naviPreviusRender.enabled=false;
				naviNextRender.enabled=false;
				naviBackRender.enabled=false;
				naviOkRender.enabled=false;
			
				helpText01.renderer.enabled = false;
				helpText02.renderer.enabled = false;
				
				StartMainMenu();
			}
			break;
		case (int)MENUSTATE.STARTCREDITSMENU:
			// On screens wider than 1000 px the quad is narrowed to 0.9 of its x scale.
			// ENDCREDITSMENU restores it.
			if(Screen.width > 1000)
				whiteScreen.transform.localScale = new Vector3(0.9f, 1f, 1f);
			
			// A 0.5 s fade-in. At 0.25 s the alpha is Lerp(0,1,0.5) = 0.5, and it is pinned at 1
			// once the time passes 0.5 s.
			if(mCurrentTime<0.5f)
			{
				Color whiteFade = Color.white;
				whiteFade.a = Mathf.Lerp(0,1,mCurrentTime/0.5f);
				whiteScreen.renderer.material.SetColor("_Color",whiteFade);
				mCurrentTime+=Time.deltaTime;
			}else
			{
				mState = (int)MENUSTATE.CREDITSMENU;
				Color whiteFade = Color.white;
				whiteFade.a = 1;
				whiteScreen.renderer.material.SetColor("_Color",whiteFade);
			}
			break;
		case (int)MENUSTATE.CREDITSMENU:
			// Closes only after a release in the back corner and after the back arrow's press
			// animation has finished.
			if(mWaitingForPress && !naviBack.animation.isPlaying)
			{
				EndCreditsMenu();
			} 
			break;
		case (int)MENUSTATE.ENDCREDITSMENU:
			// The mirror 0.5 s fade-out. Then the quad is hidden and its scale reset before
			// returning to the main menu.
			if(mCurrentTime<0.5f)
			{
				Color whiteFadeEnd = Color.white;
				whiteFadeEnd.a = Mathf.Lerp(1,0,mCurrentTime/0.5f);
				whiteScreen.renderer.material.SetColor("_Color",whiteFadeEnd);
				mCurrentTime+=Time.deltaTime;
			}else
			{
				whiteScreen.renderer.enabled = false;
				
				if(Screen.width > 1000)
					whiteScreen.transform.localScale = new Vector3(1f, 1f, 1f);
				StartMainMenu();
			}
			break;
		}
		
		// On press, the button under the cursor is only identified and animated. The action
		// happens on release, below.
		if(Input.GetMouseButtonDown(0))
		{
			switch(mState)
			{
				case (int)MENUSTATE.MAINMENU:
					RaycastHit hit = new RaycastHit();
					
					// Only colliders on the "Button" layer can be hit.
					int layerMask = 1 << LayerMask.NameToLayer("Button");
					
					// Casts from this object's position toward the cursor's point on the camera's
					// near plane, up to 100 units. The `camera` and `audio` shortcuts refer to
					// components on this GameObject.
					Vector3 myPos = camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, camera.nearClipPlane));
					
					Vector3 fwd = myPos -transform.position;
					if (Physics.Raycast (transform.position, fwd,out hit,100f,layerMask)) 
					{
		  				// The hit object's ButtonStatus ID becomes the menu choice.
		  				int selectButton=((hit.collider.gameObject.GetComponent(typeof(ButtonStatus))) as ButtonStatus).ID;
						
						// "press" plays only when the ID differs from the current choice, so
						// holding over one button does not replay it.
						if(selectButton!=mMenuSelect)
						{
							mMenuSelect = selectButton;
							switch(selectButton)
							{
							case 0:
								buttonPlay.animation.Play("press");
								break;
							case 1:
								buttonHelp.animation.Play("press");
								break;
							case 2:
								buttonOptions.animation.Play("press");
								break;
							case 3:
								buttonCredits.animation.Play("press");
								break;
							default:
								break;
							}	
						}
					}else
					{
						// A press that hits nothing clears the choice, so the release does
						// nothing.
						mMenuSelect=-1;
					}
					break;
				case (int)MENUSTATE.OPTIONSMENU:
					RaycastHit hitOp = new RaycastHit();
					
					int layerMaskOp = 1 << LayerMask.NameToLayer("Button");
					
					Vector3 myPosOp = camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, camera.nearClipPlane));
					
					Vector3 fwdOp = myPosOp -transform.position;
					if (Physics.Raycast (transform.position, fwdOp,out hitOp,100f,layerMaskOp)) 
					{
		  				int selectButton=((hitOp.collider.gameObject.GetComponent(typeof(ButtonStatus))) as ButtonStatus).ID;
						
						if(selectButton!=mMenuSelect)
						{
							mMenuSelect = selectButton;
							// Both back-arrow IDs, 10 and 12, animate the same naviBack object.
							switch(selectButton)
							{
							case 10:
							case 12:
								 naviBack.animation.Play("press");
								break;
							case 0:
								buttonMusic.animation.Play("press");
								break;
							case 1:
								buttonFX.animation.Play("press");
								break;
							default:
								break;
							}	
						}
					}else
					{
						mMenuSelect=-1;
					}
					break;
				case (int)MENUSTATE.HELPMENU:
					// Presses made while an arrow animates are ignored. The return leaves Update
					// entirely, so this frame's release check is skipped too.
					if(naviBack.animation.isPlaying || naviOk.animation.isPlaying || naviPrevius.animation.isPlaying || naviNext.animation.isPlaying )
					{
						return;
					}
					
					RaycastHit hitHe = new RaycastHit();
					
					int layerMaskHe = 1 << LayerMask.NameToLayer("Button");
					
					Vector3 myPosHe = camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, camera.nearClipPlane));
					
					Vector3 fwdHe = myPosHe -transform.position;
					if (Physics.Raycast (transform.position, fwdHe,out hitHe,100f,layerMaskHe)) 
					{
		  				int selectButton=((hitHe.collider.gameObject.GetComponent(typeof(ButtonStatus))) as ButtonStatus).ID;
						
						if(selectButton!=mMenuSelect)
						{
							mMenuSelect = selectButton;
							switch(selectButton)
							{
								// The pressed ID picks the arrow that is actually showing: Back
								// instead of Previus on page 0, Ok instead of Next on page 7.
								case 10:
									if(mCurrentHelpScreen!=0)
									{
										naviPrevius.animation.Play("press");
									}else
									{
										naviBack.animation.Play("press");
									}
									break;
								case 11:
									if(mCurrentHelpScreen!=7)
									{
										naviNext.animation.Play("press");
									}else
									{
										naviOk.animation.Play("press");
									}
									break;
								case 12:
									if(mCurrentHelpScreen!=0)
									{
										naviPrevius.animation.Play("press");
									}else
									{
										naviBack.animation.Play("press");
									}
									break;
								case 13:
									if(mCurrentHelpScreen!=7)
									{
										naviNext.animation.Play("press");
									}else
									{
										naviOk.animation.Play("press");
									}
									break;	
							}
						}
					}else
					{
						mMenuSelect=-1;
					}
					break;	
					
				case (int)MENUSTATE.CREDITSMENU:
					// The credits page has no raycast. A press counts as back when it lands in the
					// screen's lower-left quarter, since mousePosition starts at the bottom-left.
					// For example, on a 1920x1080 screen that means x < 480 and y < 270.
					Vector3 keyPosition = Input.mousePosition;
					if(keyPosition.x<Screen.width/4f)
					{
						if(keyPosition.y<Screen.height/4f)
						{
							if(!naviBack.animation.isPlaying)
							{
								naviBack.animation.Play("press");
							}
						}
					}
					break;	
			}
		}
		
		// On release, the choice stored by the press (mMenuSelect) is acted on according to the
		// current state.
		if(Input.GetMouseButtonUp(0))
		{
			switch(mState)
			{
				case (int)MENUSTATE.MENU:
					EndMenu();
					break;
				case (int)MENUSTATE.MAINMENU:
					// IDs 0 to 3 start the exit cascade, and the chosen ID is kept for
					// ENDMAINMENU. ID 100 opens a web page instead.
					if(mMenuSelect!=-1 && mMenuSelect<4)
					{
						if(PlayerPrefs.GetInt("FX")==1)
						{
							selectionAudioSource.Play();	
						}
						EndMainMenu();
					}else if(mMenuSelect==100)
					{
						Application.OpenURL("http://studio.example");
					}
					break;
				case (int)MENUSTATE.HELPMENU:
					// The click plays on any release in help, even one later ignored because an
					// arrow is still animating.
					if(PlayerPrefs.GetInt("FX")==1)
					{
						selectionAudioSource.Play();	
					}
					if(naviBack.animation.isPlaying || naviOk.animation.isPlaying || naviPrevius.animation.isPlaying || naviNext.animation.isPlaying )
					{
						break;
					}
					// Only flags the request. The HELPMENU case on the next frame reads
					// mMenuSelect and turns the page.
					mHelpAnimation = true;
					mWaitingForPress = true;
					
					break;
				case (int)MENUSTATE.CREDITSMENU:
					// Uses the same lower-left-quarter test as the press handler. The release only
					// sets the flag, and the CREDITSMENU case closes the page.
					Vector3 keyPosition = Input.mousePosition;
					if(keyPosition.x<Screen.width/4f)
					{
						if(keyPosition.y<Screen.height/4f)
						{
							if(PlayerPrefs.GetInt("FX")==1)
							{
								selectionAudioSource.Play();	
							}
							mWaitingForPress=true;
						}
					}
					break;
				case (int)MENUSTATE.OPTIONSMENU:
					// Here ID 100 opens the page and then falls to the default case below, which
					// clears the choice.
					if(mMenuSelect==100)
					{
						Application.OpenURL("http://studio.example");
					}
					switch(mMenuSelect)
					{
						case 0:
							// Toggles both the stored setting and the live music player, then
							// redraws the button through UpdateOptionsMenu. The choice is reset so
							// a second release does nothing.
							if(PlayerPrefs.GetInt("Music")==0)
							{
								musicPlayer.Play();	
								PlayerPrefs.SetInt("Music",1);
							}else
							{
								musicPlayer.Stop();	
								PlayerPrefs.SetInt("Music",0);
							}
							
							if(PlayerPrefs.GetInt("FX")==1)
							{
								selectionAudioSource.Play();	
							}
							UpdateOptionsMenu();
							mMenuSelect=-1;
							break;
						case 1:
							if(PlayerPrefs.GetInt("FX")==0)
							{
								PlayerPrefs.SetInt("FX",1);
							}else
							{
								PlayerPrefs.SetInt("FX",0);	
							}
							// The FX click is checked after the toggle, so it sounds only when FX
							// has just been switched on.
							if(PlayerPrefs.GetInt("FX")==1)
							{
								selectionAudioSource.Play();	
							}
							UpdateOptionsMenu();
							mMenuSelect=-1;
							break;
						// IDs 2, 10 and 12 all leave the options page. ENDOPTIONSMENU returns to
						// the main menu for these same three IDs.
						case 2:
							if(PlayerPrefs.GetInt("FX")==1)
							{
								selectionAudioSource.Play();	
							}
							EndOptionsMenu();
							break;
						case 10:
							if(PlayerPrefs.GetInt("FX")==1)
							{
								selectionAudioSource.Play();	
							}
							EndOptionsMenu();
							break;
						case 12:
							if(PlayerPrefs.GetInt("FX")==1)
							{
								selectionAudioSource.Play();	
							}
							EndOptionsMenu();
							break;
						case 11:
						default:
							mMenuSelect=-1;
							break;
					}
					break;
			}
		}
	}
}
