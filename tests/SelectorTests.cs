/*
 * Exercises the level-selector scene, level 2: where the camera starts and how far dragging moves
 * it, signs that load levels, lockers on finished levels, and the idle hand, bubble and crying
 * character. Watch samples one value each 1/30 s frame and keeps its changes, so an expected
 * string spells out an animation's sequence. Clip, Tile and Lockers read the playing clip, a
 * sprite sheet's tile and the lockers matched to signs by position. Level loads are seen as "level
 * N" lines in the captured output.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SelectorTests : HostTest
{
	// On screen at the start (camera at sign 1's x - 1): sign 1, sign 2 to its right, the back button.
	const float Sign1 = 506, Sign2 = 710, SignY = 320;

	static float CameraX { get { return Camera.main.transform.position.x; } }
	static float MascotX { get { return Find("Mascot").transform.position.x; } }

	/// <summary>
	/// The trailing newline keeps "level 6" from matching a "level 62" line.
	/// </summary>
	bool Loaded(int level) { return printed.ToString().Contains("level " + level + Environment.NewLine); }

	static void Done(int first, int count)
	{
		for (int i = first; i < first + count; i++)
			PlayerPrefs.SetInt("Level" + i + "Done", 1);
	}

	/// <summary>
	/// Gives the first playing state in the animation's own state order, or "" when none plays.
	/// </summary>
	static string Clip(string name)
	{
		Animation animation = Find(name).animation;
		foreach (AnimationState state in animation)
			if (animation.IsPlaying(state.name))
				return state.name;
		return "";
	}

	// The tile of a 4 x 2 sprite sheet that the renderer shows.
	static int Tile(string name)
	{
		Vector2 offset = Look(name).material.mainTextureOffset;
		// Each column adds 0.25 to x and the second row sits at y 0.5, so offset (0.75, 0.5) gives
		// 3 + 4 = tile 7.
		return (int)(offset.x * 4 + offset.y * 8);
	}

	// Runs frames and lists what `seen` gives, each change once; "" is skipped.
	static string Watch(float seconds, Func<string> seen)
	{
		var changes = new List<string>();
		// A frame count of seconds times 30, so 1.5 s samples 45 frames.
		for (int frame = 0; frame < seconds * 30; frame++)
		{
			Host.Wait(1 / 30f);
			string now = seen();
			if (now != "" && (changes.Count == 0 || changes[changes.Count - 1] != now))
				changes.Add(now);
		}
		return string.Join(", ", changes);
	}

	[Fact]
	public void ArrivingHidesTheOverlayThenTheMascotEntersAndIdles()
	{
		Host.Start(2);
		Assert.True(Find("Loading").guiTexture.enabled);
		Assert.Equal("begin, idle", Watch(1.5f, () => Clip("Mascot")));
		Assert.False(Find("Loading").guiTexture.enabled);
		Assert.True(Shown("Arrow"));
	}

	/// <summary>
	/// With LastLevel 10 and nothing done the start is -198; five done levels give -165,
	/// animatePontlevis 1 keeps -198 and animateEnd 1 gives 231. The mascot starts under the camera
	/// in each case.
	/// </summary>
	[Theory]
	[InlineData(10, 0, 0, 0, -198)]
	[InlineData(10, 0, 0, 5, -165)]
	[InlineData(10, 1, 0, 5, -198)]
	[InlineData(10, 0, 1, 5, 231)]
	public void CameraStartsLeftOfTheLastSignWithinTheLimit(int last, int pontlevis, int end, int done, float x)
	{
		PlayerPrefs.SetInt("LastLevel", last);
		PlayerPrefs.SetInt("animatePontlevis", pontlevis);
		PlayerPrefs.SetInt("animateEnd", end);
		Done(0, done);
		Host.Start(2);
		Host.Wait(0.1f);
		Assert.Equal(x, CameraX, 3);
		Assert.Equal(x, MascotX, 3);
	}

	[Fact]
	public void DragMovesTheCameraBackThenEasesOutAndTheMascotWalksThere()
	{
		Host.Start(2);
		Host.Wait(1.2f);
		float x = CameraX;
		// An 8-pixel drag to the right moves the camera 2 units left. After release it keeps
		// moving, by a first step smaller than the last step of the drag, and settles 12 units
		// left while the mascot walks there.
		Host.Press(400, 300);
		Host.Move(408, 300);
		Assert.Equal(x - 2, CameraX, 3);
		Host.Release(408, 300);
		float first = x - 2 - CameraX;
		Host.Wait(1 / 30f);
		Assert.InRange(x - 2 - first - CameraX, 0.1f, first - 0.1f);
		Assert.Equal("startMoveLeft, move, endMoveLeft, idleLeft", Watch(5, () => Clip("Mascot")));
		Assert.Equal(x - 12, CameraX, 1);
		Assert.Equal(CameraX, MascotX, 1);
	}

	/// <summary>
	/// The left end is -258 in both cases; the right end is -198 with four done levels and 231 once
	/// five open the first part.
	/// </summary>
	[Theory]
	[InlineData(4, -198)]
	[InlineData(5, 231)]
	public void DragStopsAtTheMapEnds(int done, float right)
	{
		Done(0, done);
		Host.Start(2);
		Host.Drag(0, 300, 900, 300);
		Host.Wait(3);
		Assert.Equal(-258, CameraX);
		Host.Drag(900, 300, 0, 300);
		Host.Drag(900, 300, 0, 300);
		Host.Wait(3);
		Assert.Equal(right, CameraX);
	}

	/// <summary>
	/// Sign 1 loads level 3, and the overlay comes on with its loading texture between 0.9 and 1.1
	/// s after release.
	/// </summary>
	[Fact]
	public void PickingASignPlaysItThenLoadsItsLevel()
	{
		Host.Start(2);
		Host.Wait(1.2f);
		GUITexture overlay = Find("Loading").guiTexture;
		Host.Press(Sign1, SignY);
		Assert.True(Playing("Signposts", "pancarte1"));
		Host.Release(Sign1, SignY);
		Assert.True(Playing("Mascot", "end"));
		Host.Wait(0.9f);
		Assert.False(overlay.enabled);
		Assert.False(Loaded(3));
		Host.Wait(0.2f);
		Assert.True(overlay.enabled);
		Assert.Equal("loading level", overlay.texture.name);
		Assert.True(Loaded(3));
	}

	[Fact]
	public void ReleaseOnAnotherSignLoadsNothing()
	{
		Host.Start(2);
		Host.Wait(1.2f);
		Host.Press(Sign1, SignY);
		// Releasing on a different sign from the one pressed plays no pick and leaves the mascot
		// idle.
		Host.Release(Sign2, SignY);
		Host.Wait(2);
		Assert.Equal("idle", Clip("Mascot"));
		Assert.DoesNotContain("level 3", printed.ToString());
		Assert.DoesNotContain("level 4", printed.ToString());
	}

	[Theory]
	[InlineData(58, false)]
	[InlineData(59, true)]
	public void LastSignWaitsForLevels0To58(int done, bool open)
	{
		Done(0, done);
		// With LastLevel 60 the sign at the Sign1 position is sign 60, which loads level 62 and
		// keeps a plain locker until levels 0 to 58 are done.
		PlayerPrefs.SetInt("LastLevel", 60);
		Host.Start(2);
		Host.Wait(1.2f);
		Assert.Equal(!open, Lockers().Contains("60 locker"));
		Host.Press(Sign1, SignY);
		Assert.Equal(open, Playing("Signposts", "pancarte60"));
		Host.Release(Sign1, SignY);
		Host.Wait(2);
		Assert.Equal(open, Loaded(62));
	}

	[Fact]
	public void BackButtonLoadsTheMenu()
	{
		Host.Start(2);
		Host.Wait(1.2f);
		// The back button sits at the bottom left; about 1.3 s after release the menu scene, level
		// 1, is loaded.
		Host.Press(70, 60);
		Assert.True(Playing("Back", "press"));
		Host.Release(70, 60);
		Host.Wait(0.3f);
		Assert.True(Playing("Back", "disappear"));
		Host.Wait(1);
		Assert.True(Loaded(1));
	}

	// Each locker as "sign texture", the sign being the one it stands 0.545 right of.
	static string Lockers()
	{
		var found = new List<string>();
		// The name test sits in the loop condition, so only renderers named Locker are compared
		// with signs 1 to 60.
		foreach (Renderer locker in UnityEngine.Object.FindObjectsOfType(typeof(Renderer)))
			for (int id = 1; id <= 60 && locker.name.StartsWith("Locker"); id++)
				if (Mathf.Abs(Find("Sign " + id).transform.position.x + 0.545f - locker.transform.position.x) < 0.01f)
					found.Add(id + " " + locker.material.GetTexture("_MainTex").name);
		return string.Join(", ", found);
	}

	[Fact]
	public void DoneLevelsGetAValidatedLockerAndTheArrowGoes()
	{
		// Levels 0 and 3 done give validated lockers on signs 1 and 4; sign 60 keeps its plain
		// locker, and the arrow is gone.
		PlayerPrefs.SetInt("Level0Done", 1);
		PlayerPrefs.SetInt("Level3Done", 1);
		Host.Start(2);
		Host.Wait(0.1f);
		Assert.Equal("60 locker, 1 validated, 4 validated", Lockers());
		Assert.Null(Find("Arrow"));
	}

	/// <summary>
	/// The drawbridge closes only when five levels are done and animatePontlevis is 1.
	/// </summary>
	[Theory]
	[InlineData(5, 1, true)]
	[InlineData(4, 1, false)]
	[InlineData(5, 0, false)]
	public void DrawbridgeClosesWhenTheFirstPartOpens(int done, int pontlevis, bool closes)
	{
		Done(0, done);
		PlayerPrefs.SetInt("animatePontlevis", pontlevis);
		Host.Start(2);
		Host.Wait(0.1f);
		Assert.Equal(closes, Playing("Drawbridge", "close"));
	}

	[Fact]
	public void IdleHintPlaysItsSheetThereAndBackThenStartsOver()
	{
		Host.Start(2);
		// The hand appears after about 3 s without input, pushes through tiles 0 to 7, drags,
		// unleashes back to 0 and fades. A tap hides it and restarts the wait, so it is still
		// hidden 2.9 s later and back by 3.1 s.
		Host.Wait(2.9f);
		Assert.Equal("hidden, appear 0 fading, push 0, push 1, push 2, push 3, push 4, push 5, push 6, push 7, drag 7, "
			+ "unleash 7, unleash 6, unleash 5, unleash 4, unleash 3, unleash 2, unleash 1, unleash 0, disappear 0, disappear 0 fading, hidden",
			Watch(4.5f, () => !Shown("Hand") ? "hidden" : Clip("Hand") == "" ? "" : Clip("Hand") + " " + Tile("Hand") + (Alpha("Hand") < 1 ? " fading" : "")));
		Host.Wait(3);
		Assert.True(Shown("Hand"));
		Host.Tap(480, 600);
		Assert.False(Shown("Hand"));
		Host.Wait(2.9f);
		Assert.False(Shown("Hand"));
		Host.Wait(0.2f);
		Assert.True(Shown("Hand"));
	}

	[Fact]
	public void BubblePlaysOnceAtTheLimitUntilTheCameraLeavesIt()
	{
		PlayerPrefs.SetInt("LastLevel", 10);
		// With LastLevel 10 the camera starts at the right limit, where the bubble plays tiles 0
		// to 7 once beside the mascot. The short drag takes the camera off the limit and the long
		// one returns it, which lets the bubble play again.
		Func<string> bubble = () => Shown("Bubble") ? "" + Tile("Bubble") : "hidden";
		Host.Start(2);
		Assert.Equal("hidden, 0, 1, 2, 3, 4, 5, 6, 7, hidden", Watch(6, bubble));
		Assert.Equal((Find("Mascot").transform.position + new Vector3(0.9f, 2.17f, -0.7f)).ToString(), Find("Bubble").transform.position.ToString());
		Host.Drag(400, 300, 408, 300);
		Host.Drag(400, 300, 100, 300);
		Assert.Equal("hidden, 0, 1, 2, 3, 4, 5, 6, 7, hidden", Watch(8, bubble));
	}

	[Fact]
	public void CryingCharacterCriesWhileTheMascotIsNear()
	{
		// A 180-pixel drag brings the mascot near the character, who cries with tears; moving away
		// goes to idle and coming back starts crying again.
		Func<string> mood = () => Clip("Crying character") + (Shown("Tears") ? " in tears" : "");
		Host.Start(2);
		Host.Wait(1.2f);
		Assert.Null(Find("Basket"));
		Host.Drag(300, 300, 480, 300);
		Assert.Equal("cry in tears", Watch(4, mood));
		Host.Drag(480, 300, 300, 300);
		Assert.Equal("cry in tears, cryToIdle, idle", Watch(4, mood));
		Host.Drag(300, 300, 480, 300);
		Assert.Equal("idle, idleToCry in tears, cry in tears", Watch(4, mood));
	}

	[Fact]
	public void CryingCharacterDancesOnceTheLastLevelIsDone()
	{
		// With level 59 done the character stands at a fixed spot and dances with the basket,
		// without tears.
		PlayerPrefs.SetInt("Level59Done", 1);
		Host.Start(2);
		Host.Drag(300, 300, 480, 300);
		Host.Wait(4);
		Assert.Equal("(-260.5, 1.0, 5.0)", Find("Crying character").transform.position.ToString());
		Assert.Equal("dance", Clip("Crying character"));
		Assert.True(Shown("Basket"));
		Assert.False(Shown("Tears"));
	}
}
