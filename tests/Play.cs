using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads a scene of the start afresh, with PlayerPrefs in a file of its own, and sends the start's commands.</summary>
public abstract class Play : IDisposable
{
	protected readonly List<string> Lines = new List<string>();

	protected Play()
	{
		PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
		Engine.QuitRequested = false;
		Time.timeScale = 1f;
		Commands.Out = TextWriter.Null;
		Engine.Reported += Lines.Add;
	}

	public void Dispose()
	{
		Engine.Reported -= Lines.Add;
		File.Delete(PlayerPrefs.FilePath);
		Assert.DoesNotContain(Lines, l => l.StartsWith("error"));
	}

	protected void Load(string scene)
	{
		Commands.Load(scene);
	}

	protected void Do(params string[] commands)
	{
		foreach (var c in commands) Commands.Run(c);
	}

	protected void Seen(string text) => Assert.Contains(Lines, l => l.Contains(text));

	protected int Count(string text) => Lines.Count(l => l.Contains(text));

	protected static GameObject Get(string name) => Commands.Find(name);

	protected static T Get<T>(string name) => Commands.Find(name).GetComponent<T>();

	protected static float Angle(Vector3 a, Vector3 b) =>
		(float)(System.Math.Acos(System.Math.Clamp((a.x * b.x + a.y * b.y + a.z * b.z) / (a.magnitude * b.magnitude), -1f, 1f)) * 180.0 / System.Math.PI);

	/// <summary>Takes the nearest house skull, then the nightmare's skull that brings the player back.</summary>
	protected void Nightmare()
	{
		Do("goto Skull", "click Skull", "wait 4", "goto NightmareSkull", "click NightmareSkull", "wait 1.5");
	}
}
