// Play: the console program that plays the engine's part. It builds the levels from the game's scripts,
// feeds a player's input from standard input, runs frames and prints what a player would see and hear.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Holds the host's side of a run: the constructor wires the engine's level and sound hooks to the
/// output writer and loads the menu, Do turns each input line into an input change, an object move,
/// a dump or a run of frames, and Show prints the scene. Every step works on the engine's static
/// world, so only one Game can be live at a time.
/// </summary>
public class Game
{
	readonly TextWriter output;

	/// <summary>
	/// Order matters here: Reset clears the previous run's objects and input, the heightmap must be
	/// set before any build reads it, and both hooks must be in place before Load(0) calls build,
	/// or the first "level 0" line and the menu would be missing.
	/// </summary>
	public Game(TextWriter output, Texture2D heightmap)
	{
		this.output = output;
		Engine.Reset();
		Scenes.heightmap = heightmap;
		Engine.build = level =>
		{
			output.WriteLine("level " + level);
			Scenes.Build(level);
		};
		Engine.sound = clip => output.WriteLine("sound " + clip.name);
		Engine.Load(0);
	}

	public static void Main(string[] args)
	{
		// With no argument the terrain's source is a 2x2 texture named "blank"; otherwise it is
		// the PGM file named by the first argument.
		var game = new Game(Console.Out, args.Length > 0 ? Scenes.ReadPgm(args[0]) : new Texture2D(2, 2) { name = "blank" });
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) game.Do(line);
	}

	/// <summary>
	/// First throws if no object in the scene has the name, and with duplicates the earliest in
	/// Engine.objects wins; templates removed from the scene are never found.
	/// </summary>
	public static GameObject Find(string name) => Engine.objects.First(o => o.name == name);

	/// <summary>
	/// Invariant culture makes "0.5" parse the same way under any system locale.
	/// </summary>
	static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

	// One command: mouse X Y, button down|up, press KEY, release KEY, step N, put NAME X Y Z, show.
	public void Do(string line)
	{
		// Null separators split on any whitespace, so blank lines and lines starting with # do
		// nothing.
		var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		switch (words[0])
		{
			case "mouse": Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0); break;
			case "button": Input.button = words[1] == "down"; break;
			case "press": Input.keys.Add(words[1]); break;
			case "release": Input.keys.Remove(words[1]); break;
			case "put": Find(words[1]).transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4])); break;
			case "show": Show(); break;
			case "step":
				// The loop checks quit before each frame, so "step 5" stops after the frame that
				// quits and prints "quit" once.
				for (int i = int.Parse(words[1]); i > 0 && !Engine.quit; i--)
				{
					Engine.Frame();
					if (Engine.quit) output.WriteLine("quit");
				}
				break;
			default: Console.Error.WriteLine("unknown command: " + line); break;
		}
	}

	/// <summary>
	/// Engine objects print by name and arrays recurse, so an array holding textures "a" and "b"
	/// prints as "[a, b]".
	/// </summary>
	static string Value(object v) => v switch
	{
		null => "null",
		UnityEngine.Object o => o.name,
		Array a => "[" + string.Join(", ", a.Cast<object>().Select(Value)) + "]",
		_ => Convert.ToString(v, CultureInfo.InvariantCulture),
	};

	void Show()
	{
		output.WriteLine("level " + Application.loadedLevel + " cursor " + (Screen.showCursor ? "shown" : "hidden"));
		foreach (var o in Engine.objects)
		{
			var line = $"{o.name} {(o.active ? "active" : "inactive")} at {o.transform.position} rotation {o.transform.rotation} scale {o.transform.localScale}";
			if (o.rigidbody) line += " velocity " + o.rigidbody.velocity;
			if (o.renderer) line += " queue " + o.renderer.material.renderQueue;
			if (o.guiTexture) line += " texture " + Value(o.guiTexture.texture);
			if (o.audio) line += " volume " + Value(o.audio.volume);
			// Only public instance fields declared by the script's own class are listed; inherited
			// fields are not shown.
			foreach (var script in o.components.OfType<MonoBehaviour>())
				line += " " + script.GetType().Name + "{" + string.Join(" ", script.GetType()
					.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
					.Select(f => f.Name + "=" + Value(f.GetValue(script)))) + "}";
			output.WriteLine(line);
			if (o.GetComponent(typeof(Terrain)) is Terrain terrain)
			{
				var data = terrain.terrainData;
				// Only the first two rows of heights are read, and each value is rounded to four
				// places before printing.
				var rows = data.GetHeights(0, 0, data.heightmapWidth, 2);
				output.WriteLine($"terrain {data.heightmapWidth}x{data.heightmapHeight}");
				for (int r = 0; r < 2; r++)
					output.WriteLine("  " + string.Join(" ", Enumerable.Range(0, data.heightmapWidth).Select(x => Value(Math.Round(rows[r, x], 4)))));
			}
		}
		foreach (var label in GUI.labels) output.WriteLine("label " + label);
	}
}
