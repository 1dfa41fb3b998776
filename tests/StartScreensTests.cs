/*
 * Covers the intro (level 0), the advert (65), the ending (64) and the text log (66) by driving
 * Host and reading the loaded level, GUI textures, texts, the captured output and the recorded
 * draws.
 */
using UnityEngine;
using Xunit;

public class StartScreensTests : HostTest
{
	[Fact]
	public void IntroShowsItsTextureThenLoadsTheMenu()
	{
		// The intro fills the 960 x 640 screen, and the menu loads between 2.9 and 3.1 s.
		Host.Start(0);
		Host.Wait(2.9f);
		Assert.Equal(new Rect(0, 0, 960, 640).ToString(), Find("Intro").guiTexture.pixelInset.ToString());
		Assert.Equal(0, Application.loadedLevel);
		Host.Wait(0.2f);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void AdvertBackButtonSavesAndLoadsTheSelector()
	{
		// Releasing the back button saves Pub as 1 at once; the overlay shows by 0.8 s, and the
		// selector loads between 1.7 and 1.9 s.
		Host.Start(65);
		Host.Press(100, 300);
		Assert.True(Playing("Back", "press"));
		Host.Release(100, 300);
		Assert.Equal(1, PlayerPrefs.GetInt("Pub"));
		Host.Wait(0.3f);
		Assert.True(Playing("Back", "disappear"));
		Assert.False(Find("Loading").guiTexture.enabled);
		Host.Wait(0.5f);
		Assert.True(Find("Loading").guiTexture.enabled);
		Host.Wait(0.9f);
		Assert.Equal(65, Application.loadedLevel);
		Host.Wait(0.2f);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void AdvertTapElsewhereOpensTheStore()
	{
		Host.Start(65);
		// A tap away from the back button opens the store address in the output, stays on the
		// advert and writes no Pub.
		Host.Tap(700, 300);
		Host.Wait(2);
		Assert.Contains("OpenURL http://store.example/", printed.ToString());
		Assert.Equal(65, Application.loadedLevel);
		Assert.False(PlayerPrefs.HasKey("Pub"));
	}

	static string Card() { return Find("Label 1").guiText().text + "/" + Find("Label 2").guiText().text; }

	[Fact]
	public void EndingRollsTheCardsThenRestarts()
	{
		// The finish clip plays by 3.5 s and the white screen shows by 14.5 s; the last card is up
		// at 118 s, and the intro loads by 121 s.
		PlayerPrefs.SetString("Language", "EN");
		Host.Start(64);
		Host.Wait(3.5f);
		Assert.True(Playing("Ending", "finish"));
		Assert.False(Look("White screen").enabled);
		Host.Wait(11);
		Assert.Equal("Game published by/Northbeam Games", Card());
		Assert.True(Look("White screen").enabled);
		Host.Wait(103.5f);
		Assert.Equal("Great singer", Find("Label 1").guiText().text);
		Assert.Equal(64, Application.loadedLevel);
		Host.Wait(3);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void EndingTapDuringTheRollRestarts()
	{
		Host.Start(64);
		Host.Wait(9);
		// A tap during the roll loads the intro within the same step.
		Host.Tap(400, 300);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Theory]
	[InlineData(1, true)]
	[InlineData(0, false)]
	public void EndingMusicComesBackWithTheGame(int music, bool playing)
	{
		// Going to the background stops the ending's music, and coming back resumes it only when
		// Music is 1.
		PlayerPrefs.SetInt("Music", music);
		Host.Start(64);
		Host.Background();
		Assert.False(Find("Ending").audio.isPlaying);
		Host.Foreground();
		Assert.Equal(playing, Find("Ending").audio.isPlaying);
	}

	[Fact]
	public void TextLogAddsEachEnteredLine()
	{
		// The entered line is drawn as a label with the field beside it; a second Return with
		// nothing typed adds no label.
		Host.Start(66);
		Host.Type("hello");
		Host.Key("Return");
		Host.Wait(0.1f);
		Assert.Contains("label ??????hello", Engine.drawn);
		Assert.Contains("field ", Engine.drawn);
		int rows = Engine.drawn.FindAll(d => d.StartsWith("label ")).Count;
		Host.Key("Return");
		Assert.Equal(rows, Engine.drawn.FindAll(d => d.StartsWith("label ")).Count);
	}
}

static class GuiTextOf
{
	/// <summary>
	/// Lets a test read a GameObject's GUIText as guiText(), in the same way as the other component
	/// accessors.
	/// </summary>
	public static GUIText guiText(this GameObject go) { return go.GetComponent<GUIText>(); }
}
