/*
 * Restarts this object's AudioSource on resume when the Music preference is 1.
 */
using UnityEngine;

public class MusicResume : MonoBehaviour
{
    void OnApplicationPause(bool isPause)
    {
        if (!isPause)
        {
            if(PlayerPrefs.GetInt("Music")==1)
                audio.Play();
        }
    }
}
