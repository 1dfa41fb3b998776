/*
 * Lazily built singleton that makes sure the Level0Done to Level59Done preferences exist,
 * defaulting to 0, and reports unlocks by scanning them; any flag equal to 0 makes a check false.
 */
using UnityEngine;

public class SaveManager
{
	private static SaveManager instance;
	
	public static SaveManager Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new SaveManager();
			}
			
			return instance;
		}
	}
	
	private SaveManager()
	{
		for(int i = 0; i < 60; i++)
		{
			if(!PlayerPrefs.HasKey("Level" + i + "Done"))
			{
				PlayerPrefs.SetInt("Level" + i + "Done", 0);
			}
		}
	}
	
	public bool IsLastLevelUnlocked
	{
		get
		{
			bool result = true;
			// Checks levels 0 to 58, leaving out the last level's own flag.
			for(int i = 0; i < 59; i++)
			{
				if(PlayerPrefs.GetInt("Level" + i + "Done") == 0)
				{
					result = false;
					break;
				}
			}
			
			return result;
		}
	}
	
	public bool IsFirstPartUnlocked
	{
		get
		{
			bool result = true;
			for(int i = 0; i < 5; i++)
			{
				if(PlayerPrefs.GetInt("Level" + i + "Done") == 0)
				{
					result = false;
					break;
				}
			}
			
			return result;
		}
	}
}
