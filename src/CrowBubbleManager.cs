using UnityEngine;

/// <summary>
/// Speech bubble that follows a target and plays a sprite sheet by shifting the main texture
/// offset, one tile per frame step.
/// </summary>
public class CrowBubbleManager : MonoBehaviour {
	
	public int uvAnimationTileX = 4; 	// Here you can place the number of columns of your sheet.
	public int uvAnimationTileY = 2; 	// Here you can place the number of rows of your sheet.
	public float animationLength = 1.0f;		// Here you can specify the length of the animation (in seconds)
	public float timeToClamp = 1.0f;
	public GameObject objectToFollow;

	private float timePerTile;
	private Vector2 currentTileSize;
	private float currentTime;

	public AudioClip croa1;
	public AudioClip croa2;
	
	/** SINGLETON **/
	private static CrowBubbleManager mInstance;
	
	public static CrowBubbleManager Instance 
	{
		get {
			
			return mInstance;
		}
	}
	
	void Start () {
		mInstance = this;
		
		// Seconds per tile; with 4x2 tiles over 1 second each tile shows for 0.125 s.
		timePerTile = animationLength / (uvAnimationTileX * uvAnimationTileY);
		currentTileSize = new Vector2 (1.0f/uvAnimationTileX, 1.0f/uvAnimationTileY);

		renderer.enabled = false;
	}

	public void StartAnimation () {
		
		// Random.Range with ints excludes the upper bound, so this picks 0 or 1 with equal odds.
		if(Random.Range(0,2)==0)
			audio.clip = croa1;
		else
			audio.clip = croa2;
		
		audio.Play ();
		
		renderer.material.SetTextureOffset ("_MainTex", Vector2.zero);
		currentTime = 0.0f;

		renderer.enabled = true;
	}

	public void StopAnimation () {
		currentTime = 0.0f;

		renderer.enabled = false; 
	}

	void Update () {

		if (renderer.enabled) {

			Vector3 newPosition = objectToFollow.transform.position;

			newPosition.x += 0.9f;
			newPosition.y += 2.17f;
			newPosition.z -= 0.7f;

			transform.position = newPosition;

			// Tile Changes
			int index = (int)(currentTime / timePerTile);
			// Holds the last tile for the extra timeToClamp seconds instead of running past the
			// sheet.
			if(index >= uvAnimationTileX*uvAnimationTileY)
			{
				index=uvAnimationTileX*uvAnimationTileY-1;
			}

			// Split into x and y indexes
			int u = index % uvAnimationTileX;
			int v = index / uvAnimationTileX;
			
			Vector2 LowerLeftOffset = new Vector2( u * currentTileSize.x, v * currentTileSize.y );
			renderer.material.SetTextureOffset ("_MainTex", LowerLeftOffset);
			currentTime += Time.deltaTime;

			// The bubble stays on the last tile until animationLength + timeToClamp has passed,
			// then hides.
			if(currentTime > animationLength+timeToClamp)
				StopAnimation();
		}
	}
}
