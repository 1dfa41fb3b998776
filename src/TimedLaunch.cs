using UnityEngine;

/// <summary>
/// Simple class to lauch automatically the next level at game startup
/// </summary>
public class TimedLaunch : MonoBehaviour
{
	float currentTime;
	
	void Start ()
	{
		currentTime = 0;
	}
	
	void Update ()
	{
		// Runs the load request every frame once 3 seconds have passed, until the next scene
		// replaces this one.
		if(currentTime >= 3.0F)
		{
			// Needs the next build index to exist in the build settings.
			Application.LoadLevel(Application.loadedLevel + 1);
		}
		
		currentTime += Time.deltaTime;
	}
}
