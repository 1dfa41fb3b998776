/*
 * Keeps this object's AudioSource in step with the "Music" preference, and stops or restarts the
 * other sources according to "FX". Start applies both settings once. Update polls "Music" and
 * records the playing state in mIsPlaying. OnApplicationPause applies the settings again when the
 * app returns.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour
{
	private bool mIsPlaying;
	
	void Start ()
	{
		if(PlayerPrefs.GetInt("FX")==0)
		{
			AudioSource[] audios = 
				FindObjectsOfType(typeof(AudioSource)) as AudioSource[] ;
			foreach(AudioSource a in audios)
			{
				a.Stop();
			}
		}
		if(PlayerPrefs.GetInt("Music")==0)
		{
			audio.Stop();
			mIsPlaying=false;
		}
		else
		{
			audio.Play();
			mIsPlaying=true;
		}
	}
	
	void Update ()
	{
		if(LevelStatus.Instance!=null && LevelStatus.Instance.IsWaiting)
		{
			return;
		}
		// This parses as (value==1) != mIsPlaying, so the source is toggled only when the
		// preference and the recorded state disagree.
		if(PlayerPrefs.GetInt("Music")==1 != mIsPlaying)
		{
			if(PlayerPrefs.GetInt("Music")==0)
			{
				audio.Stop();
				mIsPlaying=false;
			}
			else
			{
				audio.Play();
				mIsPlaying=true;
			}
		}
    }
	
    void OnApplicationPause(bool isPause)
    {
        if (!isPause)
        {
			AudioSource[] audios = 
				FindObjectsOfType(typeof(AudioSource)) as AudioSource[] ;
			if(PlayerPrefs.GetInt("FX")==1)
			{
				foreach(AudioSource a in audios)
				{
					// Only looping sources are restarted on resume.
					if(a.loop)
						a.Play();
				}
			}
			if(PlayerPrefs.GetInt("Music")==1)
			{
				audio.Play();
			}
			else
			{
				audio.Stop();
			}
            
        }
    }
}
