// The host does Unity's part for the game's scripts: it registers a builder for each scene, loads
// one and runs frames as the commands on standard input ask, printing what a player would see.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Host's static methods drive the game: Main reads saved prefs, starts a level, then feeds each
/// input line to Command until input ends or quit, and finally writes the prefs back. Every input
/// command ends in one or more frames, each run through Run.
/// </summary>
public static class Host
{
	/// <summary>
	/// Message of the last ArgumentException that Run printed. Any step that finishes clears it, so
	/// an error repeated frame after frame prints once, and prints again only after a good step in
	/// between.
	/// </summary>
	static string lastError;

	/// <summary>
	/// Builders must be registered before LoadLevel looks one up. The mouse starts released at the
	/// screen centre: on a 960 by 640 screen that is (480, 320, 0).
	/// </summary>
	public static void Start(int level)
	{
		Scenes.Register();
		Engine.mouseButton = false;
		Engine.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		Run(() => Engine.LoadLevel(level));
	}

	// A scene index with no builder is said once, plainly, and the current scene goes on.
	static void Run(Action step)
	{
		try
		{
			step();
			lastError = null;
		}
		catch (ArgumentException e)
		{
			if (e.Message != lastError)
				Engine.Out.WriteLine(e.Message);
			lastError = e.Message;
		}
	}

	public static void Wait(float seconds)
	{
		// The frame count is seconds / Time.deltaTime, rounded to even on a tie. With deltaTime
		// 1/30, "wait 0.5" runs 15 frames, and a zero or negative time runs none.
		for (int frames = (int)Math.Round(seconds / Time.deltaTime); frames > 0; frames--)
			Run(Engine.Frame);
	}

	// Each input command runs one frame with its input.
	public static void Move(float x, float y)
	{
		Engine.mousePosition = new Vector3(x, y, 0);
		Run(Engine.Frame);
	}

	public static void Press(float x, float y)
	{
		// The button is set before Move, so its single frame sees the new button state and the new
		// position together.
		Engine.mouseButton = true;
		Move(x, y);
	}

	public static void Release(float x, float y)
	{
		Engine.mouseButton = false;
		Move(x, y);
	}

	public static void Tap(float x, float y)
	{
		// Two frames at one spot: the first with the button down, the second with it up.
		Press(x, y);
		Release(x, y);
	}

	public static void Drag(float x1, float y1, float x2, float y2)
	{
		Press(x1, y1);
		// Twelve frames in all: the press at the start, ten moves a tenth of the way each with the
		// last landing on the end point, then the release there. From (0,0) to (100,50) the moves
		// go (10,5), (20,10) ... (100,50).
		for (int i = 1; i <= 10; i++)
			Move(x1 + (x2 - x1) * i / 10, y1 + (y2 - y1) * i / 10);
		Release(x2, y2);
	}

	public static void Key(string name)
	{
		// The name is matched ignoring case, so "return" gives KeyCode.Return. An unknown name
		// throws ArgumentException here, outside Run, and Command reports it as "cannot read".
		// Return also types a newline.
		KeyCode key = Enum.Parse<KeyCode>(name, true);
		Engine.keysUp.Add(key);
		if (key == KeyCode.Return)
			Engine.typed.Add('\n');
		Run(Engine.Frame);
	}

	public static void Type(string text)
	{
		// Every character of the text is queued for this one frame.
		Engine.typed.AddRange(text);
		Run(Engine.Frame);
	}

	public static void Background() { Engine.ApplicationPause(true); }
	public static void Foreground() { Engine.ApplicationPause(false); }

	static UnityEngine.Object[] All(Type type) { return UnityEngine.Object.FindObjectsOfType(type); }

	public static string Look()
	{
		var text = new StringBuilder();
		// The snapshot lists the level, then each kind of object in a fixed order, then the camera
		// and player, one line per item.
		text.AppendLine("level " + Application.loadedLevel);
		foreach (Renderer r in All(typeof(Renderer)))
		{
			if (!r.enabled)
				continue;
			text.Append("renderer " + r.name);
			Texture2D texture = r.material.GetTexture("_MainTex");
			if (texture != null)
				text.Append(" texture " + texture.name);
			if (r.material.mainTextureOffset.sqrMagnitude > 0)
				text.Append(" offset " + r.material.mainTextureOffset);
			// Alpha is compared as its two-decimal invariant text, so 0.996 shows as "1.00" and is
			// left out, while 0.994 prints as "alpha 0.99".
			string alpha = r.material.GetColor("_Color").a.ToString("0.00", CultureInfo.InvariantCulture);
			if (alpha != "1.00")
				text.Append(" alpha " + alpha);
			text.AppendLine(" at " + r.transform.position);
		}
		foreach (Animation a in All(typeof(Animation)))
			foreach (AnimationState state in a)
				if (a.IsPlaying(state.name))
					text.AppendLine("animating " + a.name + ": " + state.name);
		foreach (GUITexture g in All(typeof(GUITexture)))
			if (g.enabled)
				text.AppendLine("guitexture " + g.name + (g.texture != null ? " texture " + g.texture.name : "") + " " + g.pixelInset);
		foreach (GUIText g in All(typeof(GUIText)))
			if (g.enabled && g.text != "")
				text.AppendLine("guitext " + g.name + ": " + g.text);
		foreach (string drawn in Engine.drawn)
			text.AppendLine("gui " + drawn);
		foreach (AudioSource a in All(typeof(AudioSource)))
			if (a.isPlaying)
				text.AppendLine("playing " + a.name + ": " + a.clip.name);
		foreach (ParticleEmitter p in All(typeof(ParticleEmitter)))
			if (p.particleCount > 0)
				text.AppendLine("particles " + p.name + (p.emit ? " emitting" : ""));
		// Camera.main can be null; the intro scene, for one, builds no camera.
		if (Camera.main != null)
			text.AppendLine("camera at " + Camera.main.transform.position);
		GameObject player = GameObject.FindWithTag("Player");
		if (player != null)
		{
			// The state is added only when the tagged player carries PlayerStatus; the selector's
			// mascot is tagged Player without one.
			var status = (PlayerStatus)player.GetComponent(typeof(PlayerStatus));
			text.AppendLine("player " + player.name + " at " + player.transform.position + (status != null ? " state " + status.State : ""));
		}
		return text.ToString();
	}

	public static string Prefs()
	{
		var text = new StringBuilder();
		// One key=value line per pref, the form ReadPrefs reads back at the next start.
		foreach (var pref in Engine.prefs)
			text.AppendLine(pref.Key + "=" + pref.Value);
		return text.ToString();
	}

	/// <summary>
	/// Invariant culture, so "0.5" reads as a half whatever the machine's locale.
	/// </summary>
	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	// Runs one command line; false once the player quits.
	public static bool Command(string line)
	{
		// A null separator splits on any whitespace and empty entries are dropped, so "  tap   10
		// 20 " gives three words.
		string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return true;
		try
		{
			switch (words[0])
			{
				// A missing argument throws IndexOutOfRangeException and a malformed number throws
				// FormatException; both land in the catch below, which echoes the whole line.
				case "wait": Wait(Number(words[1])); break;
				case "move": Move(Number(words[1]), Number(words[2])); break;
				case "press": Press(Number(words[1]), Number(words[2])); break;
				case "release": Release(Number(words[1]), Number(words[2])); break;
				case "tap": Tap(Number(words[1]), Number(words[2])); break;
				case "drag": Drag(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4])); break;
				case "key": Key(words[1]); break;
				// The text is the trimmed line past its four-letter command word, with inner
				// spaces kept: "type   hello  world" types "hello  world".
				case "type": Type(line.Trim().Substring(4).TrimStart()); break;
				case "background": Background(); break;
				case "foreground": Foreground(); break;
				case "look": Engine.Out.Write(Look()); break;
				case "prefs": Engine.Out.Write(Prefs()); break;
				// Returning false ends Main's loop, which then saves the prefs.
				case "quit": return false;
				default: Engine.Out.WriteLine("unknown command: " + words[0]); break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			Engine.Out.WriteLine("cannot read: " + line.Trim());
		}
		return true;
	}

	// As Unity does, the host keeps PlayerPrefs between starts, in this file of the directory it runs from.
	const string SaveFile = "PlayerPrefs.txt";

	// A whole number is read as an int, any other value as a string.
	static void ReadPrefs()
	{
		if (!File.Exists(SaveFile))
			return;
		foreach (string line in File.ReadAllLines(SaveFile))
		{
			// Only the first '=' splits, so "name=a=b" stores "a=b" under "name"; a line with no
			// '=' is skipped.
			int equals = line.IndexOf('=');
			if (equals < 0)
				continue;
			string key = line.Substring(0, equals), value = line.Substring(equals + 1);
			int number;
			// Only a sign is allowed besides digits: "-5" and "007" become the ints -5 and 7,
			// while "5.0" or " 5" stay strings.
			if (int.TryParse(value, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out number))
				PlayerPrefs.SetInt(key, number);
			else
				PlayerPrefs.SetString(key, value);
		}
	}

	static void Main(string[] args)
	{
		ReadPrefs();
		// With no argument the game starts at scene 0, the intro.
		Start(args.Length > 0 ? int.Parse(args[0]) : 0);
		string line;
		// The loop stops at end of input as well as at quit, so a piped script without quit still
		// reaches the save below.
		while ((line = Console.ReadLine()) != null && Command(line))
		{
		}
		File.WriteAllText(SaveFile, Prefs());
	}
}
