/*
 * Screen with a back button on the left third and a store link elsewhere, both found by raycasts
 * from this object's camera against the "Button" layer. A press records which side was touched. A
 * release over a button then either opens the link, or plays the back button's exit, sets "Pub" to
 * 1 and, after a loading screen, loads scene 2.
 */
using UnityEngine;

public class PubManager : MonoBehaviour
{
	private int mLastSelection;
	
	public GameObject backButton;
	
	private bool mustQuit;
	
	public GameObject pubObject;
	
	private float currentTime;
	
	public GUITexture loadingScreen;
	public GUITexture pubScreen;
	
	void Awake ()
	{
		mLastSelection=0;
		mustQuit=false;
		loadingScreen.enabled=false;
		loadingScreen.pixelInset=new Rect(0,0,Screen.width,Screen.height);
		pubScreen.pixelInset=new Rect(0,0,Screen.width,Screen.height);
	}
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		if(mustQuit && !backButton.animation.isPlaying)
		{
			currentTime+=Time.deltaTime;
			// The loading screen shows from when the back animation stops until one second has
			// passed.
			if(currentTime>1.0f)
				Application.LoadLevel(2);
			else
				loadingScreen.enabled=true;
		}
		if (Input.GetMouseButtonDown(0))
		{
			RaycastHit hit = new RaycastHit();
			int mask = 1 << LayerMask.NameToLayer("Button");
			Vector3 near = camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, camera.nearClipPlane));
			Vector3 dir = near - transform.position; 
			if (Physics.Raycast(transform.position, dir, out hit, 100, mask))
			{
				// 100 marks the back side, 200 the link side and 0 a press that hit nothing; the
				// release acts on this value, not on its own position.
				if(Input.mousePosition.x < Screen.width/3.0f)
				{
					mLastSelection=100;
					backButton.animation.Play("press");
				}
				else
				{
					mLastSelection=200;
				}
			}
			else
				mLastSelection=0;
		}
		else if (Input.GetMouseButtonUp(0))
		{
			RaycastHit hit = new RaycastHit();
			int mask = 1 << LayerMask.NameToLayer("Button");
			Vector3 near = camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, camera.nearClipPlane));
			Vector3 dir = near - transform.position; 
			if (Physics.Raycast(transform.position, dir, out hit, 100, mask))
			{
				if(mLastSelection==100)
				{
					backButton.animation.PlayQueued("disappear");
					mustQuit=true;
					PlayerPrefs.SetInt("Pub", 1);
					currentTime=0;
				}
				else if(mLastSelection==200)
				{
					Application.OpenURL("http://store.example/us/app/sample-app/id000000000?mt=8");
				}
			}
		}
	}
}
