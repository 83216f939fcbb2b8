/*
 * Checks level 1 as the camera sees it, including its matrices, render queues, the single
 * GameManager and the GUI labels. TerrainTests builds its Driver from a 3x2 PGM written to a
 * temporary file, so ReadPgm supplies the terrain's source texture.
 */
using System.IO;
using UnityEngine;
using Xunit;

// Level 1 as seen: the camera, the draw order, the GameManager and the HUD.
public class ViewTests : Driver
{
	static int Queue(string name) => Find(name).renderer.material.renderQueue;

	[Fact]
	public void TheCameraFollows128BehindAt120WithTheOrthoProjection()
	{
		EnterLevel();
		Do("press right", "step 20");
		var p = At("Player");
		// The camera keeps the player's x and sits 120 above it and 128 behind it in z.
		Assert.Equal(new Vector3(p.x, 120, p.z - 128), At("Camera"));
		var m = Camera.main.projectionMatrix;
		Assert.Equal(2f / Screen.width, m[0, 0], 6);
		Assert.Equal(2f / Screen.height, m[1, 1], 6);
		Assert.Equal(2.4f / Screen.height, m[1, 2], 6);
		// For an orthographic matrix, f+n = 1000.3 and f-n = 999.7, which give a far plane of 1000
		// and a near plane of 0.3.
		Assert.Equal(-2 / 999.7f, m[2, 2], 6);
		Assert.Equal(-1000.3f / 999.7f, m[2, 3], 5);
	}

	[Fact]
	public void TheObliqueMatrixPutsTheClipPlaneIntoTheThirdRow()
	{
		EnterLevel();
		var m = Get<CameraScript>("Camera").CalculateObliqueMatrixOrtho(Matrix4x4.identity, new Vector4(0, 0, 1, 0));
		Assert.Equal(new[] { 0f, 0, 2, -1 }, new[] { m[2, 0], m[2, 1], m[2, 2], m[2, 3] });
		Assert.Equal(new[] { 1f, 0, 0, 1 }, new[] { m[1, 1], m[1, 2], m[3, 2], m[3, 3] });
	}

	[Fact]
	public void HiddenThingsDrawAt2000ThoseInSightAt3010()
	{
		// The second frame queues level 1, which loads at the end of that frame, so the billboard
		// turns only in the third frame, when its script first runs.
		Do("mouse 400 360", "step 1", "button down", "step 1");
		Assert.NotEqual(Camera.main.transform.rotation, Find("Billboard").transform.rotation);
		Do("step 1");
		Assert.Equal(Camera.main.transform.rotation, Find("Billboard").transform.rotation);
		Assert.Equal(1000, Queue("Floor"));
		Assert.Equal(2010, Queue("Overlay"));
		string[] movers = { "Player", "Zombie", "Charger", "Spy" };
		// From z 68 the movers are behind the wall (z 55 to 65) as seen from the camera at z -128,
		// so they draw at 2000; at z -20 they are in sight and draw at 3010.
		foreach (var name in movers) Put(name, new Vector3(0, 0, 68));
		Do("step 1");
		foreach (var name in movers) Assert.Equal(2000, Queue(name));
		Assert.Equal(3010, Queue("Wall"));
		foreach (var name in movers) Put(name, new Vector3(0, 0, -20));
		Do("step 1");
		foreach (var name in movers) Assert.Equal(3010, Queue(name));
	}

	[Fact]
	public void ASecondGameManagerDestroysItselfAndAReloadedLevelsOneTakesOver()
	{
		EnterLevel();
		var first = GameManager.instance;
		new GameObject("Second").AddComponent<GameManager>();
		Do("step 1");
		Assert.True(Gone("Second"));
		Assert.Same(first, GameManager.instance);
		Application.LoadLevel(1);
		Do("step 1");
		// The reload destroys the first manager, so its engine-object comparison with null is
		// true.
		Assert.True(first == null);
		Assert.Same(Get<GameManager>("GameManager"), GameManager.instance);
		Assert.Same(Find("Player"), GameManager.instance.player);
	}

	[Fact]
	public void TheHudShowsTheVelocityAndTheDot()
	{
		EnterLevel();
		Do("press right", "step 10");
		Assert.Equal(new[] { "vel: " + Velocity("Player"), "d: (0.0, 0.0, 0.0)", "dot: 0" }, GUI.labels);
		Assert.NotEqual("vel: (0.0, 0.0, 0.0)", GUI.labels[0]);
	}
}

public class TerrainTests : Driver
{
	static string Pgm()
	{
		var path = Path.GetTempFileName();
		// The file is 3 wide and 2 high with a maximum of 255, and it includes a comment line that
		// must be skipped.
		File.WriteAllText(path, "P2\n# two rows\n3 2\n255\n0 128 255\n10 20 30\n");
		return path;
	}

	public TerrainTests() : base(Scenes.ReadPgm(Pgm())) { }

	[Fact]
	public void HeightsAreTheRedChannelTimes007OnTheRoundedGridBottomRowFirst()
	{
		EnterLevel();
		var data = Get<Terrain>("Terrain").terrainData;
		Assert.Equal(33, data.heightmapWidth);
		var h = data.GetHeights(0, 0, 33, 33);
		// The bottom row (10, 20, 30) comes first, its last value lands in column 32 of the
		// 33-point grid, and the top row's 255 gives the full 0.07 at row 32, column 32.
		Assert.Equal(10 / 255f * 0.07f, h[0, 0], 6);
		Assert.Equal(30 / 255f * 0.07f, h[0, 32], 6);
		Assert.Equal(128 / 255f * 0.07f, h[1, 1], 6);
		Assert.Equal(0.07f, h[32, 32], 6);
	}
}
