/*
 * Moves a platform along the balizePath waypoints at speedPerSeconde, either cycling through them
 * or going back and forth. Awake and Reset place it on the first waypoint, aimed at the second.
 * Update waits timeToStart seconds, and also waits for IsWaiting to be cleared when startOnContact
 * is set. It then steps toward the target and picks the next waypoint on arrival. With playOnce,
 * it stops at either end.
 */
using UnityEngine;

[RequireComponent (typeof(Collider))]

public class PlateformMovement : MonoBehaviour
{
	public bool isLooping = true;
	//loop=true -> 0-1-2-0-1-2-0...
	//loop=false -> 0-1-2-1-0-1-2...
	public GameObject[] balizePath;
	public float speedPerSeconde;
    public float timeToStart;
    public bool playOnce;
	public bool startOnContact;
	
	int nbBalize;
	/// <summary>
	/// Index of the waypoint most recently reached.
	/// </summary>
	int currentBalizeID;
	int direction=-1;
	
	Vector3 targetBalizePosition;
	Vector3 movement=Vector3.zero;

	float currentTime;
	
	bool isMoving;
	bool isStoped;
	bool isWaiting;
	
	public bool IsWaiting
	{
		get{return isWaiting;}
		// The setter can only clear the flag: assigning true is ignored, and only Awake and Reset
		// set it again.
		set
		{
			if(!value)
			{
				isWaiting=false;
			}
		}
	}
	
	void Awake ()
	{
		nbBalize=balizePath.Length;
		if(nbBalize!=0)
		{
			transform.position=balizePath[0].transform.position;
			if(nbBalize>1)
			{
				movement=(balizePath[1].transform.position-transform.position);
				movement.Normalize();
				targetBalizePosition=balizePath[1].transform.position;
			}
		}
		isMoving=false;
		isStoped=false;
		isWaiting=true;
		currentBalizeID=0;
	}
	
	public void Reset()
	{
		if(nbBalize!=0)
		{
			transform.position=balizePath[0].transform.position;
			if(nbBalize>1)
			{
				movement=(balizePath[1].transform.position-transform.position);
				movement.Normalize();
				targetBalizePosition=balizePath[1].transform.position;
			}
		}
		isMoving=false;
		isStoped=false;
		isWaiting=true;
		currentBalizeID=0;
		// Unlike Awake, this also restores the direction and the start timer.
		direction=-1;
		currentTime=0;
	}
	
	void Update ()	
	{
		if(LevelStatus.Instance.IsWaiting)
		{
			return;
		}
		if(isStoped || (startOnContact && isWaiting) || LevelStatus.Instance.IsPaused)
		{
			return;
		}
		if(!isMoving)
		{
			currentTime+=Time.deltaTime;
			if(currentTime>=timeToStart && !(playOnce && currentBalizeID==nbBalize-1))
				isMoving=true;
			else
				return;
		}
		
		Vector3 step=movement*speedPerSeconde*Time.deltaTime;
		// When the remaining distance is no longer than this frame's step, the platform snaps to
		// the target so it never overshoots. With three looping waypoints the order is 0, 1, 2, 0,
		// and reaching 2 sets waypoint 0 as the target.
		if(step.magnitude < (targetBalizePosition-transform.position).magnitude )
		{
			transform.position += movement*speedPerSeconde*Time.deltaTime;
		}
		else
		{
			transform.position=targetBalizePosition;
			
			if(isLooping)
			{
				if(currentBalizeID==nbBalize-1)
				{
					currentBalizeID=0;
				}
				else
				{
					currentBalizeID++;
				}
				if(currentBalizeID==nbBalize-1)
				{
					if(playOnce)
					{
						isStoped=true;
						return;
					}
					else
						targetBalizePosition=balizePath[0].transform.position;
				}
				else
					targetBalizePosition=balizePath[currentBalizeID+1].transform.position;
			}
			else
			{
				// In back-and-forth mode the direction flips at either end. Because direction
				// starts at -1, the first flip, at index 0, sends it to 1.
				if(currentBalizeID==nbBalize-1 || currentBalizeID==0)
				{
					direction*=-1;
				}
				currentBalizeID+=direction;
				if(currentBalizeID==nbBalize-1 || currentBalizeID==0)
				{
					if(playOnce)
					{
						isStoped=true;
						return;
					}
					else
						targetBalizePosition=balizePath[currentBalizeID-direction].transform.position;
				}
				else
					targetBalizePosition=balizePath[currentBalizeID+direction].transform.position;
			}
			
			// The heading is rebuilt from the snapped position.
			movement=(targetBalizePosition-transform.position);
			movement.Normalize();
		}
	}
}
