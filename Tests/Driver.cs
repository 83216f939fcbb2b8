using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as Play does: Play's scenes, its commands, frames through the stand-in.
public abstract class Driver
{
	protected readonly StringWriter output = new StringWriter();
	protected readonly Game game;

	protected Driver(Texture2D heightmap = null) => game = new Game(output, heightmap ?? new Texture2D(2, 2));

	protected void Do(params string[] lines)
	{
		foreach (var line in lines) game.Do(line);
	}

	protected static GameObject Find(string name) => Game.Find(name);
	protected static T Get<T>(string name) where T : Component => (T)Find(name).GetComponent(typeof(T));
	protected static Vector3 At(string name) => Find(name).transform.position;
	protected static Vector3 Velocity(string name) => Find(name).rigidbody.velocity;
	protected static bool Gone(string name) => !Engine.objects.Exists(o => o.name == name);
	protected void Put(string name, Vector3 p) => Do(FormattableString.Invariant($"put {name} {p.x} {p.y} {p.z}"));

	// Clicks Start on the menu and lets level 1 settle.
	protected void EnterLevel() => Do("mouse 400 360", "step 1", "button down", "step 1", "button up", "step 2");

	protected void Pointer(Vector3 world)
	{
		var p = Camera.main.WorldToScreenPoint(world);
		Do(FormattableString.Invariant($"mouse {p.x} {p.y}"));
	}

	protected void Shoot(Vector3 world)
	{
		Pointer(world);
		Do("press space", "step 1", "release space");
	}

	// What the game writes on standard error while the lines run.
	protected string Errors(params string[] lines)
	{
		var saved = Console.Error;
		var errors = new StringWriter();
		Console.SetError(errors);
		try { Do(lines); }
		finally { Console.SetError(saved); }
		return errors.ToString();
	}
}
