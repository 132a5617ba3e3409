// The start's scenes: builds in code each scene the scripts load and wires the scripts' public fields
// as the inspector would. Art and sounds are blank named placeholders; positions are screen fractions.
using UnityEngine;

/// <summary>
/// Scenes.Build is the engine's scene builder. Every GameObject made here is added to
/// Engine.objects by its constructor, and Load wakes the scripts only after Build returns.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// This is the number of levels on each track: lvl1_1 to lvl1_5 and lvl2_1 to lvl2_5 are
	/// accepted, and the level menu gets this many pictures per track.
	/// </summary>
	public const int levels = 5;
	public const string keyboardLevel = "KeyboardCar";

	public static bool Build(string name)
	{
		// For "lvl2_3", the prefix matches, Substring(5) gives "3", and 3 lies in 1..5, so Level()
		// runs. Both tracks and every number build the same Level(); the number is only checked.
		// "lvl1_6" or "lvl1_x" returns false, so Load keeps the current scene.
		if (name == "MenuVehicle")
			MenuVehicle();
		else if (name == "MenuScene")
			MenuScene();
		else if (name == "MenuLevel")
			MenuLevel();
		else if (name == keyboardLevel)
			KeyboardCar();
		else if ((name.StartsWith("lvl1_") || name.StartsWith("lvl2_")) && int.TryParse(name.Substring(5), out int n) && n >= 1 && n <= levels)
			Level();
		else
			return false;
		return true;
	}

	static Texture2D Tex(string name, int width = 64, int height = 64) { return new Texture2D(width, height) { name = name }; }
	/// <summary>
	/// The textures are named after the base name with an index; for example, Texs("car", 4) gives
	/// car_0 to car_3. These names are what show prints.
	/// </summary>
	static Texture2D[] Texs(string name, int count) { var t = new Texture2D[count]; for (int i = 0; i < count; i++) t[i] = Tex(name + "_" + i); return t; }
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	/// <summary>
	/// For GUI objects the position is a screen fraction and the scale is the size. The parent link
	/// lets SetActive on a panel hide its children through activeInHierarchy.
	/// </summary>
	static GameObject Obj(string name, float x, float y, float w = 1, float h = 1, Transform parent = null)
	{
		var o = new GameObject(name);
		o.transform.position = new Vector3(x, y, 0);
		o.transform.localScale = new Vector3(w, h, 1);
		o.transform.parent = parent;
		return o;
	}

	static GUITexture Pic(string name, float x, float y, float w, float h, Transform parent = null)
	{
		var pic = Obj(name, x, y, w, h, parent).AddComponent<GUITexture>();
		pic.texture = Tex(name);
		return pic;
	}

	static GUIText Text(string name, string text, float x, float y, Transform parent = null)
	{
		var label = Obj(name, x, y, 1, 1, parent).AddComponent<GUIText>();
		label.text = text;
		return label;
	}

	// A button: its picture, a source for its click sound and the script.
	static T Button<T>(GUITexture pic) where T : MonoBehaviour, new()
	{
		// The check stops a second AudioSource when two button scripts share one picture, as the
		// Resume button does in Level.
		if (pic.GetComponent<AudioSource>() == null)
			pic.gameObject.AddComponent<AudioSource>();
		return pic.gameObject.AddComponent<T>();
	}

	/// <summary>
	/// A menu button is a picture of 0.15 by 0.1 of the screen with two textures (name_0, name_1).
	/// Other scripts reuse its picture, car_texture, as their next or start texture.
	/// </summary>
	static MainMenuButtons Menu(string name, MainMenu role, float x, float y, Transform parent = null)
	{
		var pic = Pic(name, x, y, 0.15f, 0.1f, parent);
		var button = Button<MainMenuButtons>(pic);
		button.menu = role;
		button.car_texture = pic;
		button.car_tex2d = Texs(name, 2);
		button.Sound = Clip("click");
		return button;
	}

	static void MainMusic()
	{
		var music = Obj("MainMusic", 0, 0);
		music.AddComponent<AudioSource>().clip = Clip("menu_music");
		music.AddComponent<MainMenu_Music>();
	}

	static void MenuVehicle()
	{
		MainMusic();
		// Each toggle points menuSound at its own picture, which Button put on the same object.
		var sound = Button<MenuSound>(Pic("Sound", 0.05f, 0.9f, 0.08f, 0.12f));
		sound.menuSound = sound.GetComponent<GUITexture>();
		sound.Sound_tex_on = Texs("sound_on", 1);
		sound.Sound_tex_off = Texs("sound_off", 1);
		sound.click = Clip("click");
		var music = Button<MenuMusic>(Pic("Music", 0.15f, 0.9f, 0.08f, 0.12f));
		music.menuSound = music.GetComponent<GUITexture>();
		music.Sound_tex_on = Texs("music_on", 1);
		music.Sound_tex_off = Texs("music_off", 1);
		music.click = Clip("click");
		var picture = Pic("CarPicture", 0.5f, 0.55f, 0.5f, 0.5f);
		var cars = Texs("car", 4);
		picture.texture = cars[0];
		// The lock picture sits over the centre of the car picture, at the same position.
		var lockPic = Pic("Lock", 0.5f, 0.55f, 0.1f, 0.15f);
		var price = Text("Price", "10000", 0.5f, 0.25f);
		var coins = Text("Coins", "0", 0.85f, 0.9f);
		var noCoins = Text("NoCoins", "Not enough coins", 0.5f, 0.35f);
		var play = Menu("Play", MainMenu.CAR_NEXT, 0.85f, 0.1f);
		Menu("More", MainMenu.CAR_MORE, 0.15f, 0.1f);
		Menu("Exit", MainMenu.EXIT, 0.95f, 0.75f);
		var pics = new[] { Pic("CarPrev", 0.15f, 0.5f, 0.1f, 0.15f), Pic("CarNext", 0.85f, 0.5f, 0.1f, 0.15f), Pic("CarBuy", 0.5f, 0.12f, 0.15f, 0.1f) };
		// The three gallery buttons share the big picture, the lock, the price, the coins and the
		// no-coins texts. They differ only in role and in their own picture and textures. Index 2
		// is the buy button, and every one of them gets it as buy_texture.
		for (int i = 0; i < 3; i++)
		{
			var car = Button<GallaryCar>(pics[i]);
			car.cargallary = new[] { CAR_GALLARY.CAR_PREV, CAR_GALLARY.CAR_NEXT, CAR_GALLARY.CAR_BUY }[i];
			car.car_gallery = picture;
			car.car_tex = cars;
			car.car_tex2d = Texs(pics[i].name, 2);
			car.car_texture = pics[i];
			car.lock_texture = lockPic;
			car.buy_texture = pics[2];
			// The gallery's next_texture is the Play button's picture.
			car.next_texture = play.car_texture;
			car.coins = coins;
			car.car_coins = price;
			car.no_coins = noCoins;
			car.Sound = Clip("click");
		}
	}

	/// <summary>
	/// This repeats the vehicle gallery with two maps and a price of 20000, without the sound and
	/// music toggles.
	/// </summary>
	static void MenuScene()
	{
		MainMusic();
		var picture = Pic("MapPicture", 0.5f, 0.55f, 0.5f, 0.5f);
		var maps = Texs("map", 2);
		picture.texture = maps[0];
		var lockPic = Pic("Lock", 0.5f, 0.55f, 0.1f, 0.15f);
		var price = Text("Price", "20000", 0.5f, 0.25f);
		var coins = Text("Coins", "0", 0.85f, 0.9f);
		var noCoins = Text("NoCoins", "Not enough coins", 0.5f, 0.35f);
		var play = Menu("Play", MainMenu.SCENE_NEXT, 0.85f, 0.1f);
		Menu("Back", MainMenu.SCENE_BACK, 0.15f, 0.1f);
		var pics = new[] { Pic("ScenePrev", 0.15f, 0.5f, 0.1f, 0.15f), Pic("SceneNext", 0.85f, 0.5f, 0.1f, 0.15f), Pic("SceneBuy", 0.5f, 0.12f, 0.15f, 0.1f) };
		for (int i = 0; i < 3; i++)
		{
			var map = Button<GallaryScene>(pics[i]);
			map.scenegallary = new[] { SCENE_GALLARY.SCENE_PREV, SCENE_GALLARY.SCENE_NEXT, SCENE_GALLARY.SCENE_BUY }[i];
			map.scene_gallery = picture;
			map.scene_tex = maps;
			map.scene_tex2d = Texs(pics[i].name, 2);
			map.scene_texture = pics[i];
			map.lock_texture = lockPic;
			map.buy_texture = pics[2];
			map.next_texture = play.car_texture;
			map.coins = coins;
			map.scene_coins = price;
			map.no_coins = noCoins;
			map.Sound = Clip("click");
		}
	}

	/// <summary>
	/// The level gallery has only previous and next buttons and no buy button, so buy_texture is
	/// given the lock picture.
	/// </summary>
	static void MenuLevel()
	{
		MainMusic();
		var picture = Pic("LevelPicture", 0.5f, 0.55f, 0.5f, 0.5f);
		var lockPic = Pic("Lock", 0.5f, 0.55f, 0.1f, 0.15f);
		var coins = Text("Coins", "0", 0.85f, 0.9f);
		var start = Menu("Start", MainMenu.LEVEL_START, 0.85f, 0.1f);
		Menu("Back", MainMenu.LEVEL_BACK, 0.15f, 0.1f);
		// Each track has its own textures, level1_0 to level1_4 and level2_0 to level2_4.
		// level_tex gets the first set and level_tex1 the second.
		var levels1 = Texs("level1", levels);
		var levels2 = Texs("level2", levels);
		var pics = new[] { Pic("LevelPrev", 0.15f, 0.5f, 0.1f, 0.15f), Pic("LevelNext", 0.85f, 0.5f, 0.1f, 0.15f) };
		for (int i = 0; i < 2; i++)
		{
			var level = Button<GallaryLevel>(pics[i]);
			level.levelgallary = i == 0 ? LEVEL_GALLARY.LEVEL_PREV : LEVEL_GALLARY.LEVEL_NEXT;
			level.level_gallery = picture;
			level.level_tex = levels1;
			level.level_tex1 = levels2;
			level.level_tex2d = Texs(pics[i].name, 2);
			level.level_texture = pics[i];
			level.lock_texture = lockPic;
			level.buy_texture = lockPic;
			level.start_texture = start.car_texture;
			level.coins = coins;
			level.Sound = Clip("click");
		}
	}

	// The car body on the track, its two wheels whose hinge motors push it, and the camera.
	static Rigidbody Car(out GameObject left, out GameObject right)
	{
		var car = Obj("Car", 0, 0, 2, 1);
		// The tag "playercar" is what scripts can look the car up by.
		car.tag = "playercar";
		var body = car.AddComponent<Rigidbody>();
		body.mass = 4;
		body.drag = 2;
		body.angularDrag = 5;
		body.inertiaTensor = new Vector3(1, 1, 10000);
		car.AddComponent<BoxCollider>();
		car.AddComponent<AudioSource>();
		// The wheels are parented to the body, so removing or hiding the car does the same to
		// them.
		left = Obj("LeftWheel", -0.7f, -0.5f, 0.8f, 0.8f, car.transform);
		right = Obj("RightWheel", 0.7f, -0.5f, 0.8f, 0.8f, car.transform);
		left.AddComponent<HingeJoint>().connectedBody = body;
		right.AddComponent<HingeJoint>().connectedBody = body;
		// Level and KeyboardCar find the camera by this exact name with GameObject.Find, so Car
		// must run first and the camera must stay active.
		Obj("Main Camera", 5, 0);
		return body;
	}

	static GUITexture FuelBar() { return Pic("FuelBar", 0.12f, 0.95f, 0.12f, 0.04f); }

	/// <summary>
	/// Any tag starting with "Coin" (Coin, Coin5, Coin10, Coin20) gets a Coins script; the fuel can
	/// does not. Pickups are triggers unless trigger is false.
	/// </summary>
	static void Pickup(string name, string tag, float x, float y, bool trigger = true)
	{
		var item = Obj(name, x, y, 0.5f, 0.5f);
		item.tag = tag;
		item.AddComponent<BoxCollider>().isTrigger = trigger;
		if (tag.StartsWith("Coin"))
			item.AddComponent<Coins>();
	}

	static void Level()
	{
		var gameMusic = Obj("GameMusic", 0, 0);
		gameMusic.AddComponent<AudioSource>().clip = Clip("game_music");
		gameMusic.AddComponent<GameMusic>();
		gameMusic.AddComponent<SoundOnOff>();
		var body = Car(out var left, out var right);
		var car = body.gameObject.AddComponent<CarControl2>();
		car.LeftWheel = left;
		car.RightWheel = right;
		car.car = body.transform;
		// This works only because Car() has already made the active "Main Camera".
		car.ccamera = GameObject.Find("Main Camera").transform;
		car.guibar = FuelBar();
		car.coin = Text("CoinCount", "0", 0.3f, 0.95f);
		car.distance = Text("Distance", "0m", 0.5f, 0.95f);
		car.totalcoin = Text("TotalCoins", "", 0.5f, 0.6f);
		car.totaldistance = Text("TotalDistance", "", 0.5f, 0.5f);
		car.Coins_Sound = Clip("coin");
		// The track runs downhill along the path the car takes when driven right from the start.
		Pickup("Coin1", "Coin", 8, -0.25f);
		Pickup("Coin5", "Coin5", 12, -0.55f);
		Pickup("Coin10", "Coin10", 16, -1);
		Pickup("Coin20", "Coin20", 20, -1.6f);
		// SolidCoin is the one pickup whose collider is not a trigger.
		Pickup("SolidCoin", "Coin", 24, -2.3f, false);
		Pickup("FuelCan", "fuel", 40, -6.8f);
		// The finish is scaled 1 wide and 200 high about y -50, standing across the track at x
		// 104.
		var finish = Obj("Finish", 104, -50, 1, 200);
		finish.tag = "finish";
		finish.AddComponent<BoxCollider>().isTrigger = true;

		// The three speed dials and the tachometer all read the same CarControl2. Each dial maps
		// speeds up to 20 onto 240 degrees; only Speedo is given a dialPos.
		var speedo22 = Obj("speedo22", 0, 0).AddComponent<Speedo2>();
		speedo22.dialTex = Tex("dial", 256, 256);
		speedo22.needleTex = Tex("needle", 128, 16);
		speedo22.topSpeed = 20;
		speedo22.topSpeedAngle = 240;
		speedo22.car = car;
		var speedo = Obj("Speedo", 0, 0).AddComponent<Speedo>();
		speedo.dialTex = Tex("speedo_dial", 128, 128);
		speedo.needleTex = Tex("speedo_needle", 64, 8);
		speedo.dialPos = new Vector2(20, 340);
		speedo.topSpeed = 20;
		speedo.topSpeedAngle = 240;
		speedo.car = car;
		var speedo1 = Obj("Speedo1", 0, 0).AddComponent<Speedo1>();
		speedo1.dialTex = Tex("speedo1_dial", 128, 128);
		speedo1.needleTex = Tex("speedo1_needle", 64, 8);
		speedo1.topSpeed = 20;
		speedo1.topSpeedAngle = 240;
		speedo1.car = car;
		var tacho = Obj("MotorGUI", 0, 0).AddComponent<MotorGUI>();
		tacho.arrow = Tex("arrow", 250, 250);
		tacho.tachoMeter = Tex("tachometer", 250, 250);
		tacho.GUISkin = new GUISkin();
		tacho.carScript = car;
		car.speedo22 = speedo22.gameObject;

		var pedal = Pic("Pedal", 0.9f, 0.15f, 0.15f, 0.25f);
		// One picture serves as both padel_guitexture and touch_guitexture.
		var pedals = pedal.gameObject.AddComponent<CarSpeedControl>();
		pedals.car = car;
		pedals.padel_guitexture = pedal;
		pedals.touch_guitexture = pedal;
		pedals.level_tex2d = Texs("pedal", 2);

		// The pause button, and the pause menu, game-over and level-complete panels, hidden at first.
		var pause = Pic("Pause", 0.95f, 0.9f, 0.06f, 0.1f);
		var pauseMenu = Obj("PauseMenu", 0, 0);
		// Resume is the picture of the MainMenuButtons RESUME button. The loop below adds a
		// Pause_Menu to it as well, so a click sends each mouse message to both scripts.
		var resume = Menu("Resume", MainMenu.RESUME, 0.5f, 0.6f, pauseMenu.transform).car_texture;
		Menu("Menu", MainMenu.PAUSE, 0.5f, 0.45f, pauseMenu.transform);
		Menu("Exit", MainMenu.EXIT, 0.5f, 0.3f, pauseMenu.transform);
		foreach (var pic in new[] { pause, resume })
		{
			var button = Button<Pause_Menu>(pic);
			// The role is chosen by comparing picture references: the pause picture gets PAUSE and
			// the resume picture gets RESUME.
			button.menu = pic == pause ? PauseMenu.PAUSE : PauseMenu.RESUME;
			button.car_texture = pic;
			button.car_tex2d = Texs(pic.name, 2);
			button.pause_texture = pause;
			button.Sound = Clip("click");
			button.pause_menu = pauseMenu;
		}
		var gameOver = Obj("GameOver", 0, 0);
		var summary = gameOver.AddComponent<GameOverSumary>();
		summary.style = new GUIStyle();
		summary.car = car;
		summary.ttlcoins = Text("GameOverCoins", "", 0.5f, 0.6f, gameOver.transform);
		summary.ttldist = Text("GameOverDistance", "", 0.5f, 0.5f, gameOver.transform);
		Menu("Retry", MainMenu.RETRY, 0.35f, 0.2f, gameOver.transform);
		Menu("MainMenu", MainMenu.MAINMENU, 0.65f, 0.2f, gameOver.transform);
		var complete = Obj("LevelComplete", 0, 0);
		var next = Menu("NextLevel", MainMenu.NEXTLEVEL, 0.35f, 0.2f, complete.transform);
		Menu("MainMenu", MainMenu.MAINMENU, 0.65f, 0.2f, complete.transform);
		car.pause_menu = pauseMenu;
		car.pause_texture = pause;
		car.gameover_menu = gameOver;
		car.lvlcomplete_menu = complete;
		// lvlcmpl and lvlcomplete_menu both hold the same level-complete panel.
		car.lvlcmpl = complete;
		var end = finish.AddComponent<LvlComplete>();
		end.Complete = car;
		end.lvlcomplete_guiwindow = complete;
		// The finish's next_texture is the NextLevel button's picture.
		end.next_texture = next.car_texture;
		// The panels are hidden inside Build, which runs before Load wakes the scripts. Their
		// buttons' scripts therefore get no Awake at load and get Start only when a panel is
		// shown.
		pauseMenu.SetActive(false);
		gameOver.SetActive(false);
		complete.SetActive(false);
	}

	// The gentler keyboard-only car on a track of its own, with its distance text and fuel bar.
	static void KeyboardCar()
	{
		// The keyboard track has the car, camera, fuel bar and distance text only: no music,
		// pickups, speedometers, pedal or finish.
		var body = Car(out var left, out var right);
		var car = body.gameObject.AddComponent<CarControlScript>();
		car.LeftWheel = left;
		car.RightWheel = right;
		car.car = body.transform;
		car.cam = GameObject.Find("Main Camera").transform;
		car.guibar = FuelBar();
		car.distance = Text("Distance", "", 0.5f, 0.95f);
	}
}
