/*
 * Switches an object between two states. In the playing state its animation runs, its collider is
 * a trigger and it sits on the "Extra" layer. In the reset state it is rewound to the clip's first
 * frame, its collider is solid and it sits on "Ground".
 */
using UnityEngine;

public class PlayAndHide : MonoBehaviour
{
	Animation mAnimation;
	Collider mCollider;
	
	void Awake()
	{
		mAnimation=animation;
		if(mAnimation==null)
			mAnimation=(Animation)(gameObject.GetComponentInChildren(typeof(Animation)));
		mCollider=collider;
		if(mCollider==null)
			mCollider=(Collider)(gameObject.GetComponentInChildren(typeof(Collider)));
	}
	
	public void Reset()
	{
		mAnimation.Stop();
		mAnimation.gameObject.SampleAnimation(mAnimation.clip,0.0f);
		mCollider.isTrigger=false;
		gameObject.layer=LayerMask.NameToLayer("Ground");
	}
	
	public void Play()
	{
		mAnimation.Play();
		mCollider.isTrigger=true;
		gameObject.layer=LayerMask.NameToLayer("Extra");
	}
	
	void Update ()
	{
		
	}
}
