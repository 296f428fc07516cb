/*
 * Drives the simulator end to end through Lab. Each test loads a lab device, types lines as a user
 * would, and checks the echoed output, the console mode and prompt, or the running configuration.
 * These values are static and shared between tests: the loaded lab, Console.Command, More.width
 * and the command database. Tests that change one of them put it back, either in a finally block
 * or by clearing Console.Command after a help request. ErrorLinesOfEveryDevice is the shared check
 * that every device of the loaded chapter produced no console line starting with "%".
 */
using System.Collections.Generic;
using Xunit;

public class CommandTableTests
{
	/// <summary>
	/// Collects the error lines of every device in the loaded chapter, each prefixed by its device
	/// name; an empty list means the chapter loaded cleanly.
	/// </summary>
	static List<string> ErrorLinesOfEveryDevice()
	{
		List<string> errors = new List<string>();
		foreach (string device in Topology._devices)
		{
			// The file name comes from the device name with leading dots trimmed and ": " turned
			// into "_", so "Router: C" reads console_Router_C.cjc.
			ConsoleCurrent console = ConsoleCurrent.Load("console_" + device.TrimStart('.').Replace(": ", "_") + ".cjc");
			foreach (string line in console._conOut.Split('\n'))
			{
				// Error messages begin with "%", as the expected texts in the tests below show.
				if (line.StartsWith("%"))
					errors.Add(device + ": " + line);
			}
		}
		return errors;
	}

	[Fact]
	public void EveryIosLabLoadsWithoutAnErrorLine()
	{
		Lab.Use("IOS");
		// Every chapter of the four lab sets is loaded in turn and must leave no error line.
		foreach (string labSet in new string[] { "CCENT", "CCNA R/S", "ICND2", "MOBILE" })
		{
			foreach (string chapter in Topology.getChaptersForLabset(labSet))
			{
				Topology.LoadChapter(labSet, chapter);
				Assert.Empty(ErrorLinesOfEveryDevice());
			}
		}

		// Spot-checks one loaded device: hostname, serial address and vty 4 password come from the
		// lab, and the session starts in exec mode.
		Lab.Load("CCENT", "Chapter 7", "Router: C");
		Assert.Equal("RouterC", RouterConfig.runningConfig.Switchname);
		Assert.Equal("172.16.40.2", RouterConfig.runningConfig.getS("0/0").Ip.ToString());
		Assert.Equal("norvetro", RouterConfig.runningConfig.getLine(4, "vty").Password);
		Assert.Equal("exec", Console.Mode);
	}

	[Fact]
	public void NxosLabLoadsAndItsRangesReachEveryPort()
	{
		// Ports 3/20 and 3/21 must carry the routing settings their lab applies while 3/22 must
		// not, so a range that stops early or runs one port too far fails.
		Lab.Load("NXOS", "default", "RB");

		Assert.Empty(ErrorLinesOfEveryDevice());
		Assert.Equal("Norvetro", RouterConfig.runningConfig.getInterface("3/20", "Ethernet").RoutingRip);
		Assert.Equal("Norvetro", RouterConfig.runningConfig.getInterface("3/21", "Ethernet").RoutingOspf);
		Assert.Null(RouterConfig.runningConfig.getInterface("3/22", "Ethernet").RoutingOspf);
	}

	[Fact]
	public void ModesChangeWithTheirPrompts()
	{
		Lab.Load("CCENT", "Chapter 7", "Router: C");

		// Each sub-mode has its own prompt suffix; end returns to privileged exec from any of them
		// and disable drops to user exec.
		Lab.Type("conf t");
		Assert.Equal("RouterC(config)#", Console.Prompt());
		Lab.Type("int s0/0");
		Assert.Equal("RouterC(config-if)#", Console.Prompt());
		Lab.Type("line vty 0 4");
		Assert.Equal("RouterC(config-line)#", Console.Prompt());
		Lab.Type("router ospf 1");
		Assert.Equal("RouterC(config-router)#", Console.Prompt());
		Lab.Type("end");
		Assert.Equal("RouterC#", Console.Prompt());
		Lab.Type("disable");
		Assert.Equal("RouterC>", Console.Prompt());
	}

	[Fact]
	public void IosErrorsNameTheirKindAndMarkTheWrongWord()
	{
		Lab.Load("CCENT", "Chapter 7", "Router: C");

		// The caret is padded to the offset of the refused word, counted from the start of the
		// prompt: "RouterC#" is 8 characters and "show ip rout " 13, so 21 spaces put it under
		// foo.
		Assert.Equal("RouterC#show ip rout foo\n                     ^\n% Invalid input detected at '^' marker.\n", Lab.Type("show ip rout foo"));
		Assert.Equal("RouterC#s\n% Ambiguous command:  \"s\"\n", Lab.Type("s"));
		Assert.Equal("RouterC#show ip\n% Incomplete command.\n", Lab.Type("show ip"));
		// A line starting with "!" is only echoed.
		Assert.Equal("RouterC#! a comment\n", Lab.Type("! a comment"));
		Lab.Type("configure terminal");
		// A do line in config mode marks the error in the exec words and leaves the mode at
		// global.
		Assert.Equal("RouterC(config)#do show ip intx brief\n                           ^\n% Invalid input detected at '^' marker.\n", Lab.Type("do show ip intx brief"));
		Assert.Equal("global", Console.Mode);
	}

	[Fact]
	public void NxosErrorsUseTheNxosTexts()
	{
		Lab.Load("NXOS", "default", "RA");

		// The NXOS prompt has a space after "#", so "RA# " is 4 characters and "show " 5, putting
		// the caret 9 columns in, under foo.
		Assert.Equal("RA# show foo\n         ^\n% Invalid command at '^' marker.\n", Lab.Type("show foo"));
		Assert.EndsWith("% Incomplete command at '^' marker.\n", Lab.Type("show ip"));
		Lab.Type("configure terminal");
		Assert.Equal("RA(config)# do show ip intx brief\n                       ^\n% Invalid command at '^' marker.\n", Lab.Type("do show ip intx brief"));
		Assert.Equal("RA(config)# interface ethernet 9/1\n                                 ^\n% Invalid command at '^' marker.\n", Lab.Type("interface ethernet 9/1"));
		Lab.Type("end");
	}

	[Fact]
	public void NxosSetupDialogRunsToTheEndAndAppliesItsQueue()
	{
		// This device starts in the setup dialog instead of exec.
		Lab.Load("NXOS", "default", "Switch: NX7");
		Assert.Equal("setup", Console.Mode);

		// One answer per question up to and past the switch name; empty lines then answer the
		// remaining questions until the mode leaves setup.
		foreach (string answer in new string[] { "n", "admin", "admin", "y", "n", "n", "n", "NX7", "n", "n", "n", "y", "y" })
			Lab.Type(answer);
		while (Console.Mode == "setup")
			Lab.Type("");

		Assert.Equal("exec", Console.Mode);
		Assert.Equal("NX7", RouterConfig.runningConfig.Switchname);
		// The commas around the name keep the check to the whole feature name in the
		// enabled-feature string.
		Assert.DoesNotContain(",telnet,", RouterConfig.runningConfig.getEnabledFeatureString());

		// A configuration declined at the last question is not applied by the next run.
		foreach (string name in new string[] { "Declined", "" })
		{
			Lab.Type("setup");
			foreach (string answer in new string[] { "n", "admin", "admin", "y", "n", "n", "n", name })
				Lab.Type(answer);
			// Empty lines advance the dialog to step 50, whose question is then answered "n" for
			// the declined run and "y" for the run with an empty name.
			while (Setup.Step != 50)
				Lab.Type("");
			Lab.Type(name == "" ? "y" : "n");
		}
		// A name left over from the declined run would show here instead of NX7.
		Assert.Equal("NX7", RouterConfig.runningConfig.Switchname);
	}

	[Fact]
	public void QuestionMarkListsWhatMayFollow()
	{
		Lab.Load("CCENT", "Chapter 7", "Router: C");

		// The text typed before "?" stays as Console.Command, as the next assert shows, so it is
		// cleared before each later line.
		string next = Lab.Type("show ip ?");
		Assert.Contains("  route      IP routing table\n", next);
		Assert.Equal("show ip ", Console.Command);

		Console.Command = string.Empty;
		// With no space before "?", the partial word is completed to the commands it begins.
		Assert.Equal("RouterC#conf?\nconfigure\n\n", Lab.Type("conf?"));
		Console.Command = string.Empty;
		Assert.Contains("  <cr>\n", Lab.Type("show running-config ?"));

		Console.Command = string.Empty;
		// An exec alias joins the completions and appears in the full help list with the command
		// it stands for.
		Lab.Configure("Router: C", "alias exec sib show ip interface brief");
		Assert.Equal("RouterC#s?\nsetup  show   sib\n\n", Lab.Type("s?"));
		Console.Command = string.Empty;
		Assert.Contains("  show       Show running system information\n  sib        aliased to 'show ip interface brief'\n", Lab.Type("?"));
		Console.Command = string.Empty;
	}

	[Fact]
	public void TerminalHistorySizeAndWidthTakeEffect()
	{
		Lab.Load("CCENT", "Chapter 7", "Router: C");
		// Twelve commands are typed; the show history output then splits into 12 pieces: its
		// echoed line, ten history entries and the empty piece after the last newline.
		for (int i = 0; i < 6; i++)
		{
			Lab.Type("show clock");
			Lab.Type("show users");
		}
		Assert.Equal(12, Lab.Type("show history").Split('\n').Length);
		Lab.Type("terminal history size 3");
		// With size 3 only three entries remain, and the list includes the show history line just
		// typed.
		Assert.Equal("RouterC#show history\n  show users\n  show history\n  terminal history size 3\n", Lab.Type("show history"));
		// Puts the size back to ten entries for the rest of the session.
		Lab.Type("terminal history size 10");

		try
		{
			// Width 0 is set here, and filtered output and completion lists must still come out as
			// expected.
			Lab.Type("terminal width 0");
			Assert.EndsWith("\nSerial0/0              172.16.40.2     YES manual up                    up\n", Lab.Type("show ip interface brief | include Serial0/0"));
			Assert.Equal("RouterC#co?\nconfigure  copy\n\n", Lab.Type("co?"));
		}
		finally
		{
			// The width is static, so it is reset to 80 for other tests even if an assert failed.
			More.width = 80;
			Console.Command = string.Empty;
		}
	}

	[Fact]
	public void AddFullCommandTeachesTheTableALine()
	{
		Lab.Load("CCENT", "Chapter 7", "Router: C");
		SQLManager sql = SQLManager.sharedSQLManager();
		// The phrase is unknown before it is added.
		Assert.False(sql.processFullCommand("exec", "show widgets now").doesCommandExist());

		// isAddMode is set only around the call and cleared straight after.
		Commands.isAddMode = true;
		sql.addFullCommand("exec", "show widgets now");
		Commands.isAddMode = false;

		// The learnt line matches once, and command holds its last word.
		SimCommandObjectDerived learnt = sql.processFullCommand("exec", "show widgets now");
		Assert.Equal(1, learnt.totalMatches);
		Assert.Equal("now", learnt.command);

		// "ip" has a first-word row and the row that follows show; the line goes under the first.
		Commands.isAddMode = true;
		sql.addFullCommand("global", "ip gadget on");
		Commands.isAddMode = false;
		// An info row keyed by the new line's trail makes the line runnable: it calls
		// ProcessCommandNoOutput with a SET that changes the hostname.
		sql.dbManager.Execute("INSERT INTO SimCommandInfoObject (command_trail, description, function_name, function_parameters) VALUES (?, ?, ?, ?)",
			sql.processFullCommand("global", "ip gadget on").currentCommandTrail, "Turn the gadget on", "ProcessCommandNoOutput", "[!SET:RouterConfig.runningConfig.Switchname=\"Gadget\"!]");
		// Running the new line next to an existing ip route checks that adding the branch left the
		// old ip rows working.
		Lab.Configure("Router: C", "ip gadget on", "ip route 10.60.0.0 255.255.0.0 s0/0");
		Assert.Equal("Gadget", RouterConfig.runningConfig.Switchname);
		Assert.Contains("ip route 10.60.0.0 255.255.0.0 Serial 0/0", RouterConfig.runningConfig.getRouteRun());
		Assert.Contains("  route      IP routing table\n", Lab.Type("show ip ?"));
		Console.Command = string.Empty;
		// A whole chapter must still load without error lines with the table extended.
		Topology.LoadChapter("CCENT", "Chapter 12");
		Assert.Empty(ErrorLinesOfEveryDevice());
	}

	[Fact]
	public void LineUnknownInASubModeRunsInItsParentMode()
	{
		Lab.Load("CCENT", "Chapter 7", "Router: C");
		Lab.Type("configure terminal");
		Lab.Type("interface serial 0/0");

		// hostname is a global command typed in interface mode; it must take effect and leave the
		// console in global mode.
		Lab.Type("hostname Edge");

		Assert.Equal("global", Console.Mode);
		Assert.Equal("Edge", RouterConfig.runningConfig.Switchname);
	}

	[Fact]
	public void GluedInterfaceNumberIsSplitAndAnOutOfRangeValueRefused()
	{
		Lab.Load("CCENT", "Chapter 7", "Router: C");
		Lab.Type("configure terminal");

		// The number glued to "fa" is split off, giving FastEthernet 0/1 in ethernet mode.
		Lab.Type("int fa0/1");
		Assert.Equal("ethernet", Console.Mode);
		Assert.Equal(1, Console.InterfaceNum);

		// Port 99 is refused and the current interface number stays 1.
		Assert.Contains("% Invalid input detected at '^' marker.", Lab.Type("interface fastEthernet 0/99"));
		Assert.Equal(1, Console.InterfaceNum);
	}

	[Fact]
	public void InterfaceRangeAppliesEachLineToEveryMember()
	{
		Lab.Load("ICND2", "Chapter 1", "Switch: S1");
		Lab.Type("configure terminal");
		// The range 0/5 - 7 covers ports 5, 6 and 7; port 8 checks that it goes no further.
		Lab.Type("interface range FastEthernet 0/5 - 7");

		Lab.Type("description uplink");

		Assert.Equal("uplink", RouterConfig.runningConfig.getInterface("0/5", "FastEthernet").Description);
		Assert.Equal("uplink", RouterConfig.runningConfig.getInterface("0/7", "FastEthernet").Description);
		Assert.NotEqual("uplink", RouterConfig.runningConfig.getInterface("0/8", "FastEthernet").Description);
	}

	[Fact]
	public void CommandNotMarkedForTheDemoIsNotAvailable()
	{
		Lab.Load("CCENT", "Chapter 7", "Router: C");
		// Marks the rows whose parameters set the hostname from the first input word as
		// unavailable in the demo; the finally block sets them back because the database outlives
		// the test.
		SQLManager.sharedSQLManager().dbManager.Execute("UPDATE SimCommandInfoObject SET worksInDemo = 0 WHERE function_parameters LIKE ?", "%Switchname=$input[1]%");
		try
		{
			Lab.Type("configure terminal");
			// The refused line must not reach the running config.
			Assert.Contains("This command is not available in the simulator.", Lab.Type("hostname Edge"));
			Assert.Equal("RouterC", RouterConfig.runningConfig.Switchname);
		}
		finally
		{
			SQLManager.sharedSQLManager().dbManager.Execute("UPDATE SimCommandInfoObject SET worksInDemo = 1 WHERE function_parameters LIKE ?", "%Switchname=$input[1]%");
		}
	}

	[Fact]
	public void OutputFiltersKeepMatchingLinesAndSections()
	{
		Lab.Load("CCENT", "Chapter 7", "Router: C");

		// include keeps matching lines, section keeps the matching line with its indented lines, a
		// trailing "|" changes nothing and ignore-case matches regardless of case.
		Assert.Equal("RouterC#show running-config | include Building\nBuilding configuration...\n", Lab.Type("show running-config | include Building"));
		Assert.Equal("RouterC#show running-config | section interface Serial0/0\ninterface Serial0/0\n ip address 172.16.40.2 255.255.255.0\n", Lab.Type("show running-config | section interface Serial0/0"));
		Assert.EndsWith("\nC    172.16.40.0/24 is directly connected, Serial0/0\n", Lab.Type("show ip route | include C"));
		Assert.Equal("RouterC#show running-config | include hostname |\nhostname RouterC\n", Lab.Type("show running-config | include hostname |"));
		Assert.Equal("RouterC#show running-config | include ignore-case HOSTNAME\nhostname RouterC\n", Lab.Type("show running-config | include ignore-case HOSTNAME"));
	}
}
