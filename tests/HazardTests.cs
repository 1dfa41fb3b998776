using UnityEngine;
using Xunit;
using static LevelTests;

public class HazardTests : HostTest
{
	[Fact]
	public void EnemyKnocksThePlayerBackToADeathThenTheLevelResets()
	{
		PlayerPrefs.SetInt("FX", 1);
		Begin(3);
		SteerTo(-6, 4, () => State == 4);
		Assert.True(Shown("Bang") && Find("Bang particles").particleEmitter.particleCount > 0);
		Assert.Equal("wood jump 1", Find("Player").audio.clip.name);
		float x = Player.position.x;
		bool deathClips = false;
		for (int i = 0; i < 90 && State == 4; i++)
		{
			Host.Wait(1 / 30f);
			deathClips |= Playing("Player", "death1") || Playing("Player", "death3");
		}
		Assert.True(deathClips);
		Assert.True(Player.position.x > x + 2);
		Assert.Equal(5, State);
		Assert.True(Playing("Bulba effect", "mort"));
		Host.Wait(1.2f);
		Assert.Equal(2, State);
		Assert.True(Shown("Start message 1"));
	}
}
