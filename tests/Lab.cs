using System;
using System.IO;
using UnityEngine;

// The scripts keep the console and the configs in static state, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The scene as the start builds it, once per test run, in a data folder of its own.
/// </summary>
static class Lab
{
	static bool sceneLoaded;

	public static void Start()
	{
		if (!sceneLoaded)
		{
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "RouterSimTests-" + Guid.NewGuid().ToString("N"));
			Debug.output = TextWriter.Null;
			Program.LoadScene("IOS");
			sceneLoaded = true;
		}
		Topology.TopologySetup();
	}

	/// <summary>
	/// Types a line at the console and returns what it printed.
	/// </summary>
	public static string Type(string line)
	{
		string before = Console.ConOut;
		Console.Command = line;
		Console.Enter();
		return Console.ConOut.StartsWith(before) ? Console.ConOut.Substring(before.Length) : Console.ConOut;
	}
}
