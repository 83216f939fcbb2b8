/*
 * Checks the menu, which each test's Game constructor builds as level 0, and levels 2 to 4, which
 * Application.LoadLevel queues for the end of the next frame. Pointer positions are pixels on the
 * 800x600 screen with the origin at the bottom left, so y 360, 300 and 240 hit Start, Credits and
 * Quit.
 */
using UnityEngine;
using Xunit;

// The menu, credits and end screens, the music and the cursor.
public class ScreenTests : Driver
{
	[Fact]
	public void HoveringAnItemLightsItAndPlaysTheSoundOnce()
	{
		// Three frames of hovering must print "sound hover" only once.
		Do("mouse 400 360", "step 3");
		Assert.False(Find("Start").active);
		Assert.True(Find("StartLit").active);
		Assert.False(Find("CreditsLit").active);
		Assert.Equal(1, output.ToString().Split("sound hover").Length - 1);
	}

	[Theory]
	[InlineData(360, "level 1")]
	[InlineData(300, "level 2")]
	[InlineData(240, "quit")]
	public void ClickingAnItemDoesItsJob(int y, string seen)
	{
		Do("mouse 400 " + y, "step 1", "button down", "step 1");
		Assert.Contains(seen, output.ToString());
	}

	[Fact]
	public void AMenuItemWhoseFunctorTheCameraLacksLoadsNothing()
	{
		Get<IntroMenuItem>("StartLit").functor = "DoNothing";
		Find("StartLit").active = true;
		// Screen position 0.1, 0.1 is pixel 80, 60, where the next line clicks; the error goes to
		// standard error, which Errors captures.
		Put("StartLit", new Vector3(0.1f, 0.1f, 0));
		Assert.Contains("SendMessage DoNothing has no receiver!", Errors("mouse 80 60", "button down", "step 2"));
		Assert.Equal(0, Application.loadedLevel);
	}

	[Theory]
	[InlineData(2, "button down")]
	[InlineData(3, "press space")]
	[InlineData(4, "press escape")]
	public void CreditsAndEndScreensGoBackToTheMenu(int level, string input)
	{
		Application.LoadLevel(level);
		Do("step 2");
		Assert.Equal(level, Application.loadedLevel);
		Do(input, "step 1");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void TheMusicIsKeptIntoTheLevelAndFadesOutInTheCredits()
	{
		EnterLevel();
		Assert.Equal(1, Find("Music").audio.volume);
		Application.LoadLevel(2);
		// 51 steps is about 1 s, at half volume, and after 103 steps the music object is gone.
		Do("step 51");
		Assert.Equal(0.5f, Find("Music").audio.volume, 0.02f);
		Do("step 52");
		Assert.True(Gone("Music"));
	}

	[Fact]
	public void TheCursorFollowsThePointerAndShowsWhenPressed()
	{
		// Pixel 200, 450 is screen fraction 0.25, 0.75, which becomes the cursor's position.
		Do("mouse 200 450", "step 1");
		Assert.False(Screen.showCursor);
		Assert.Equal(new Vector3(0.25f, 0.75f, 0), At("Cursor"));
		Assert.Equal("cursor", Find("Cursor").guiTexture.texture.name);
		Do("button down", "step 1");
		Assert.Equal("cursorPressed", Find("Cursor").guiTexture.texture.name);
	}
}
