using UnityEngine;
//This class will help my platforms to turn around
public class RotateAround : MonoBehaviour
{ /*A class to make an object rotate around a given location*/
	//Location of the center of our object rotation
	private Vector3 mCenter;
	//A variable to use the object rotation
	private Quaternion mRotation;
	public float radius = 1.0f;
	public float speed = 20.0f;
	//A variable to know if our object will turn clock way or trigono way
	public bool isReversed;
	//this value will be either -1 (clockwise) or 1 (counterwise)
	private int mDirection;
    // Use this for initialization
    void Awake()
    {
        // The center is captured before the offset, so the object orbits its placed position at
        // distance radius along x.
        mCenter = transform.position;
        mRotation = transform.rotation;
		Vector3 temp = transform.position;
        temp.x = temp.x + radius;
        transform.position = temp;
		if(isReversed)
		{
			mDirection = -1;
		}
		else
		{
			mDirection = 1;
		}
    }
	
	// Update is called once per frame
	void FixedUpdate ()
	{
		// Orbit is frozen while the level is waiting, so platforms resume from where they stopped.
		if(LevelStatus.Instance.IsWaiting)
		{
			return;
		}
        // Degrees per second times mDirection, e.g. speed 20 gives 20 degrees per second, negated
        // when isReversed.
        transform.RotateAround(mCenter, Vector3.up, speed * Time.deltaTime * mDirection);
        // RotateAround also spins the object, so the original rotation is restored to keep
        // platforms level.
        transform.rotation = mRotation;
	}
}
