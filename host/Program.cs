using System;
using System.IO;
using UnityEngine;
using SimpleSQL;

/// <summary>
/// The start. It does the Unity player's part: it creates the scene object that the scripts look
/// up, loads the default lab and hands each line typed on standard input to the console, showing
/// what the console prints. "--nxos" runs the NX-OS database instead of the IOS one.
/// </summary>
public static class Program
{
	/// <summary>
	/// The scene's "SQLManager" object with its SQLManager and database components, pointed at the
	/// shipped database of the operating system ("IOS" or "NXOS") as the inspector would.
	/// </summary>
	public static void LoadScene(string operatingSystem)
	{
		GameObject go = new GameObject("SQLManager");
		SQLManager manager = go.AddComponent<SQLManager>();
		manager.dbManager = go.AddComponent<SimpleSQLManager>();
		manager.dbManager.workingName = operatingSystem + ".db";
		manager.dbManager.databaseFile = Path.Combine("Database", operatingSystem);
	}

	/// <summary>
	/// What the console shows since the last call: the new transcript text, then the prompt. The
	/// transcript's echo of the typed line is left out, since the terminal shows the typing; typed
	/// input that does not come from a terminal is echoed unless it was masked.
	/// </summary>
	public static string Screen(ref string shown, ref string prompt, string typed, bool masked)
	{
		string conOut = Console.ConOut;
		string text = conOut.StartsWith(shown) ? conOut.Substring(shown.Length) : "\n" + conOut;
		if (typed != null)
		{
			if (text.StartsWith(prompt + typed + "\n"))
				text = text.Substring(prompt.Length + typed.Length + 1);
			if (System.Console.IsInputRedirected)
				text = (masked ? string.Empty : typed) + "\n" + text;
		}
		shown = conOut;
		prompt = Console.Prompt();
		return text + prompt;
	}

	public static void Main(string[] args)
	{
		LoadScene(Array.IndexOf(args, "--nxos") >= 0 ? "NXOS" : "IOS");
		Topology.TopologySetup();
		string shown = string.Empty, prompt = string.Empty, line;
		System.Console.Write(Screen(ref shown, ref prompt, null, false));
		while ((line = System.Console.ReadLine()) != null)
		{
			bool masked = Console.Pass;
			Console.Command = line;
			Console.Enter();
			System.Console.Write(Screen(ref shown, ref prompt, line, masked));
		}
		System.Console.WriteLine();
	}
}
