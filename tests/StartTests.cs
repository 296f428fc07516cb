/*
 * xUnit tests that drive the router simulator end to end and check its screen, prompts and stored
 * settings. Lab helpers start, load and type into a lab. Program.Type takes either console text or
 * a bracketed label that appears in Program.Gui output, and Program.Send invokes a named message.
 * The tests share static state (Console, Topology, PlayerPrefs, the current simulator), so each
 * one first sets that state with Lab.Start, Lab.Load or Lab.Use.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void DefaultLabStartsInSetupAndNoReachesTheUserPrompt()
	{
		Lab.Start();
		// The default lab lists three routers plus a Labs entry.
		Assert.Contains("[router1] [router2] [router3] [Labs]", Program.Gui());
		Assert.Equal("setup", Console.Mode);
		Assert.Equal("Would you like to enter the basic configuration dialog (yes/no): ", Console.Prompt());

		Lab.Type("no");

		Assert.Equal("user", Console.Mode);
		Assert.Equal("Router>", Console.Prompt());
		Lab.Type("enable");
		// The trailing space in "Vlan1 " keeps names like Vlan10 from matching, so exactly one
		// Vlan1 row must appear.
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(Lab.Type("show ip interface brief"), "Vlan1 "));
	}

	[Fact]
	public void UnknownCommandIsRefusedWithTheMarkerUnderIt()
	{
		Lab.Start();
		Lab.Type("no");

		string output = Lab.Type("frobnicate");

		// "Router>" is seven characters wide, so seven spaces put the caret under the first letter
		// of the rejected command.
		Assert.Equal("Router>frobnicate\n       ^\n% Invalid input detected at '^' marker.\n", output);
		Assert.Equal("user", Console.Mode);
	}

	[Fact]
	public void DefaultLabDropsTheLastLabsLinksShowsTheBannerOnceAndKeepsEachRoutersConfig()
	{
		// A chapter lab is loaded first so the test can show that Start drops that lab's links.
		Lab.Load("CCENT", "Chapter 7", "Router: C");
		Lab.Start();
		Assert.Empty(Topology.connections);
		// The setup banner must be written to the console output exactly once.
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(Console.ConOut, "System Admin Account Setup"));
		Lab.Type("no");
		Lab.Type("enable");
		Lab.Type("configure terminal");
		Lab.Type("hostname First");

		Topology.switchConsole("router2");
		// router2 is still in setup mode while router1 is in config mode, so each router keeps its
		// own console state.
		Assert.Equal("setup", Console.Mode);
		Topology.switchConsole("router1");

		// Coming back to router1 restores both the new hostname and config mode.
		Assert.Equal("First(config)#", Console.Prompt());
	}

	[Fact]
	public void RegistrationRefusesABadAddressStoresAGoodOneAndIsNotAskedAgain()
	{
		Lab.Use("IOS");
		// DeleteAll clears any stored registration so the register screen is shown.
		PlayerPrefs.DeleteAll();
		Console.Active = false;
		string registered = SimulatorInfo.CurrentSimulator().appName + "weAreRegistered";

		Program.Send("Start");
		Assert.Contains("== Register IOS router simulator ==", Program.Gui());
		Program.Type("not-an-address");
		Program.Type("[Register]");
		Assert.Contains("== Oops ==", Program.Gui());
		// A rejected address stores nothing under the key made from the app name.
		Assert.False(PlayerPrefs.HasKey(registered));

		Program.Type("learner@example.com");
		Program.Type("[Try Again]");
		Assert.True(PlayerPrefs.HasKey(registered));
		Program.Type("[Ok]");
		Assert.Contains("== Labs ==", Program.Gui());

		Program.Send("Start");
		// Once the key is stored, a second Start skips the register screen.
		Assert.DoesNotContain("[Register]", Program.Gui());
	}

	[Fact]
	public void ChoosingAChapterShowsItsDiagramLoadsItsDevicesAndStartsTheIntro()
	{
		Lab.Use("IOS");
		GameObject.Find("Splash").GetComponent<SplashTab>().showTabMenu();

		Program.Type("[CCNA R/S]");
		Program.Type("[Chapter 8]");
		Assert.Contains("Diagram: LabTextures/CCENT_Chapter8", Program.Gui());
		Program.Type("[Start]");

		// The devices load in the chapter's order, Lab_A to Lab_C.
		Assert.Equal(new[] { "Router: Lab_A", "Router: Lab_B", "Router: Lab_C" }, Topology.devices);
		Assert.Equal("CCNA R/S", Console.labSet);
		Assert.True(CameraController.startAnimation);
		Assert.Contains("[Router: Lab_A] [Router: Lab_B] [Router: Lab_C]", Program.Gui());
	}

	[Fact]
	public void IntroStagesReachTheConsoleAndAnimateZeroSkipsThem()
	{
		Lab.Use("IOS");
		PlayerPrefs.SetInt("animate", 1);
		CameraController camera = NewCamera();
		Console.Active = false;
		CameraController.startAnimating();
		int frames = 0;
		// The 1000-frame cap stops the loop from hanging if the console never activates.
		while (!Console.Active && frames < 1000)
		{
			Program.Send(camera, "Update");
			frames++;
		}
		Assert.True(Console.Active);
		// The intro must take at least 100 frames yet finish before the cap.
		Assert.InRange(frames, 100, 999);

		PlayerPrefs.SetInt("animate", 0);
		camera = NewCamera();
		Console.Active = false;
		// With animate set to 0, a single Update activates the console.
		Program.Send(camera, "Update");
		Assert.True(Console.Active);
		// The setting is restored so that later tests run with animation on.
		PlayerPrefs.SetInt("animate", 1);
	}

	[Fact]
	public void BackToTheMenuAnNxosLabRunsOnTheNxosTableAndADeviceButtonTakesItsConsoleThenIosAgain()
	{
		Lab.Use("IOS");
		GameObject.Find("Splash").GetComponent<SplashTab>().showTabMenu();
		Program.Type("[CCENT]");
		Program.Type("[Chapter 8]");
		Program.Type("[Start]");
		Program.Type("[Labs]");
		Program.Type("[NXOS]");
		Program.Type("[default]");
		Program.Type("[Start]");
		Assert.True(SimulatorInfo.CurrentSimulator().isNXOS);
		Assert.Equal("Do you want to enforce secure password standard (yes/no) [y]: ", Console.Prompt());

		Program.Type("[RA]");

		Assert.Equal("RA", Console.deviceCon);
		Assert.Equal("RA# ", Console.Prompt());
		Assert.Contains("ospfv3                1         disabled", Lab.Type("show feature"));

		Program.Type("[Labs]");
		Program.Type("[CCENT]");
		Program.Type("[Chapter 8]");
		Program.Type("[Start]");
		// Starting an IOS lab again answers with the IOS version text.
		Assert.Contains("IOS (tm) C2600 Software", Lab.Type("show version"));
	}

	[Fact]
	public void QuitWritesTheConfigsAndConsolesToTheirFiles()
	{
		Lab.Load("CCNA R/S", "Chapter 8", "Router: Lab_A");
		Console.Active = true;
		Lab.Type("configure terminal");
		Lab.Type("hostname Quitter");

		Program.Send("OnApplicationQuit");

		string configs = Path.Combine(Application.persistentDataPath, "Configs");
		// In the file name, the colon and space of the device name become one underscore, and
		// Lab_B's console file is written even though only Lab_A was typed into.
		Assert.True(File.Exists(Path.Combine(configs, "console_Router_Lab_B.cjc")));
		using (Stream file = File.OpenRead(Path.Combine(configs, "RunningConfig_Router_Lab_A.cjc")))
			Assert.Equal("Quitter", ((RouterConfig)ProtobufHelper.solridexSimTypeModel().Deserialize(file, null, typeof(RouterConfig))).Switchname);
	}

	static CameraController NewCamera()
	{
		GameObject go = new GameObject("Test Camera");
		go.AddComponent<Camera>();
		go.transform.rotation = Quaternion.AngleAxis(-40f, Vector3.up);
		CameraController camera = go.AddComponent<CameraController>();
		camera.target = new GameObject("Test Lab").transform;
		Program.Send(camera, "Start");
		return camera;
	}
}
