/*
 * Draws a text field capped at 25 characters. Pressing Enter with text in it appends the text to a
 * log shown line by line in a scroll view above the field.
 */
using UnityEngine;

public class test : MonoBehaviour
{
	public GUISkin gskin;
	string inputStr = string.Empty;
	string result = string.Empty;
	Vector2 scrollPosition;
	
	void Start ()
	{
		inputStr = "??????";
	}
	
	void Update ()
	{
	}
	
	void OnGUI()
	{
		GUI.skin = gskin;
		
		inputStr = GUI.TextField(new Rect(200, 154, 200, 30), inputStr, 25);
		
		GUI.Box(new Rect(200, 50, 200, 100), string.Empty);
		
		GUILayout.BeginArea(new Rect(200, 50, 200, 100));
		scrollPosition = GUILayout.BeginScrollView(scrollPosition);
		
		// Entries are stored with '*' after each one, so the split ends with an empty label, and
		// an entry containing '*' shows as several lines.
		string[] split = result.Split('*');
		foreach (string words in split)
		{
			GUILayout.BeginHorizontal();
			GUILayout.Label(words);
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
		}
		
		GUILayout.EndScrollView();
		GUILayout.EndArea();

		if (Event.current.type == EventType.KeyDown)
		{
			if (Event.current.character == '\n' && inputStr.Length > 0)
			{
				result += inputStr + "*";
				inputStr = string.Empty;
				// A y far past the content makes the view show its bottom, where the newest entry
				// is.
				scrollPosition.y = 1000000f;
			}
		}
	}
}
