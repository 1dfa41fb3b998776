/*
 * Holds the player's integer state, the item count and the starting pose, and exposes them through
 * a static Instance. Other components change mState by calling these methods. HITSTATE, DEADSTATE
 * and LEVELDONE block most transitions, so a hit, dead or finished player ignores later blows and
 * jumps. AddItem finishes the level and records progress in PlayerPrefs.
 */
using UnityEngine;

public class PlayerStatus : MonoBehaviour
{
	const int STARTSTATE=0;
	const int MOVINGSTATE=1;
	const int NORMALSTATE=2;
	const int INWATERSTATE=3;
	const int HITSTATE=4;
	const int DEADSTATE=5;
	const int LEVELDONE=6;
	const int BLOWSTATE=7;
	const int FLYSTATE=8;
	const int BEGINJUMPSTATE0=9;
	const int BEGINJUMPSTATE1=10;
	const int ENDJUMPSTATE=11;
	const int MAKEJUMPSTATE1=12;
	const int MAKEJUMPSTATE0=13;
	const int PAUSESTATE=14;
	
	static private PlayerStatus mInstance;
	static public PlayerStatus Instance
	{
		get {return mInstance;}
	}
	
	Vector3 mInitPosition;
	Vector3 mInitCameraPosition;
	Quaternion mInitRotation;
	Animation mAnimation;
	int mItemCount;
	[HideInInspector]
	public int mGroundType;
	int mState;//normal, in water, dead
	int mOldState;
	BlowZone mCurrentBlowZone;
	
	public int State
	{
		get{return mState;}
	}

	public int ItemCount // donne la valeur de mItemCount
	{
		get{return mItemCount;}
	}
	
	public BlowZone CurrentBlowZone
	{
		get{return mCurrentBlowZone;}
	}
	
	void Awake()
	{
		// A second copy logs an error and never becomes Instance, and its Update returns at once.
		if(mInstance!=null)
		{
			Debug.Log("PlayerStatus : ERROR, an instance already exist");
			return;
		}
		mAnimation=animation;
		if(mAnimation==null)
			mAnimation=(Animation)(gameObject.GetComponentInChildren(typeof(Animation)));
		if(mAnimation==null)
		{
			Debug.Log("PlayerStatus : ERROR, can't find any Animation Component");
			Destroy(gameObject);
			return;
		}
		
		mInstance=this;
		mInitPosition=transform.position;
		mInitRotation=transform.rotation;
		// The starting player and camera poses are kept so that Reset can put both back.
		mInitCameraPosition=Camera.main.transform.position;
		mState=STARTSTATE;
		mItemCount=0;
		mGroundType=(int)GROUND_TYPE.NORMAL;
	}
	
	/// <summary>
	/// Leaves mItemCount unchanged; ResetItemCount clears it separately.
	/// </summary>
	public void Reset()
	{
		transform.position=mInitPosition;
		transform.rotation=mInitRotation;
		mAnimation.Stop();
		mAnimation.clip=mAnimation["normal1"].clip;
		mAnimation.gameObject.SampleAnimation(mAnimation.clip,0.0f);
		mState=NORMALSTATE;
		mGroundType=(int)GROUND_TYPE.NORMAL;
		
		Camera.main.transform.position=mInitCameraPosition;
	}
	
	public int AddItem()
	{
		if(mState==HITSTATE || mState==DEADSTATE)
		{
			return mItemCount;
		}
		mItemCount++;
		if(mItemCount >= LevelStatus.Instance.maxItemCount)
		{
			mState=LEVELDONE;
			// SaveManager's flags are read before and after the level key is written, and each
			// animation preference is set to 1 only when its flag went from false to true across
			// that write. The key uses loadedLevel minus 3, so scene 5 writes "Level2Done".
			bool isPartUnlockedBefore= SaveManager.Instance.IsFirstPartUnlocked;
			bool isLastLevelUnlockedBefore= SaveManager.Instance.IsLastLevelUnlocked;
			PlayerPrefs.SetInt("Level"+(Application.loadedLevel-3)+"Done", 1);
			if(!isPartUnlockedBefore && SaveManager.Instance.IsFirstPartUnlocked)
			{
				PlayerPrefs.SetInt("animatePontlevis", 1);
			}
			else
			{
				PlayerPrefs.SetInt("animatePontlevis", 0);
			}
			if(!isLastLevelUnlockedBefore && SaveManager.Instance.IsLastLevelUnlocked)
			{
				PlayerPrefs.SetInt("animateEnd", 1);
			}
			else
			{
				PlayerPrefs.SetInt("animateEnd", 0);
			}
		}
		
		return mItemCount;
	}
	
	public void Resume()
	{
		if(mState==STARTSTATE)
		{
			// Leaving STARTSTATE rewinds the current clip to its first frame.
			mAnimation.Stop();
			mAnimation.gameObject.SampleAnimation(mAnimation.clip,0.0f);
		}
		mState=MOVINGSTATE;
	}
	
	public void EndBlowEffect()
	{
		if(mState==HITSTATE || mState==DEADSTATE || mState==LEVELDONE)
		{
			return;
		}
		mState=FLYSTATE;
	}
	
	public void EndEffect()
	{
		if(mState==HITSTATE || mState==DEADSTATE || mState==LEVELDONE)
		{
			return;
		}
		mState=MOVINGSTATE;
	}
	
	public void Kill()
	{
		// Only LEVELDONE blocks Kill, so it also applies to a player who was hit.
		if(mState==LEVELDONE)
		{
			return;
		}
		mState=DEADSTATE;
	}
	
	public void FallInWater()
	{
		// No state blocks falling into water.
		mState=INWATERSTATE;
	}
	
	public void Blow(Vector3 blowDirection, float power, Vector3 distanceFromCenter,BlowZone currentBlowZone)
	{
		if(mState==HITSTATE || mState==DEADSTATE || mState==LEVELDONE)
		{
			return;
		}
		mCurrentBlowZone=currentBlowZone;
		mState=BLOWSTATE;
		ControllerManager.Instance.AddBlowForce(blowDirection,power,distanceFromCenter);
	}
	
	public void Jump(Vector3 jumpFactor)
	{
		if(mState==HITSTATE || mState==DEADSTATE || mState==LEVELDONE)
		{
			return;
		}
		// From any other state the current state is kept, but the jump factor is still passed on.
		if(mState==MOVINGSTATE || mState==FLYSTATE || mState==ENDJUMPSTATE)
		{
			mState=BEGINJUMPSTATE0;
		}
		ControllerManager.Instance.SetJumpFactor(jumpFactor);
	}
	
	public void JumpAnimation()
	{
		if(mState==BEGINJUMPSTATE0)
			mState=BEGINJUMPSTATE1;
	}
	
	public void ExitJump()
	{
		// Leaving before JumpAnimation returns to MOVINGSTATE through EndEffect; leaving after it
		// sets ENDJUMPSTATE.
		if(mState==BEGINJUMPSTATE0)
			EndEffect();
		else if(mState==BEGINJUMPSTATE1)
			mState=ENDJUMPSTATE;
	}
	
	public void EnnemiHit()
	{
		if(mState==HITSTATE || mState==DEADSTATE || mState==LEVELDONE)
		{
			return;
		}
		mState=HITSTATE;
	}
	
	public void BigJump()
	{
		if(mState==HITSTATE || mState==DEADSTATE || mState==LEVELDONE)
		{
			return;
		}
		mState=MAKEJUMPSTATE0;
	}
	
	public void MakeBigJump()
	{
		if(mState==HITSTATE || mState==DEADSTATE || mState==LEVELDONE)
		{
			return;
		}
		mState=MAKEJUMPSTATE1;
	}
	
	public void ResetItemCount()
	{
		mItemCount=0;
	}
	
	public void Pause()
	{
		// Pause toggles: the first call saves the state and enters PAUSESTATE, and the next call
		// restores the saved state.
		if(mState!=PAUSESTATE)
		{
			mOldState=mState;
			mState=PAUSESTATE;
		}
		else
		{
			mState=mOldState;
		}
	}
	
	void Update ()
	{
		if(mInstance!=this)
			return;
	}
}
