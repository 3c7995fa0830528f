using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example as the README does, on a fresh settings file, and plays through its commands.
public abstract class Play
{
	protected static void Start(string scene)
	{
		string prefs = Path.GetTempFileName();
		File.Delete(prefs);
		Random.seed = 7;
		Host.Start(prefs);
		if (scene != "menu") Engine.LoadScene(scene);
		Host.Wait(0.04f);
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

	// A creature placed from the example's prefab, as a designer would place it.
	protected static GameObject Place(Col kind, Vector3 at)
	{
		return (GameObject)Object.Instantiate(Scenes.creatures[System.Array.IndexOf(Scenes.kinds, kind)], at, Quaternion.identity);
	}
}
