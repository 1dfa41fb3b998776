/*
 * Plays scenes 3 and 61 through the host and checks each hazard and moving prop: the enemy, the
 * jump and wood zones, the windmill, the bounce pad, the platforms, the crow, the landing sound
 * and the evil sushi. The helpers come from LevelTests. Begin starts a scene and taps past its
 * start, and SteerTo moves the pointer until the player arrives or a condition holds. State and
 * Player read the player's status and transform. The loops wait a thirtieth of a second per pass,
 * so a frame count divided by 30 gives seconds.
 */
using UnityEngine;
using Xunit;
using static LevelTests;


public class HazardTests : HostTest
{
	[Fact]
	public void EnemyKnocksThePlayerBackToADeathThenTheLevelResets()
	{
		// FX 1 lets the sound checks pass; BulbaPlusSoundsEachLanding shows that with 0 no landing
		// sound plays.
		PlayerPrefs.SetInt("FX", 1);
		Begin(3);
		SteerTo(-6, 4, () => State == 4);
		Assert.True(Shown("Bang") && Find("Bang particles").particleEmitter.particleCount > 0);
		Assert.StartsWith("wood jump", Find("Player").audio.clip.name);
		float x = Player.position.x;
		bool deathClips = false;
		int emitting = 0;
		// The loop runs at most 90 frames, 3 seconds, and only while the state stays 4, so
		// emitting > 5 needs at least 6 emitting frames before the state changes.
		for (int i = 0; i < 90 && State == 4; i++)
		{
			Host.Wait(1 / 30f);
			deathClips |= Playing("Player", "death1") || Playing("Player", "death3");
			emitting += Find("Bang particles").particleEmitter.emit ? 1 : 0;
		}
		Assert.True(deathClips);
		Assert.True(emitting > 5);
		// The player must end more than 2 units along +x from where the state first read 4.
		Assert.True(Player.position.x > x + 2);
		Assert.Equal(5, State);
		Assert.True(Playing("Bulba effect", "mort"));
		Host.Wait(1.2f);
		Assert.Equal(2, State);
		Assert.True(Shown("Start message 1"));
	}

	static bool PlayingAny(string name, params string[] clips)
	{
		foreach (string clip in clips)
			if (Playing(name, clip))
				return true;
		return false;
	}

	[Fact]
	public void JumpZoneGivesSaltosUntilThePlayerLeaves()
	{
		Begin(3);
		// Without a condition, SteerTo stops within 0.3 units of (6, 4) and re-centres the
		// pointer, which leaves the player bouncing in the zone for the 60 frames that follow.
		SteerTo(6, 4);
		bool saltos = false;
		float highest = 0;
		for (int i = 0; i < 60; i++)
		{
			Host.Wait(1 / 30f);
			saltos |= PlayingAny("Player", "salto11", "salto12", "salto13", "salto14");
			highest = System.Math.Max(highest, Player.position.y);
		}
		Assert.True(saltos);
		Assert.True(highest > 5);
		SteerTo(0, 4);
		Host.Wait(2);
		Assert.Equal(1, State);
		Assert.True(Player.position.y < 3.2f);
	}

	[Fact]
	public void WoodZoneBouncesSoundOfWood()
	{
		PlayerPrefs.SetInt("FX", 1);
		Begin(3);
		SteerTo(6, 12);
		Host.Wait(1.2f);
		Assert.StartsWith("wood jump", Find("Player").audio.clip.name);
		SteerTo(2, 12);
		Host.Wait(1.2f);
		Assert.StartsWith("jump", Find("Player").audio.clip.name);
	}

	[Fact]
	public void WindmillBlowsThePlayerAwayThenItBouncesAgain()
	{
		PlayerPrefs.SetInt("FX", 1);
		Begin(3);
		SteerTo(-6, 20, () => State == 7);
		Assert.True(PlayingAny("Player", "rollvg", "rollvd"));
		Assert.True(Find("Player").audio.isPlaying && Find("Player").audio.clip.name == "wind");
		Assert.True(Find("Wind").particleEmitter.emit);
		Assert.True(Find("Windmill").animation["spin"].speed > 1);
		float x = Player.position.x;
		for (int i = 0; i < 60 && State == 7; i++)
			Host.Wait(1 / 30f);
		Assert.Equal(8, State);
		Assert.True(Player.position.x > x + 3);
		Host.Wait(1.5f);
		Assert.Equal(1, State);
	}

	[Fact]
	public void BouncePadGivesABigJumpWithItsEffects()
	{
		Begin(3);
		// Either state 13 or state 12 ends the steering, so the jump clip and the three effects
		// are checked on the first frame of either.
		SteerTo(6, 20, () => State == 13 || State == 12);
		Assert.True(Playing("Bounce pad", "jump"));
		Assert.True(Speed.Instance.IsActive && Speed2.Instance.IsActive && BlueFilter.Instance.IsActive);
		// A pointer 60 pixels left of centre is a quarter unit in SteerTo's scale, a light steer
		// held through the jump until the pointer goes back to 480.
		Host.Move(420, 320);
		float highest = 0;
		for (int i = 0; i < 90 && State != 1; i++)
		{
			Host.Wait(1 / 30f);
			highest = System.Math.Max(highest, Player.position.y);
			Assert.True(State == 13 || PlayingAny("Player", "rollav", "rollar") || State == 1);
		}
		Host.Move(480, 320);
		Assert.True(highest > 8);
		Assert.True(Find("Super jump orange").particleEmitter.particleCount > 0 && Find("Super jump yellow").particleEmitter.particleCount > 0);
		foreach (string effect in new[] { "Speed", "Speed 2", "Blue filter" })
		{
			Assert.True(Shown(effect));
			Assert.True(Alpha(effect) > 0);
		}
		Host.Wait(3);
		Assert.False(Shown("Speed") || Shown("Speed 2") || Shown("Blue filter"));
	}

	// Waypoints the moving platform stands on, in order, over the next seconds.
	static string Stops(float seconds)
	{
		string stops = "";
		string last = null;
		// Each frame compares the printed forms of the platform's and each waypoint's positions,
		// so a stop counts when both print alike. last keeps one arrival from being written once
		// per frame spent there, while a return to the same waypoint after another one counts
		// again. 12 seconds are 360 frames, and with no stop the result is empty.
		for (int frame = 0; frame < seconds * 30; frame++)
		{
			for (int i = 1; i <= 3; i++)
				if (Find("Moving platform").transform.position.ToString() == Find("Waypoint " + i).transform.position.ToString() && last != "" + i)
					stops += (last = "" + i) + " ";
			Host.Wait(1 / 30f);
		}
		return stops.Trim();
	}

	/// <summary>
	/// The rows expect looping to go from waypoint 3 back to 1, no looping to come back through 2,
	/// and playOnce to stop at 3 whatever looping holds.
	/// </summary>
	[Theory]
	[InlineData(true, false, "1 2 3 1 2")]
	[InlineData(false, false, "1 2 3 2 1")]
	[InlineData(true, true, "1 2 3")]
	[InlineData(false, true, "1 2 3")]
	public void MovingPlatformFollowsItsWaypoints(bool looping, bool once, string stops)
	{
		Begin(3);
		var platform = Find("Moving platform").GetComponent<PlateformMovement>();
		platform.isLooping = looping;
		platform.playOnce = once;
		Assert.Equal(stops, Stops(12));
	}

	[Fact]
	public void PlatformsWaitingForContactStartWhenThePlayerLands()
	{
		Begin(3);
		// With startOnContact the platform stays at waypoint 1 for 3 seconds. Steering via (2, 25)
		// to (6, 27) brings the player onto it, after which the next 4 seconds must begin with 1
		// then 2.
		Find("Moving platform").GetComponent<PlateformMovement>().startOnContact = true;
		Assert.Equal("1", Stops(3));
		SteerTo(2, 25);
		SteerTo(6, 27);
		Assert.StartsWith("1 2", Stops(4));
	}

	[Fact]
	public void TurningPlatformOrbitsItsCentreExceptWhilePaused()
	{
		// The scene starts without Begin's tap. After 3 seconds the platform must be 1.5 units
		// from (-9, 0, 33) at 60 degrees, with -z as the second axis of the angle, and still
		// unrotated. The later tap and Escape pause it.
		Host.Start(3);
		Host.Wait(3);
		Transform platform = Find("Turning platform").transform;
		Vector3 offset = platform.position - new Vector3(-9, 0, 33);
		Assert.Equal(1.5f, offset.magnitude, 3);
		Assert.Equal(60, System.Math.Atan2(-offset.z, offset.x) * 180 / System.Math.PI, 0);
		Assert.Equal(Quaternion.identity.ToString(), platform.rotation.ToString());
		Host.Wait(1);
		Host.Tap(480, 320);
		Host.Wait(0.6f);
		Host.Key("Escape");
		Vector3 paused = platform.position;
		Host.Wait(1);
		Assert.Equal(paused.ToString(), platform.position.ToString());
	}

	[Fact]
	public void FallingPlatformGivesWayThenComesBackOnReset()
	{
		PlayerPrefs.SetInt("FX", 1);
		Begin(3);
		var falling = Find("Falling platform");
		SteerTo(0, 24);
		SteerTo(-6, 28, () => falling.collider.isTrigger);
		Assert.True(Playing("Falling platform", "fall"));
		Assert.Equal(LayerMask.NameToLayer("Extra"), falling.layer);
		Host.Wait(1.2f);
		Assert.StartsWith("falling wood", Find("Player").audio.clip.name);
		Assert.True(Player.position.y < 1);
		Host.Key("Escape");
		Host.Wait(1);
		Host.Tap(480, RetryY);
		Host.Wait(1.5f);
		Assert.False(falling.collider.isTrigger);
		Assert.Equal(LayerMask.NameToLayer("Ground"), falling.layer);
	}

	[Fact]
	public void CrowFliesAwayWhenThePlayerComes()
	{
		// The crow must be standing at first and take off while the player's x is still above
		// -6.6, short of the -8 target.
		Begin(3);
		Assert.True(Playing("Crow", "stand"));
		SteerTo(-8, 12, () => Playing("Crow", "flyAway"));
		Assert.True(Player.position.x > -6.6f);
	}

	[Theory]
	[InlineData(1, true)]
	[InlineData(0, false)]
	public void BulbaPlusSoundsEachLanding(int fx, bool heard)
	{
		PlayerPrefs.SetInt("FX", fx);
		Begin(3);
		int landings = 0;
		bool was = false;
		// Over 75 frames, 2.5 seconds, this counts each frame where the sound plays after a silent
		// frame; FX 1 must give two such starts and FX 0 none.
		for (int i = 0; i < 75; i++)
		{
			Host.Wait(1 / 30f);
			bool playing = Find("Bulba plus").audio.isPlaying;
			landings += playing && !was ? 1 : 0;
			was = playing;
		}
		Assert.Equal(heard ? 2 : 0, landings);
	}

	[Fact]
	public void EvilSushiFliesOnThenItsKnockOutEndsScene61()
	{
		PlayerPrefs.SetInt("FX", 1);
		Begin(61);
		Transform sushi = Find("Evil sushi").transform;
		Assert.Equal(new Vector3(0, 1, 34).ToString(), sushi.position.ToString());
		SteerTo(0, 30, () => Shown("Crow bubble"));
		Assert.StartsWith("croak", Find("Crow bubble").audio.clip.name);
		Assert.True(Find("Crow bubble").audio.isPlaying);
		Assert.True(sushi.forward.z < -0.9f);
		SteerTo(0, 32, () => sushi.position.x < -0.1f);
		Host.Wait(1.6f);
		Assert.Equal(new Vector3(-5, 1, 34).ToString(), sushi.position.ToString());
		SteerTo(() => sushi.position, () => Find("Player").GetComponent<ControllerManager>().willEnd);
		Assert.Equal(new Vector3(5, 1, 34).ToString(), sushi.position.ToString());
		Assert.True(Find("Final particles").particleEmitter.particleCount == 15);
		Assert.True(Playing("Player", "final") && Playing("Evil sushi", "ko"));
		Host.Wait(2);
		Assert.Equal(6, State);
		// Scene 61 raises Level58Done, matching the Level(level - 3)Done rule used in LevelTests,
		// and 4 seconds later scene 64 must be loaded.
		Assert.Equal(1, PlayerPrefs.GetInt("Level58Done"));
		Host.Wait(4);
		Assert.Equal(64, Application.loadedLevel);
	}
}
