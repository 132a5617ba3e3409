// Test helper: each test starts from a fresh install and drives the game through the start's commands.
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game
{
	protected Game()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Engine.quit = false;
		Do("axis Horizontal 0", "button Fire1 0");
	}

	protected static void Start(string scene, bool android = false) { Player.Start(scene, android); }

	protected static void Do(params string[] commands)
	{
		foreach (var command in commands)
			Player.Command(command, TextWriter.Null);
	}

	protected static bool Shown(string name) { return GameObject.Find(name) != null; }
	protected static string Text(string name) { return GameObject.Find(name).GetComponent<GUIText>().text; }
	protected static float Width(string name) { return GameObject.Find(name).GetComponent<GUITexture>().pixelRect.width; }
	protected static Transform Car { get { return GameObject.Find("Car").transform; } }
	protected static float Tilt { get { return Mathf.DeltaAngle(0, Car.eulerAngles.z); } }
	protected static string Level { get { return Application.loadedLevelName; } }
	protected static int Ads { get { return AdsManager.SharedObject().interstitials; } }

	// From the first scene through the map and level menus into the first level of map 0.
	protected static void ToFirstLevel()
	{
		Start("MenuVehicle");
		Do("click CarNext", "click CarNext", "click CarNext", "click Play", "run 1", "click Play", "run 1", "click Start", "run 1");
	}
}
