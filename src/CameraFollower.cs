/*
 * Moves the selector character along x toward mTargetPositionX and keeps its bulbacat animations
 * in step through a state machine. BEGIN plays the entry clip. IDLE loops an idle clip until the
 * target is more than 0.05 away. STARTMOVE, MOVE and ENDMOVE play the walk while lerping x and
 * setting facing. END waits for the exit clip, then sets readyToStart. EnterSelector and
 * StartLevel start the BEGIN and END sequences with their sounds and effects, and ForcePositionX
 * snaps position and target together.
 */
using UnityEngine;

public class CameraFollower : MonoBehaviour
{

	public float speed = 2f; 
	[HideInInspector]
	public float mTargetPositionX;
	public AudioClip bulbaIn, bulbaOut;
	public bool firstLaunch;
	public bool readyToStart;

	public GameObject bulbacat;

	private int currentState;
	/// <summary>
	/// Chooses the left or right variant of the idle, start and end clips.
	/// </summary>
	private bool isRight;
	
	private enum STATE
	{
		BEGIN,
		IDLE,
		STARTMOVE,
		MOVE,
		ENDMOVE,
		END
	}

	private static CameraFollower mInstance;
	public static CameraFollower Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new CameraFollower();
			}
			return mInstance;
		}
	}
	
	void Awake()
	{
		mTargetPositionX = transform.position.x;

		mInstance = this;

		firstLaunch = true;
		isRight = true;
	}

	void Start()
	{
		// -1 matches no case, so Update does nothing until EnterSelector runs.
		currentState = -1;
		readyToStart = false;
	}

	public void ForcePositionX(float xPosition)
	{
		mTargetPositionX = xPosition;
		Vector3 position = transform.position;
		position.x = xPosition;
		transform.position = position;
	}

	public void EnterSelector()
	{
		currentState = (int) STATE.BEGIN;

		// In Once mode, isPlaying turns false when the clip ends, which is how BEGIN detects the
		// end.
		bulbacat.animation.wrapMode = WrapMode.Once;
		bulbacat.animation.Play("begin");

		audio.clip = bulbaIn;
		if (PlayerPrefs.GetInt("FX")==1)
			audio.Play();
		
		JumpEffectManager.Instance.PlayStart();
		StartParticles.Instance.Emit();

		readyToStart = false;
	}
	public void StartLevel()
	{
		readyToStart = false;
		currentState = (int) STATE.END;
		bulbacat.animation.wrapMode = WrapMode.Once;
		bulbacat.animation.Play("end");

		audio.clip = bulbaOut;
		if (PlayerPrefs.GetInt("FX")==1)
			audio.Play();
		JumpEffectManager.Instance.PlayEnd();
		EndParticles.Instance.Emit();
	}

	/// <summary>
	/// True only while idling; BubbleManager needs this together with CameraDragging.IsBlocked.
	/// </summary>
	public bool IsBlocked { get { return currentState == (int) STATE.IDLE; } }

	void Update ()
	{
		switch (currentState)
		{
			case (int) STATE.BEGIN :
			{
				if(!bulbacat.animation.isPlaying)
				{
					currentState = (int) STATE.IDLE;
					bulbacat.animation.wrapMode = WrapMode.Loop;
					if (isRight)
					{
						bulbacat.animation.Play("idle");
					}
					else
					{
						bulbacat.animation.Play("idleLeft");
					}
				}
				break;
			}
			case (int) STATE.IDLE :
			{
				// Example: at x 10 with target 12 the difference is -2, so isRight becomes true
				// and startMove plays.
				if (Mathf.Abs(transform.position.x - mTargetPositionX) > 0.05)
				{
					if(transform.position.x - mTargetPositionX > 0)
					{
						isRight = false;
					}
					else
					{
						isRight = true;
					}

					currentState = (int) STATE.STARTMOVE;
					bulbacat.animation.wrapMode = WrapMode.Once;
					if (isRight)
					{
						bulbacat.animation.Play("startMove");
					}
					else
					{
						bulbacat.animation.Play("startMoveLeft");
					}
				}
				break;
			}
			case (int) STATE.STARTMOVE :
			{
				if(!bulbacat.animation.isPlaying)
				{
					currentState = (int) STATE.MOVE;
					bulbacat.animation.wrapMode = WrapMode.Loop;
					bulbacat.animation.Play("move");
				}
				break;
			}
			case (int) STATE.MOVE :
			{
				// Near the target, the looping walk is switched to Once only when its normalized
				// time is within 0.02 of a loop boundary, so it ends on a whole cycle; facing is
				// not updated on that frame.
				if(Mathf.Abs(transform.position.x - mTargetPositionX) <= 0.05
				&& (bulbacat.animation["move"].normalizedTime - Mathf.Floor(bulbacat.animation["move"].normalizedTime) < 0.02
				|| bulbacat.animation["move"].normalizedTime - Mathf.Floor(bulbacat.animation["move"].normalizedTime) > 0.98))
				{
					bulbacat.animation.wrapMode = WrapMode.Once;
				}
				else if(transform.position.x - mTargetPositionX > 0)
				{
					isRight = false;
				}
				else
				{
					isRight = true;
				}

				// This is reached once the Once-mode walk finishes its current cycle.
				if(!bulbacat.animation.isPlaying)
				{
					currentState = (int) STATE.ENDMOVE;
					bulbacat.animation.wrapMode = WrapMode.Once;
					if (isRight)
					{
						bulbacat.animation.Play("endMove");
					}
					else
					{
						bulbacat.animation.Play("endMoveLeft");
					}
				}

				// firstLaunch forces the zero rotation until the first drag clears it.
				if (transform.position.x < mTargetPositionX || firstLaunch)
				{
					transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
				}
				else
				{
					transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
				}

				Vector3 position = transform.position;
				// Lerp by deltaTime * speed closes a fixed fraction each frame: with speed 2 and
				// deltaTime 0.02, 4% of the remaining gap.
				position.x = Mathf.Lerp(position.x, mTargetPositionX, Time.deltaTime*speed);
				transform.position = position;
				break;
			}
			case (int) STATE.ENDMOVE :
			{
				if(!bulbacat.animation.isPlaying)
				{
					currentState = (int) STATE.IDLE;
					bulbacat.animation.wrapMode = WrapMode.Loop;
					if (isRight)
					{
						bulbacat.animation.Play("idle");
					}
					else
					{
						bulbacat.animation.Play("idleLeft");
					}
				}
				break;
			}
			case (int) STATE.END :
			{
				if(!bulbacat.animation.isPlaying)
				{
					// The state stays END, so readyToStart is set again on every frame after the
					// clip ends.
					readyToStart = true;
				}
			break;
			}
		}
	}
}
