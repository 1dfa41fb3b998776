// The scenes the host builds in code, by the game's build indices, with the inspector values the
// scripts need. Art and sound are blank placeholders: textures with a name and a size, sounds and
// animation clips with a name and a length.
using UnityEngine;

static class Scenes
{
	public static void Register()
	{
		Engine.scenes[0] = Intro;
		Engine.scenes[64] = Ending;
		Engine.scenes[65] = Advert;
		Engine.scenes[66] = TextLog;
		if (!Engine.resources.ContainsKey("cursor"))
		{
			GameObject cursor = Make("cursor", Vector3.zero);
			Sprite(Make("cursor mesh", Vector3.zero, cursor), "cursor");
			Engine.AddResource("cursor", cursor);
		}
	}

	// Helpers: the parts scenes are made of.

	static GameObject Make(string name, Vector3 position, GameObject parent = null)
	{
		var go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = position;
		return go;
	}

	static Texture2D Picture(string name, int width = 64, int height = 64)
	{
		return new Texture2D(width, height) { name = name };
	}

	static Renderer Sprite(GameObject go, string texture)
	{
		var renderer = go.AddComponent<Renderer>();
		if (texture != null)
			renderer.material.SetTexture("_MainTex", Picture(texture));
		return renderer;
	}

	// The first clip is the default one.
	static Animation Clips(GameObject go, params (string name, float length)[] clips)
	{
		var animation = go.AddComponent<Animation>();
		foreach (var clip in clips)
			animation.AddClip(new AnimationClip(clip.name, clip.length), clip.name);
		animation.clip = animation[clips[0].name].clip;
		return animation;
	}

	static AudioClip Sound(string name, float length = 1) { return new AudioClip(name, length); }

	static AudioSource Source(GameObject go, AudioClip clip, bool loop = false, bool playOnAwake = false)
	{
		var source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.loop = loop;
		source.playOnAwake = playOnAwake;
		return source;
	}

	static BoxCollider Box(GameObject go, Vector3 size, string layer = null, bool trigger = false)
	{
		var box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		if (layer != null)
			go.layer = LayerMask.NameToLayer(layer);
		return box;
	}

	static GUITexture Overlay(GameObject go, string texture)
	{
		var overlay = go.AddComponent<GUITexture>();
		overlay.texture = Picture(texture, Screen.width, Screen.height);
		return overlay;
	}

	static GameObject MainCamera(Vector3 position)
	{
		GameObject camera = Make("Main Camera", position);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		return camera;
	}

	static GameObject Loading(string texture = "loading")
	{
		GameObject loading = Make("Loading", Vector3.zero);
		loading.tag = "Loading";
		Overlay(loading, texture);
		return loading;
	}

	// Scene 0: the studio screen, then the main menu.
	static void Intro()
	{
		GameObject intro = Make("Intro", Vector3.zero);
		Overlay(intro, "intro");
		intro.AddComponent<IntroductionWaiting>();
		intro.AddComponent<TimedLaunch>();
	}

	// Scene 1: the main menu.

	// Scene 65: the advert shown before the level selector.
	static void Advert()
	{
		GameObject camera = MainCamera(Vector3.zero);
		var pub = camera.AddComponent<PubManager>();
		pub.backButton = Make("Back", new Vector3(-6, -3, 10));
		Sprite(pub.backButton, "back");
		Clips(pub.backButton, ("press", 0.3f), ("disappear", 0.5f));
		pub.pubObject = Make("Advert", Vector3.zero);
		pub.pubScreen = Overlay(pub.pubObject, "advert");
		pub.loadingScreen = Overlay(Make("Loading", Vector3.zero), "loading");
		Box(Make("Screen button", new Vector3(0, 0, 10)), new Vector3(20, 14, 1), "Button");
	}

	// Scene 2: the level selector.

	// Scene 64: the ending, its closing animation and the credit roll.
	static void Ending()
	{
		GameObject ending = Make("Ending", Vector3.zero);
		Clips(ending, ("finish", 4));
		Source(ending, Sound("ending music", 60), true, true);
		var conclusion = ending.AddComponent<ConclusionManager>();
		conclusion.label1 = Make("Label 1", new Vector3(0.5f, 0.6f, 0)).AddComponent<GUIText>();
		conclusion.label2 = Make("Label 2", new Vector3(0.5f, 0.5f, 0)).AddComponent<GUIText>();
		conclusion.label3 = Make("Label 3", new Vector3(0.5f, 0.4f, 0)).AddComponent<GUIText>();
		conclusion.whiteScreenRenderer = Sprite(Make("White screen", new Vector3(0, 0, 5)), "white");
		Loading();
	}

	// Scenes 3 to 62: the levels.

	// Scene 66: a text field whose entries are listed below it.
	static void TextLog()
	{
		Make("Text log", Vector3.zero).AddComponent<test>().gskin = new GUISkin();
	}
}
