using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The sprite sheets and the glow behind the player's start in every level: they run from the
// scene's first frame, while the start messages show.
public class SpriteSheetTests : HostTest
{
	// Each frame from the level's start: the renderer's texture offset, and its alpha (-1 while hidden).
	// The sheet's settings may be changed before its first frame.
	static List<(Vector2 offset, double alpha)> Sample(string name, float seconds, Action<dynamic> setUp = null)
	{
		Host.Start(3);
		setUp?.Invoke(Find(name).GetComponent<MonoBehaviour>());
		var seen = new List<(Vector2, double)>();
		for (int frame = (int)Math.Round(seconds * 30); frame > 0; frame--)
		{
			Host.Wait(1 / 30f);
			Renderer r = Look(name);
			seen.Add((r.material.mainTextureOffset, r.enabled ? Math.Round(r.material.GetColor("_Color").a, 2) : -1));
		}
		return seen;
	}

	// The values in order, each with the number of frames it lasted.
	static List<(T value, int frames)> Runs<T>(IEnumerable<T> values)
	{
		var runs = new List<(T value, int frames)>();
		foreach (T value in values)
		{
			if (runs.Count > 0 && runs[runs.Count - 1].value.Equals(value))
				runs[runs.Count - 1] = (value, runs[runs.Count - 1].frames + 1);
			else
				runs.Add((value, 1));
		}
		return runs;
	}

	// The tiles of a 4-column sheet in playing order, given the offset y of each row.
	static Vector2[] Tiles(params float[] rowY)
	{
		return Enumerable.Range(0, rowY.Length * 4).Select(i => new Vector2(i % 4 * 0.25f, rowY[i / 4])).ToArray();
	}

	// Forward through the tiles and back to the first, the given number of times.
	static IEnumerable<Vector2> BackAndForth(Vector2[] tiles, int cycles)
	{
		IEnumerable<Vector2> cycle = tiles.Concat(tiles.Reverse().Skip(1));
		IEnumerable<Vector2> path = cycle;
		for (int i = 1; i < cycles; i++)
			path = path.Concat(cycle.Skip(1));
		return path;
	}

	[Fact]
	public void SparkleHoldsFadesPlaysThereAndBackTwiceThenEndsTransparent()
	{
		var seen = Sample("Sparkle", 7);
		var tiles = Runs(seen.Select(s => s.offset));
		Assert.Equal(BackAndForth(Tiles(0.75f, 0.5f, 0.25f, 0), 2), tiles.Select(t => t.value));
		// The first frame is held 0.5 s; the last one shows for its own frame, then 0.5 s more.
		Assert.Equal(15, tiles[0].frames);
		Assert.Equal(17, tiles[15].frames);
		// Fade in over the first hold; the last hold starts faded and fades in again; the first hold
		// on the way back fades out. The second cycle fades in from transparent again and ends at alpha 0.
		Assert.Equal(new[] { 0, 0.17, 0.33, 0.5, 0.67, 0.83, 0.29, 0.46, 0.63, 0.79, 0.96, 0.9, 0.73, 0.56, 0.4, 0.23,
			0, 0.17, 0.33, 0.5, 0.67, 0.83, 0.23, 0.4, 0.56, 0.73, 0.9, 0.96, 0.79, 0.62, 0.46, 0.29, 0 }, Runs(seen.Select(s => s.alpha)).Select(a => a.value));
	}

	[Fact]
	public void FireflyFadesInPlaysHoldsAndFadesOutTwice()
	{
		var seen = Sample("Firefly", 3);
		var tiles = Runs(seen.Select(s => s.offset));
		Vector2[] pass = Tiles(0.75f, 0.5f, 0.25f, 0);
		Assert.Equal(pass.Concat(pass), tiles.Select(t => t.value));
		Assert.Equal(10, tiles[15].frames);
		var cycle = new[] { 0, 0.17, 0.33, 0.5, 0.67, 0.83, 0.85, 0.69, 0.52, 0.35, 0.19, 0.02, 0 };
		Assert.Equal(cycle.Concat(cycle.Skip(1)), Runs(seen.Select(s => s.alpha)).Select(a => a.value));
	}

	[Fact]
	public void TorchPlaysThereAndBackThreeTimesThenHides()
	{
		var seen = Sample("Torch", 8);
		// Its first frame shows before it sets a tile.
		var tiles = Runs(seen.Skip(1).Select(s => s.offset));
		Assert.Equal(BackAndForth(Tiles(0.75f, 0.5f, 0.25f, 0), 3), tiles.Select(t => t.value));
		Assert.Equal(8, tiles[0].frames);
		Assert.Equal(11, tiles[15].frames);
		Assert.Equal(new[] { 1.0, -1 }, Runs(seen.Select(s => s.alpha)).Select(a => a.value));
	}

	[Theory]
	[InlineData("Sparkle")]
	[InlineData("Firefly")]
	[InlineData("Torch")]
	public void SheetsOfTwoRowsStartAtTheTopLeftTileAndPlayInOrder(string name)
	{
		var seen = Sample(name, 1.5f, sheet => sheet.uvAnimationTileY = 2);
		// The torch's first frame shows before it sets a tile.
		Assert.Equal(Tiles(0.5f, 0), Runs(seen.Skip(name == "Torch" ? 1 : 0).Select(s => s.offset)).Select(t => t.value).Take(8));
	}

	[Theory]
	[InlineData("Sparkle")]
	[InlineData("Firefly")]
	[InlineData("Torch")]
	public void PlayingBackWithoutAFirstFrameHoldCountsEachCycleOnce(string name)
	{
		var seen = Sample(name, 6, sheet =>
		{
			if (name == "Torch")
				sheet.clampFirstFrame = false;
			else
				sheet.clampFirstFrame = 0f;
			sheet.reverse = true;
			sheet.loopCount = 2;
		});
		Assert.Equal(2, Runs(seen.Select(s => s.offset)).Count(t => t.value.Equals(new Vector2(0.75f, 0))));
	}

	[Fact]
	public void LastFrameHoldFadesOutOverTheEndingFade()
	{
		var seen = Sample("Sparkle", 2, sheet =>
		{
			sheet.reverse = false;
			sheet.fadeEnding = 0.4f;
		});
		// The last tile's hold ends with its alpha falling each frame down to 0.
		var last = new Vector2(0.75f, 0);
		var held = seen.SkipWhile(s => !s.offset.Equals(last)).TakeWhile(s => s.offset.Equals(last)).Select(s => s.alpha).ToList();
		var fade = held.Take(held.IndexOf(0) + 1).TakeLast(9).ToList();
		Assert.Equal(9, fade.Count);
		for (int i = 1; i < fade.Count; i++)
			Assert.True(fade[i] < fade[i - 1]);
	}

	[Fact]
	public void GlowWaitsFadesInLivesFadesOutAndStartsAgain()
	{
		var alphas = Runs(Sample("Glow", 6.1f).Select(s => s.alpha));
		var fadeIn = Enumerable.Range(0, 31).Select(i => Math.Round(i / 30.0, 2));
		var expected = new[] { -1.0 }.Concat(fadeIn).Concat(fadeIn.Reverse().Skip(1)).Append(-1).Concat(fadeIn.Take(3));
		Assert.Equal(expected, alphas.Select(a => a.value));
		Assert.Equal(30, alphas[0].frames);
		Assert.Equal(61, alphas[31].frames);
	}
}
