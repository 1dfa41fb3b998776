/*
 * Holds the level-driving helpers shared with HazardTests and checks start messages, pointer
 * steering, bouncing, items, level completion with its save flags and next scene, water and the
 * pause menu. The pointer is neutral at (480, 320). SteerTo sends offsets of 240 pixels per world
 * unit in x and 160 in z. Each helper ends by moving the pointer back there, so the next step
 * starts with no steering. Scene numbers go to Host.Start and are read back from
 * Application.loadedLevel.
 */
using UnityEngine;
using Xunit;

public class LevelTests : HostTest
{
	// Screen places of the HUD buttons on the level camera.
	internal const float NextX = 776, NextY = 98, ResumeY = 431, RetryY = 320, QuitY = 209;

	/// <summary>
	/// Waits 1 second, taps the centre and waits 0.6 seconds, so tests continue 1.6 seconds into
	/// the scene.
	/// </summary>
	internal static void Begin(int level)
	{
		Host.Start(level);
		Host.Wait(1);
		Host.Tap(480, 320);
		Host.Wait(0.6f);
	}

	internal static Transform Player { get { return Find("Player").transform; } }
	internal static int State { get { return PlayerStatus.Instance.State; } }

	// Steers toward (x, z) on the ground, slowing near it, until there or until the condition holds.
	internal static void SteerTo(float x, float z, System.Func<bool> until = null)
	{
		SteerTo(() => new Vector3(x, 0, z), until);
	}

	internal static void SteerTo(System.Func<Vector3> target, System.Func<bool> until = null)
	{
		// At most 240 pointer moves. target is read afresh on each pass, so a moving target is
		// followed, and when a condition is given, reaching the target does not end the loop.
		for (int frame = 0; frame < 240 && (until == null || !until()); frame++)
		{
			float dx = target().x - Player.position.x, dz = target().z - Player.position.z;
			float distance = (float)System.Math.Sqrt(dx * dx + dz * dz);
			if (until == null && distance < 0.3f)
				break;
			// Caps the offset at 2 units: 8 units away, reach is 0.25, so dx = 8 becomes 2 and the
			// pointer goes 480 pixels right, to 960.
			float reach = System.Math.Min(distance, 2) / distance;
			Host.Move(480 + dx * reach * 240, 320 + dz * reach * 160);
		}
		Host.Move(480, 320);
	}

	internal static void Collect()
	{
		// 480, 640 is 2 units along +z in SteerTo's scale, held for up to 300 frames, 10 seconds,
		// until the state reads 6.
		Host.Move(480, 640);
		for (int i = 0; i < 300 && State != 6; i++)
			Host.Wait(1 / 30f);
		Host.Move(480, 320);
	}

	[Fact]
	public void StartMessagesShowTheLevelThenATapStarts()
	{
		PlayerPrefs.SetInt("FX", 1);
		Host.Start(25);
		Host.Wait(0.2f);
		Assert.True(Shown("Start message 1") && Shown("Ready message"));
		Assert.Equal(0.2f, Look("Start message 2").material.mainTextureOffset.x, 3);
		Assert.Equal(2.3f, Look("Start message 3").material.mainTextureOffset.x, 3);
		Assert.True(Find("Start particles").particleEmitter.emit);
		Assert.True(Playing("Jump effect", "begin"));
		Host.Wait(1.5f);
		Assert.True(Alpha("Ready message") < 1);
		Host.Tap(100, 100);
		Host.Wait(0.6f);
		Assert.False(Shown("Start message 1") || Shown("Ready message"));
		Assert.False(Screen.showCursor);
		Assert.True(Find("Level").audio.isPlaying);
		Assert.Equal(1, State);
	}

	/// <summary>
	/// 48, 168 and 480 pixels right of centre are 0.2, 0.7 and 2 units in SteerTo's scale, and they
	/// must give 1, 5 and 8 units of x per second, to one decimal.
	/// </summary>
	[Theory]
	[InlineData(528, 1)]
	[InlineData(648, 5)]
	[InlineData(960, 8)]
	public void PointerSteersAlongTheResponseCurve(float pointerX, float speed)
	{
		Begin(3);
		Host.Move(pointerX, 320);
		float x = Player.position.x;
		Host.Wait(1);
		Assert.Equal(speed, Player.position.x - x, 1);
	}

	[Fact]
	public void PlayerBouncesWithCameraShadowAndCursorFollowing()
	{
		Begin(3);
		Host.Move(600, 320);
		float highest = 0, lowest = 10;
		for (int i = 0; i < 60; i++)
		{
			Host.Wait(1 / 30f);
			float height = Player.position.y;
			highest = System.Math.Max(highest, height);
			lowest = System.Math.Min(lowest, height);
			// The shadow shrinks linearly with height: at 2.5 units its scale is Lerp(1, 0, 0.25)
			// = 0.75.
			Assert.Equal(Mathf.Lerp(1, 0, height / 10), Find("Shadow").transform.localScale.x, 2);
		}
		Assert.True(highest > 2.5f && lowest < 0.1f);
		Assert.Equal(Player.position.x, Camera.main.transform.position.x, 3);
		// A pointer 120 pixels right of centre gives the cursor a local x of 0.5, which is 120 /
		// 240 as in SteerTo's scale.
		Assert.Equal(0.5f, Find("cursor(Clone)").transform.localPosition.x, 3);
	}

	[Fact]
	public void ItemsCountAndTheLastEndsTheLevel()
	{
		PlayerPrefs.SetInt("FX", 1);
		Begin(5);
		Host.Move(480, 640);
		Host.Wait(1.2f);
		Assert.False(Shown("Item 1"));
		Assert.True(Find("Item 1").audio.isPlaying);
		Assert.Contains(Engine.drawn, d => d.StartsWith("texture score 1 "));
		Collect();
		Assert.True(Playing("Player", "end"));
		Assert.Equal("level end", Find("Player").audio.clip.name);
		// Scene 5 raises Level2Done, the flag of the scene number minus 3.
		Assert.Equal(1, PlayerPrefs.GetInt("Level2Done"));
		Host.Wait(1);
		Assert.True(Shown("End message 1") && Find("End particles").particleEmitter.emit);
		Assert.Equal(0.3f, Look("End message 5").material.mainTextureOffset.x, 3);
		Host.Tap(NextX, NextY);
		Host.Wait(1);
		Assert.Equal(6, Application.loadedLevel);
	}

	// Levels 1-5 are scenes 3-7 (Level0Done..Level4Done). The level that completes levels 1-5 or
	// levels 1-59 raises its flag and goes back to the map, as do scene 7 while levels 1-5 are
	// not all done and scene 32; from scene 61 on the ending follows.
	[Theory]
	[InlineData(7, 0, false, 0, 0, 2)]
	[InlineData(7, 5, false, 1, 0, 2)]
	[InlineData(7, 5, true, 0, 0, 8)]
	[InlineData(5, 5, false, 1, 0, 2)]
	[InlineData(10, 5, false, 0, 0, 11)]
	[InlineData(32, 5, false, 0, 0, 2)]
	[InlineData(60, 59, false, 0, 1, 2)]
	[InlineData(60, 59, true, 0, 0, 61)]
	[InlineData(62, 5, false, 0, 0, 64)]
	public void CompletingALevelSetsFlagsAndPicksTheNextScene(int level, int levelsDone, bool ownDone, int pontlevis, int end, int next)
	{
		for (int i = 0; i < levelsDone; i++)
			PlayerPrefs.SetInt("Level" + i + "Done", 1);
		// The level's own flag is written after the loop and overrides it. For scene 5 with five
		// levels done but ownDone false, Level2Done is 0, so finishing it completes levels 1-5 and
		// sets animatePontlevis.
		PlayerPrefs.SetInt("Level" + (level - 3) + "Done", ownDone ? 1 : 0);
		Begin(level);
		Collect();
		Assert.Equal(pontlevis, PlayerPrefs.GetInt("animatePontlevis"));
		Assert.Equal(end, PlayerPrefs.GetInt("animateEnd"));
		Host.Wait(1);
		Host.Tap(NextX, NextY);
		Host.Wait(1);
		Assert.Equal(next, Application.loadedLevel);
	}

	/// <summary>
	/// A full right steer, 960 being 2 units in SteerTo's scale, held for up to 150 frames until
	/// the state reads 3.
	/// </summary>
	internal static void IntoTheWater()
	{
		Host.Move(960, 320);
		for (int i = 0; i < 150 && State != 3; i++)
			Host.Wait(1 / 30f);
		Host.Move(480, 320);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void WaterSplashesThenTheLevelResets(bool tap)
	{
		PlayerPrefs.SetInt("FX", 1);
		Begin(4);
		// One item is taken first, so the reset can be seen to put it back and set the count to
		// zero.
		Host.Move(480, 640);
		Host.Wait(1.2f);
		Assert.Equal(1, PlayerStatus.Instance.ItemCount);
		IntoTheWater();
		Host.Wait(0.1f);
		Assert.True(Shown("Splash") && Shown("Plouf") && Shown("Plouf plus"));
		Assert.True(Find("Splash").audio.isPlaying);
		// Tapping and waiting 1.4 seconds must both end the splash in the same reset.
		if (tap)
			Host.Tap(480, 320);
		else
			Host.Wait(1.4f);
		Host.Wait(0.1f);
		Assert.Equal(2, State);
		Assert.Equal(Vector3.zero.ToString(), Player.position.ToString());
		Assert.Equal(new Vector3(0, 5, -10).ToString(), Camera.main.transform.position.ToString());
		Assert.True(Shown("Item 1"));
		Assert.Equal(0, PlayerStatus.Instance.ItemCount);
		Host.Wait(1);
		Assert.True(Shown("Start message 1"));
		Host.Tap(480, 320);
		Host.Wait(0.6f);
		Assert.Equal(1, State);
	}

	[Fact]
	public void PauseMenuFreezesResumesRetriesAndQuits()
	{
		Begin(3);
		Host.Key("Escape");
		Assert.True(Find("Pause background").guiTexture.enabled);
		Assert.True(Playing("Resume button", "appear") && Shown("Pause message 3"));
		Vector3 frozen = Player.position;
		Host.Wait(1);
		// A second after pausing, either a later button is still appearing or the quit button's
		// animation has stopped, and the player has not moved.
		Assert.True(Playing("Retry button", "appear") || Playing("Quit button", "appear") || !Find("Quit button").animation.isPlaying);
		Assert.Equal(frozen.ToString(), Player.position.ToString());
		Host.Tap(480, ResumeY);
		Host.Wait(1.5f);
		Assert.False(Find("Pause background").guiTexture.enabled);
		Assert.NotEqual(frozen.ToString(), Player.position.ToString());

		Host.Key("Escape");
		Host.Wait(1);
		Host.Tap(480, RetryY);
		Host.Wait(1.5f);
		Assert.Equal(2, State);
		Assert.True(Shown("Start message 1"));

		Host.Wait(1);
		Host.Tap(480, 320);
		Host.Wait(0.6f);
		Host.Key("Escape");
		Host.Wait(1);
		Host.Tap(480, QuitY);
		Host.Wait(1.5f);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void EscapeIsIgnoredWhileTheSplashShows()
	{
		Begin(3);
		IntoTheWater();
		Host.Key("Escape");
		Assert.False(Find("Pause background").guiTexture.enabled);
	}
}
