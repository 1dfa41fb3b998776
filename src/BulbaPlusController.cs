/*
 * Plays a random landing sound each time the object's height drops below 1 after having been at or
 * above it, and counts the landings in mLandingCount.
 */
using UnityEngine;

[RequireComponent (typeof(AudioSource))]

public class BulbaPlusController : MonoBehaviour
{
    public AudioClip[] jumpSound;

    private int mLandingCount;

    private bool mIsGrounded;

    private AudioSource mAudio;

    void Awake()
    {
        mLandingCount = 0;
        mIsGrounded = true;

        mAudio = audio;
    }

    // Update is called once per frame
    void Update()
    {
        if (!mIsGrounded)
        {
            Vector3 posBulbaPlus = transform.position;
            if (posBulbaPlus.y < 1.0f)
            {

                // With int bounds, Random.Range excludes the upper bound, so any index from 0 to
                // Length - 1 can be picked.
                mAudio.clip = jumpSound[Random.Range(0, jumpSound.Length)];
                if (PlayerPrefs.GetInt("FX") == 1)
                    mAudio.Play();
                mLandingCount++;
                mIsGrounded = true;
            }
        }

        // This also runs in the frame of a landing, but the height is below 1 then, so the flag
        // only clears on a later frame once the height reaches 1 again.
        if (mIsGrounded)
        {
            if (transform.position.y >= 1.0f)
            {
                mIsGrounded = false;
            }
        }
    }
}
