// The game's levels, built from its scripts as the scenes would hold them. Art is a blank placeholder:
// textures and sounds are named objects with no content.
using System.IO;
using System.Linq;
using UnityEngine;

public static class Scenes
{
	// The terrain's source; Play reads it from a PGM file.
	public static Texture2D heightmap;

	/// <summary>
	/// Engine.Load calls this through the build hook after removing every object that is not kept;
	/// 0 is the menu, 1 the play level, 2 the credits, and any other number the end screen.
	/// </summary>
	public static void Build(int level)
	{
		if (level == 0) Menu();
		else if (level == 1) Level();
		else if (level == 2) MainCamera().AddComponent<CreditsScript>();
		else MainCamera().AddComponent<EndScript>();
	}

	static void Menu()
	{
		var camera = MainCamera();
		camera.AddComponent<AudioSource>().clip = new AudioClip { name = "hover" };
		var ui = camera.AddComponent<IntroUI>();
		string[] names = { "Start", "Credits", "Quit" };
		ui.items = new GUITexture[3];
		ui.items2 = new GUITexture[3];
		// Each item gets a plain and a lit texture at the same spot, and only the lit one gets an
		// IntroMenuItem, whose functor is "DoStart", "DoCredits" or "DoQuit". The y fractions 0.6,
		// 0.5 and 0.4 on the 600-pixel-high screen are pixels 360, 300 and 240, which the tests
		// click.
		for (int i = 0; i < 3; i++)
		{
			var at = new Vector3(0.5f, 0.6f - 0.1f * i, 0);
			var size = new Vector3(0.2f, 0.08f, 1);
			ui.items[i] = Gui(names[i], at, size);
			ui.items2[i] = Gui(names[i] + "Lit", at, size);
			ui.items2[i].gameObject.AddComponent<IntroMenuItem>().functor = "Do" + names[i];
		}
		var music = new GameObject("Music");
		music.AddComponent<AudioSource>().clip = new AudioClip { name = "music" };
		music.AddComponent<MusicPlayer>();
		Cursor();
	}

	static void Level()
	{
		// The manager's references are filled in at the end, once every object they point at
		// exists.
		var manager = new GameObject("GameManager").AddComponent<GameManager>();
		var player = Body("Player", "Player", new Vector3(0, 0, 0), 10);
		player.AddComponent<AudioSource>().clip = new AudioClip { name = "shot" };
		player.AddComponent<PlayerScript>();
		player.AddComponent<LifeVest>();
		var follower = Body("Follower", "Follower", new Vector3(-40, 0, 0), 8);
		follower.AddComponent<FollowerScript>();
		// The follower starts with 7 health, while the player keeps the LifeVest default.
		follower.AddComponent<LifeVest>().health = 7;
		Child(follower, "FollowerBody");
		var camera = MainCamera();
		camera.transform.position = new Vector3(0, 120, -128);
		camera.AddComponent<CameraScript>().target = player.transform;

		var zombie = Enemy("Zombie", new Vector3(400, 0, 0), 10);
		zombie.AddComponent<EnemyZombieScript>();
		Child(zombie, "ZombieBody");
		Enemy("Charger", new Vector3(0, 0, 400), 10).AddComponent<EnemyChargerScript>();
		Enemy("Spy", new Vector3(-400, 0, 0), 10).AddComponent<EnemySpyScript>();
		var boss = Enemy("Boss", new Vector3(0, 0, -400), 50);
		boss.AddComponent<EnemyBossScript>();
		Child(boss, "BossBody");

		Pickup("Ammo", new Vector3(100, 0, 100)).AddComponent<AmmoScript>();
		Pickup("Health", new Vector3(-100, 0, 100)).AddComponent<HealthScript>();
		// The ids are single bits (1, 2, 4, 8, 16, 32), so collected parts combine into a mask:
		// after the first five the tests expect 31. The parts stand 50 apart, from x -150 to x
		// 100, at z 200.
		for (int i = 0; i < 6; i++)
			Pickup("Part" + (1 << i), new Vector3(-150 + 50 * i, 0, 200)).AddComponent<PartScript>().id = 1 << i;

		var door = Solid("Door", new Vector3(200, 0, -100), new Vector3(10, 20, 40));
		door.AddComponent<DoorScript>();
		// Each switch is a trigger that points at its own door; the trap door is itself a trigger
		// box that is 30 wide and 10 high, not a solid.
		Pickup("Switch", new Vector3(170, 0, -100)).AddComponent<ShootToOpenDoor>().door = door;
		var trapDoor = Pickup("TrapDoor", new Vector3(-200, 0, -100));
		trapDoor.transform.localScale = new Vector3(30, 10, 30);
		trapDoor.AddComponent<TrapDoorScript>();
		Pickup("TrapSwitch", new Vector3(-160, 0, -100)).AddComponent<ShootToOpenDoor>().door = trapDoor;

		Solid("Wall", new Vector3(0, 0, 60), new Vector3(40, 20, 10)).AddComponent<MazeObject>();
		// AddComponent returns the Renderer, so .gameObject leads back to the object that takes
		// the maze script.
		Thing("Floor", new Vector3(0, -20, 0), new Vector3(1000, 1, 1000)).AddComponent<Renderer>().gameObject.AddComponent<MazeBackground>();
		Thing("Overlay", new Vector3(0, 20, 0), new Vector3(1000, 1, 1000)).AddComponent<Renderer>().gameObject.AddComponent<MazeForeground>();
		var billboard = Thing("Billboard", new Vector3(50, 0, -50), new Vector3(10, 10, 1));
		billboard.AddComponent<Renderer>();
		billboard.AddComponent<BillboardOrient>();
		// The billboard starts facing -z, so a test can see BillboardOrient turn it to match the
		// camera.
		billboard.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, -1), Vector3.up);

		// The terrain gets an empty TerrainData, which SetupTerrain fills from the heightmap, and
		// its TerrainCollider also serves as the manager's walls.
		var terrain = Thing("Terrain", new Vector3(0, -1000, 0), new Vector3(1000, 1, 1000));
		var setup = terrain.AddComponent<SetupTerrain>();
		setup.terrain = terrain.AddComponent<Terrain>();
		setup.terrain.terrainData = new TerrainData();
		setup.sourceTexture = heightmap;

		manager.player = player;
		manager.follower = follower;
		manager.walls = terrain.AddComponent<TerrainCollider>();
		// The two bullets differ only in hits, 1 or 3, and are Bodies tagged "Bullet" with a
		// Rigidbody.
		manager.bullet = Template(Bullet("Bullet", 1));
		manager.superBullet = Template(Bullet("SuperBullet", 3));
		manager.enemyDeathFX = Template(new GameObject("DeathFX"));
		manager.enemyDeathFX2 = Template(new GameObject("DeathFX2"));
		manager.cursorCamera = camera.camera;
		// The health bars start with zero width.
		manager.playerHealth = Gui("PlayerHealth", new Vector3(0, 0.95f, 0), new Vector3(0, 0.03f, 1));
		manager.followerHealth = Gui("FollowerHealth", new Vector3(0, 0.9f, 0), new Vector3(0, 0.03f, 1));
		// The icons run from x 0.6 to 0.9 in steps of 0.06 and are named by their bit; they stay
		// hidden until the matching part is collected.
		manager.wolfParts = Enumerable.Range(0, 6).Select(i => Gui("WolfPart" + (1 << i), new Vector3(0.6f + 0.06f * i, 0.95f, 0), new Vector3(0.05f, 0.05f, 1))).ToArray();
		foreach (var icon in manager.wolfParts) icon.active = false;
		Cursor();
	}

	static GameObject MainCamera()
	{
		var camera = new GameObject("Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		// Looks straight down on the x-z plane, screen up being +z.
		camera.transform.rotation = Quaternion.LookRotation(new Vector3(0, -1, 0), new Vector3(0, 0, 1));
		return camera;
	}

	static void Cursor()
	{
		// The cursor starts at the screen's origin, with separate textures for the normal and
		// pressed states.
		var cursor = Gui("Cursor", Vector3.zero, new Vector3(0.03f, 0.04f, 1)).gameObject.AddComponent<CursorScript>();
		cursor.normal = new Texture2D(1, 1) { name = "cursor" };
		cursor.pressed = new Texture2D(1, 1) { name = "cursorPressed" };
	}

	static GameObject Thing(string name, Vector3 position, Vector3 scale)
	{
		var thing = new GameObject(name);
		thing.transform.position = position;
		thing.transform.localScale = scale;
		return thing;
	}

	static GUITexture Gui(string name, Vector3 position, Vector3 scale)
	{
		var gui = Thing(name, position, scale).AddComponent<GUITexture>();
		// Each texture is named after its object, so Show and the tests can tell which one is
		// displayed.
		gui.texture = new Texture2D(1, 1) { name = name };
		return gui;
	}

	static GameObject Solid(string name, Vector3 position, Vector3 scale)
	{
		var solid = Thing(name, position, scale);
		solid.AddComponent<Collider>();
		solid.AddComponent<Renderer>();
		return solid;
	}

	static GameObject Body(string name, string tag, Vector3 position, float size)
	{
		var body = Solid(name, position, Vector3.one * size);
		body.tag = tag;
		// The Rigidbody lets Engine.Step move the body, and it makes the body's collider pairs
		// count, because pairs where neither side has a rigidbody are skipped.
		body.AddComponent<Rigidbody>();
		return body;
	}

	static GameObject Enemy(string name, Vector3 position, float size)
	{
		var enemy = Body(name, "Enemy", position, size);
		enemy.AddComponent<LifeSupport>();
		return enemy;
	}

	static GameObject Pickup(string name, Vector3 position)
	{
		var pickup = Thing(name, position, Vector3.one * 10);
		// A pickup is a trigger with no rigidbody, so it only meets bodies, and it hears only when
		// an overlap begins.
		pickup.AddComponent<Collider>().isTrigger = true;
		return pickup;
	}

	/// <summary>
	/// The child sits at its parent's position with unit scale; parenting means that killing the
	/// parent kills the child too.
	/// </summary>
	static void Child(GameObject parent, string name) =>
		Thing(name, parent.transform.position, Vector3.one).transform.parent = parent.transform;

	static GameObject Bullet(string name, int hits)
	{
		var bullet = Body(name, "Bullet", Vector3.zero, 2);
		bullet.AddComponent<BulletScript>().hits = hits;
		return bullet;
	}

	// A prefab: kept out of the scene, copied in by Instantiate.
	static GameObject Template(GameObject template)
	{
		// Once it is out of Engine.objects, no frame runs its scripts and neither Load nor Reset
		// removes it.
		Engine.objects.Remove(template);
		return template;
	}

	// A plain PGM (P2) file: grey over maximum into the red channel, the file's top row on top.
	public static Texture2D ReadPgm(string path)
	{
		// Anything after '#' on a line is dropped, and the remaining words are read as one stream;
		// words[0] is the format tag and is not checked.
		var words = File.ReadAllLines(path).SelectMany(l => l.Split('#')[0].Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries)).ToArray();
		int width = int.Parse(words[1]), height = int.Parse(words[2]);
		float max = float.Parse(words[3]);
		var colors = new Color[width * height];
		for (int i = 0; i < width * height; i++)
			colors[(height - 1 - i / width) * width + i % width] = new Color(int.Parse(words[4 + i]) / max, 0, 0, 1);
		var texture = new Texture2D(width, height) { name = Path.GetFileName(path) };
		texture.SetPixels(colors);
		return texture;
	}
}
