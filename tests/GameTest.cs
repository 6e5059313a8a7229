using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program afresh in its own working directory (saves, placeholder tracks) and fails on any
/// error the engine logged.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
		Host.Reset();
		UnlockAnimation.UnlockList.Clear();
		foreach (string track in new[] { "Infiltration", "Porridge", "LucidDreams", "BossEwj", "MomentOfTruth", "Boss3", "StreetWise", "Dash" })
			WriteWav(track, 2, 0);
	}

	public void Dispose()
	{
		Assert.Empty(Host.Errors);
	}

	/// <summary>A mono 8 kHz PCM track under Resources/LevelMusic: silence, or a sine tone of that frequency.</summary>
	protected static void WriteWav(string name, float seconds, float tone)
	{
		int rate = 8000, count = (int)(rate * seconds);
		Directory.CreateDirectory("Resources/LevelMusic");
		using (var w = new BinaryWriter(File.Create("Resources/LevelMusic/" + name + ".wav")))
		{
			w.Write("RIFF".ToCharArray()); w.Write(36 + count * 2); w.Write("WAVEfmt ".ToCharArray());
			w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(rate); w.Write(rate * 2); w.Write((short)2); w.Write((short)16);
			w.Write("data".ToCharArray()); w.Write(count * 2);
			for (int i = 0; i < count; i++) w.Write((short)(tone > 0 ? 16000 * Math.Sin(2 * Math.PI * tone * i / rate) : 0));
		}
	}

	/// <summary>Runs the typed lines as the start command does.</summary>
	protected static void Type(params string[] lines)
	{
		foreach (string line in lines) Program.Run(line);
	}

	protected static GameObject Object(string name)
	{
		return Host.SceneObjects.First(g => g.name == name);
	}
}
