// One test a job of the game, each through the start's scenes and commands.
using UnityEngine;
using Xunit;

/// <summary>
/// Every test builds on Game's constructor, which clears the preferences, sets the time scale back
/// to 1, resets the quit flag and releases the axis and fire button, so no test inherits state from
/// the one before.
/// </summary>
public class Jobs : Game
{
	[Fact]
	public void ShowroomSellsALockedCarAndPlaysAnOwnedOne()
	{
		Start("MenuVehicle");
		Do("click CarNext");
		Assert.True(Shown("Lock") && Shown("CarBuy") && Shown("Price"));
		Assert.False(Shown("Play"));
		// The balance is written straight into the preferences after the scene has started. The
		// purchase is expected to take 10000 of the 12500, and the 2500 left must show both in the
		// stored value and in the Coins label.
		PlayerPrefs.SetInt("coins", 12500);
		Do("click CarBuy", "run 1");
		Assert.Equal(2500, PlayerPrefs.GetInt("coins"));
		Assert.Equal("2500", Text("Coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("car_1"));
		Assert.False(Shown("Lock") || Shown("CarBuy"));
		// Once the car is owned, Play is expected to lead on to the map menu.
		Do("click Play", "run 1");
		Assert.Equal("MenuScene", Level);
	}

	[Fact]
	public void MapChoiceSellsALockedMapAndGoesBack()
	{
		Start("MenuScene");
		Do("click SceneNext");
		Assert.True(Shown("Lock"));
		Assert.False(Shown("Play"));
		// 20000 is enough for the second map, while Rules shows that 5000 is not.
		PlayerPrefs.SetInt("coins", 20000);
		Do("click SceneBuy");
		Assert.Equal(1, PlayerPrefs.GetInt("scene_1"));
		Do("click Play", "run 1");
		Assert.Equal("MenuLevel", Level);
		// With android set, the back command counts, and from the map menu it leads back to the
		// showroom.
		Start("MenuScene", android: true);
		Do("back", "run 2");
		Assert.Equal("MenuVehicle", Level);
	}

	[Fact]
	public void LevelChoiceLocksUncompletedLevelsAndStartsTheFirst()
	{
		Start("MenuScene");
		// On a fresh install the second level is locked, so Start stays hidden until LevelPrev
		// goes back to the first level.
		Do("click Play", "run 1", "click LevelNext");
		Assert.True(Shown("Lock"));
		Assert.False(Shown("Start"));
		Do("click LevelPrev", "click Start", "run 1");
		Assert.Equal("lvl1_1", Level);
		Start("MenuLevel", android: true);
		Do("back", "run 2");
		Assert.Equal("MenuScene", Level);
	}

	[Fact]
	public void MoreGamesOpensTheStorePage()
	{
		Start("MenuVehicle");
		Do("click More");
		// Only the start of the opened address is compared.
		Assert.StartsWith("https://play.google.com/store/apps/developer", Engine.openedURL);
	}

	[Fact]
	public void SoundSwitchSilencesButtonClicks()
	{
		Start("MenuVehicle");
		// Turning the switch off stores 0 under sound, and a click after that must queue no
		// one-shot on CarNext. Turning it back on stores 1, and the next click adds exactly one.
		Do("click Sound");
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Do("click CarNext");
		Assert.Empty(GameObject.Find("CarNext").audio.oneShots);
		Do("click Sound", "click CarNext");
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.Single(GameObject.Find("CarNext").audio.oneShots);
	}

	[Fact]
	public void MusicSwitchStartsAndStopsTheMenuMusic()
	{
		Start("MenuVehicle");
		var music = GameObject.Find("MainMusic").audio;
		Assert.True(music.isPlaying);
		Do("click Music");
		Assert.False(music.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		Do("click Music");
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void DrivingMovesTheCarAndItsGauges()
	{
		Start("lvl1_1");
		float fuel = Width("FuelBar");
		// The test holds full throttle for 600 frames. The label shows the counter cut to whole
		// metres, so 57.8 becomes "57m". The camera must stay 5 units ahead of the car, checked to
		// three decimal places.
		Do("axis Horizontal 1", "run 600");
		Assert.True(Car.position.x > 50);
		Assert.Equal((int)CarControl2.distancecounter + "m", Text("Distance"));
		Assert.True(CarControl2.distancecounter > 50);
		Assert.True(Width("FuelBar") < fuel);
		Assert.Equal(Car.position.x + 5, GameObject.Find("Main Camera").transform.position.x, 3);
		Assert.Contains(Engine.draws, d => d.what == "needle" && d.angle > 10);
		// Driving forward gives the left wheel a target of -10000. Physics.Step pushes along the
		// body's right axis times minus the target's sign, so a negative target pushes along
		// +right.
		Assert.Equal(-10000, GameObject.Find("LeftWheel").hingeJoint.motor.targetVelocity);
	}

	[Fact]
	public void TouchPedalsDriveForwardOnTheRightHalf()
	{
		// A touch at x 700 falls on the forward half, so the pedal texture must switch to pedal_1.
		Start("lvl1_1", android: true);
		Do("touch 700 100 Began", "run 1");
		Assert.Equal("pedal_1", GameObject.Find("Pedal").GetComponent<GUITexture>().texture.name);
		// Pressing the pedal must not also count as a tap on the Pause button.
		Assert.Empty(GameObject.Find("Pause").audio.oneShots);
		Do("touch 700 100 Stationary", "run 60");
		Assert.True(Car.position.x > 3);
		// Released in any frame, with or without a physics step, the pedal lets go.
		for (int i = 0; i < 6; i++)
		{
			// Each of the six passes holds for one frame, releases, then runs four frames. After
			// every pass the pedal must be back at pedal_0 and the motor off.
			Do("touch 700 100 Stationary", "run 1", "touch 700 100 Ended", "run 4");
			Assert.Equal("pedal_0", GameObject.Find("Pedal").GetComponent<GUITexture>().texture.name);
			Assert.False(GameObject.Find("LeftWheel").hingeJoint.useMotor);
		}
	}

	[Fact]
	public void PickupsAddTheirTagsValueAndRefillFuel()
	{
		Start("lvl1_1");
		Do("axis Horizontal 1");
		// The pickups are met in this order along the road, and the totals add up as 1, 1+5=6,
		// 6+10=16, 16+20=36, and SolidCoin brings it to 37. For each pickup the loop runs up to
		// 200 frames until it is gone.
		foreach (var (coin, total) in new[] { ("Coin1", "1"), ("Coin5", "6"), ("Coin10", "16"), ("Coin20", "36"), ("SolidCoin", "37") })
		{
			for (int i = 0; i < 200 && Shown(coin); i++)
				Do("run 1");
			Assert.False(Shown(coin));
			Assert.Equal(total, Text("CoinCount"));
		}
		for (int i = 0; i < 200 && Shown("FuelCan"); i++)
			Do("run 1");
		// One more frame after the can is picked up gives the bar time to redraw, and its width is
		// expected to land between 11.9% and 12% of the screen width.
		Do("run 1");
		Assert.InRange(Width("FuelBar"), 0.119f * Screen.width, 0.12f * Screen.width);
	}

	[Fact]
	public void GameOverShowsTheRunAndAddsItsCoins()
	{
		// Starting with 100 coins means the end check is 100 + 37 = 137.
		PlayerPrefs.SetInt("coins", 100);
		ToFirstLevel();
		int ads = Ads;
		// The test drives forward for 200 frames, then reverses until GameOver appears, waiting at
		// most 2000 frames. Tilt runs from -180 to 180, so a value above 90 means the car is
		// flipped on its positive side.
		Do("axis Horizontal 1", "run 200", "axis Horizontal -1");
		for (int i = 0; i < 2000 && !Shown("GameOver"); i++)
			Do("run 1");
		Assert.True(Tilt > 90);
		Do("run 60");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("37", Text("GameOverCoins"));
		// Exactly one interstitial is counted for the game over.
		Assert.Equal(ads + 1, Ads);
		Assert.Equal(137, PlayerPrefs.GetInt("coins"));
		Do("click Retry", "run 1");
		Assert.Equal("lvl1_1", Level);
		Assert.False(Shown("GameOver"));
		// An upright car out of fuel ends the run too.
		Do("axis Horizontal -1", "button Fire1 1", "run 2400");
		Assert.True(Shown("GameOver"));
		Assert.InRange(Tilt, -20, 20);
	}

	[Fact]
	public void LevelCompleteUnlocksAndLoadsTheNextLevel()
	{
		ToFirstLevel();
		int ads = Ads;
		Do("axis Horizontal 1");
		// The test drives forward for up to 1000 frames until the level is complete.
		for (int i = 0; i < 1000 && !Shown("LevelComplete"); i++)
			Do("run 1");
		Assert.Equal(0, Time.timeScale);
		Assert.StartsWith("Total Coins : 37", Text("TotalCoins"));
		Assert.True(ads < Ads);
		// Completing the level marks level1_1 as done and level_2 as unlocked, and NextLevel then
		// loads lvl1_2.
		Assert.Equal(1, PlayerPrefs.GetInt("level1_1"));
		Assert.Equal(1, PlayerPrefs.GetInt("level_2"));
		Do("click NextLevel", "run 1");
		Assert.Equal("lvl1_2", Level);
	}

	[Fact]
	public void PauseFreezesAndResumeRestores()
	{
		Start("MenuVehicle");
		Start("lvl1_1");
		var music = GameObject.Find("GameMusic").audio;
		Assert.True(music.isPlaying);
		// Pausing stops the music and freezes time, and resuming must restore both and hide the
		// pause menu.
		Do("click Pause");
		Assert.False(music.isPlaying);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("Resume") && Shown("Menu"));
		Do("click Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.True(music.isPlaying);
		Assert.False(Shown("PauseMenu"));
		Do("click Pause", "click Menu", "run 1");
		Assert.Equal("MenuScene", Level);
	}

	[Fact]
	public void GaugesTurnTheirNeedlesWithTheSpeed()
	{
		Start("lvl1_1");
		Do("axis Horizontal 1", "run 100");
		// The expected angle maps 20 speed units to 240 degrees, so a speed of 10 gives 120. Each
		// needle must be drawn exactly once at that angle, to one decimal, while the arrow stays
		// at -150.
		float angle = 240 * CarControl2.speed / 20;
		foreach (var needle in new[] { "needle", "speedo_needle", "speedo1_needle" })
			Assert.Equal(angle, Assert.Single(Engine.draws, d => d.what == needle).angle, 1);
		Assert.Equal(-150, Assert.Single(Engine.draws, d => d.what == "arrow").angle, 1);
	}

	[Fact]
	public void MessagesSwitchTheLevelMusicAndVolume()
	{
		Start("lvl1_1");
		var audio = GameObject.Find("GameMusic").audio;
		Do("send GameMusic GameMusicOn");
		Assert.True(audio.isPlaying);
		Do("send GameMusic SoundOff");
		Assert.Equal(0, audio.volume);
		// SoundOn brings the volume back to 1 even though GameMusicOff leaves the music stopped.
		Do("send GameMusic SoundOn", "send GameMusic GameMusicOff");
		Assert.Equal(1, audio.volume);
		Assert.False(audio.isPlaying);
	}

	[Fact]
	public void KeyboardCarDrivesAndIsRighted()
	{
		Start(Scenes.keyboardLevel);
		float fuel = Width("FuelBar");
		Do("axis Horizontal 1", "run 300");
		Assert.True(Car.position.x > 20);
		Assert.Equal("Distance : " + CarControlScript.dst, Text("Distance"));
		Assert.True(Width("FuelBar") < fuel);
		// Under throttle the car tilts below -10 degrees. Holding Fire1 for 60 frames and then
		// letting go must bring it back within ±10.
		Assert.True(Tilt < -10);
		Do("axis Horizontal 0", "button Fire1 1", "run 60", "button Fire1 0", "run 60");
		Assert.InRange(Tilt, -10, 10);
		// A new run starts with a full tank, and an empty one turns the motors off.
		Start(Scenes.keyboardLevel);
		Do("axis Horizontal 1", "button Fire1 1", "run 1");
		// After a single frame the bar must still be within one pixel of the earlier full width.
		// The 2200 frames that follow then empty the tank.
		Assert.True(Width("FuelBar") > fuel - 1);
		Do("run 2200");
		Assert.False(GameObject.Find("LeftWheel").hingeJoint.useMotor);
	}
}
