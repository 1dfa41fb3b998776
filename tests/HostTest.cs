using System;
using System.IO;
using UnityEngine;
using Xunit;

// Each test starts from an empty save, keeps what the host prints, and fails if a script threw.
public abstract class HostTest : IDisposable
{
	protected readonly StringWriter printed = new StringWriter();

	protected HostTest()
	{
		Console.SetError(TextWriter.Null);
		PlayerPrefs.DeleteAll();
		Engine.errors.Clear();
		Engine.Out = printed;
	}

	public void Dispose() { Assert.Empty(Engine.errors); }

	protected static GameObject Find(string name) { return GameObject.Find(name); }

	protected static Renderer Look(string name) { return Find(name).GetComponentInChildren<Renderer>(); }

	protected static bool Shown(string name) { return Look(name).enabled; }

	protected static float Alpha(string name) { return Look(name).material.GetColor("_Color").a; }

	protected static bool Playing(string name, string clip) { return Find(name).GetComponentInChildren<Animation>().IsPlaying(clip); }
}
