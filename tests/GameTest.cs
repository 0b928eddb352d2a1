using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game keeps static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game through the host on a fresh engine, with its own persistent data folder, and fails on
// any exception that a script logs.
public abstract class GameTest : IDisposable
{
	protected readonly string folder = Directory.CreateTempSubdirectory().FullName;
	protected readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		Application.persistentDataPath = folder;
		Console.SetOut(output);
		Program.Boot();
	}

	public void Dispose()
	{
		Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
		Directory.Delete(folder, true);
		Assert.DoesNotContain("exception:", output.ToString());
	}

	protected static void Run(string commands)
	{
		foreach (string line in commands.Split('\n')) Program.Do(line);
	}

	protected static PlayerData Data { get { return PlayerData.persistentData; } }
	protected static mainMenu Menu { get { return mainMenu.menu; } }
	protected static GameObject Player { get { return gameControl.Instance.playerPos.gameObject; } }
	protected static List<GameObject> Cars { get { return GameObject.all.Where(g => g.tag == "Player" || g.tag == "Opponent").ToList(); } }
}
