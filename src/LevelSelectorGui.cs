/*
 * Shows a hint hand after the player has been idle for timeToWait seconds: it fades in, plays a
 * push flipbook, drags, plays the flipbook backwards, then fades out. currentState moves through
 * the STATE values each frame, and most steps advance when an animation stops or its
 * normalizedTime goes past 1. The push and unleash steps choose a tile of a uvAnimationTileX by
 * uvAnimationTileY sprite sheet from the animation's normalized time. Any mouse press or release
 * cancels the sequence and restarts the idle timer.
 */
using UnityEngine;

public class LevelSelectorGui : MonoBehaviour
{

    /// <summary>
    /// Steps of the hint sequence; stored in currentState as an int.
    /// </summary>
    public enum STATE
    {
        IDLE,
        STARTANIMATION,
        APPEAR,
        PUSH,
        DRAG,
        UNLEASH,
        DISAPPEAR,
        END
    }
	
    // Texture animation settings
	public int uvAnimationTileX = 4;
	public int uvAnimationTileY = 2;
	
	public float timeToWait = 3.0f;

	// internal
    public GameObject selectLevel;
    private float waitingTime;
    private int currentState;

	public GameObject handObject;
	private Renderer handRenderer;
	
	/// <summary>
	/// Share of the normalized animation time given to one tile: 1 / (4 * 2) = 0.125 with the
	/// defaults.
	/// </summary>
	private float timePerTile;
	
	/// <summary>
	/// Texture offset step per tile column and row: (0.25, 0.5) with the defaults.
	/// </summary>
	private Vector2 currentTileSize;
	
    /// <summary>
    /// Singleton instance
    /// </summary>
    private static LevelSelectorGui instance;

    /// <summary>
    /// Returns the instance of the <see cref="LevelSelectorGui"/> singleton
    /// </summary>
    public static LevelSelectorGui Instance
    {
        get
        {
            return LevelSelectorGui.instance;
        }
    }
	
    void Awake()
    {
        // Setting Singleton
        LevelSelectorGui.instance = this;
		
        Vector2 o = this.selectLevel.renderer.material.mainTextureOffset;
        o.y = 0.0f;
        this.selectLevel.renderer.material.mainTextureOffset = o;
        this.currentState = (int)STATE.IDLE;
        this.waitingTime = 0.0f;
		
		// Takes the first Renderer under this object, not under handObject; its material gets the
		// colour and tile changes.
		handRenderer = (Renderer)GetComponentInChildren( typeof(Renderer) );
		handRenderer.enabled = false;
		
		timePerTile = 1.0f / (uvAnimationTileX * uvAnimationTileY);
		
		currentTileSize = new Vector2(1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);
    }

    void Update()
    {
        // Both press and release put the hand back to hidden, tile 0, and a fresh idle wait.
        if (Input.GetMouseButtonDown(0))
        {
            this.waitingTime = 0.0f;
			this.handObject.animation.wrapMode = WrapMode.Default;
			this.handObject.animation.Stop();
            this.currentState = (int)STATE.IDLE;
			this.handRenderer.enabled = false;
			
            this.handRenderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0));
        }
        else if (Input.GetMouseButtonUp(0))
        {
            this.waitingTime = 0.0f;
			this.handObject.animation.wrapMode = WrapMode.Default;
			this.handObject.animation.Stop();
            this.currentState = (int)STATE.IDLE;
			this.handRenderer.enabled = false;

            this.handRenderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0));
        }
		
        switch(currentState)
        {
        case (int)STATE.IDLE:
            this.waitingTime += Time.deltaTime;
            if (this.waitingTime > this.timeToWait)
            {
                this.currentState = (int)STATE.STARTANIMATION;
            }
            break;
        case (int)STATE.STARTANIMATION:
			this.handObject.animation.Play("appear");
            Color c = Color.white;
            c.a = 0;
			
			this.handRenderer.material.SetColor("_Color", c);
            this.currentState = (int)STATE.APPEAR;
			
			this.handRenderer.enabled = true;
            break;
        case (int)STATE.APPEAR:
            Color color = Color.white;
            // Alpha follows the appear animation's progress, so the hand fades in as it moves.
            color.a = this.handObject.animation["appear"].normalizedTime;
			
            if (!this.handObject.animation.isPlaying)
            {
                color.a = 1;
                this.currentState = (int)STATE.PUSH;
				// ClampForever keeps "push" sampled on its last frame while normalizedTime grows
				// past 1, which is the exit test below.
				this.handObject.animation.wrapMode = WrapMode.ClampForever;
				this.handObject.animation.Play("push");
            }
			
            this.handRenderer.material.SetColor("_Color", color);
            break;
        case (int)STATE.PUSH:
			// With the default 4x2 sheet, normalizedTime 0.4 gives frame 3, so X = 3 and Y = 0,
			// which is offset (0.75, 0).
			int frame = (int)(this.handObject.animation["push"].normalizedTime / timePerTile);
			
			// normalizedTime can be 1 or more under ClampForever, which would give frame 8 or
			// higher; this clamps it to the last tile, 7.
			if(frame >= uvAnimationTileX * uvAnimationTileY)
			{
				frame = (uvAnimationTileX * uvAnimationTileY) - 1;
			}
			
			int X = frame % uvAnimationTileX;
			int Y =  frame / uvAnimationTileX;
			
			Vector2 offset = new Vector2(X * currentTileSize.x, Y * currentTileSize.y);
			
			if(offset.y < 0.0f)
			{
				offset.y = 0.0f;
			}
			   
            this.handRenderer.material.SetTextureOffset("_MainTex", offset);
			
            if (this.handObject.animation["push"].normalizedTime > 1.0f)
            {
				// Once makes "drag" stop on its own, so the DRAG step can wait for isPlaying to
				// become false.
				this.handObject.animation.wrapMode = WrapMode.Once;
				this.handObject.animation.Stop();
				this.handObject.animation.Play("drag");
                this.currentState = (int)STATE.DRAG;
            }
            break;
        case (int)STATE.DRAG:
            if(!this.handObject.animation.isPlaying)
            {
				this.handObject.animation.wrapMode = WrapMode.ClampForever;
				this.handObject.animation.Play("unleash");
                this.currentState = (int)STATE.UNLEASH;
            }
            break;
        case (int)STATE.UNLEASH:
			int frame2 = (int)(this.handObject.animation["unleash"].normalizedTime / timePerTile);
			
			if(frame2 >= uvAnimationTileX * uvAnimationTileY)
			{
				frame2 = (uvAnimationTileX * uvAnimationTileY) - 1;
			}
			
			// Reverses the order so the unleash step shows tiles 7 down to 0: normalizedTime 0.4
			// gives tile 7 - 3 = 4, which is offset (0, 0.5).
			frame2 = (uvAnimationTileX * uvAnimationTileY) - 1 - frame2;
			
			int X2 = frame2 % uvAnimationTileX;
			int Y2 =  frame2 / uvAnimationTileX;
			
			Vector2 offset2 = new Vector2(X2 * currentTileSize.x, Y2 * currentTileSize.y);
			
			if(offset2.y < 0.0f)
			{
				offset2.y = 0.0f;
			}

			
            this.handRenderer.material.SetTextureOffset("_MainTex", offset2);
            if (this.handObject.animation["unleash"].normalizedTime > 1.0f)
            {
				this.handObject.animation.wrapMode = WrapMode.Default;
				this.handObject.animation.Play("disappear");
                this.currentState = (int)STATE.DISAPPEAR;
            }
            break;
        case (int)STATE.DISAPPEAR:
            Color c2 = Color.white;
            // Alpha is the inverse of the disappear progress, so the hand fades out.
            c2.a = 1 - this.handObject.animation["disappear"].normalizedTime;
            if (!this.handObject.animation.isPlaying)
            {
                c2.a = 0.0f;
                this.currentState = (int)STATE.END;
            }
            this.handRenderer.material.SetColor("_Color", c2);
            break;
        // Hides the hand and restarts the idle timer, so the hint repeats every timeToWait seconds
        // while no input arrives.
        case (int)STATE.END:
            this.currentState = (int)STATE.IDLE;
			this.handRenderer.enabled = false;
            this.waitingTime = 0.0f;
            break;
        }
    }

}
