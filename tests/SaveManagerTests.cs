/*
 * Checks SaveManager's unlock rules and the keys it seeds, getting a new instance for each case by
 * clearing its private static instance field through reflection. PlayerPrefs and that field are
 * shared by every test, so the assembly attribute runs all tests in this assembly one at a time.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveManagerTests
{
	static SaveManager Fresh()
	{
		typeof(SaveManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		return SaveManager.Instance;
	}

	static void DoneUpTo(int count)
	{
		PlayerPrefs.DeleteAll();
		for (int i = 0; i < count; i++)
			PlayerPrefs.SetInt("Level" + i + "Done", 1);
	}

	/// <summary>
	/// Five done levels, 0 to 4, open the first part, and the last level needs 59, levels 0 to 58;
	/// one fewer opens neither.
	/// </summary>
	[Theory]
	[InlineData(5, true, false)]
	[InlineData(4, false, false)]
	[InlineData(59, true, true)]
	[InlineData(58, true, false)]
	public void UnlocksNeedEveryLevelBefore(int done, bool firstPart, bool lastLevel)
	{
		DoneUpTo(done);
		SaveManager save = Fresh();
		Assert.Equal(firstPart, save.IsFirstPartUnlocked);
		Assert.Equal(lastLevel, save.IsLastLevelUnlocked);
	}

	[Fact]
	public void SeedingKeepsProgress()
	{
		DoneUpTo(3);
		// Seeding adds every level key up to Level59Done as 0, without overwriting levels already
		// marked done.
		Fresh();
		Assert.Equal(1, PlayerPrefs.GetInt("Level2Done"));
		Assert.True(PlayerPrefs.HasKey("Level59Done"));
		Assert.Equal(0, PlayerPrefs.GetInt("Level59Done"));
	}
}
