using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The game's scenes, built in code with only the objects that the scripts look up by name or tag or
/// that their fields point to. Textures are blank placeholders named after the field.
/// </summary>
public static class Scenes {
	static bool flash;

	public static void Register (bool flashBuild) {
		flash = flashBuild;
		// The start scene holds only the splash; initGamePlay.Start then loads pm1.
		Engine.Scenes["start"] = () => Textures(Make("splash").AddComponent<initGamePlay>());
		Engine.Scenes["pm1"] = Pm1;
		// All three level names build the same layout.
		Engine.Scenes["Scene0"] = Engine.Scenes["Scene1"] = Engine.Scenes["Scene2"] = Level;
	}

	static GameObject Make (string name, float x = 0, float y = 0, float z = 0, GameObject parent = null) {
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		if (parent != null) o.transform.parent = parent.transform;
		return o;
	}

	static T Textures<T> (T script) {
		// Only public fields typed exactly Texture are filled. GUITexture fields are left to the
		// caller.
		foreach (FieldInfo f in typeof(T).GetFields().Where(f => f.FieldType == typeof(Texture)))
			f.SetValue(script, new Texture(f.Name));
		return script;
	}

	static GUIText Text (string name, GameObject parent) {
		return Make(name, 0, 0, 0, parent).AddComponent<GUIText>();
	}

	// A GUITexture at the screen's centre; the overlays are 512 by 256.
	static GUITexture Centred (string name, GameObject parent, bool overlay = true) {
		GUITexture t = Make(name, 0.5f, 0.5f, 0, parent).AddComponent<GUITexture>();
		t.texture = new Texture(name);
		// A negative half-size inset centres the image on the 0.5, 0.5 position. gc and demo get
		// no inset.
		if (overlay) t.pixelInset = new Rect(-256, -128, 512, 256);
		return t;
	}

	static void Pm1 () {
		// Everything under this is removed when mobilecomm destroys StaticElements before
		// reloading pm1.
		GameObject statics = Make("StaticElements");
		statics.AddComponent<Leaveit>();
		GameObject data = Make("!GameData", 0, 0, 0, statics);
		GameDataScript gameData = data.AddComponent<GameDataScript>();
		data.AddComponent<AudioSource>();
		gameData.lives = 3;
		GameObject take5 = Make("Take5", 0, 0, 0, statics);
		mobilecomm comm = take5.AddComponent<mobilecomm>();
		GameObject screens = Make("Take5GUI", 0, 0, 0, statics);
		GUI_handle handle = comm.gui_handle = screens.AddComponent<GUI_handle>();
		handle.waiting = Centred("waiting", screens);
		handle.ready = Centred("readyButton", screens);
		Press press = handle.ready.gameObject.AddComponent<Press>();
		// GUI_handle and Press share the same counter text and gameover texture.
		handle.counter = press.counter = Text("counter", screens);
		handle.gameover = press.gameOver = Centred("gameover", screens);
		press.timeIsUp = new Texture("timeIsUp");
		handle.won = Centred("won", screens);
		handle.won.gameObject.AddComponent<AudioSource>();
		handle.lost = Centred("lost", screens);
		// One theGui instance is wired into both GameDataScript and mobilecomm.
		theGui gui = gameData.GUIS = comm.GUIS = Textures(Make("GUI", 0, 0, 0, statics).AddComponent<theGui>());
		gui.Style = new GUIStyle();
		comm.gt = Text("gt", take5);
		comm.dump2 = Text("dump2", take5);
		// Makes SFX1 to SFX6. Pillscript plays SFX1 by name.
		for (int i = 1; i <= 6; i++) Make("SFX" + i, 0, 0, 0, statics).AddComponent<AudioSource>();
		// ASuse exists only in the flash build.
		if (flash) {
			GameObject bridge = Make("ASuse", 0, 0, 0, statics);
			ASuse asuse = bridge.AddComponent<ASuse>();
			asuse.gt = Text("gt", bridge);
			asuse.gt2 = Text("gt2", bridge);
			asuse.GUIS = gui;
		}
		// Kept outside StaticElements, which mobilecomm destroys on a demo restart.
		Make("temper").AddComponent<temper>();
		GameObject menu = Make("menu");
		resize2 buttons = menu.AddComponent<resize2>();
		buttons.gc = comm.gc = Centred("gc", menu, false);
		buttons.demo = comm.demo = Centred("demo", menu, false);
		Level();
	}

	// The player starts at GameDataScript.playerInit; pickups and enemies sit below its collider and
	// the enemies' home below them, so that the scripts' linecasts meet.
	static void Level () {
		GameObject player = Make("player", -26f, 1.2f, -9f);
		Controller controller = Textures(player.AddComponent<Controller>());
		// Mobile input unless this is a flash build.
		controller.isMobile = !flash;
		player.AddComponent<CharacterController>();
		player.AddComponent<AudioSource>();
		controller.planer = Make("planer", -26f, 1.2f, -9f, player);
		controller.planer.AddComponent<Renderer>();
		// The camera starts 10 units behind the player in z, matching zoomOutDistance.
		GameObject cam = Make("Main Camera", -26, 15, -19);
		cam.tag = "MainCamera";
		cam.transform.localEulerAngles = new Vector3(45, 0, 0);
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		CamHandler follow = cam.AddComponent<CamHandler>();
		follow.player = player.transform;
		follow.zoomInDistance = 5;
		follow.zoomInHeight = 6;
		follow.zoomOutDistance = 10;
		follow.zoomOutHeight = 15;
		if (flash) cam.AddComponent<MouseLook>();
		Textures(Make("Joystick").AddComponent<Joystick>());
		Textures(Make("CursorKeys").AddComponent<CursorKeys>());
		// A 4 by 1 by 2 box centred at (11, -1, 0), under both enemies at x 10 and 12.
		Make("mumushome", 11, -1, 0).AddComponent<Collider>().size = new Vector3(4, 1, 2);
		for (int i = 0; i < 2; i++) {
			GameObject mumu = Make("mumu", 10 + 2 * i, 0, 0);
			mumu.tag = "mumus";
			Textures(mumu.AddComponent<Enemy>()).agent = mumu.AddComponent<NavMeshAgent>();
			mumu.AddComponent<Renderer>();
			mumu.AddComponent<AudioSource>();
			mumu.AddComponent<Collider>();
		}
		// From the start position this point is about 2.33 units away, inside pont's 3-unit range.
		// The next is about 3.23, outside it.
		Make("point", -24, 0, -9).AddComponent<pont>();
		Make("point", -23, 0, -9).AddComponent<pont>();
		Make("pill", -21, 0.5f, -9).AddComponent<Pillscript>();
		Make("heart", -19, 0, -9).AddComponent<heart>();
		// Sits 4 units west of the player's start.
		Teleport teleport = Make("teleport", -30, 0, -9).AddComponent<Teleport>();
		teleport.targetX = -10;
		teleport.targetZ = 10;
		teleport.gameObject.AddComponent<AudioSource>();
	}
}
