// The host's part: the prefabs, animator controllers and the "menu" and "game" scenes, built in code as Unity would load them.
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// This order fixes the creatures array: creatures[i] is the ink of kinds[i], so creatures[2]
	/// carries inkR.
	/// </summary>
	public static readonly Col[] kinds = { Col.W, Col.Y, Col.R, Col.B, Col.G, Col.P, Col.O, Col.K };
	public static GameObject[] splats, creatures;
	static GameObject area, line, angle, tile, error, scoreBox;

	/// <summary>
	/// Prefabs runs first on every build because the scene code hands out splats, creatures and the
	/// other prefab fields, which must already be filled.
	/// </summary>
	public static void Build(string name)
	{
		Prefabs();
		if (name == "menu") Menu(); else Game();
	}

	/// <summary>
	/// The parent is set before the position, and setting the parent keeps the world position. So x
	/// and y are world coordinates, not offsets from the parent, and the object takes the parent's
	/// z.
	/// </summary>
	static GameObject Make(string name, float x, float y, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, parent == null ? 0 : parent.position.z);
		return go;
	}

	/// <summary>
	/// Width and height are in world units and the sprite gets them times 100, so a 2 by 0.8 button
	/// gets 200 by 80.
	/// </summary>
	static SpriteRenderer Sprite(GameObject go, float w, float h)
	{
		SpriteRenderer r = go.AddComponent<SpriteRenderer>();
		r.sprite = new Sprite(go.name, w * 100, h * 100);
		return r;
	}

	static TextMesh Text(GameObject go, string text)
	{
		go.AddComponent<MeshRenderer>();
		TextMesh t = go.AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// The collider matches the 2 by 0.8 sprite, so the tap area is the drawn area. Each button
	/// carries a hidden "drip" sprite half a unit below it and shares the one splats array.
	/// </summary>
	static Button MakeButton(string name, float x, float y, buttonAction action, Transform parent)
	{
		GameObject go = Make(name, x, y, parent);
		Sprite(go, 2, 0.8f);
		go.AddComponent<BoxCollider2D>().size = new Vector2(2, 0.8f);
		Sprite(Make("drip", x, y - 0.5f, go.transform), 0.3f, 0.5f).enabled = false;
		Button b = go.AddComponent<Button>();
		b.splatPrefab = splats;
		b.action = action;
		return b;
	}

	static void Prefabs()
	{
		// Areas and splats go on layer 2, which Physics2D.GetRayIntersection leaves out, so taps
		// pass through them to creatures and buttons.
		area = new GameObject("Area");
		area.tag = "Area";
		area.layer = 2;
		Sprite(area, 1, 1).enabled = false;
		area.AddComponent<BoxCollider2D>();
		area.AddComponent<Area>();
		line = new GameObject("Line");
		line.AddComponent<SpriteRenderer>();
		angle = new GameObject("Angle");
		angle.AddComponent<SpriteRenderer>();
		tile = new GameObject("Background");
		tile.tag = "Background";
		Sprite(tile, 10, 10);
		error = new GameObject("Error");
		error.tag = "Error";
		Sprite(error, 0.5f, 0.5f);
		scoreBox = new GameObject("ScoreBox");
		Text(scoreBox, "");
		scoreBox.AddComponent<ScoreBox>();
		splats = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			GameObject s = new GameObject("splat" + i);
			s.layer = 2;
			Sprite(s, 1, 1);
			s.AddComponent<CircleCollider2D>();
			s.AddComponent<Splat>().scoreBoxPrefab = scoreBox;
			splats[i] = Engine.Prefab(s);
		}
		creatures = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			string k = kinds[i].ToString();
			GameObject c = new GameObject("ink" + k);
			c.tag = "Creature";
			Sprite(c, 0.6f, 0.6f).color = ColorSelection.Col2ColorOriginal(kinds[i]);
			c.AddComponent<CircleCollider2D>().radius = 0.3f;
			c.AddComponent<Animator>().runtimeAnimatorController = Controller(k);
			Creature cr = c.AddComponent<Creature>();
			cr.ResourceColor = kinds[i];
			cr.splatPrefab = splats;
			// Col.K has no case of its own and gets inkK through default.
			switch (kinds[i])
			{
				case Col.W: c.AddComponent<inkW>(); break;
				case Col.Y: c.AddComponent<inkY>(); break;
				case Col.R: c.AddComponent<inkR>(); break;
				case Col.B: c.AddComponent<inkB>(); break;
				case Col.G: c.AddComponent<inkG>(); break;
				case Col.P: c.AddComponent<inkP>(); break;
				case Col.O: c.AddComponent<inkO>(); break;
				default: c.AddComponent<inkK>(); break;
			}
			creatures[i] = Engine.Prefab(c);
		}
		// The remaining prefabs are registered here; Game passes them to PaintingManager,
		// ScoreManager and Background.
		foreach (GameObject p in new[] { area, line, angle, tile, error, scoreBox }) Engine.Prefab(p);
	}

	// States as the scripts hash them ("Base Layer." + name); clips last 0.5 s.
	static AnimatorController Controller(string x)
	{
		AnimatorController c = new AnimatorController();
		string move = x + "_movement", idle = x + "_idle", grabbed = x + "_grabbed";
		// K starts in K_fall and reaches movement only through Slap; every other ink starts in
		// movement.
		c.first = x == "K" ? "K_fall" : move;
		// A null source puts Splat among the any-state transitions, which Animator.Tick tries
		// before the state's own, so Splat interrupts any state. Its events fire at 0.2 s and at
		// 0.5 s, the end of the clip.
		c.Add(null, x + "_splat", false, "Splat");
		c.Event(x + "_splat", 0.2f, "SplatInstantiate");
		c.Event(x + "_splat", 0.5f, "SplatKill");
		// Transitions are tried in the order added and the first that holds wins. If Idle and
		// Grabbed are both set while moving, the ink goes to idle first and to grabbed on a later
		// tick.
		c.Add(move, idle, false, "Idle");
		c.Add(idle, move, false, "!Idle");
		c.Add(move, grabbed, false, "Grabbed");
		c.Add(idle, grabbed, false, "Grabbed");
		// A released W goes to W_stun and returns to movement only after a full clip with Stun
		// false.
		c.Add(grabbed, x == "W" ? "W_stun" : move, false, "!Grabbed");
		switch (x)
		{
			case "Y":
				c.Add(move, "Y_invert", false, "Invert");
				// Inv is sent halfway through the 0.5 s clip. Y_invert then returns to movement by
				// itself when the clip ends.
				c.Event("Y_invert", 0.25f, "Inv");
				c.Add("Y_invert", move, true);
				c.Add(move, "Y_rotate", false, "Rotate");
				c.Add("Y_rotate", move, false, "!Rotate");
				break;
			case "G":
				c.Add(move, "G_rotate", false, "Rotate");
				c.Add("G_rotate", move, false, "!Rotate");
				foreach (string s in new[] { move, "G_rotate", idle }) c.Add(s, "G_leap", false, "Leap");
				c.Add("G_leap", "G_leapEnd", false, "!Leap");
				c.Add("G_leapEnd", move, true);
				break;
			case "P":
				c.Add(move, "P_scare", false, "Scare");
				// At the end of P_scare the Run bool picks the next state: set goes to P_run,
				// clear goes back to movement.
				c.Add("P_scare", "P_run", true, "Run");
				c.Add("P_scare", move, true, "!Run");
				c.Add(move, "P_run", false, "Run");
				c.Add("P_run", move, false, "!Run");
				break;
			case "O":
				c.Add(move, "O_turn", false, "Turn");
				c.Add("O_turn", move, false, "!Turn");
				c.Add(move, "O_close", false, "Roll");
				c.Add("O_turn", "O_close", false, "Roll");
				// O closes, rolls while Roll stays set, then opens and moves again.
				c.Add("O_close", "O_roll", true);
				c.Add("O_roll", "O_open", false, "!Roll");
				c.Add("O_open", move, true);
				break;
			case "K":
				c.Add("K_fall", "K_slap", false, "Slap");
				c.Add("K_slap", move, true);
				c.Add(move, "K_charge", false, "Charge");
				c.Add("K_charge", move, false, "!Charge");
				// Schizza is another any-state transition, so it sends K to movement from any
				// state, K_fall included.
				c.Add(null, move, false, "Schizza");
				break;
			case "W":
				c.Add("W_stun", move, true, "!Stun");
				break;
		}
		return c;
	}

	static CameraManager MakeCamera(bool game)
	{
		// Make leaves z at 0, so the camera is moved back to z -10 to face the z 0 plane. The
		// MainCamera tag makes it the Camera.main that Host.Show and OnScreen use.
		GameObject cam = Make("Camera", 5, 5, null);
		cam.transform.position = new Vector3(5, 5, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		CameraManager m = cam.AddComponent<CameraManager>();
		m.gameCamera = game;
		return m;
	}

	static Button Move(string name, float x, float y, Vector2 to)
	{
		Button b = MakeButton(name, x, y, buttonAction.move, null);
		b.moveMenu = to;
		return b;
	}

	/// <summary>
	/// The pages lie on one plane and are reached by moving the camera: main around (5, 5), options
	/// at (15, 5), stats at (-5, 5), the comic at (5, -5) and the tutorial near (-5, -8).
	/// </summary>
	static void Menu()
	{
		MakeCamera(false);
		// Main
		Button play = MakeButton("Play", 5, 7, buttonAction.load, null);
		play.scene = "game";
		play.moveMenu = new Vector2(5, -5);
		play.toggleComic = true;
		Button story = MakeButton("Story", 5, 5.5f, buttonAction.moveToggle, null);
		story.moveMenu = new Vector2(5, -5);
		story.toggleComic = true;
		// named apart from "Options", the object that Button.SetMusic and SetSound find
		Move("Options page", 5, 4, new Vector2(15, 5));
		Move("Stats", 5, 2.5f, new Vector2(-5, 5));
		// Story, the comic
		Sprite(Make("Comic", 5, -5, null), 4, 5);
		Button endStory = MakeButton("End story", 5, -7, buttonAction.moveToggle, null);
		endStory.moveMenu = new Vector2(5, 5);
		// Tutorial
		Button endTutorial = Move("End tutorial", -5, -8, new Vector2(5, 5));
		endTutorial.scene = "game";
		Text(Make("label", -5, -8, endTutorial.transform), "End tutorial");
		ChangeButtons cb = Make("ChangeButtons", 5, 5, null).AddComponent<ChangeButtons>();
		cb.playButton = play.gameObject;
		cb.endstoryButton = endStory.gameObject;
		cb.endtutorialButton = endTutorial.gameObject;
		cb.deleteButton = story.gameObject;
		// Options
		OptionsInactive o = Make("Options", 15, 5, null).AddComponent<OptionsInactive>();
		Button musicV = MakeButton("Music V", 13.8f, 8, buttonAction.music, null);
		// The V buttons have actionValue true and the X buttons keep false, so the two buttons of
		// a pair send opposite values.
		musicV.actionValue = true;
		Button soundV = MakeButton("Sound V", 13.8f, 6.8f, buttonAction.soundFx, null);
		soundV.actionValue = true;
		o.musicV = musicV.gameObject;
		o.musicX = MakeButton("Music X", 16.2f, 8, buttonAction.music, null).gameObject;
		o.soundV = soundV.gameObject;
		o.soundX = MakeButton("Sound X", 16.2f, 6.8f, buttonAction.soundFx, null).gameObject;
		MakeButton("Calibrate", 15, 5.2f, buttonAction.calibrate, null);
		GameObject slider = Make("Slider", 15, 3.8f, null);
		Sprite(slider, 0.5f, 0.5f);
		slider.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
		slider.AddComponent<Slider>();
		Move("Back", 15, 1, new Vector2(5, 5));
		// Stats
		GameObject stats = Make("statsSAVELOAD", -5, 6.5f, null);
		stats.AddComponent<SaveLoad>().displayStats = true;
		Text(stats, "");
		MakeButton("Reset", -5, 2.5f, buttonAction.resetStats, null);
		Move("Back", -5, 1, new Vector2(5, 5));
		// Decoration
		Text(Make("Title", 5, 9, null), "Painting").gameObject.AddComponent<Hover>().loc = true;
		play.gameObject.AddComponent<Pulse>().pulseSize = 0.1f;
		Sprite(Make("Backdrop", 5, 5, null), 12, 12).gameObject.AddComponent<Parallax>().focus = new Vector3(5, 5, -10);
		Text(Make("Credits", 5, 0.5f, null), "a game of ink").gameObject.AddComponent<TextOrder>().sortingOrder = 5;
		Sprite(Make("Palette", 7, 9, null), 1, 1).gameObject.AddComponent<ColorSelection>().choose = Col.R;
	}

	static UIposition Hud(GameObject go, horizontal h, vertical v)
	{
		UIposition u = go.AddComponent<UIposition>();
		u.horizontalAlign = h;
		u.horizontalCenter = h;
		u.verticalAlign = v;
		u.verticalCenter = v;
		return u;
	}

	// A panel carried by the camera, so it zooms with it; shown by GameManager.
	static GameObject Panel(string name, Transform cam, string square)
	{
		// The panel is made at (5, 5) in world space and then put one unit in front of the camera.
		// With the camera at (5, 5, -10) that is (5, 5, -9), so the square built after it at (5,
		// 6.5) sits 1.5 above the panel's centre.
		GameObject p = Make(name, 5, 5, cam);
		p.transform.localPosition = new Vector3(0, 0, 1);
		if (square != null)
		{
			GameObject s = Make(square, 5, 6.5f, p.transform);
			Sprite(s, 5, 3);
			s.AddComponent<Writing>().type = Type.record;
			Text(Make("n_score", 5, 7, s.transform), "");
			Text(Make("n_record", 5, 6, s.transform), "");
		}
		// Inactive panels, and everything under them, are passed over by GameObject.Find and
		// FindGameObjectsWithTag until they are switched on.
		p.SetActive(false);
		return p;
	}

	static void Game()
	{
		Transform cam = MakeCamera(true).transform;
		GameObject m = Make("Manager", 0, 0, null);
		GameManager gm = m.AddComponent<GameManager>();
		PaintingManager pm = m.AddComponent<PaintingManager>();
		pm.areaPres = area;
		pm.linePres = line;
		pm.anglePres = angle;
		m.AddComponent<LevelCreator>();
		m.AddComponent<SpawnManager>().creaturesPrefab = creatures;
		m.AddComponent<ScoreManager>().errorPrefab = error;
		m.AddComponent<SaveLoad>().displayStats = false;
		m.AddComponent<Background>().bg = tile;
		m.AddComponent<InputManager>();
		// HUD
		GameObject score = Make("ScoreText", 0, 0, null);
		Text(score, "0");
		score.AddComponent<Writing>().type = Type.score;
		Hud(score, horizontal.left, vertical.upper).unitOffset = new Vector3(0.3f, -0.3f, 0);
		GameObject bar = Make("TimerBar", 0, 0, null);
		Sprite(bar, 6, 0.2f);
		bar.AddComponent<Writing>().type = Type.bar;
		Hud(bar, horizontal.center, vertical.lower);
		GameObject errors = Make("Errors", 0, 0, null);
		Sprite(errors, 1.8f, 0.6f);
		// Places three X marks at x -0.6, 0 and 0.6 (i * 0.6 - 1.2 for i = 1 to 3), centred on the
		// Errors sprite at the origin.
		for (int i = 1; i <= 3; i++) Sprite(Make("X" + i, i * 0.6f - 1.2f, 0, errors.transform), 0.5f, 0.5f);
		errors.AddComponent<Writing>().type = Type.errors;
		Hud(errors, horizontal.center, vertical.upper).unitOffset = new Vector3(0, -0.3f, 0);
		Hud(MakeButton("Pause", 0, 0, buttonAction.pause, null).gameObject, horizontal.right, vertical.upper);
		// Panels
		GameObject over = Panel("GameOver", cam, "BigSquare");
		MakeButton("Restart", 5, 4, buttonAction.restart, over.transform);
		MakeButton("Menu", 5, 3, buttonAction.load, over.transform).scene = "menu";
		GameObject pause = Panel("PauseMenu", cam, "BigSquarePause");
		MakeButton("Resume", 5, 4, buttonAction.pause, pause.transform);
		MakeButton("Restart", 5, 3, buttonAction.restart, pause.transform).saveScore = true;
		Button menu = MakeButton("Menu", 5, 2, buttonAction.load, pause.transform);
		menu.scene = "menu";
		menu.saveScore = true;
		GameObject change = Panel("ChangeLevel", cam, null);
		Text(Make("ChangeLevelText", 5, 6, change.transform), "");
		gm.gameoverEmpty = over;
		gm.pauseEmpty = pause;
		gm.changelevelEmpty = change;
	}
}
