/*
 * Shows a sprite-sheet bubble above a followed object while both camera controllers report
 * blocked. Update steps the material's texture offset across a uvAnimationTileX by
 * uvAnimationTileY grid, holds the last tile for timeToClamp seconds, then hides the bubble.
 * stopDrawing keeps it from reappearing after a timeout until CameraDragging stops being blocked,
 * which happens when the drag position leaves maximumX.
 */
using UnityEngine;

public class BubbleManager : MonoBehaviour
{
	public GameObject objectToFollow;
	public int uvAnimationTileX = 4;
	public int uvAnimationTileY = 2;
	public float animationLength = 1.0f;
	public float timeToClamp = 1.0f;

	private float timePerTile;
	private Vector2 currentTileSize;
	private float currentTime;
	public bool stopDrawing;

	private static BubbleManager mInstance;
	public static BubbleManager Instance { get { return mInstance; } }

	void Start ()
	{
		mInstance = this;

		// Example: 4 by 2 tiles over 1 second give 0.125 seconds per tile and a tile size of 0.25
		// by 0.5.
		timePerTile = animationLength / (uvAnimationTileX * uvAnimationTileY);
		currentTileSize = new Vector2(1.0f/uvAnimationTileX, 1.0f/uvAnimationTileY);
		renderer.enabled = false;
	}

	public void StartAnimation ()
	{
		renderer.material.SetTextureOffset("_MainTex", Vector2.zero);
		currentTime = 0;
		renderer.enabled = true;
		stopDrawing = false;
	}

	public void StopAnimation ()
	{
		currentTime = 0.0f;
		renderer.enabled = false;
		stopDrawing = true;
	}
	
	void Update ()
	{
		if (renderer.enabled)
		{
			Vector3 finalPosition = objectToFollow.transform.position;
			finalPosition.x+= 0.9f;
			finalPosition.y+= 2.17f;
			finalPosition.z-= 0.7f;
			transform.position = finalPosition;

			int tile = (int) (currentTime / timePerTile);
			// Clamping to the last tile holds the final frame during timeToClamp instead of
			// wrapping.
			if (tile >= uvAnimationTileX*uvAnimationTileY)
				tile = uvAnimationTileX*uvAnimationTileY-1;
			// Tiles run left to right along each row: tile 5 in a 4-wide grid is column 1, row 1,
			// which is offset (0.25, 0.5).
			int column = tile % uvAnimationTileX;
			int row = tile / uvAnimationTileX;
			Vector2 currentOffset = new Vector2(column * currentTileSize.x, row * currentTileSize.y);
			renderer.material.SetTextureOffset("_MainTex", currentOffset);
			
			currentTime+= Time.deltaTime;
			// Stops after animationLength + timeToClamp, or as soon as either camera leaves its
			// blocked state.
			if (currentTime > animationLength + timeToClamp
			    || !CameraDragging.Instance.IsBlocked
			    || !CameraFollower.Instance.IsBlocked)
			{
				StopAnimation();
			}
		}
		else
		{
			if (!CameraDragging.Instance.IsBlocked)
			{
				// Clearing the flag here lets the bubble show again the next time the camera
				// settles at its limit.
				stopDrawing = false;
			}
			if (CameraDragging.Instance.IsBlocked
			    && CameraFollower.Instance.IsBlocked
			    && !stopDrawing)
			{
				StartAnimation();
			}
		}
	}
}
