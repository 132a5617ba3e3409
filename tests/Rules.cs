// The rules the jobs rest on: prices and the no-coins path, unlocks, fuel, flips, the touch halves,
// and what the menus keep.
using UnityEngine;
using Xunit;

public class Rules : Game
{
	[Fact]
	public void ShowroomChargesEachCarsPriceAndShowsNoCoinsForTwoSeconds()
	{
		Start("MenuVehicle");
		// On a fresh install, Play on the first car is expected to leave the showroom where it is.
		Do("click Play", "run 1");
		Assert.Equal("MenuVehicle", Level);
		PlayerPrefs.SetInt("coins", 9999);
		// 9999 is one coin short of the 10000 price. NoCoins must still show after run 119 and be
		// gone two frames later, and the car stays unbought.
		Do("click CarNext", "click CarBuy", "run 119");
		Assert.True(Shown("NoCoins"));
		Do("run 2");
		Assert.False(Shown("NoCoins"));
		Assert.Equal(0, PlayerPrefs.GetInt("car_1"));
		PlayerPrefs.SetInt("coins", 10000);
		// With exactly 10000, the next car is bought, the balance falls to 0 and car stores 2.
		Do("click CarNext", "click CarBuy");
		Assert.Equal(0, PlayerPrefs.GetInt("coins"));
		Assert.Equal(2, PlayerPrefs.GetInt("car"));
		Do("click CarNext");
		Assert.True(Shown("Play"));
		Assert.False(Shown("Lock"));
	}

	[Fact]
	public void ShowroomQuitsOnExitAndOnTheAndroidBackKeyOnly()
	{
		Start("MenuVehicle");
		// Without android, back does nothing. The quit flag is reset by hand because the
		// constructor runs only once per test.
		Do("back", "run 1");
		Assert.False(Engine.quit);
		Do("click Exit");
		Assert.True(Engine.quit);
		Engine.quit = false;
		Start("MenuVehicle", android: true);
		Do("back", "run 1");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void MapWithTooFewCoinsShowsNoCoinsForOneSecondAndStaysLocked()
	{
		Start("MenuScene");
		PlayerPrefs.SetInt("coins", 5000);
		// The NoCoins notice lasts between 59 and 61 frames. The balance is left as it was, and
		// Play does not leave the map menu.
		Do("click SceneNext", "click SceneBuy", "run 59");
		Assert.True(Shown("NoCoins"));
		Do("run 2", "click Play", "run 1");
		Assert.False(Shown("NoCoins"));
		Assert.Equal(5000, PlayerPrefs.GetInt("coins"));
		Assert.Equal("MenuScene", Level);
	}

	[Fact]
	public void ACompletedLevelUnlocksTheNextOneOfItsMapOnly()
	{
		// Marking level1_1 as done before the scene loads opens the second level of map 1.
		PlayerPrefs.SetInt("level1_1", 1);
		Start("MenuScene");
		Do("click Play", "run 1", "click LevelNext");
		Assert.True(Shown("Start"));
		Assert.False(Shown("Lock"));
		Do("click Start", "run 1");
		Assert.Equal("lvl1_2", Level);
		PlayerPrefs.SetInt("coins", 20000);
		Start("MenuScene");
		// After the second map is bought, going back and forward redraws it as owned before Play.
		// Its second level stays locked, because only map 1's first level is done.
		Do("click SceneNext", "click SceneBuy", "click ScenePrev", "click SceneNext", "click Play", "run 1", "click LevelNext");
		Assert.True(Shown("Lock"));
		Do("click LevelPrev", "click Start", "run 1");
		Assert.Equal("lvl2_1", Level);
	}

	[Fact]
	public void FuelBurnsWithSpeedInEitherDirection()
	{
		Start("lvl1_1");
		float full = Width("FuelBar");
		// Sitting idle burns no fuel. Reversing burns fuel and sets the right wheel's target to
		// +10000.
		Do("run 60");
		Assert.Equal(full, Width("FuelBar"));
		Do("axis Horizontal -1", "run 60");
		Assert.True(Width("FuelBar") < full);
		Assert.Equal(10000, GameObject.Find("RightWheel").hingeJoint.motor.targetVelocity);
	}

	[Fact]
	public void OnlyACarStillFlippedAfterHalfASecondEndsTheRun()
	{
		Start("lvl1_1");
		// A tilt of 100 held for 20 frames and then put right does not end the run. A tilt of -100
		// held for 40 frames does end it, and the gauge and Pause button are hidden.
		Car.eulerAngles = new Vector3(0, 0, 100);
		Do("run 20");
		Car.eulerAngles = Vector3.zero;
		Do("run 60");
		Assert.False(Shown("GameOver"));
		Assert.Equal(1, Time.timeScale);
		Car.eulerAngles = new Vector3(0, 0, -100);
		Do("run 40");
		Assert.True(Shown("GameOver"));
		Assert.False(Shown("speedo22") || Shown("Pause"));
	}

	[Fact]
	public void TouchesDriveBackOnTheLeftHalfAndNotAtTheMiddle()
	{
		Start("lvl1_1", android: true);
		var wheel = GameObject.Find("LeftWheel").hingeJoint;
		// A touch at x 100 drives backwards with a target of +10000, while a touch at x 400 leaves
		// the motor off.
		Do("touch 100 100 Stationary", "run 2");
		Assert.True(wheel.useMotor);
		Assert.Equal(10000, wheel.motor.targetVelocity);
		Do("touch 100 100 Ended", "run 2", "touch 400 100 Stationary", "run 2");
		Assert.False(wheel.useMotor);
	}

	[Fact]
	public void GalleriesKeepTheBalanceAndWhatWasBought()
	{
		PlayerPrefs.SetInt("coins", 50000);
		Start("MenuVehicle");
		Assert.Equal("50000", Text("Coins"));
		Do("click CarNext", "click CarBuy");
		Start("MenuScene");
		Do("click SceneNext", "click SceneBuy");
		// The balance is read after both purchases, and reloading both galleries must leave it and
		// both purchases unchanged.
		int coins = PlayerPrefs.GetInt("coins");
		Start("MenuVehicle");
		Start("MenuScene");
		Assert.Equal(coins, PlayerPrefs.GetInt("coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("car_1"));
		Assert.Equal(1, PlayerPrefs.GetInt("scene_1"));
	}
}
