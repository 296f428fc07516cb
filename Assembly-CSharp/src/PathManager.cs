using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Where the saved configs and consoles live: a "Configs" folder in the application's data path.
/// </summary>
public class PathManager
{
	static string ConfigsDirectory
	{
		get { return Path.Combine(Application.persistentDataPath, "Configs"); }
	}

	/// <summary>
	/// The full path of a config file; the folder is created when missing.
	/// </summary>
	public static string FilePathForConfigsWithFilename(string filename)
	{
		Directory.CreateDirectory(ConfigsDirectory);
		return Path.Combine(ConfigsDirectory, filename);
	}

	public static void RemoveConfigsDirectory(bool recursive)
	{
		if (Directory.Exists(ConfigsDirectory))
			Directory.Delete(ConfigsDirectory, recursive);
	}
}
