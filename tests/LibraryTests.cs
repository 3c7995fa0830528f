using System.IO;
using UnityEngine;
using Xunit;

public class LibraryTests : Play
{
	class Mover : MovingObject
	{
		public Vector3 Velocity { get { return velocity; } set { velocity = value; } }
		public Vector3 Force { set { force = value; } }
		public Vector3 OffsetPursuit(GameObject leader, Vector3 offset) { return offsetPursuit(leader, offset, 1); }
	}

	static Mover MakeMover(float x, float y)
	{
		Mover m = new GameObject("mover").AddComponent<Mover>();
		m.transform.position = new Vector3(x, y, 0);
		m.mass = 1;
		m.maxSpeed = 2;
		m.maxForce = 10;
		return m;
	}

	[Fact]
	public void MovingObjectSteeringForcesAndApply()
	{
		Start("menu");
		Mover a = MakeMover(0, 0), b = MakeMover(4, 0);
		Assert.Equal(new Vector3(2, 0, 0), a.seek(new Vector3(4, 0, 0)));
		Assert.Equal(Vector3.zero, a.flee(new Vector3(4, 0, 0), 1));
		Assert.Equal(new Vector3(-2, 0, 0), a.flee(new Vector3(4, 0, 0), 0));
		Assert.Equal(Vector3.zero, a.arrive(new Vector3(0.3f, 0, 0), 1));
		Assert.Equal(new Vector3(1, 0, 0), a.arrive(new Vector3(1, 0, 0), 1));
		b.Velocity = new Vector3(0, 1, 0);
		Assert.Equal(new Vector3(4, 4f / 3, 0).normalized * 2, a.pursuit(b.gameObject, 1));
		Assert.Equal(new Vector3(4, 4f / 3, 0).normalized * -2, a.evade(b.gameObject, 1, 0));
		Assert.Equal(a.arrive(new Vector3(2, 0.5f, 0), 1), a.interpose(MakeMover(0, 0).gameObject, b.gameObject, 1));
		Assert.Equal(a.evade(b.gameObject, 1, 0), a.hide(b.gameObject));
		GameObject cover = new GameObject("rock");
		cover.tag = "cover";
		cover.transform.position = new Vector3(2, 2, 0);
		cover.AddComponent<CircleCollider2D>();
		Assert.Equal(new Vector3(2, 2, 0) + new Vector3(-2, 2, 0).normalized, a.getHidingPosition(b.transform.position, cover));
		Assert.Equal(a.arrive(a.getHidingPosition(b.transform.position, cover), 0.3f), a.hide(b.gameObject));
		Assert.Equal(new Vector3(0, 2, 0), a.pathFollow(new[] { new Vector3(0.2f, 0, 0), new Vector3(0, 3, 0), new Vector3(5, 0, 0) }, 0.5f, false));
		a.Force = new Vector3(20, 0, 0);
		a.apply();
		Assert.Equal(new Vector3(0.2f, 0, 0), a.Velocity);
		Assert.Equal(180, a.transform.rotation.eulerAngles.z, 3);
		Assert.NotEqual(Vector3.zero, a.wander(0.5f, 1, 0.1f));
		Assert.Equal(a.arrive(new Vector3(4, 4f / 3, 0), 1), a.OffsetPursuit(b.gameObject, Vector3.zero));
	}

	[Fact]
	public void InfoLogsItsExerciseAndTheTemplatesRun()
	{
		Start("menu");
		StringWriter log = new StringWriter();
		TextWriter stderr = System.Console.Error;
		System.Console.SetError(log);
		GameObject go = new GameObject("scripts");
		go.AddComponent<INFO>();
		go.AddComponent<Data>();
		go.AddComponent<_template>();
		Run("wait 0.04");
		System.Console.SetError(stderr);
		Assert.Equal(15, log.ToString().Split("sum=").Length - 1);
		Assert.Contains("x=0:", log.ToString());
	}
}
