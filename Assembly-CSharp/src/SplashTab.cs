using System.Collections.Generic;
using System.IO;
using UnityEngine;
using SimpleSQL;
using iGUI;

/// <summary>
/// The splash screen's tab menu, from which the player picks a lab set and chapter. It sits on the
/// object of the registration popup (EmailCollection), which opens the menu once the copy is
/// registered. The chosen chapter's diagram is shown, the lab is loaded and the camera intro
/// starts; the lab's devices then stay listed, so the player can take the console of another one.
/// </summary>
public class SplashTab : MonoBehaviour
{
	/// <summary>
	/// The tabs: the lab sets that Topology.LoadChapter builds, and IOS for the default lab.
	/// </summary>
	static string[] labSets = { "IOS", "CCENT", "CCNA R/S", "ICND2", "MOBILE", "NXOS" };

	iGUIWindow _window;
	string labSet;
	string chapter;

	/// <summary>
	/// The registration popup comes first; it opens the tab menu once the copy is registered.
	/// </summary>
	void Start()
	{
		gameObject.GetComponent<EmailCollection>().requestEmail(iGUIRoot.instance);
	}

	/// <summary>
	/// Quitting writes every config and console to its file, the device in use saved first as
	/// switchConsole saves it.
	/// </summary>
	void OnApplicationQuit()
	{
		if (Console.Active)
		{
			ConsoleCurrent.runningConsole.saveCon();
			RouterConfig.runningConfig.SaveRun();
		}
		ConfigManager.applicationWillQuit();
	}

	/// <summary>
	/// The lab set tabs; the chosen set's chapters; the chosen chapter's diagram and Start.
	/// </summary>
	public void showTabMenu()
	{
		iGUIWindow window = newWindow("Labs");
		foreach (string set in labSets)
		{
			addButton(window, set, set, chooseLabSet);
		}

		if (labSet != null)
		{
			addLabel(window, labSet + ":");
			// The NX-OS and IOS sets have no chapter list; their one lab is "default".
			List<string> chapters = labSet == "NXOS" || labSet == "IOS" ? new List<string> { "default" } : Topology.getChaptersForLabset(labSet);
			foreach (string name in chapters)
			{
				addButton(window, name, name, chooseChapter);
			}
		}

		if (chapter != null)
		{
			Texture2D diagram = Topology.LoadLabDiagram(labSet, chapter);
			addLabel(window, "Diagram: " + (diagram == null ? "none" : diagram.name));
			addButton(window, "Start", null, startLab);
		}
	}

	void chooseLabSet(iGUIElement caller)
	{
		labSet = (string)caller.userData;
		chapter = null;
		showTabMenu();
	}

	void chooseChapter(iGUIElement caller)
	{
		chapter = (string)caller.userData;
		showTabMenu();
	}

	/// <summary>
	/// Loads the chosen lab on its database, lists its devices and the way back to the menu, and
	/// starts the intro, at whose end the camera activates the console.
	/// </summary>
	void startLab(iGUIElement caller)
	{
		useDatabase(labSet == "NXOS" ? "NXOS" : "IOS");
		// The ICND2 builders read the lab set for their labels, so it is set before loading.
		Console.labSet = labSet;
		Topology.LoadChapter(labSet, chapter);

		iGUIWindow window = newWindow(labSet + " " + chapter.Replace("\n", " "));
		foreach (string device in Topology.devices)
		{
			addButton(window, device, Topology.cleanDeviceName(device), takeConsole);
		}
		addButton(window, "Labs", null, caller => showTabMenu());
		CameraController.startAnimating();
	}

	void takeConsole(iGUIElement caller)
	{
		Topology.switchConsole((string)caller.userData);
	}

	/// <summary>
	/// The NX-OS labs run on the NX-OS command database, the others on the IOS one: the scene's
	/// database is pointed at the lab's ("IOS" or "NXOS") and the cached simulator row dropped.
	/// </summary>
	static void useDatabase(string operatingSystem)
	{
		SimpleSQLManager db = SQLManager.sharedSQLManager().dbManager;
		if (db.workingName != operatingSystem + ".db")
		{
			db.workingName = operatingSystem + ".db";
			db.databaseFile = Path.Combine("Database", operatingSystem);
			SimulatorInfo._cSimulator = null;
		}
	}

	/// <summary>
	/// A window in place of the menu's previous one.
	/// </summary>
	iGUIWindow newWindow(string title)
	{
		if (_window != null)
		{
			iGUIRoot.instance.removeElement(_window);
		}
		_window = iGUIRoot.instance.addElement<iGUIWindow>();
		_window.label.text = title;
		return _window;
	}

	static void addLabel(iGUIWindow window, string text)
	{
		window.addElement<iGUILabel>().label.text = text;
	}

	static void addButton(iGUIWindow window, string text, object data, iGUIEventCallback callback)
	{
		iGUIButton button = window.addElement<iGUIButton>();
		button.label.text = text;
		button.userData = data;
		button.clickUpCallback += callback;
	}
}
