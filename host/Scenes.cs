// The scenes the host builds in code, by the game's build indices, with the inspector values the
// scripts need. Art and sound are blank placeholders: textures with a name and a size, sounds and
// animation clips with a name and a length.
using UnityEngine;

static class Scenes
{
	public static void Register()
	{
		Engine.scenes[0] = Intro;
		Engine.scenes[2] = Selector;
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
	static void Selector()
	{
		// Sign n stands at x = 231 - (60 - n) * 7.9: signs 1 to 5 left of the drawbridge at -198,
		// sign 60 at the map's right end. The camera looks at the map from z = -20.
		float SignX(int id) { return 231 - (60 - id) * 7.9f; }
		GameObject camera = MainCamera(new Vector3(SignX(1) - 1, 4, -20));
		var selector = camera.AddComponent<LevelSelector>();
		var dragging = camera.AddComponent<CameraDragging>();
		dragging.cameraSmoothing = 5;
		dragging.minimumX = -258;
		dragging.maximumX = 231;
		dragging.validateTexture = Picture("validated");
		selector.loadingTexture = Picture("loading level", Screen.width, Screen.height);
		selector.backButton = Make("Back", new Vector3(-7, -4.5f, 10), camera);
		Sprite(selector.backButton, "back");
		Clips(selector.backButton, ("appear", 0.5f), ("press", 0.3f), ("disappear", 0.5f));
		Box(selector.backButton, new Vector3(2, 2, 1), "Button");
		GameObject hand = Make("Hand", new Vector3(0, -2, 10), camera);
		Sprite(hand, "hand");
		Clips(hand, ("appear", 0.5f), ("push", 0.8f), ("drag", 0.5f), ("unleash", 0.8f), ("disappear", 0.5f));
		var hint = hand.AddComponent<LevelSelectorGui>();
		hint.handObject = hand;
		hint.selectLevel = Make("Select level", new Vector3(0, 4.5f, 10), camera);
		Sprite(hint.selectLevel, "select level");

		// One model holds every signpost, its clip ten frames a sign; each sign has its own box.
		selector.level = Make("Signposts", Vector3.zero);
		Sprite(selector.level, "signposts");
		Clips(selector.level, ("signposts", 20));
		for (int id = 1; id <= 60; id++)
		{
			GameObject sign = Make("Sign " + id, new Vector3(SignX(id), 4, 2), selector.level);
			sign.tag = "Pancarte";
			sign.AddComponent<PancarteStatus>().ID = id;
			Box(sign, new Vector3(3, 4, 1), "Pancarte");
		}
		dragging.locker = Make("Locker", new Vector3(SignX(60) + 0.545f, 3, 1.5f));
		Sprite(dragging.locker, "locker");
		selector.pontlevis = Make("Drawbridge", new Vector3(-199, 1, 1));
		Sprite(selector.pontlevis, "drawbridge");
		Clips(selector.pontlevis, ("close", 2));
		selector.firstLevelArrow = Make("Arrow", new Vector3(SignX(1), 7, 2));
		Sprite(selector.firstLevelArrow, "arrow");

		GameObject mascot = Make("Mascot", new Vector3(camera.transform.position.x, 1, 0));
		mascot.tag = "Player";
		Sprite(mascot, "mascot");
		Clips(mascot, ("begin", 1), ("idle", 1), ("idleLeft", 1), ("startMove", 0.3f), ("startMoveLeft", 0.3f), ("move", 1), ("endMove", 0.3f), ("endMoveLeft", 0.3f), ("end", 1));
		Box(mascot, new Vector3(1, 2, 1));
		Source(mascot, null);
		var follower = mascot.AddComponent<CameraFollower>();
		follower.bulbacat = mascot;
		follower.bulbaIn = Sound("mascot in");
		follower.bulbaOut = Sound("mascot out");
		GameObject jump = Make("Jump effect", Vector3.zero);
		Sprite(jump, "jump effect");
		Clips(jump, ("begin", 0.5f), ("end", 0.5f));
		jump.AddComponent<JumpEffectManager>();
		GameObject start = Make("Start particles", Vector3.zero, mascot);
		start.AddComponent<ParticleEmitter>();
		start.AddComponent<StartParticles>();
		GameObject end = Make("End particles", Vector3.zero, mascot);
		end.AddComponent<ParticleEmitter>();
		end.AddComponent<EndParticles>();
		GameObject bubble = Make("Bubble", Vector3.zero);
		Sprite(bubble, "bubble");
		bubble.AddComponent<BubbleManager>().objectToFollow = mascot;

		// The crying character left of the first signs; its trigger reaches the map's left end.
		GameObject character = Make("Crying character", new Vector3(-252, 1, 5));
		Sprite(character, "crying character");
		Animation moods = Clips(character, ("cry", 1), ("idle", 1), ("dance", 1), ("idleToCry", 0.5f), ("cryToIdle", 0.5f));
		moods["cry"].wrapMode = moods["idle"].wrapMode = moods["dance"].wrapMode = WrapMode.Loop;
		Box(character, new Vector3(12, 4, 12), null, true);
		var pulpa = character.AddComponent<PulpaZone>();
		pulpa.tears = Make("Tears", new Vector3(0, 1, -0.5f), character);
		Sprite(pulpa.tears, "tears");
		pulpa.panier = Make("Basket", new Vector3(1, 0, -0.5f), character);
		Sprite(pulpa.panier, "basket");
		Loading();
	}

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
