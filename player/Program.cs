// The start: a console player that plays the host's part. It builds the first scene, reads one command
// a line from standard input, feeds it to the engine and prints what the game shows.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Player
{
	public static void Main(string[] args)
	{
		// The scene is the first argument not starting with "--", or MenuVehicle if there is none;
		// "--android" anywhere picks the Android platform. For example, "lvl1_2 --android" starts
		// level lvl1_2 as Android.
		Start(args.FirstOrDefault(a => !a.StartsWith("--")) ?? "MenuVehicle", args.Contains("--android"));
		string line;
		// The loop ends when a script quits the game, when input runs out, or on a line reading
		// "quit"; Application.Quit then saves PlayerPrefs.
		while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
			Command(line, Console.Out);
		Application.Quit();
	}

	// Builds the scene and runs its first frame.
	public static void Start(string scene, bool android)
	{
		// The platform is set before the scene loads, so the scripts' Awake and Start already see
		// it.
		Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
		// Engine.Load builds scenes through this builder, so it has to be set before the first
		// Load.
		Engine.sceneBuilder = Scenes.Build;
		// For an unknown name, Load keeps the old objects and returns false, and no frame runs.
		// Commands are still read afterwards.
		if (Engine.Load(scene))
			Engine.Frame();
	}

	public static void Command(string line, TextWriter output)
	{
		// Each command checks its own word count. A line with the wrong count falls through to the
		// help text.
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		// Only click and send act at once. Touch, axis, button and back only queue input, which
		// the next frame takes up, so they need a run to take effect. A touch or back lasts one
		// frame; an axis or button stays until it is set again.
		if (w[0] == "click" && w.Length == 2)
		{
			// The mouse enters, clicks and leaves the object, as Unity sends it.
			var target = GameObject.Find(w[1]);
			// Find returns only objects active in the hierarchy, so buttons on a hidden panel give
			// this message.
			if (target == null)
				output.WriteLine("no active object " + w[1]);
			else
				foreach (var message in new[] { "OnMouseEnter", "OnMouseUp", "OnMouseExit" })
					Engine.Send(target, message);
		}
		else if (w[0] == "touch" && w.Length == 4)
			Input.AddTouch(new Touch { position = new Vector2(float.Parse(w[1]), float.Parse(w[2])), phase = Enum.Parse<TouchPhase>(w[3], true) });
		else if (w[0] == "axis" && w.Length == 3)
			Input.SetAxis(w[1], float.Parse(w[2]));
		else if (w[0] == "button" && w.Length == 3)
			Input.SetButton(w[1], w[2] == "1");
		else if (w[0] == "back")
			Input.ReleaseKey(KeyCode.Escape);
		else if (w[0] == "send" && w.Length == 3)
		{
			var target = GameObject.Find(w[1]);
			if (target == null)
				output.WriteLine("no active object " + w[1]);
			else
				target.SendMessage(w[2]);
		}
		else if (w[0] == "run" && w.Length == 2)
			for (int i = int.Parse(w[1]); i > 0 && !Engine.quit; i--)
				Engine.Frame();
		else if (w[0] == "show")
			Show(output);
		else
			output.WriteLine("commands: click NAME | touch X Y PHASE | axis NAME VALUE | button NAME 0|1 | back | send NAME MESSAGE | run N | show | quit");
	}

	static void Show(TextWriter output)
	{
		// Time.time is scaled time. After "run 60" at timeScale 1 it reads 1.00s.
		output.WriteLine("level " + Application.loadedLevelName + "  timeScale " + Time.timeScale + "  time " + Time.time.ToString("0.00") + "s");
		// Children of a hidden panel are skipped, because their parent makes them inactive in the
		// hierarchy.
		foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
		{
			var line = "  " + o.name;
			var text = o.GetComponent<GUIText>();
			if (text != null)
				line += " text \"" + text.text + "\"";
			var pic = o.GetComponent<GUITexture>();
			if (pic != null)
				line += " picture " + pic.texture?.name + " at " + pic.pixelRect;
			if (o.audio != null)
				line += " audio " + (o.audio.isPlaying ? "playing" : "stopped") + " volume " + o.audio.volume + (o.audio.oneShots.Count > 0 ? " one-shots " + string.Join(",", o.audio.oneShots) : "");
			// DeltaAngle turns the stored z angle (0 to 360) into -180 to 180. For example, 350
			// prints as tilt -10.0.
			if (o.rigidbody != null)
				line += " position " + o.transform.position + " speed " + o.rigidbody.velocity.x.ToString("0.00") + " tilt " + Mathf.DeltaAngle(0, o.transform.eulerAngles.z).ToString("0.0");
			if (o.hingeJoint != null)
				line += " motor " + (o.hingeJoint.useMotor ? "on" : "off") + " target " + o.hingeJoint.motor.targetVelocity + " force " + o.hingeJoint.motor.force;
			output.WriteLine(line);
		}
		// The draw list is cleared just before each frame's OnGUI pass, so this shows only the
		// last frame's immediate-GUI calls.
		output.WriteLine("drawn:");
		foreach (var d in Engine.draws)
			output.WriteLine("  " + d.what + " " + d.rect + " angle " + d.angle.ToString("0.0"));
		output.WriteLine("ads asked for: " + AdsManager.SharedObject().interstitials);
		if (Engine.openedURL != null)
			output.WriteLine("URL opened: " + Engine.openedURL);
		output.WriteLine("PlayerPrefs: " + string.Join(" ", PlayerPrefs.entries.Select(e => e.Key + "=" + e.Value)));
	}
}
