// The scenes the host builds in code, by the game's build indices, with the inspector values the
// scripts need. Art and sound are blank placeholders: textures with a name and a size, sounds and
// animation clips with a name and a length.
using UnityEngine;

static class Scenes
{
	public static void Register()
	{
		Engine.scenes[0] = Intro;
		Engine.scenes[1] = Menu;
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
	// The camera looks along +z; buttons stand 10 in front of it. The menu's four buttons make a
	// column on the right (Play at 700,486 on screen, Help 700,375, Options 700,265, Credits
	// 700,154), and the options screen shows Music and FX where Play and Help show, with the same
	// ids. Back and Previous share the bottom-left place (92,71), Next and OK the bottom-right one
	// (868,71), so that the first box there answers for either. The studio logo is top left.
	static void Menu()
	{
		GameObject camera = MainCamera(Vector3.zero);
		var menu = camera.AddComponent<MenuManager>();
		Source(camera, null);
		menu.selectionAudioSource = Source(Make("Selection", Vector3.zero, camera), Sound("click", 0.2f));
		menu.titleIn = Sound("title in");
		menu.titleOut = Sound("title out");
		menu.buttonIn = Sound("button in");
		menu.buttonOut = Sound("button out");
		menu.helpChange = Sound("help change");
		menu.selectLanguageSound = Sound("select language");
		menu.languageOut = Sound("language out");
		menu.bulbaIn = Sound("mascot in");
		menu.bulbaOut = Sound("mascot out");

		GameObject music = Make("Music", Vector3.zero);
		menu.musicPlayer = Source(music, Sound("menu music", 60), true, true);
		music.AddComponent<MusicPlayer>();
		music.AddComponent<MusicResume>();

		menu.HelpScreen01 = Picture("help 1", 960, 640);
		menu.HelpScreen02 = Picture("help 2", 960, 640);
		menu.HelpScreen03 = Picture("help 3", 960, 640);
		menu.HelpScreen04 = Picture("help 4", 960, 640);
		menu.HelpScreen05 = Picture("help 5", 960, 640);
		menu.HelpScreen06 = Picture("help 6", 960, 640);
		menu.HelpScreen07 = Picture("help 7", 960, 640);
		menu.HelpScreen08 = Picture("help 8", 960, 640);
		menu.Credits = Picture("credits", 960, 640);
		menu.WhiteScreen = Picture("white", 960, 640);

		menu.background = Make("Background", new Vector3(0, 0, 20));
		Sprite(menu.background, "menu background");
		Clips(menu.background, ("appear", 1), ("disappear", 1.5f));
		menu.bulba = Make("Mascot", new Vector3(-4, -1, 10));
		Sprite(menu.bulba, "mascot");
		Clips(menu.bulba, ("appear", 1.5f), ("disappear", 1));
		menu.title = Make("Title", new Vector3(-3, 3, 10));
		Sprite(menu.title, "title");
		Clips(menu.title, ("appear", 1.5f), ("disappear", 1));
		menu.touchScreen = Make("Touch prompt", new Vector3(0, -3.5f, 10));
		Sprite(menu.touchScreen, "touch the screen");
		Clips(menu.touchScreen, ("disappear", 0.5f));
		menu.whiteScreen = Make("White screen", new Vector3(0, 0, 12));
		Sprite(menu.whiteScreen, null);
		menu.helpText01 = Make("Help caption 1", new Vector3(0, -2.5f, 11));
		Sprite(menu.helpText01, "help captions");
		menu.helpText02 = Make("Help caption 2", new Vector3(0, -3.5f, 11));
		Sprite(menu.helpText02, "help captions");

		var button = new Vector3(3.4f, 1.6f, 1);
		menu.buttonPlay = MenuButton("Play", new Vector3(4, 3, 10), button, 0);
		menu.buttonHelp = MenuButton("Help", new Vector3(4, 1, 10), button, 1);
		menu.buttonOptions = MenuButton("Options", new Vector3(4, -1, 10), button, 2);
		menu.buttonCredits = MenuButton("Credits", new Vector3(4, -3, 10), button, 3);
		menu.buttonMusic = MenuButton("Music button", new Vector3(4, 3, 10), button, 0);
		menu.buttonFX = MenuButton("FX button", new Vector3(4, 1, 10), button, 1);
		// Help takes no release while a navigation clip plays, so their press lasts one frame and
		// a tap turns the page.
		var navi = new Vector3(2.4f, 1.6f, 1);
		menu.naviBack = MenuButton("Back", new Vector3(-7, -4.5f, 10), navi, 10, "navigation", 1 / 30f);
		menu.naviPrevius = MenuButton("Previous", new Vector3(-7, -4.5f, 10), navi, 12, "navigation", 1 / 30f);
		menu.naviNext = MenuButton("Next", new Vector3(7, -4.5f, 10), navi, 11, "navigation", 1 / 30f);
		menu.naviOk = MenuButton("OK", new Vector3(7, -4.5f, 10), navi, 13, "navigation", 1 / 30f);
		menu.c4mlogo = Make("Studio logo", new Vector3(-6, 4, 10));
		Sprite(menu.c4mlogo, "studio logo");
		Box(menu.c4mlogo, new Vector3(3, 1.5f, 1), "Button");
		menu.c4mlogo.AddComponent<ButtonStatus>().ID = 100;
		Loading();
	}

	// A button of the menu: its sprite, its clips and a Button-layer box with its id.
	static GameObject MenuButton(string name, Vector3 position, Vector3 size, int id, string texture = "menu buttons", float press = 0.3f)
	{
		GameObject button = Make(name, position);
		Sprite(button, texture);
		Clips(button, ("appear", 0.5f), ("disappear", 0.5f), ("press", press));
		Box(button, size, "Button");
		button.AddComponent<ButtonStatus>().ID = id;
		return button;
	}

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
