using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using SimpleSQL;
using iGUI;

/// <summary>
/// The start. It does the Unity player's part: it creates the scene's objects, sends Start and
/// then Update every frame, shows the iGUI windows as text, turns a typed line into the click of a
/// shown button ("[name]"), the text field's value or, while Console.Active is set, a console line,
/// and at the end of input sends the quit message.
/// </summary>
public static class Program
{
	/// <summary>
	/// The scene's MonoBehaviours, in the order they were made; the messages go to them.
	/// </summary>
	static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

	/// <summary>
	/// The scene: the "SQLManager" object with its SQLManager and database components, pointed at
	/// the shipped database of the operating system ("IOS" or "NXOS") as the inspector would; the
	/// main camera with its CameraController and the lab as its target; the GUI root; the splash
	/// object with EmailCollection and its SplashTab; CoolLogs.
	/// </summary>
	public static void LoadScene(string operatingSystem)
	{
		GameObject go = new GameObject("SQLManager");
		SQLManager manager = go.AddComponent<SQLManager>();
		manager.dbManager = go.AddComponent<SimpleSQLManager>();
		manager.dbManager.workingName = operatingSystem + ".db";
		manager.dbManager.databaseFile = Path.Combine("Database", operatingSystem);
		behaviours.Add(manager);
		behaviours.Add(manager.dbManager);

		// The camera starts turned 40 degrees aside; the intro orbits it round to the lab.
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.transform.rotation = Quaternion.AngleAxis(-40f, Vector3.up);
		camera.transform.position = camera.transform.rotation * new Vector3(0f, 0f, -10f);
		CameraController controller = camera.AddComponent<CameraController>();
		controller.target = new GameObject("Lab").transform;
		behaviours.Add(controller);

		new iGUIRoot();
		GameObject splash = new GameObject("Splash");
		EmailCollection registration = splash.AddComponent<EmailCollection>();
		registration.theSplash = splash.AddComponent<SplashTab>();
		behaviours.Add(registration);
		behaviours.Add(registration.theSplash);

		behaviours.Add(new GameObject("CoolLogs").AddComponent<CoolLogs>());
	}

	/// <summary>
	/// Sends a Unity message ("Start", "Update", "OnApplicationQuit") to every behaviour of the
	/// scene that has it.
	/// </summary>
	public static void Send(string message)
	{
		foreach (MonoBehaviour behaviour in behaviours)
		{
			Send(behaviour, message);
		}
	}

	public static void Send(MonoBehaviour behaviour, string message)
	{
		MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
		if (method != null)
			method.Invoke(behaviour, null);
	}

	/// <summary>
	/// One frame of 20 ms: Update, then the coroutines.
	/// </summary>
	public static void Frame()
	{
		Time.deltaTime = 0.02f;
		Send("Update");
		MonoBehaviour.StepCoroutines();
	}

	/// <summary>
	/// The open iGUI windows as text: a window's title, its labels and text field on lines of
	/// their own, its buttons as "[name]" side by side.
	/// </summary>
	public static string Gui()
	{
		StringBuilder text = new StringBuilder();
		bool button = false;
		foreach (iGUIElement element in Elements(iGUIRoot.instance))
		{
			if (text.Length > 0)
				text.Append(button && element is iGUIButton ? ' ' : '\n');
			button = element is iGUIButton;
			string label = element.label.text.Replace('\n', ' ');
			if (element is iGUIWindow)
				text.Append("== ").Append(label).Append(" ==");
			else if (element is iGUITextfield field)
				text.Append("> ").Append(field.value);
			else if (button)
				text.Append('[').Append(label).Append(']');
			else
				text.Append(label);
		}
		return text.Length > 0 ? text.Append('\n').ToString() : string.Empty;
	}

	/// <summary>
	/// A typed line: "[name]" clicks the shown button of that name; else, while the console is
	/// active, the console takes it (and true is returned); else it is the shown text field's value.
	/// </summary>
	public static bool Type(string line)
	{
		foreach (iGUIElement element in Elements(iGUIRoot.instance))
		{
			if (element is iGUIButton button && "[" + button.label.text.Replace('\n', ' ') + "]" == line)
			{
				button.click();
				return false;
			}
		}
		if (Console.Active)
		{
			Console.Command += line;
			Console.Enter();
			return true;
		}
		foreach (iGUIElement element in Elements(iGUIRoot.instance))
		{
			if (element is iGUITextfield field)
				field.value = line;
		}
		return false;
	}

	// The enabled elements under the container, in order, each before its own children.
	static IEnumerable<iGUIElement> Elements(iGUIContainer container)
	{
		foreach (iGUIElement element in new List<iGUIElement>(container.children))
		{
			if (!element.enabled)
				continue;
			yield return element;
			if (element is iGUIContainer inner)
				foreach (iGUIElement child in Elements(inner))
					yield return child;
		}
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
			// The echo is the line that begins as the prompt's last line did; with no prompt, as in
			// banner mode, it is the typed line itself.
			string promptLine = prompt.Substring(prompt.LastIndexOf('\n') + 1).TrimEnd();
			if (text.StartsWith(promptLine.Length > 0 ? promptLine : typed + "\n") && text.Contains("\n"))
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
		LoadScene("IOS");
		Send("Start");
		List<iGUIElement> windows = new List<iGUIElement>();
		string shown = string.Empty, prompt = string.Empty, line = null;
		bool masked = false, console = false;
		do
		{
			if (line != null)
			{
				masked = Console.Pass;
				console = Type(line);
				if (!console && System.Console.IsInputRedirected)
					System.Console.WriteLine(line);
			}
			// The intro runs without input until the camera activates the console.
			do
			{
				Frame();
			} while (CameraController.startAnimation && !Console.Active);

			// A window opened or closed: the windows are shown again.
			if (!windows.SequenceEqual(iGUIRoot.instance.children))
			{
				windows = new List<iGUIElement>(iGUIRoot.instance.children);
				System.Console.Write("\n" + Gui());
			}
			if (Console.Active)
				System.Console.Write(Screen(ref shown, ref prompt, console ? line : null, masked));
		} while ((line = System.Console.ReadLine()) != null);
		Send("OnApplicationQuit");
		System.Console.WriteLine();
	}
}
