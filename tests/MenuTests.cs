/*
 * Drives the menu scene, level 1, through the Host harness with simulated taps, presses, releases
 * and waits, then checks animation clips, alphas, sounds, texture rows and saved preferences. Each
 * test starts the scene itself, and the waits between steps decide which part of an animation a
 * check lands on. ToMainMenu and Choose carry a test from the title to a chosen screen, while
 * Heard, Row and Page read back what plays and what shows. Preferences set before Host.Start act
 * as an existing save; those read afterwards show what the scene wrote or changed.
 */
using UnityEngine;
using Xunit;

public class MenuTests : HostTest
{
	// Where the buttons show on screen (see the menu's builder in host/Scenes.cs).
	const float Column = 700, PlayY = 486, HelpY = 375, OptionsY = 265, CreditsY = 154;
	/// <summary>
	/// Bottom row used by the help pages' left and right buttons, the options' back button and the
	/// credits' exit tap.
	/// </summary>
	const float BackX = 92, NextX = 868, NaviY = 71;

	/// <summary>
	/// The 3 s after the tap cover the title leaving and the buttons' staggered appearance, which
	/// the first test traces as ending about 1.4 s after the tap.
	/// </summary>
	static void ToMainMenu()
	{
		Host.Start(1);
		Host.Wait(2.5f);
		Host.Tap(480, 320);
		Host.Wait(3);
	}

	// Presses and releases a menu button, which plays its press, then waits for its screen.
	static void Choose(float y, string button)
	{
		Host.Press(Column, y);
		Assert.True(Playing(button, "press"));
		Host.Release(Column, y);
		// Whichever button is chosen, the Play button's disappear is checked, showing that the
		// whole menu leaves.
		Assert.True(Playing("Play", "disappear"));
		Host.Wait(2.5f);
	}

	/// <summary>
	/// A silent source gives "", so comparing with "" checks that nothing plays.
	/// </summary>
	static string Heard(string name)
	{
		AudioSource source = Find(name).audio;
		return source.isPlaying ? source.clip.name : "";
	}

	/// <summary>
	/// The vertical texture offset picks a row of a sprite sheet: a help caption, or a music or
	/// effects button's on or off state.
	/// </summary>
	static float Row(string name) { return Look(name).material.mainTextureOffset.y; }

	/// <summary>
	/// The White screen's texture names the help page, the credits or the plain white fade.
	/// </summary>
	static string Page() { return Look("White screen").material.GetTexture("_MainTex").name; }

	[Fact]
	public void TitleAppearsBlinksAndATapBringsTheMenu()
	{
		Host.Start(1);
		Host.Wait(0.5f);
		Assert.True(Playing("Background", "appear") && Playing("Mascot", "appear") && Playing("Title", "appear"));
		// The touch prompt's alpha is halfway at 1.8 s, full at 2.3 s and halfway again at 3.05 s,
		// so it blinks.
		Host.Wait(1.3f);
		Assert.InRange(Alpha("Touch prompt"), 0.1f, 0.9f);
		Host.Wait(0.5f);
		Assert.Equal(1, Alpha("Touch prompt"));
		Host.Wait(0.75f);
		Assert.InRange(Alpha("Touch prompt"), 0.1f, 0.9f);
		Host.Tap(480, 320);
		Assert.True(Playing("Title", "disappear") && Playing("Touch prompt", "disappear"));
		// Both clips come from the camera's source: "mascot out" on the tap, then "title out" 0.7
		// s later.
		Assert.Equal("mascot out", Heard("Main Camera"));
		Host.Wait(0.7f);
		Assert.Equal("title out", Heard("Main Camera"));
		Host.Wait(0.3f);
		Assert.False(Shown("Title") || Shown("Touch prompt"));
		Assert.True(Playing("Play", "appear"));
		Host.Wait(0.2f);
		Assert.True(Playing("Help", "appear") && Playing("Options", "appear"));
		Host.Wait(0.2f);
		Assert.True(Playing("Credits", "appear"));
	}

	[Fact]
	public void PlayFadesToWhiteAndLoadsTheAdvert()
	{
		ToMainMenu();
		GUITexture loading = Find("Loading").guiTexture;
		// Play is pressed by hand rather than with Choose so the click on the Selection source can
		// be checked at release.
		Host.Press(Column, PlayY);
		Assert.True(Playing("Play", "press"));
		Host.Release(Column, PlayY);
		Assert.Equal("click", Heard("Selection"));
		Host.Wait(0.6f);
		Assert.True(Playing("Credits", "disappear"));
		// 0.6 s after release the white fade is partway in and the loading overlay is still off;
		// one more second loads the advert scene, 65.
		Assert.Equal("white", Page());
		Assert.InRange(Alpha("White screen"), 0.2f, 0.8f);
		Assert.False(loading.enabled);
		Host.Wait(1);
		Assert.Equal(65, Application.loadedLevel);
		Assert.True(loading.enabled);
	}

	[Fact]
	public void StudioLogoOpensTheStudioAddress()
	{
		ToMainMenu();
		Host.Tap(147, 541);
		// The address is seen in the output the harness captures, and the menu scene stays loaded.
		Assert.Contains("OpenURL http://studio.example", printed.ToString());
		Assert.Equal(1, Application.loadedLevel);
	}

	/// <summary>
	/// Page n uses caption rows (18 - 2n) / 16 and (17 - 2n) / 16, so page 8 gives 2/16 and 1/16;
	/// the loop expects just the left-hand button named in left to show.
	/// </summary>
	static void HelpPage(string page, float caption1, float caption2, string left, string right)
	{
		Assert.Equal(page, Page());
		Assert.Equal(caption1, Row("Help caption 1"), 4);
		Assert.Equal(caption2, Row("Help caption 2"), 4);
		foreach (string button in new[] { "Back", "Previous" })
			Assert.Equal(button == left, Shown(button));
		Assert.True(Shown(right));
	}

	/// <summary>
	/// The 1.2 s wait lets the page turn finish before the next check.
	/// </summary>
	static void Turn(float x)
	{
		Host.Tap(x, NaviY);
		Host.Wait(1.2f);
	}

	[Fact]
	public void HelpTurnsItsEightPages()
	{
		ToMainMenu();
		Choose(HelpY, "Help");
		HelpPage("help 1", 1, 15 / 16f, "Back", "Next");
		Turn(NextX);
		HelpPage("help 2", 14 / 16f, 13 / 16f, "Previous", "Next");
		// Six turns take the help from page 2 to page 8.
		for (int page = 2; page <= 7; page++)
			Turn(NextX);
		HelpPage("help 8", 2 / 16f, 1 / 16f, "Previous", "OK");
		Turn(BackX);
		HelpPage("help 7", 4 / 16f, 3 / 16f, "Previous", "Next");
	}

	/// <summary>
	/// With no turns, Back leaves from page 1; after seven turns, the right-hand button, OK on page
	/// 8, leaves from the last page.
	/// </summary>
	[Theory]
	[InlineData(0, BackX)]
	[InlineData(7, NextX)]
	public void LeavingHelpAtEitherEndReturnsToTheMenu(int pages, float x)
	{
		ToMainMenu();
		Choose(HelpY, "Help");
		for (int page = 0; page < pages; page++)
			Turn(NextX);
		Turn(x);
		Assert.False(Shown("White screen") || Shown("Help caption 1") || Shown("Back") || Shown("OK"));
		Assert.True(Shown("Studio logo"));
	}

	// The options leave by the back button or by the Options button, which still shows.
	[Theory]
	[InlineData(BackX, NaviY)]
	[InlineData(Column, OptionsY)]
	public void OptionsSwitchMusicAndEffects(float x, float y)
	{
		ToMainMenu();
		Choose(OptionsY, "Options");
		// Music shows row 0.5 when on and 0.375 when off; effects show 0.25 and 0.125. Within the
		// options, the taps at the Play and Help positions switch music and effects.
		Assert.Equal(0.5f, Row("Music button"));
		Assert.Equal(0.25f, Row("FX button"));
		Host.Tap(Column, PlayY);
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
		Assert.Equal("", Heard("Music"));
		Assert.Equal(0.375f, Row("Music button"));
		Host.Tap(Column, PlayY);
		Assert.Equal(1, PlayerPrefs.GetInt("Music"));
		Assert.Equal("menu music", Heard("Music"));
		Assert.Equal(0.5f, Row("Music button"));
		Host.Tap(Column, HelpY);
		Assert.Equal(0, PlayerPrefs.GetInt("FX"));
		Assert.Equal(0.125f, Row("FX button"));
		Host.Tap(x, y);
		Host.Wait(1);
		Assert.False(Shown("Back"));
		Assert.True(Playing("Play", "appear"));
		Host.Wait(1);
		// After leaving the options, Play still reaches the advert scene in the same 1.6 s as from
		// a fresh menu.
		Host.Tap(Column, PlayY);
		Host.Wait(1.6f);
		Assert.Equal(65, Application.loadedLevel);
	}

	/// <summary>
	/// Only the tap at the back position leaves; moving x to 300 or y to 200 keeps the credits
	/// shown.
	/// </summary>
	[Theory]
	[InlineData(BackX, NaviY, true)]
	[InlineData(300, NaviY, false)]
	[InlineData(BackX, 200, false)]
	public void CreditsLeaveOnATapInTheBottomLeftQuarter(float x, float y, bool leaves)
	{
		ToMainMenu();
		Choose(CreditsY, "Credits");
		Assert.Equal("credits", Page());
		Assert.Equal(1, Alpha("White screen"));
		Host.Tap(x, y);
		Host.Wait(0.2f);
		// Leaving shows as alpha below 1 within 0.2 s, and the White screen is hidden by 0.7 s.
		Assert.Equal(leaves, Alpha("White screen") < 1);
		Host.Wait(0.5f);
		Assert.Equal(!leaves, Shown("White screen"));
	}

	[Fact]
	public void FirstRunWritesTheDefaults()
	{
		// A save holding only LastLevelDone 3 and LastLevel 12 comes out with levels 0 to 4 done,
		// Level5Done absent, language EN and LastLevel back at 0.
		PlayerPrefs.SetInt("LastLevelDone", 3);
		PlayerPrefs.SetInt("LastLevel", 12);
		Host.Start(1);
		Host.Wait(0.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("Music"));
		Assert.Equal(1, PlayerPrefs.GetInt("FX"));
		for (int level = 0; level <= 4; level++)
			Assert.Equal(1, PlayerPrefs.GetInt("Level" + level + "Done"));
		Assert.False(PlayerPrefs.HasKey("Level5Done"));
		Assert.Equal("EN", PlayerPrefs.GetString("Language"));
		Assert.Equal(0, PlayerPrefs.GetInt("LastLevel"));
	}

	[Fact]
	public void AnEarlierSaveKeepsItsChoices()
	{
		// With Music and FX already saved, both stay at 0, and LastLevelDone adds no Level1Done.
		PlayerPrefs.SetInt("Music", 0);
		PlayerPrefs.SetInt("FX", 0);
		PlayerPrefs.SetInt("LastLevelDone", 3);
		PlayerPrefs.SetInt("Level0Done", 1);
		Host.Start(1);
		Host.Wait(0.1f);
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
		Assert.Equal(0, PlayerPrefs.GetInt("FX"));
		Assert.False(PlayerPrefs.HasKey("Level1Done"));
	}

	[Theory]
	[InlineData(1, 1, true)]
	[InlineData(0, 1, false)]
	[InlineData(1, 0, true)]
	public void MusicFollowsItsSettingAtStartAndOnReturn(int music, int fx, bool playing)
	{
		// Music plays only when its setting is 1, whatever FX holds, and comes back the same way
		// after going to the background.
		PlayerPrefs.SetInt("Music", music);
		PlayerPrefs.SetInt("FX", fx);
		Host.Start(1);
		Host.Wait(0.1f);
		Assert.Equal(playing, Find("Music").audio.isPlaying);
		Host.Background();
		Host.Foreground();
		Assert.Equal(playing, Find("Music").audio.isPlaying);
	}

	[Fact]
	public void MusicFollowsLaterChangesOfTheSetting()
	{
		Host.Start(1);
		Host.Wait(0.1f);
		// The setting is read while the scene runs, so a change takes effect within 0.1 s.
		PlayerPrefs.SetInt("Music", 0);
		Host.Wait(0.1f);
		Assert.False(Find("Music").audio.isPlaying);
		PlayerPrefs.SetInt("Music", 1);
		Host.Wait(0.1f);
		Assert.True(Find("Music").audio.isPlaying);
	}

	// The menu has no looping effect of its own, so one is added, as a level would have.
	[Theory]
	[InlineData(1, true)]
	[InlineData(0, false)]
	public void LoopingEffectsFollowTheFxSetting(int fx, bool playing)
	{
		PlayerPrefs.SetInt("FX", fx);
		Host.Start(1);
		// The source is created after the scene starts and still follows FX within 0.1 s, and
		// again on return from the background.
		AudioSource hum = new GameObject("Hum").AddComponent<AudioSource>();
		hum.clip = new AudioClip("hum", 1);
		hum.loop = true;
		hum.Play();
		Host.Wait(0.1f);
		Assert.Equal(playing, hum.isPlaying);
		Host.Background();
		Host.Foreground();
		Assert.Equal(playing, hum.isPlaying);
	}
}
