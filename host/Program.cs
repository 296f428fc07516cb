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
	/// What the console shows since the last call: the new transcript text, then the prompt and the
	/// input kept for more typing. The transcript's echo of the typed line is left out, since the
	/// terminal already shows the prompt and the typing; typed input that does not come from a
	/// terminal is echoed unless it was masked.
	/// </summary>
	public static string Screen(ref string shown, ref string prompt, string typed, bool masked)
	{
		string conOut = Console.ConOut;
		string text = conOut.StartsWith(shown) ? conOut.Substring(shown.Length) : "\n" + conOut;
		if (typed != null)
		{
			// The echo is the line that begins as the prompt's last line did.
			string promptLine = prompt.Substring(prompt.LastIndexOf('\n') + 1).TrimEnd();
			if (promptLine.Length > 0 && text.StartsWith(promptLine) && text.Contains("\n"))
				text = text.Substring(text.IndexOf('\n') + 1);
			if (System.Console.IsInputRedirected)
				text = (masked ? string.Empty : typed) + "\n" + text;
		}
		shown = conOut;
		prompt = Console.Prompt() + (Console.Pass ? string.Empty : Console.Command);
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
			Console.Command += line;
			Console.Enter();
			System.Console.Write(Screen(ref shown, ref prompt, line, masked));
		}
		// At the end of input the application quits, which writes the configs to their files.
		ConfigManager.applicationWillQuit();
		System.Console.WriteLine();
	}
}
