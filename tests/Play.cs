using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example as the README does, on a fresh settings file, and plays through its commands.
public abstract class Play
{
	// A fresh settings file unless one is given, as a first run.
	protected static string Start(string scene, string prefs = null)
	{
		if (prefs == null)
		{
			prefs = Path.GetTempFileName();
			File.Delete(prefs);
		}
		Random.seed = 7;
		Host.Start(prefs);
		if (scene != "menu") Engine.LoadScene(scene);
		// the camera settles on its place
		Host.Wait(3);
		return prefs;
	}

	protected static void Run(params string[] lines)
	{
		foreach (string l in lines) Host.Run(l);
		Assert.Empty(Engine.exceptions);
	}

	protected static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	protected static string Pixel(Vector3 world)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(world);
		return Mathf.RoundToInt(p.x) + " " + Mathf.RoundToInt(p.y);
	}

	// Clicks the button of that name that is on screen.
	protected static string Click(string button)
	{
		foreach (GameObject b in Engine.Objects)
			if (b.name == button && b.activeInHierarchy && b.GetComponent<Button>() != null && Host.OnScreen(b))
				return "click " + Pixel(b.transform.position);
		throw new System.ArgumentException(button + " is not on screen");
	}

	// A splat thrown as a creature's would be, checking the areas under it.
	protected static Splat Throw(Col c, Vector3 at)
	{
		Splat s = ((GameObject)Object.Instantiate(Scenes.splats[0], at, Quaternion.identity)).GetComponent<Splat>();
		s.SetSprite(c, true);
		return s;
	}

	// Splats of the area's own colour over all of it, as creatures splatting there would leave.
	protected static void Paint(Area a)
	{
		for (float x = 0.25f; x < a.getSize().x; x += 0.5f)
			for (float y = 0.25f; y < a.getSize().y; y += 0.5f) Throw(a.areaColor, a.getLocation() + new Vector2(x, y));
	}

	// A creature placed from the example's prefab, as a designer would place it.
	protected static GameObject Place(Col kind, Vector3 at)
	{
		return (GameObject)Object.Instantiate(Scenes.creatures[System.Array.IndexOf(Scenes.kinds, kind)], at, Quaternion.identity);
	}
}
