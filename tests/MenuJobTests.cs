using System.Linq;
using UnityEngine;
using Xunit;

// One short test a job of the menu scene, through the example's scenes and the frame loop.
public class MenuJobTests : Play
{
	static Vector3 Cam() { return Camera.main.transform.position; }

	[Fact]
	public void ButtonsMoveTheCameraBetweenPagesAndTheComicZoomsAndPans()
	{
		Start("menu");
		Run(Click("Options page"), "wait 3");
		Assert.Equal(new Vector3(15, 5, -10), Cam());
		Run(Click("Back"), "wait 3");
		Run(Click("Stats"), "wait 3");
		Assert.Equal(new Vector3(-5, 5, -10), Cam());
		Run(Click("Back"), "wait 3");
		Run(Click("Play"), "tilt 0.5 0", "wait 4");
		Assert.Equal(6, Cam().x, 1);
		Assert.Equal(-5, Cam().y, 1);
		Assert.Equal(3, Camera.main.orthographicSize, 1);
	}

	[Fact]
	public void FirstRunLeadsThroughStoryAndTutorialThenPlayLoadsTheGame()
	{
		Start("menu");
		Assert.Null(GameObject.Find("Story"));
		Run(Click("Play"), "wait 3");
		Run(Click("End story"), "wait 3");
		Assert.Equal("Play!", GameObject.Find("End tutorial").GetComponentInChildren<TextMesh>().text);
		Run(Click("End tutorial"), "wait 1");
		Assert.Equal("game", Application.loadedLevelName);
		Run("key G");
		Run(Click("Menu"), "wait 3");
		Assert.NotNull(GameObject.Find("Story"));
		Run(Click("Play"), "wait 3");
		Assert.Equal("game", Application.loadedLevelName);
		Run("key R");
		Run(Click("Pause"));
		Run(Click("Restart"), "wait 0.1");
		Assert.Equal(1, GameManager.paintingNumber);
		Assert.Equal(2, PlayerPrefs.GetInt("totGamesPlayed", 0));
	}

	[Fact]
	public void OptionsSwitchTheirMarksAndAreSaved()
	{
		string prefs = Start("menu");
		Run(Click("Options page"), "wait 3");
		Run(Click("Music X"));
		Run(Click("Sound X"), "wait 0.1");
		Assert.Equal(new[] { 0.2f, 1f, 0.2f, 1f }, new[] { "Music V", "Music X", "Sound V", "Sound X" }.Select(b => Find<SpriteRenderer>(b).color.a));
		Run("slide " + Pixel(GameObject.Find("Slider").transform.position) + " " + Pixel(GameObject.Find("Slider").transform.position + Vector3.right * 0.5f));
		Start("menu", prefs);
		Assert.False(SaveLoad.music);
		Assert.False(SaveLoad.soundFx);
		Assert.Equal(0.25f, SaveLoad.accelSpeed, 2);
		Run(Click("Options page"), "wait 3");
		Assert.Equal(15 + 0.5f, GameObject.Find("Slider").transform.position.x, 2);
		Run(Click("Music V"), "wait 0.1");
		Assert.True(SaveLoad.music);
		Assert.Equal(new[] { 1f, 0.2f }, new[] { "Music V", "Music X" }.Select(b => Find<SpriteRenderer>(b).color.a));
	}

	[Fact]
	public void StatsPageCountsGamesBetweenRunsAndResets()
	{
		string prefs = Start("game");
		ScoreManager.score = 30;
		ScoreManager.tk = 4;
		Run("wait 2", "key G");
		Engine.LoadScene("menu");
		Start("menu", prefs);
		Assert.Equal("30\n1\n\n1\n0\n30\n\n4\n00:00:05\n1.2 seconds", Find<TextMesh>("statsSAVELOAD").text);
		Run(Click("Stats"), "wait 3");
		Run(Click("Reset"), "wait 0.1");
		Assert.Equal("0\n0\n\n0\n0\n0\n\n0\n00:00:00\n0.0 seconds", Find<TextMesh>("statsSAVELOAD").text);
	}

	[Fact]
	public void ButtonsDripWhilePressedAndThrowASplat()
	{
		Start("menu");
		GameObject stats = GameObject.Find("Stats");
		Input.mousePosition = Camera.main.WorldToScreenPoint(stats.transform.position);
		Input.mouseHeld = true;
		Engine.Frame();
		Assert.True(stats.transform.Find("drip").renderer.enabled);
		Assert.Equal(0.8f, stats.GetComponent<SpriteRenderer>().color.r);
		Input.mouseHeld = false;
		Engine.Frame();
		Assert.False(stats.transform.Find("drip").renderer.enabled);
		GameObject splat = Engine.Objects.Single(o => o.GetComponent<Splat>() != null);
		Assert.True(stats.collider2D.bounds.Contains(new Vector3(splat.transform.position.x, splat.transform.position.y, 0)));
	}

	[Fact]
	public void DecorationHoversPulsesFollowsAndTints()
	{
		Start("menu");
		Vector3 title = GameObject.Find("Title").transform.position, backdrop = GameObject.Find("Backdrop").transform.position;
		Run("wait 0.3");
		Assert.NotEqual(title, GameObject.Find("Title").transform.position);
		Assert.NotEqual(1, GameObject.Find("Play").transform.localScale.x);
		Run(Click("Options page"), "wait 1");
		Assert.True(GameObject.Find("Backdrop").transform.position.x < backdrop.x);
		Assert.Equal(5, GameObject.Find("Credits").renderer.sortingOrder);
		Assert.Equal(ColorSelection.Col2ColorOriginal(Col.R), Find<SpriteRenderer>("Palette").color);
	}
}
