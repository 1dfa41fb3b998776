/*
 * Holds the paused, ended and waiting flags of a running level and resets the level when the
 * player dies. Reset puts the player and every object tagged Respawn, MobilePlatform and,
 * optionally, Item back in place, then pauses again. Resume unpauses and plays the start sound.
 * EndGame pauses for good. PauseGame toggles the waiting flag, which stops the death check in
 * Update.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class LevelStatus : MonoBehaviour
{
    /// <summary>
    /// Only the first LevelStatus to wake is stored; later ones do not replace it.
    /// </summary>
    private static LevelStatus mInstance;

    private bool mIsPaused;
    private bool mIsEnded;
    private bool mIsWaiting;

    public int maxItemCount;
    public bool resetItemAfterDeath;

    public AudioClip audioStart;


    public static LevelStatus Instance
    {
        get
        {
            return mInstance;
        }
    }

    public bool IsPaused
    {
        get
        {
            return mIsPaused;
        }
    }

    public bool IsWaiting
    {
        get
        {
            return mIsWaiting;
        }
    }

    public bool IsFinished
    {
        get
        {
            return mIsEnded;
        }
    }

    void Awake()
    {
        Screen.showCursor = true;

        if (mInstance == null)
        {
            mInstance = this;

            // A level starts paused until Resume is called.
            mIsPaused = true;
            mIsEnded = false;
            mIsWaiting = false;
        }

        // Stores the scene index minus 2 each time a level wakes; the level selector adds 1 to a
        // sign ID plus one, so scene 5 stores 3.
        PlayerPrefs.SetInt("LastLevel", Application.loadedLevel - 2);
    }

    public void Reset()
    {
        // setting the cursor visible outside game
        Screen.showCursor = true;

        PlayerStatus.Instance.Reset();

        // Reset all objects with a PlayAndHide script
        GameObject[] respawnObjects = GameObject.FindGameObjectsWithTag("Respawn");

        foreach (GameObject go in respawnObjects)
        {
            PlayAndHide p = (PlayAndHide)go.GetComponent(typeof(PlayAndHide));
            if (p != null)
            {
                p.Reset();
            }
            else
            {
                Debug.Log("PlayerStatus : ERROR, Respawn Object without PlayAndHide script found.");
            }
        }

        GameObject[] mob = GameObject.FindGameObjectsWithTag("MobilePlatform");

        foreach (GameObject go in mob)
        {
            PlateformMovement p = (PlateformMovement)go.GetComponent(typeof(PlateformMovement));
            if (p != null)
            {
                p.Reset();
            }
            else
            {
                Debug.Log("PlayerStatus : ERROR, Mobile Plateform Object without PlateformMovement script found.");
            }
        }

        // When off, items picked up before dying stay taken and the item count is kept.
        if (resetItemAfterDeath)
        {
            PlayerStatus.Instance.ResetItemCount();

            GameObject[] items = GameObject.FindGameObjectsWithTag("Item");

            foreach (GameObject go in items)
            {
                ItemCapture i = (ItemCapture)go.GetComponent(typeof(ItemCapture));
                if (i != null)
                {
                    i.Reset();
                }
                else
                {
                    Debug.Log("PlayerStatus : ERROR, Item Object without ItemCapture script found.");
                }
            }

        }

        if (EvilSushiManager.Instance != null)
        {
            EvilSushiManager.Instance.Reset();
        }

        // Pauses again after the reset, so Resume must be called for play to go on.
        mIsPaused = true;
        mIsEnded = false;
    }

    public void Resume()
    {
        Screen.showCursor = false;

        mIsPaused = false;
        PlayerStatus.Instance.Resume();

        this.audio.clip = audioStart;
        // The start sound is always loaded into the AudioSource but is only played when the FX
        // setting is 1.
        if (PlayerPrefs.GetInt("FX") == 1)
        {
            this.audio.Play();
        }
    }

    public void EndGame()
    {
        Screen.showCursor = true;

        mIsPaused = true;
        mIsEnded = true;
    }

    public void PauseGame()
    {
        // Toggles, so the same call both enters and leaves the waiting state; the cursor is shown
        // only while waiting.
        mIsWaiting = !mIsWaiting;
        Screen.showCursor = mIsWaiting;
        PlayerStatus.Instance.Pause();
    }

    void Update()
    {
        if (IsWaiting)
        {
            return;
        }

        // A dead player triggers a reset only after the water-fall and Bulba effects have
        // finished.
        if (PlayerStatus.Instance.State == (int)PLAYER_STATE.DEAD && !FallInWaterManager.Instance.IsActive && !BulbaEffectManager.Instance.IsActive)
        {
            Reset();
        }
    }
}
