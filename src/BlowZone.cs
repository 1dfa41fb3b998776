/*
 * A trigger zone that pushes the player. While active, each enter or stay of a Player-tagged
 * collider calls PlayerStatus.Blow with the zone's backward direction, its power and an offset
 * toward the zone's box center. It skips the call only when the player is already being blown by
 * this same zone.
 */
using UnityEngine;

public class BlowZone : MonoBehaviour
{

    [HideInInspector]
    public float mPower;

    private Vector3 mBlowDirection;

    private bool mIsActive;
    public bool IsActive { get { return mIsActive; } set { mIsActive = value; } }

    void Awake()
    {
        // The reversed forward direction is captured once, so rotating the zone later does not
        // change the push direction.
        mBlowDirection = transform.forward;
        mBlowDirection *= -1;
    }

    void OnTriggerEnter(Collider currentCollider)
    {
        if (currentCollider.CompareTag("Player"))
        {
            // The condition reduces to "not blown, or blown by a different zone", so another zone
            // can take over a player who is already blown.
            if (PlayerStatus.Instance.State != (int)PLAYER_STATE.BLOWED || (PlayerStatus.Instance.State == (int)PLAYER_STATE.BLOWED && PlayerStatus.Instance.CurrentBlowZone != this))
            {
                if (mIsActive)
                {
                    // The parent's yaw is turned by 180 degrees (270 becomes 90) to rotate the
                    // collider's local center; the offset is that point minus the player's
                    // position.
                    Vector3 playerBlowAngles = transform.parent.rotation.eulerAngles; playerBlowAngles.y = (playerBlowAngles.y+180f)%360;
                    PlayerStatus.Instance.Blow(mBlowDirection, mPower, transform.position + Quaternion.Euler(playerBlowAngles)*(((BoxCollider)collider).center) - (currentCollider.gameObject.transform.position), this);
                }
            }
        }
    }

    void OnTriggerStay(Collider currentCollider)
    {
        // Same check as on enter, repeated every physics step, so a player already inside is blown
        // once the zone turns active or their blow state ends.
        if (currentCollider.CompareTag("Player"))
        {
            if (PlayerStatus.Instance.State != (int)PLAYER_STATE.BLOWED || (PlayerStatus.Instance.State == (int)PLAYER_STATE.BLOWED && PlayerStatus.Instance.CurrentBlowZone != this))
            {
                if (mIsActive)
                {
                    Vector3 playerBlowAngles = transform.parent.rotation.eulerAngles; playerBlowAngles.y = (playerBlowAngles.y + 180f) % 360;
                    PlayerStatus.Instance.Blow(mBlowDirection, mPower, transform.position + Quaternion.Euler(playerBlowAngles) * (((BoxCollider)collider).center) - (currentCollider.gameObject.transform.position), this);
                }
            }
        }
    }
}
