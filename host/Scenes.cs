// The scenes the host builds in code, by the game's build indices, with the inspector values the
// scripts need. Art and sound are blank placeholders: textures with a name and a size, sounds and
// animation clips with a name and a length.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Register maps build indices to builder methods in Engine.scenes. A builder only creates
/// GameObjects and fills the scripts' public fields; the scripts act once frames run.
/// </summary>
static class Scenes
{
	public static void Register()
	{
		// Index 63 gets no builder, nor does any index above 66.
		Engine.scenes[0] = Intro;
		Engine.scenes[1] = Menu;
		Engine.scenes[2] = Selector;
		Engine.scenes[64] = Ending;
		Engine.scenes[65] = Advert;
		Engine.scenes[66] = TextLog;
		for (int level = 3; level <= 62; level++)
			Engine.scenes[level] = Level;
		// The cursor resource is made once; this check keeps a second Register from making
		// another. Its sprite sits on a child mesh, not on the root.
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
		// The parent is set before localPosition, so a child's position is relative to its parent.
		// A sign at local x -235.1 under Signposts at the origin stands at world x -235.1, and
		// Menu's Selection source sits at the camera.
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = position;
		return go;
	}

	static Texture2D Picture(string name, int width = 64, int height = 64)
	{
		// Only the name and size are set; the size is 64 by 64 unless stated.
		return new Texture2D(width, height) { name = name };
	}

	static Renderer Sprite(GameObject go, string texture)
	{
		var renderer = go.AddComponent<Renderer>();
		// A null texture leaves _MainTex unset, so Look prints the renderer without a texture, as
		// for the menu's white screen.
		if (texture != null)
			renderer.material.SetTexture("_MainTex", Picture(texture));
		return renderer;
	}

	// The first clip is the default one.
	static Animation Clips(GameObject go, params (string name, float length)[] clips)
	{
		// Each clip is stored under its own name. An empty list would throw at clips[0]; every
		// caller passes at least one. The menu background, for example, gets "appear" (1 s) and
		// "disappear" (1.5 s), with "appear" as the default clip.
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
		// Sources stay silent at start unless playOnAwake is passed; only the menu, level and
		// ending music pass it.
		source.playOnAwake = playOnAwake;
		return source;
	}

	static BoxCollider Box(GameObject go, Vector3 size, string layer = null, bool trigger = false)
	{
		var box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		// With no layer name the object keeps its layer; a named layer goes through NameToLayer.
		if (layer != null)
			go.layer = LayerMask.NameToLayer(layer);
		return box;
	}

	static GUITexture Overlay(GameObject go, string texture)
	{
		var overlay = go.AddComponent<GUITexture>();
		// The overlay texture is sized to the whole screen.
		overlay.texture = Picture(texture, Screen.width, Screen.height);
		return overlay;
	}

	static GameObject MainCamera(Vector3 position)
	{
		GameObject camera = Make("Main Camera", position);
		// The MainCamera tag is what lets Camera.main, and so Look, find this camera.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		return camera;
	}

	static GameObject Loading(string texture = "loading")
	{
		GameObject loading = Make("Loading", Vector3.zero);
		// Menu, Selector, Ending and Level each end with one of these tagged Loading; the advert
		// makes its own untagged one.
		loading.tag = "Loading";
		Overlay(loading, texture);
		return loading;
	}

	// Scene 0: the studio screen, then the main menu.
	static void Intro()
	{
		GameObject intro = Make("Intro", Vector3.zero);
		Overlay(intro, "intro");
		// The intro has no camera, only a full-screen overlay with both scripts on the same
		// object.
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
		// The camera gets an AudioSource with no clip, besides the click on its Selection child.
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
		// The menu music loops and starts on awake; MusicPlayer and MusicResume share its object.
		menu.musicPlayer = Source(music, Sound("menu music", 60), true, true);
		music.AddComponent<MusicPlayer>();
		music.AddComponent<MusicResume>();

		// Help pages, credits and the white page are 960 by 640.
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

		// Menu buttons get 3.4 by 1.6 boxes and the default 0.3 s press clip.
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
		// The logo is pressable too: it sits on the Button layer with id 100, apart from ids 0 to
		// 3 and 10 to 13 of the other buttons.
		menu.c4mlogo.AddComponent<ButtonStatus>().ID = 100;
		Loading();
	}

	// A button of the menu: its sprite, its clips and a Button-layer box with its id.
	static GameObject MenuButton(string name, Vector3 position, Vector3 size, int id, string texture = "menu buttons", float press = 0.3f)
	{
		GameObject button = Make(name, position);
		Sprite(button, texture);
		// This clip order makes "appear" each button's default clip.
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
		// The advert's back button has no box of its own.
		pub.backButton = Make("Back", new Vector3(-6, -3, 10));
		Sprite(pub.backButton, "back");
		Clips(pub.backButton, ("press", 0.3f), ("disappear", 0.5f));
		pub.pubObject = Make("Advert", Vector3.zero);
		pub.pubScreen = Overlay(pub.pubObject, "advert");
		pub.loadingScreen = Overlay(Make("Loading", Vector3.zero), "loading");
		// One 20 by 14 box on the Button layer covers the view in front of the camera; it has no
		// ButtonStatus.
		Box(Make("Screen button", new Vector3(0, 0, 10)), new Vector3(20, 14, 1), "Button");
	}

	// Scene 2: the level selector.
	static void Selector()
	{
		// Sign n stands at x = 231 - (60 - n) * 7.9: signs 1 to 5 left of the drawbridge at -198,
		// sign 60 at the map's right end. The camera looks at the map from z = -20.
		float SignX(int id) { return 231 - (60 - id) * 7.9f; }
		// SignX(1) = 231 - 59 * 7.9 = -235.1, so the camera starts at x -236.1, just left of the
		// first sign. The maximumX below, 231, equals SignX(60).
		GameObject camera = MainCamera(new Vector3(SignX(1) - 1, 4, -20));
		var selector = camera.AddComponent<LevelSelector>();
		var dragging = camera.AddComponent<CameraDragging>();
		dragging.cameraSmoothing = 5;
		dragging.minimumX = -258;
		dragging.maximumX = 231;
		dragging.validateTexture = Picture("validated");
		selector.loadingTexture = Picture("loading level", Screen.width, Screen.height);
		// The back button, hand and level title are children of the camera, so they move with it.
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
			// Each sign is a child of Signposts at z 2, tagged Pancarte, on the Pancarte layer
			// with a 3 by 4 box and its id from 1 to 60.
			GameObject sign = Make("Sign " + id, new Vector3(SignX(id), 4, 2), selector.level);
			sign.tag = "Pancarte";
			sign.AddComponent<PancarteStatus>().ID = id;
			Box(sign, new Vector3(3, 4, 1), "Pancarte");
		}
		// SignX(60) + 0.545 = 231.545, just right of the last sign.
		dragging.locker = Make("Locker", new Vector3(SignX(60) + 0.545f, 3, 1.5f));
		Sprite(dragging.locker, "locker");
		selector.pontlevis = Make("Drawbridge", new Vector3(-199, 1, 1));
		Sprite(selector.pontlevis, "drawbridge");
		Clips(selector.pontlevis, ("close", 2));
		selector.firstLevelArrow = Make("Arrow", new Vector3(SignX(1), 7, 2));
		Sprite(selector.firstLevelArrow, "arrow");

		// The mascot starts under the camera's starting x, -236.1.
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
		// Cry, idle and dance loop; the two transitions play once.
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
		// GUIText positions are in viewport terms: centred across at 0.5 and stacked at 0.6, 0.5
		// and 0.4 of the height.
		conclusion.label1 = Make("Label 1", new Vector3(0.5f, 0.6f, 0)).AddComponent<GUIText>();
		conclusion.label2 = Make("Label 2", new Vector3(0.5f, 0.5f, 0)).AddComponent<GUIText>();
		conclusion.label3 = Make("Label 3", new Vector3(0.5f, 0.4f, 0)).AddComponent<GUIText>();
		conclusion.whiteScreenRenderer = Sprite(Make("White screen", new Vector3(0, 0, 5)), "white");
		Loading();
	}

	// Scenes 3 to 62: the levels. One course for every index: a field of ground over water, the
	// items straight ahead of the player, the HUD and the pause menu on the camera.
	static void Level()
	{
		// The camera is 5 up and 10 back, tilted 20 degrees down; the same (0, 5, -10) is the
		// controller's cameraOffset below.
		GameObject camera = MainCamera(new Vector3(0, 5, -10));
		camera.transform.rotation = Quaternion.Euler(20, 0, 0);

		// The ground box is 24 by 1 by 42 centred at (0, -0.5, 15). Its top is at y 0 and it spans
		// z -6 to 36, so the items at z 10, 20 and 30 stand over it.
		Box(Make("Ground", new Vector3(0, -0.5f, 15)), new Vector3(24, 1, 42), "Ground");
		GameObject water = Make("Water", new Vector3(0, -2, 15));
		// The water trigger's centre is 5 below its object at y -2, so it spans y -12 to -2 and x
		// and z -150 to 150, under the whole course.
		Box(water, new Vector3(300, 10, 300), "Water", true).center = new Vector3(0, -5, 0);
		water.AddComponent<DeadZone>();

		// In scene 61 the evil sushi's KO is the last item.
		const int items = 3;
		var status = Make("Level", Vector3.zero).AddComponent<LevelStatus>();
		// Scene 61 gets 4, so the HUD below gets 5 score pictures there.
		status.maxItemCount = Application.loadedLevel == 61 ? items + 1 : items;
		status.resetItemAfterDeath = true;
		status.audioStart = Sound("level start");
		for (int i = 1; i <= items; i++)
		{
			// Items stand on the line x 0, 1.5 up, at z 10, 20 and 30, each with its own sound.
			GameObject item = Make("Item " + i, new Vector3(0, 1.5f, 10 * i));
			item.tag = "Item";
			Sprite(item, "item");
			Box(item, new Vector3(1.5f, 3, 1.5f), null, true);
			Source(item, Sound("item sound", 0.5f));
			item.AddComponent<ItemCapture>();
		}

		// The particles' scripts switch emission off in their Update, so they run before the
		// player's, which switches it on.
		Make("Start particles", Vector3.zero).AddComponent<ParticleEmitter>().gameObject.AddComponent<StartParticles>();
		Make("End particles", Vector3.zero).AddComponent<ParticleEmitter>().gameObject.AddComponent<EndParticles>();
		Make("Bang particles", Vector3.zero).AddComponent<ParticleEmitter>().gameObject.AddComponent<BangParticles>();
		Make("Super jump orange", Vector3.zero).AddComponent<ParticleEmitter>().gameObject.AddComponent<SuperJumpParticles_orange>();
		Make("Super jump yellow", Vector3.zero).AddComponent<ParticleEmitter>().gameObject.AddComponent<SuperJumpParticles_yellow>();

		GameObject player = Make("Player", Vector3.zero);
		player.tag = "Player";
		// The player gets 39 clips: normal1 to normal4, four phases of each of seven moves (28),
		// then seven clips of 1 s. normal1 is the default.
		var clips = new List<(string, float)> { ("normal1", 0.3f), ("normal2", 0.3f), ("normal3", 0.3f), ("normal4", 0.3f) };
		foreach (string kind in new[] { "salto1", "salto2", "vrilleg", "vrilled", "lateralg", "laterald", "death" })
			for (int phase = 1; phase <= 4; phase++)
				clips.Add((kind + phase, 0.3f));
		foreach (string clip in new[] { "rollvg", "rollvd", "rollav", "rollar", "begin", "end", "final" })
			clips.Add((clip, 1));
		Clips(player, clips.ToArray());
		Sprite(Make("Shadow", Vector3.zero, player), "shadow");
		player.AddComponent<PlayerStatus>();
		var controller = player.AddComponent<ControllerManager>();
		// This reaches the CharacterController on the player's object and raises its centre by one
		// unit.
		controller.GetComponent<CharacterController>().center = new Vector3(0, 1, 0);
		controller.gravity = new Vector3(0, 20, 0);
		controller.cameraOffset = new Vector3(0, 5, -10);
		controller.normalJump = new[] { Sound("jump 1", 0.3f), Sound("jump 2", 0.3f) };
		controller.woodJump = new[] { Sound("wood jump 1", 0.3f), Sound("wood jump 2", 0.3f) };
		controller.superJump = new[] { Sound("super jump 1", 0.5f), Sound("super jump 2", 0.5f) };
		controller.fallingWoodJump = new[] { Sound("falling wood 1", 0.5f), Sound("falling wood 2", 0.5f) };
		controller.audioEnd = Sound("level end", 2);
		controller.windJump = Sound("wind", 1);
		GameObject bulbaPlus = Make("Bulba plus", Vector3.zero, player);
		Source(bulbaPlus, null);
		bulbaPlus.AddComponent<BulbaPlusController>().jumpSound = new[] { Sound("bulba plus 1", 0.3f), Sound("bulba plus 2", 0.3f) };
		Hazards();
		// Only scene 61 has the evil sushi; elsewhere finalSushi is left unset.
		if (Application.loadedLevel == 61)
			controller.finalSushi = EvilSushi();

		// Effect takes its texture and sound names from the lowercase name: "Plouf" uses texture
		// "plouf" and sound "plouf sound". The clip names are passed separately, and so is
		// animationName.
		Effect<BulbaEffectManager>("Bulba effect", ("dust", 0.5f), ("superjump", 0.5f), ("mort", 1));
		Effect<JumpEffectManager>("Jump effect", ("begin", 1), ("end", 1));
		Effect<FallInWaterManager>("Plouf", ("plouf", 1.5f)).animationName = "plouf";
		Effect<Ploufplus>("Plouf plus", ("ploufplus", 1.5f)).animationName = "ploufplus";
		Effect<Splash>("Splash", ("splash", 1)).animationName = "splash";
		Effect<Bang>("Bang", ("bang", 0.5f)).animationName = "bang";
		// The speed lines and blue filter are camera children, 2 and 1 ahead of it.
		Sprite(Make("Speed", new Vector3(0, 0, 2), camera), "speed lines").gameObject.AddComponent<Speed>();
		Sprite(Make("Speed 2", new Vector3(0, 0, 2), camera), "speed lines 2").gameObject.AddComponent<Speed2>().changeWay = true;
		Sprite(Make("Blue filter", new Vector3(0, 0, 1), camera), "blue").gameObject.AddComponent<BlueFilter>().maxOpacity = 0.5f;

		GameObject music = Make("Music", Vector3.zero);
		Source(music, Sound("level music", 60), true, true);
		music.AddComponent<MusicPlayer>();
		music.AddComponent<MusicResume>();

		var hud = camera.AddComponent<GameHUD>();
		// One score picture per count from 0 to maxItemCount: four, or five in scene 61.
		hud.scores = new Texture2D[status.maxItemCount + 1];
		for (int i = 0; i <= status.maxItemCount; i++)
			hud.scores[i] = Picture("score " + i, 64, 32);
		hud.startMessage01 = Message("Start message 1", new Vector3(0, 0.9f, 3), camera);
		hud.startMessage02 = Message("Start message 2", new Vector3(0.4f, 0.5f, 3), camera);
		hud.startMessage03 = Message("Start message 3", new Vector3(0.6f, 0.5f, 3), camera);
		hud.startMessage04 = Message("Start message 4", new Vector3(0, 0.1f, 3), camera);
		hud.readyMessage = Message("Ready message", new Vector3(0, -0.5f, 3), camera);
		hud.endMessage01 = Message("End message 1", new Vector3(0, 0.8f, 3), camera);
		hud.endMessage02 = Message("End message 2", new Vector3(0, 0.5f, 3), camera);
		hud.endMessage03 = Message("End message 3", new Vector3(0, 0.2f, 3), camera);
		hud.endMessage04 = Message("End message 4", new Vector3(0.4f, -0.1f, 3), camera);
		hud.endMessage05 = Message("End message 5", new Vector3(0.6f, -0.1f, 3), camera);
		// The HUD's Next button and the pause menu's Resume both carry id 0, on separate objects.
		hud.nextButton = Button("Next button", new Vector3(1.6f, -1.2f, 3), camera, 0);

		var pause = camera.AddComponent<PauseManager>();
		pause.pauseButton = Overlay(Make("Pause button", Vector3.zero), "pause");
		// The pause button is 32 by 32 and the pause background 480 by 320, both with inset x and
		// y at 0.
		pause.pauseButton.pixelInset = new Rect(0, 0, 32, 32);
		pause.background = Overlay(Make("Pause background", Vector3.zero), "pause background");
		pause.background.pixelInset = new Rect(0, 0, 480, 320);
		pause.buttonOn = Picture("button on");
		pause.buttonOff = Picture("button off");
		// Resume, Retry and Quit stack 0.6 apart, with ids 0, 1 and 2.
		pause.buttonResume = Button("Resume button", new Vector3(0, 0.6f, 3), camera, 0);
		pause.buttonRetry = Button("Retry button", new Vector3(0, 0, 3), camera, 1);
		pause.buttonQuit = Button("Quit button", new Vector3(0, -0.6f, 3), camera, 2);
		pause.pauseMessage01 = Message("Pause message 1", new Vector3(0, 1.2f, 3), camera);
		pause.pauseMessage02 = Message("Pause message 2", new Vector3(0.4f, 1.2f, 3), camera);
		pause.pauseMessage03 = Message("Pause message 3", new Vector3(0.6f, 1.2f, 3), camera);
		Loading();
	}

	// The hazards and extras, beside the items' line: on the left the enemy, the crow, the
	// windmill, a platform that gives way and one that turns; on the right the jump zone, the wood,
	// the bounce pad and a moving platform; sprite-sheet effects behind the start.
	static void Hazards()
	{
		// The enemy stands at x -6, left of the items' line; its box centre is raised 1, so the
		// box spans y 0 to 2.
		GameObject enemy = Make("Enemy", new Vector3(-6, 0, 4));
		enemy.tag = "Ennemi";
		Sprite(enemy, "enemy");
		Box(enemy, new Vector3(1.5f, 2, 1.5f)).center = new Vector3(0, 1, 0);
		enemy.AddComponent<Ennemi>();

		GameObject crow = Make("Crow", new Vector3(-8, 0, 12));
		Sprite(crow, "crow");
		Animation perch = Clips(crow, ("stand", 1), ("flyAway", 1.5f));
		perch["stand"].wrapMode = WrapMode.Loop;
		// The crow starts its looping "stand" clip at build time; "flyAway" keeps the default wrap
		// mode.
		perch.Play();
		Box(crow, new Vector3(4, 6, 4), null, true);
		crow.AddComponent<CrowZone>();

		GameObject windmill = Make("Windmill", new Vector3(-10, 0, 20));
		Sprite(windmill, "windmill");
		Animation spin = Clips(windmill, ("spin", 1));
		// Setting the Animation's wrapMode loops its only clip, "spin", which Play starts at once.
		spin.wrapMode = WrapMode.Loop;
		spin.Play();
		Make("Wind", new Vector3(3, 1, 0), windmill).AddComponent<ParticleEmitter>();
		GameObject blowZone = Make("Blow zone", new Vector3(4, 1, 0), windmill);
		// The blow zone is 4 to the windmill's right, at world x -6, turned -90 degrees about y.
		blowZone.transform.localRotation = Quaternion.Euler(0, -90, 0);
		Box(blowZone, new Vector3(4, 6, 6), null, true);
		blowZone.AddComponent<BlowZone>();
		var mill = windmill.AddComponent<Windmill>();
		mill.timeBetweenBlow = 2;

		GameObject falling = Make("Falling platform", new Vector3(-6, 0, 28));
		falling.tag = "Respawn";
		Sprite(falling, "falling platform");
		Clips(falling, ("fall", 1));
		// Raising the box centre by half its height puts the platform between y 0 and 1. The
		// turning and moving platforms do the same with 0.25 for their 0.5 height.
		Box(falling, new Vector3(3, 1, 3), "Ground").center = new Vector3(0, 0.5f, 0);
		falling.AddComponent<PlayAndHide>();

		GameObject turning = Make("Turning platform", new Vector3(-9, 0, 33));
		Sprite(turning, "turning platform");
		Box(turning, new Vector3(2, 0.5f, 2), "Ground").center = new Vector3(0, 0.25f, 0);
		turning.AddComponent<RotateAround>().radius = 1.5f;

		GameObject jumpZone = Make("Jump zone", new Vector3(6, 0, 4));
		Box(jumpZone, new Vector3(4, 6, 4), null, true);
		// The jump zone has no sprite, so Look lists no renderer for it.
		jumpZone.AddComponent<JumpZone>().jumpFactor = new Vector3(0, 1.5f, 0);

		GameObject wood = Make("Wood", new Vector3(6, 0, 12));
		Sprite(wood, "wood");
		Box(wood, new Vector3(4, 6, 4), null, true);
		wood.AddComponent<WoodZone>();

		GameObject pad = Make("Bounce pad", new Vector3(6, 0, 20));
		pad.tag = "Jumper";
		Sprite(pad, "bounce pad");
		Box(pad, new Vector3(3, 1, 3), "Ground").center = new Vector3(0, 0.5f, 0);
		var jumper = pad.AddComponent<BigJumper>();
		jumper.mMainAnimation = Clips(pad, ("jump", 0.5f));
		// The pad's own "jump" Animation is handed to BigJumper; its jumpFactor of 2 is above the
		// jump zone's 1.5.
		jumper.jumpFactor = new Vector3(0, 2, 0);

		GameObject moving = Make("Moving platform", Vector3.zero);
		moving.tag = "MobilePlatform";
		Sprite(moving, "moving platform");
		Box(moving, new Vector3(2, 0.5f, 2), "Ground").center = new Vector3(0, 0.25f, 0);
		var path = moving.AddComponent<PlateformMovement>();
		// The path runs 5 units from (6,0,27) to (6,0,32), then 4 units to (10,0,32).
		path.balizePath = new[] { Make("Waypoint 1", new Vector3(6, 0, 27)), Make("Waypoint 2", new Vector3(6, 0, 32)), Make("Waypoint 3", new Vector3(10, 0, 32)) };
		path.speedPerSeconde = 2;
		path.timeToStart = 1;

		// The four sprite-sheet effects stand in a row at z -4, from x -3 to 3 and 2 apart.
		var sparkle = Sprite(Make("Sparkle", new Vector3(-3, 2, -4)), "sparkle").gameObject.AddComponent<TextureAnimationComplete>();
		sparkle.clampFirstFrame = sparkle.clampLastFrame = 0.5f;
		sparkle.fadeBeginning = sparkle.fadeEnding = 0.2f;
		sparkle.reverse = true;
		sparkle.loopCount = 2;
		var firefly = Sprite(Make("Firefly", new Vector3(-1, 2, -4)), "firefly").gameObject.AddComponent<TextureAnimationCompletePulpa>();
		firefly.clampLastFrame = 0.3f;
		firefly.fadeBeginning = firefly.fadeEnding = 0.2f;
		firefly.loopCount = 2;
		var torch = Sprite(Make("Torch", new Vector3(1, 2, -4)), "torch").gameObject.AddComponent<TextureAnimationLoopClampReverse>();
		// The chained assignment sets all three flags true.
		torch.clampFirstFrame = torch.clampLastFrame = torch.reverse = true;
		torch.clampFirstFrameLength = torch.clampLastFrameLength = 0.3f;
		torch.loopCount = 3;
		Sprite(Make("Glow", new Vector3(3, 2, -4)), "glow").gameObject.AddComponent<TimedFading>().isLooping = true;
	}

	// Scene 61's evil sushi: it waits at its first waypoint and flies on as the player nears.
	static ParticleEmitter EvilSushi()
	{
		GameObject sushi = Make("Evil sushi", Vector3.zero);
		sushi.tag = "Crow";
		Sprite(sushi, "evil sushi");
		Clips(sushi, ("flyloop", 1), ("ko", 1.5f));
		Box(sushi, new Vector3(1.5f, 2, 1.5f));
		var manager = sushi.AddComponent<EvilSushiManager>();
		// Three waypoints across the course at z 34, past the last item at 30: the centre, then 5
		// left, then 5 right.
		manager.balizePath = new[] { Make("Sushi waypoint 1", new Vector3(0, 1, 34)), Make("Sushi waypoint 2", new Vector3(-5, 1, 34)), Make("Sushi waypoint 3", new Vector3(5, 1, 34)) };
		manager.timeToReach = new[] { 0, 1.5f, 1.5f };
		// The 0f makes this a float array like timeToReach, which is 0 for the first waypoint and
		// 1.5 for the others.
		manager.timeToWait = new[] { 0f, 0, 0 };
		// Both fear zones are triggers centred on the sushi: the far one is 14 wide and the near
		// one 5.
		Box(Make("Far fear zone", Vector3.zero, sushi), new Vector3(14, 8, 14), null, true).gameObject.AddComponent<FarFearZone>();
		Box(Make("Near fear zone", Vector3.zero, sushi), new Vector3(5, 8, 5), null, true).gameObject.AddComponent<NearFearZone>();
		GameObject bubble = Make("Crow bubble", Vector3.zero);
		Sprite(bubble, "crow bubble");
		Source(bubble, null);
		var croak = bubble.AddComponent<CrowBubbleManager>();
		croak.objectToFollow = sushi;
		croak.croa1 = Sound("croak 1", 0.8f);
		croak.croa2 = Sound("croak 2", 0.8f);
		// The returned emitter is a separate object, handed to the controller as finalSushi.
		return Make("Final particles", Vector3.zero).AddComponent<ParticleEmitter>();
	}

	/// <summary>
	/// Generic so callers get the typed script back and can set fields such as animationName.
	/// </summary>
	static T Effect<T>(string name, params (string, float)[] clips) where T : Component
	{
		GameObject effect = Make(name, Vector3.zero);
		Sprite(effect, name.ToLowerInvariant());
		Clips(effect, clips);
		Source(effect, Sound(name.ToLowerInvariant() + " sound"));
		return effect.AddComponent<T>();
	}

	// A HUD message on the camera, with its appear and disappear clips.
	static GameObject Message(string name, Vector3 position, GameObject camera)
	{
		GameObject message = Make(name, position, camera);
		Sprite(message, name.ToLowerInvariant());
		Clips(message, ("appear", 0.5f), ("disappear", 0.5f));
		return message;
	}

	// A HUD button: a message that can be pressed, with its box on the ButtonPause layer.
	static GameObject Button(string name, Vector3 position, GameObject camera, int id)
	{
		GameObject button = Message(name, position, camera);
		// Message has already added the Animation, so "press" is added as a third clip and
		// "appear" stays the default.
		button.animation.AddClip(new AnimationClip("press", 0.2f), "press");
		// Unlike the menu's buttons, these 1.2 by 0.4 boxes are triggers on the ButtonPause layer.
		Box(button, new Vector3(1.2f, 0.4f, 0.1f), "ButtonPause", true);
		button.AddComponent<ButtonStatus>().ID = id;
		return button;
	}

	// Scene 66: a text field whose entries are listed below it.
	static void TextLog()
	{
		// The whole scene is one object carrying the test script and a new GUISkin.
		Make("Text log", Vector3.zero).AddComponent<test>().gskin = new GUISkin();
	}
}
