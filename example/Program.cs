// The host's part: starts the game on the menu scene, runs frames at 50 a second and takes the player's input as commands.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Every line Show writes and every unknown-command message go through this writer, so it can
	/// be pointed elsewhere. Main's echo of each command always goes to the console.
	/// </summary>
	public static TextWriter Out = Console.Out;

	/// <summary>
	/// Resets the engine and all host-set input before loading, so a second Start begins from the
	/// same state as the first. The invariant culture makes the F0 and F1 formats in Show write a
	/// dot for decimals. Scenes.Build is handed over before the first LoadScene.
	/// </summary>
	public static void Start(string prefsFile)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Restart();
		PlayerPrefs.path = prefsFile;
		Screen.width = 480;
		Screen.height = 800;
		Input.touches = new Touch[0];
		Input.acceleration = Vector3.zero;
		Input.mouseHeld = false;
		Input.keysHeld.Clear();
		Engine.exceptions.Clear();
		Engine.sceneBuilder = Scenes.Build;
		Engine.LoadScene("menu");
	}

	public static void Wait(float seconds)
	{
		// Rounds to the nearest whole frame. With a frameTime of 0.02 s, wait 1.5 runs 75 frames,
		// and a wait far shorter than one frame runs none.
		int frames = Mathf.RoundToInt(seconds / Engine.frameTime);
		for (int i = 0; i < frames; i++) Engine.Frame();
	}

	// One command a line: wait, tap, drag, click, slide, tilt, key, show.
	public static void Run(string line)
	{
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with # are skipped, so scripts can hold comments.
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		Func<int, float> f = i => float.Parse(w[i], CultureInfo.InvariantCulture);
		switch (w[0])
		{
			case "wait": Wait(f(1)); break;
			// A tap is a touch that starts and ends at the same point with no moves between. Drag
			// and slide spread their motion over 50 steps.
			case "tap": Touch(new Vector2(f(1), f(2)), new Vector2(f(1), f(2)), 0); break;
			case "drag": Touch(new Vector2(f(1), f(2)), new Vector2(f(3), f(4)), 50); break;
			case "click": Mouse(new Vector2(f(1), f(2)), new Vector2(f(1), f(2)), 0); break;
			case "slide": Mouse(new Vector2(f(1), f(2)), new Vector2(f(3), f(4)), 50); break;
			case "tilt": Input.acceleration = new Vector3(f(1), f(2), 0); break;
			case "key":
				// The name is upper-cased before parsing, so "key p" gives KeyCode.P. The key is
				// held for one frame and released for the next, so GetKeyDown is true exactly once
				// and the next command starts with the key up.
				KeyCode k = (KeyCode)Enum.Parse(typeof(KeyCode), w[1].ToUpperInvariant());
				Input.keysHeld.Add(k);
				Engine.Frame();
				Input.keysHeld.Remove(k);
				Engine.Frame();
				break;
			case "show": Show(); break;
			default: Out.WriteLine("unknown command: " + line); break;
		}
	}

	/// <summary>
	/// Runs steps + 2 frames: Began at from, steps Moved frames, then Ended. For a tap (steps 0)
	/// that is two frames, because the divisor is kept at 1. The fraction is clamped at 1, so the
	/// Ended frame sits on to with a zero deltaPosition.
	/// </summary>
	static void Touch(Vector2 from, Vector2 to, int steps)
	{
		Vector2 last = from;
		for (int i = 0; i <= steps + 1; i++)
		{
			Vector2 p = from + (to - from) * Mathf.Min(i / (float)Mathf.Max(steps, 1), 1);
			TouchPhase phase = i == 0 ? TouchPhase.Began : i > steps ? TouchPhase.Ended : TouchPhase.Moved;
			Input.touches = new[] { new Touch { phase = phase, position = p, deltaPosition = p - last } };
			last = p;
			Engine.Frame();
		}
		Input.touches = new Touch[0];
	}

	/// <summary>
	/// Holds the button for steps + 1 frames, moving evenly from from to to. It then releases on
	/// one more frame at the last position, where GetMouseButtonUp is true, so a click is one held
	/// frame and one release frame.
	/// </summary>
	static void Mouse(Vector2 from, Vector2 to, int steps)
	{
		Input.mouseHeld = true;
		for (int i = 0; i <= steps; i++)
		{
			Input.mousePosition = from + (to - from) * (i / (float)Mathf.Max(steps, 1));
			Engine.Frame();
		}
		Input.mouseHeld = false;
		Engine.Frame();
	}

	/// <summary>
	/// The upper screen edges are excluded. An object with no renderer counts as visible when its
	/// point is inside.
	/// </summary>
	public static bool OnScreen(GameObject go)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
		return p.x >= 0 && p.y >= 0 && p.x < Screen.width && p.y < Screen.height && (go.renderer == null || go.renderer.enabled);
	}

	static string Pixel(Vector3 world)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(world);
		return string.Format("({0:F0}, {1:F0})", p.x, p.y);
	}

	// What the screen would show, with the screen pixels a player would aim at.
	public static void Show()
	{
		Camera cam = Camera.main;
		Out.WriteLine("scene {0}, camera at ({1:F1}, {2:F1}), size {3:F1}", Application.loadedLevelName, cam.transform.position.x, cam.transform.position.y, cam.orthographicSize);
		foreach (GameObject go in Engine.Objects)
		{
			if (!go.activeInHierarchy) continue;
			TextMesh t = go.GetComponent<TextMesh>();
			if (t != null && t.text != "" && OnScreen(go))
				Out.WriteLine("  text {0} \"{1}\" at {2}", go.name, t.text.Replace("\n", " | "), Pixel(go.transform.position));
			Area a = go.GetComponent<Area>();
			if (a != null && go.tag == "Area")
				Out.WriteLine("  area {0} at {1} size {2}: {3:F0}% painted{4}", a.areaColor, a.getLocation(), a.getSize(), 100f * a.scoreColor / Mathf.Max(a.matrixSurface, 1), a.areaDone ? ", done" : "");
			Animator an = go.GetComponent<Animator>();
			if (go.tag == "Creature" && an != null)
				Out.WriteLine("  creature {0} ({1}) at {2}{3}", go.GetComponent<Creature>().ResourceColor, an.currentState, Pixel(go.transform.position), OnScreen(go) ? "" : " off screen");
			if (go.GetComponent<Button>() != null && OnScreen(go))
				Out.WriteLine("  button \"{0}\" at {1}{2}", go.name, Pixel(go.transform.position), go.GetComponent<SpriteRenderer>().color.a < 1 ? ", faded" : "");
		}
		// Only the game scene builds a Manager object, so the menu prints no score line.
		GameObject manager = GameObject.Find("Manager");
		if (manager != null)
			Out.WriteLine("  painting {0}, score {1}, errors {2}, timer {3:F1} s{4}{5}", GameManager.paintingNumber, ScoreManager.score, ScoreManager.errors,
				manager.GetComponent<GameManager>().gameTimer, GameManager.paused ? ", paused" : "", GameManager.gameover ? ", game over" : "");
	}
}

public static class Program
{
	public static void Main(string[] args)
	{
		Host.Start(args.Length > 0 ? args[0] : "playerprefs.txt");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line.Trim());
			Host.Run(line.Trim());
		}
	}
}
