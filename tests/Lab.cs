using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using SimpleSQL;

// The scripts keep the console and the configs in static state, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The scene as the start builds it, once per test run, in a data folder of its own.
/// </summary>
static class Lab
{
	static bool sceneLoaded;

	/// <summary>
	/// The scene on the given system's database ("IOS" or "NXOS"), as the start points it. The
	/// simulator row is cached for the process, so a change of system drops that cache.
	/// </summary>
	public static void Use(string operatingSystem)
	{
		if (!sceneLoaded)
		{
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "RouterSimTests-" + Guid.NewGuid().ToString("N"));
			Debug.output = TextWriter.Null;
			Program.LoadScene(operatingSystem);
			sceneLoaded = true;
		}
		SimpleSQLManager db = SQLManager.sharedSQLManager().dbManager;
		if (db.workingName != operatingSystem + ".db")
		{
			db.workingName = operatingSystem + ".db";
			db.databaseFile = Path.Combine("Database", operatingSystem);
			typeof(SimulatorInfo).GetField("_cSimulator", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}
	}

	/// <summary>
	/// The default three-router lab (Topology.TopologySetup), started from the menu's IOS tab as in
	/// a new run: the configs and consoles that earlier tests left in memory, and the console in
	/// use, are dropped first.
	/// </summary>
	public static void Start()
	{
		Use("IOS");
		foreach (string cache in new[] { "routerConfigsInMemory", "consoleCurrentsInMemory" })
			((System.Collections.IDictionary)typeof(ConfigManager).GetField(cache, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
		RouterConfig.runningConfig = new RouterConfig();
		ConsoleCurrent.runningConsole = new ConsoleCurrent();
		GameObject.Find("Splash").GetComponent<SplashTab>().showTabMenu();
		Program.Type("[IOS]");
		Program.Type("[default]");
		Program.Type("[Start]");
	}

	/// <summary>
	/// A lab of the menu, on the console of one of its devices.
	/// </summary>
	public static void Load(string labSet, string chapter, string device)
	{
		Use(labSet == "NXOS" ? "NXOS" : "IOS");
		Topology.LoadChapter(labSet, chapter);
		Topology.switchConsole(device);
	}

	/// <summary>
	/// Types a line at the console and returns what it printed.
	/// </summary>
	public static string Type(string line)
	{
		string before = Console.ConOut;
		Console.Command += line;
		Console.Enter();
		return Console.ConOut.StartsWith(before) ? Console.ConOut.Substring(before.Length) : Console.ConOut;
	}

	/// <summary>
	/// Takes a device's console and types lines in its configuration mode, enabling first where
	/// the console is at the user prompt.
	/// </summary>
	public static void Configure(string device, params string[] lines)
	{
		Topology.switchConsole(device);
		if (Console.Mode == "user")
		{
			Type("enable");
			Type("norvetro");
		}
		Type("configure terminal");
		foreach (string line in lines)
			Type(line);
		Type("end");
	}
}
