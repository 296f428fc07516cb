/*
 * Caches router configs and console states in two static dictionaries keyed by filename, and
 * writes them to or reads them from protobuf files in the configs folder. A save either replaces
 * the cache entry or serializes to disk. A load checks the cache before the file and falls back to
 * an empty object, and applicationWillQuit writes every cached entry out. Every entry point passes
 * the filename through cleanFilename first, so cache keys and file paths agree.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/* Protobuf libraries */
using ProtoBuf;
using ProtoBuf.Meta;
using System.Linq;

public class ConfigManager
{
	//debug: Force all configs into filesystem after every save
	private static bool CMForceWriteToFile = false;

	/// <summary>
	/// Keys are cleaned filenames; a name present both in the cache and on disk is served from the
	/// cache.
	/// </summary>
	private static Dictionary<string, RouterConfig> routerConfigsInMemory = new Dictionary<string, RouterConfig>();
	private static Dictionary<string, ConsoleCurrent> consoleCurrentsInMemory = new Dictionary<string, ConsoleCurrent>();

	public static void save(RouterConfig c, string filename, bool writeToFile = false)
	{
		filename = cleanFilename(filename);

		// A file write leaves the cache untouched, so a cached entry still wins on the next load.
		if (CMForceWriteToFile || writeToFile)
		{
			string path = PathManager.FilePathForConfigsWithFilename(filename);

			// FileMode.Create truncates any existing file before serializing; serialize errors are
			// logged and swallowed, and the using block still closes the stream.
			using (Stream stream = File.Open(path, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite))
			{
				try
				{
					ProtobufHelper.solridexSimTypeModel().Serialize(stream, c);
				}
				catch (Exception e)
				{
					string innerExceptionString = null;

					if (e.InnerException != null)
					{
						innerExceptionString = "\n" + e.InnerException.Message;
					}

					Debug.LogError("RouterConfig Serialize Exception:\n" + e.Message + innerExceptionString + "\n\n" + e.ToString());
				}
			}
		}
		else
		{
			// Removing first lets Add replace an existing entry, since Add throws on a duplicate
			// key.
			if (routerConfigsInMemory.ContainsKey(filename))
			{
				routerConfigsInMemory.Remove(filename);
			}

			// A startup config is kept as a copy, as NVRAM keeps it, so later changes to the running
			// config do not reach it; running configs stay live objects that other devices read.
			routerConfigsInMemory.Add(filename, filename.StartsWith("StartupConfig_") ? (RouterConfig)ProtobufHelper.solridexSimTypeModel().DeepClone(c) : c);
		}
	}

	public static void save(ConsoleCurrent c, string filename, bool writeToFile = false)
	{
		filename = cleanFilename(filename);

		if (CMForceWriteToFile || writeToFile)
		{
			string path = PathManager.FilePathForConfigsWithFilename(filename);

			using (Stream stream = File.Open(path, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite))
			{
				try
				{
					ProtobufHelper.solridexSimTypeModel().Serialize(stream, c);
				}
				catch (Exception e)
				{
					string innerExceptionString = null;
					
					if (e.InnerException != null)
					{
						innerExceptionString = "\n" + e.InnerException.Message;
					}

					
					Debug.LogError("ConsoleCurrent Serialize Exception:\n" + e.Message + innerExceptionString + "\n\n" + e.ToString());
				}
			}
		}
		else
		{
			if (consoleCurrentsInMemory.ContainsKey(filename))
			{
				consoleCurrentsInMemory.Remove(filename);
			}

			// Console states are kept as live references with no copy, so later changes to c show
			// in what loadCC returns.
			consoleCurrentsInMemory.Add(filename, c);
		}
	}
	
	public static ConsoleCurrent loadCC (string filename)
	{
		filename = cleanFilename(filename);

		if (consoleCurrentsInMemory.ContainsKey(filename))
		{
			return consoleCurrentsInMemory[filename];
		}

		string path = PathManager.FilePathForConfigsWithFilename(filename);

		if (File.Exists(path))
		{
			ConsoleCurrent consoleCurrent = null;

			using (Stream stream = File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
			{
				consoleCurrent = (ConsoleCurrent) ProtobufHelper.solridexSimTypeModel().Deserialize(stream, null, typeof(ConsoleCurrent));
			}

			// Loaded objects are not added to the cache, so each load of an uncached name reads
			// the file anew.
			return consoleCurrent;
		}

		// Else no config exists yet:
		Debug.LogError("ConfigManager -> Unable to load from file: " + filename + ".");
		// With no cached entry and no file, the caller gets a new empty object and an error log.
		return new ConsoleCurrent();
	}

	public static RouterConfig loadRC (string filename)
	{
		filename = cleanFilename(filename);

		if (routerConfigsInMemory.ContainsKey(filename))
		{
			// Startup configs are cloned on the way out too, so a caller editing the result cannot
			// change the stored copy.
			return filename.StartsWith("StartupConfig_") ? (RouterConfig)ProtobufHelper.solridexSimTypeModel().DeepClone(routerConfigsInMemory[filename]) : routerConfigsInMemory[filename];
		}

		string path = PathManager.FilePathForConfigsWithFilename(filename);

		if (File.Exists(path))
		{
			RouterConfig routerConfig = null;

			using (Stream stream = File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
			{
				routerConfig = (RouterConfig)ProtobufHelper.solridexSimTypeModel().Deserialize(stream, null, typeof(RouterConfig));
			}

			return routerConfig;
		}

		// Else no config exists yet:
		Debug.LogError("ConfigManager -> Unable to load from file: " + filename + ".");
		return new RouterConfig();
	}

	public static void applicationWillQuit()
	{
		foreach (KeyValuePair<string, RouterConfig> kvPair in routerConfigsInMemory)
		{
			// Each entry is written with writeToFile true, which does not modify the dictionaries
			// being iterated.
			save(kvPair.Value, kvPair.Key, true);
		}

		foreach (KeyValuePair<string, ConsoleCurrent> kvPair in consoleCurrentsInMemory)
		{
			save(kvPair.Value, kvPair.Key, true);
		}
	}

	public static bool hasConfig(string filename)
	{
		filename = cleanFilename(filename);

		if (routerConfigsInMemory.ContainsKey(filename))
		{
			return true;
		}

		if (consoleCurrentsInMemory.ContainsKey(filename))
		{
			return true;
		}

		string path = PathManager.FilePathForConfigsWithFilename(filename);

		return File.Exists(path);
	}

	public static void deleteConfig(string filename)
	{
		filename = cleanFilename(filename);

		if (routerConfigsInMemory.ContainsKey(filename))
		{
			routerConfigsInMemory.Remove(filename);
		}

		if (consoleCurrentsInMemory.ContainsKey(filename))
		{
			consoleCurrentsInMemory.Remove(filename);
		}

		string path = PathManager.FilePathForConfigsWithFilename(filename);

		if (File.Exists(path))
		{
			// Deletion clears both caches and the file, so hasConfig returns false afterwards.
			File.Delete(path);
		}
	}
	
	public static string cleanFilename(string filename)
	{
		if (filename.Contains("\\"))
		{
			// Drops everything up to and including the first backslash, so a\b\c becomes b\c; a
			// null filename throws at the Contains call.
			return filename.Substring(filename.IndexOf('\\') + 1);
		}

		return filename;
	}
}
