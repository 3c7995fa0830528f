using System.Linq;
using UnityEngine;
using Xunit;

// One short test a job of the game scene, through the example's scenes and the frame loop.
public class GameJobTests : Play
{
	static Area[] Areas() { return GameObject.FindGameObjectsWithTag("Area").Select(a => a.GetComponent<Area>()).ToArray(); }
	static int Count(string name) { return Engine.Objects.Count(o => o.name == name); }

	[Fact]
	public void NewPaintingIsSplitColouredOutlinedAndTimed()
	{
		Start("game");
		Area[] areas = Areas();
		Area[] coloured = areas.Where(a => a.areaColor != Col.W).ToArray();
		Assert.Equal(100, areas.Sum(a => a.getSurface()));
		Assert.All(areas, a => Assert.True(a.getLocation().x >= 0 && a.getLocation().y >= 0 && a.getLocation().x + a.getSize().x <= 10 && a.getLocation().y + a.getSize().y <= 10));
		Assert.NotEmpty(coloured);
		Assert.Equal(areas.Length + 3, Count("Line(Clone)"));
		Assert.All(Engine.Objects.Where(o => o.name == "Line(Clone)"), o => Assert.StartsWith("line", o.GetComponent<SpriteRenderer>().sprite.name));
		Assert.Equal(2 * coloured.Length, Count("Angle(Clone)"));
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Background"));
		Assert.Equal(coloured.Sum(a => a.getSurface()) * 3f, Find<ScoreManager>("Manager").gameTimerTot, 3);
	}

	[Fact]
	public void SpawnedCreaturesAreOfNeededColoursAndUselessOnesLeave()
	{
		Start("game");
		GameObject green = Place(Col.G, new Vector3(-1, 5, 0));
		Run("wait 1.1");
		Col[] needed = Areas().Where(a => a.areaColor != Col.W).Select(a => a.areaColor).ToArray();
		GameObject[] creatures = GameObject.FindGameObjectsWithTag("Creature");
		Assert.Equal(6 + 2 * 1, creatures.Length);
		Assert.All(creatures, c => Assert.Contains(c.GetComponent<Creature>().ResourceColor, needed));
		Assert.True(green == null);
		// every coloured area done: no colour is needed any more
		foreach (Area a in Areas()) a.areaDone = true;
		Run("wait 1");
		Assert.All(creatures.Where(c => c != null), c => Assert.False(c.GetComponent<Creature>().useful));
	}

	[Fact]
	public void EveryKindMovesByItsAnimatorAndKeepsApart()
	{
		Start("game");
		GameObject[] placed = Scenes.kinds.Select(k => Place(k, new Vector3(5, 9, 0))).ToArray();
		// as SpawnManager speeds up the kinds it spawns
		foreach (GameObject c in placed.Skip(1).Take(6)) c.SendMessage("MulitplySpeed", 2f);
		Run("wait 0.1");
		Assert.All(placed.Skip(1).Take(6), c => Assert.Equal(2, c.GetComponent<Steering>().maxV));
		placed[1].GetComponent<Animator>().SetTrigger("Invert");
		Run("wait 0.6");
		Assert.Equal(-1, placed[1].transform.localScale.y);
		Run("wait 3.3");
		foreach (GameObject c in placed)
			Assert.True((c.transform.position - new Vector3(5, 9, 0)).magnitude > 0.3f, c.name);
		Assert.NotEqual("K_fall", placed[7].GetComponent<Animator>().currentState);
	}

	[Fact]
	public void TappingACreatureSplatsItPaintsTheAreaAndScores()
	{
		Start("game");
		Area a = Areas().First(x => x.areaColor != Col.W);
		GameObject c = Place(a.areaColor, a.transform.position);
		Run("wait 0.02", "tap " + Pixel(c.transform.position), "wait 1");
		Assert.True(c == null);
		Assert.True(a.scoreColor > 0);
		Assert.True(ScoreManager.score > 0);
		Assert.Equal(1, ScoreManager.tk);
		Assert.Equal(1, Count("splat0(Clone)") + Count("splat1(Clone)") + Count("splat2(Clone)") + Count("splat3(Clone)") + Count("splat4(Clone)"));
		// a later splat draws over the earlier one
		GameObject c2 = Place(a.areaColor, a.transform.position);
		Run("wait 0.02", "tap " + Pixel(c2.transform.position), "wait 1");
		int[] orders = Engine.Objects.Where(o => o.GetComponent<Splat>() != null).Select(o => o.renderer.sortingOrder).ToArray();
		Assert.True(orders[1] > orders[0]);
	}

	[Fact]
	public void DraggedCreatureFollowsTheFingerAndBlackOnesAFifth()
	{
		Start("game");
		GameObject red = Place(Col.R, new Vector3(3, 5, 0));
		GameObject black = Place(Col.K, new Vector3(7, 9, 0));
		GameObject white = Place(Col.W, new Vector3(5, 7, 0));
		Run("wait 0.02");
		float r0 = red.transform.position.x, k0 = black.transform.position.x;
		float dx = 100 / CameraManager.pixelToUnitRatio;
		Run("drag " + Pixel(black.transform.position) + " " + Pixel(black.transform.position + Vector3.right * dx));
		Assert.InRange(black.transform.position.x - k0, dx / 5 - 0.1f, dx / 5 + 0.1f);
		Run("drag " + Pixel(red.transform.position) + " " + Pixel(red.transform.position + Vector3.right * dx));
		Assert.Equal(r0 + dx, red.transform.position.x, 0);
		Run("drag " + Pixel(white.transform.position) + " " + Pixel(white.transform.position + Vector3.up), "wait 0.2");
		Assert.Equal("W_stun", white.GetComponent<Animator>().currentState);
		Run("wait 0.5");
		Assert.NotEqual("R_grabbed", red.GetComponent<Animator>().currentState);
	}

	[Fact]
	public void PaintedAreasAreDoneAndTheNextPaintingFollows()
	{
		Start("game");
		Area[] coloured = Areas().Where(a => a.areaColor != Col.W).ToArray();
		float timer = Find<GameManager>("Manager").gameTimer;
		foreach (Area a in coloured) Paint(a);
		Run("wait 0.1");
		Assert.All(coloured, a => Assert.True(a.areaDone && a.renderer.enabled));
		Assert.Equal(coloured.Length, ScoreManager.tap);
		Assert.True(Find<GameManager>("Manager").gameTimer > timer);
		Assert.Equal("painting 1 done!", Find<TextMesh>("ChangeLevelText").text);
		Run("wait 2");
		Assert.Equal(2, GameManager.paintingNumber);
		Assert.Equal(new Vector2(10, 0), GameManager.playArea.position);
		Assert.Equal(Areas().Where(a => a.areaColor != Col.W).Sum(a => a.getSurface()) * 24f / 5 / 2, Find<ScoreManager>("Manager").gameTimerTot, 3);
		Assert.Null(GameObject.Find("ChangeLevelText"));
		Run("wait 3");
		Assert.InRange(Camera.main.transform.position.x, 14, 16);
	}

	[Fact]
	public void TimerOutEndsTheGameAndRecordsItOnce()
	{
		Start("game");
		ScoreManager.score = 40;
		Find<GameManager>("Manager").gameTimer = 0.01f;
		Run("wait 3");
		Assert.True(GameManager.gameover);
		Assert.Equal("40", Find<TextMesh>("n_score").text);
		Assert.Equal("40", Find<TextMesh>("n_record").text);
		Assert.True(Camera.main.orthographicSize > 6);
		Assert.Equal(1, Find<SaveLoad>("Manager").totGamesPlayed);
		Assert.Equal(1, PlayerPrefs.GetInt("totGamesPlayed", 0));
	}

	[Fact]
	public void PauseSlowsTimeAndShowsScoreAndRecord()
	{
		Start("game");
		ScoreManager.score = 12;
		Run(Click("Pause"));
		Assert.Equal(0.1f, Time.timeScale);
		Assert.True(GameManager.paused);
		Assert.Equal("12", Find<TextMesh>("n_score").text);
		Assert.Equal("0", Find<TextMesh>("n_record").text);
		Run(Click("Resume"));
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("BigSquarePause"));
	}

	[Fact]
	public void HudShowsScoreTimerAndErrorsAndFollowsTheCamera()
	{
		Start("game");
		ScoreManager.score = 25;
		Find<ScoreManager>("Manager").IncreaseErrors(2);
		Run("wait 1");
		Assert.Equal("25", Find<TextMesh>("ScoreText").text);
		Assert.Equal(ScoreManager.completion / 100, GameObject.Find("TimerBar").transform.localScale.x, 3);
		Assert.Equal(new[] { 1f, 1f, 0.1f }, new[] { "X1", "X2", "X3" }.Select(x => Find<SpriteRenderer>(x).color.a));
		Vector3 offset = GameObject.Find("ScoreText").transform.position - Camera.main.transform.position;
		Assert.True(offset.x < -2 && offset.y > 4);
		Run("key R", "wait 3");
		Assert.Equal(offset, GameObject.Find("ScoreText").transform.position - Camera.main.transform.position);
	}

	[Fact]
	public void TiltPansTheCameraLessTheCalibration()
	{
		Start("game");
		float x0 = Camera.main.transform.position.x;
		Run("tilt 0.4 0", "wait 1");
		Assert.Equal(x0 + 5.1f - 0.6f * 5.1f, Camera.main.transform.position.x, 1);
		Start("menu");
		Run("tilt 0.4 0", Click("Options page"), "wait 3");
		Run(Click("Calibrate"));
		Engine.LoadScene("game");
		Run("wait 3");
		Assert.Equal(5, Camera.main.transform.position.x, 1);
	}

	[Fact]
	public void DebugKeysDriveThePaintingAndTheCreatures()
	{
		Start("game");
		// just after a spawn tick, so that the placed creatures stay useful for the next second
		Run("wait 0.02");
		Vector3 c = GameManager.playArea.center;
		Animator g = Place(Col.G, c).GetComponent<Animator>(), o = Place(Col.O, c + Vector3.right * -2).GetComponent<Animator>();
		Animator p = Place(Col.P, c + Vector3.right * 2).GetComponent<Animator>();
		Run("wait 0.04", "key J");
		Assert.Equal("G_rotate", g.currentState);
		Run("key P");
		Assert.Equal("G_leap", g.currentState);
		Assert.True(g.GetComponent<Creature>().invincible);
		Run("key L");
		Assert.Equal("O_close", o.currentState);
		Animator o2 = Place(Col.O, c + Vector3.up * 2).GetComponent<Animator>();
		Run("wait 0.04", "key K");
		Assert.Equal("O_turn", o2.currentState);
		Run("key S", "wait 0.6");
		Assert.Equal("O_roll", o.currentState);
		Assert.True(o.GetComponent<Creature>().invincible);
		Assert.Equal("P_run", p.currentState);
		Run("key N");
		Assert.NotEqual("P_run", p.currentState);
		Run("key R");
		Assert.Equal(2, GameManager.paintingNumber);
		Run("key G");
		Assert.True(GameManager.gameover);
	}
}
