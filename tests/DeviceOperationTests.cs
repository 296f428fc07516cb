/*
 * Drives the simulated devices through their consoles with the Lab helper and checks what they
 * print: pings over static, RIP, OSPFv3 and tunnel routes, telnet sessions and their vty lines,
 * reload, TFTP copies, CLI history, access lists and NAT. Each test first loads a chapter lab or
 * builds a RIP chain with RipChain. Lab.Configure ends on the device it configured, so a test
 * reads that device's console afterwards unless it first moves with Topology.switchConsole.
 */
using Xunit;

public class DeviceOperationTests
{
	/// <summary>
	/// Chapter 8 with static routes between Lab_A's and Lab_C's networks, Lab_C's way back last.
	/// </summary>
	static void RoutedChapter8(bool withReturnRoute)
	{
		Lab.Load("CCENT", "Chapter 8", "Router: Lab_A");
		// Lab_A sends both far networks to Lab_B at 172.16.20.2.
		Lab.Configure("Router: Lab_A", "ip route 172.16.30.0 255.255.255.0 172.16.20.2", "ip route 172.16.40.0 255.255.255.0 172.16.20.2");
		Lab.Configure("Router: Lab_B", "ip route 172.16.10.0 255.255.255.0 172.16.20.1", "ip route 172.16.40.0 255.255.255.0 172.16.30.2");
		// Without these routes Lab_C has no way back to Lab_A's networks, and the first ping of
		// PingAnswersWhenTheRouteExistsBothWays relies on that.
		if (withReturnRoute)
			Lab.Configure("Router: Lab_C", "ip route 172.16.10.0 255.255.255.0 172.16.30.1", "ip route 172.16.20.0 255.255.255.0 172.16.30.1");
		// Each Configure call leaves the console on the device it configured, so it is moved back
		// to Lab_A.
		Topology.switchConsole("Router: Lab_A");
	}

	[Fact]
	public void PingAnswersWhenTheRouteExistsBothWays()
	{
		// With routes in one direction only, all five echoes fail.
		RoutedChapter8(false);
		Assert.Contains(".....\nSuccess rate is 0 percent (0/5)", Lab.Type("ping 172.16.40.2"));

		// The chapter is loaded again, this time with Lab_C's routes, and the same ping now gets
		// five of five.
		RoutedChapter8(true);
		Assert.Contains("!!!!!\nSuccess rate is 100 percent (5/5)", Lab.Type("ping 172.16.40.2"));
		// A target that is neither an address nor a known host name is refused rather than pinged.
		Assert.Contains("% Unknown command or computer name", Lab.Type("ping nowhere"));

		Lab.Load("NXOS", "default", "RA");
		Assert.Contains("0 packets recieved, 100.00% packet loss", Lab.Type("ping 10.1.1.2 vrf management"));
		// A count of 0 or a count that is not a number sends nothing, while a bad packet-size or a
		// count with no value still sends the default five.
		Assert.Contains("\n0 packets transmitted", Lab.Type("ping 10.1.1.2 count 0"));
		Assert.Contains("\n0 packets transmitted", Lab.Type("ping 10.1.1.2 count many"));
		Assert.Contains("\n5 packets transmitted", Lab.Type("ping 10.1.1.2 packet-size big"));
		Assert.Contains("\n5 packets transmitted", Lab.Type("ping 10.1.1.2 count"));
		Lab.Configure("RA", "interface mgmt0", "ip address 10.1.1.1/24");
		Assert.Contains("5 packets received", Lab.Type("ping 10.1.1.2 vrf management"));
	}

	[Fact]
	public void PcConsoleShowsItsAddressAndPings()
	{
		RoutedChapter8(true);
		// Switching to PC 1 prints its address straight away, so the check reads the whole console
		// buffer rather than a typed command's output.
		Topology.switchConsole("PC: 1");

		Assert.Contains("IP Address . . . . . . . . : 172.16.10.2", Console.ConOut);
		Assert.Contains("!!!!!", Lab.Type("ping 172.16.40.2"));
		// The PC console does not accept router commands.
		Assert.Contains("% Invalid input", Lab.Type("show running-config"));
	}

	[Fact]
	public void TunnelAndGigabitLinkToAPcComeUp()
	{
		Lab.Load("CCENT", "Chapter 8", "Router: Lab_A");
		// Tunnel 5 takes its source from serial 0/0 and points at Lab_B's serial address.
		Lab.Configure("Router: Lab_A", "interface tunnel 5", "ip address 172.16.5.1 255.255.255.0", "tunnel source serial 0/0", "tunnel destination 172.16.20.2", "no shutdown");
		Assert.Matches(@"Tunnel5 +172\.16\.5\.1 +YES manual up +up", Lab.Type("show ip interface brief"));
		Assert.Contains("C       172.16.5.0 is directly connected, Tunnel5", Lab.Type("show ip route"));
		Assert.Contains("interface Tunnel5\n ip address 172.16.5.1 255.255.255.0\n tunnel source 172.16.20.1\n tunnel destination 172.16.20.2\n", Lab.Type("show running-config | section Tunnel"));

		// ICND2 chapter 5 puts RouterA on a GigabitEthernet link to a PC on 10.1.1.0.
		Lab.Load("ICND2", "Chapter 5", "Router: RouterA");
		Assert.Matches(@"GigabitEthernet0/0 +10\.1\.1\.1 +YES manual up +up", Lab.Type("show ip interface brief"));
		Assert.Contains("Success rate is 100 percent", Lab.Type("ping 10.1.1.2"));
	}

	[Fact]
	public void TelnetReachesTheRemotePromptAndComesBack()
	{
		Lab.Load("CCENT", "Chapter 8", "Router: Lab_A");

		// Telnet stops at the login banner, and the next line typed is taken as the vty password,
		// which puts the console at Lab_B's user prompt.
		string login = Lab.Type("telnet 172.16.20.2");
		Assert.Contains("Trying 172.16.20.2 ... Open", login);
		Assert.EndsWith("User Access Verification\n", login);
		Lab.Type("norvetro");
		Assert.Equal("Lab_B>", Console.Prompt());

		// The control character U+001E followed by x suspends the session. The console goes back
		// to Lab_A's privileged prompt and the session stays listed.
		Lab.Type("\u001ex");
		Assert.Equal("Lab_A#", Console.Prompt());
		Assert.Contains("172.16.20.2", Lab.Type("show sessions"));
		// resume 1 picks up that first session again.
		Lab.Type("resume 1");
		Assert.Equal("Lab_B>", Console.Prompt());

		// exit on the remote side closes the session and prints the foreign-host message on the
		// way back to Lab_A.
		Assert.Contains("[Connection to 172.16.20.2 closed by foreign host]", Lab.Type("exit"));
		Assert.Equal("Lab_A#", Console.Prompt());
	}

	[Fact]
	public void TelnetUsersMarkTheVtyInUse()
	{
		Lab.Load("CCENT", "Chapter 8", "Router: Lab_A");
		Lab.Type("telnet 172.16.20.2");
		Lab.Type("norvetro");

		string users = Lab.Type("show users");
		Assert.Contains("\n   0 con 0  ", users);
		Assert.Contains("\n* 65 vty 0  ", users);
		// enable asks for the password as well, and once in privileged mode, clearing one's own
		// line is still refused.
		Lab.Type("enable");
		Lab.Type("norvetro");
		Assert.Contains("% Not allowed to clear current line", Lab.Type("clear line 65"));
	}

	[Fact]
	public void ClearLineClosesTheSessionOnTheClientConsole()
	{
		Lab.Load("CCENT", "Chapter 8", "Router: Lab_A");
		Lab.Type("telnet 172.16.20.2");
		Lab.Type("norvetro");
		// Suspending keeps the session open on Lab_A while the console moves over to Lab_B.
		Lab.Type("\u001ex");
		Topology.switchConsole("Router: Lab_B");

		Lab.Type("clear line 65");
		Topology.switchConsole("Router: Lab_A");

		// The closing message is added to Lab_A's console buffer and not to a typed command's
		// output, so the buffer is read directly after the switch.
		Assert.EndsWith("[Connection to 172.16.20.2 closed by foreign host]\n", Console.ConOut);
		Assert.Contains("% No connections open", Lab.Type("show sessions"));

		Lab.Type("telnet 172.16.20.2");
		Lab.Type("norvetro");
		Lab.Type("\u001ex");
		Topology.switchConsole("Router: Lab_B");
		Assert.Contains("65 vty 0", Lab.Type("show users"));
	}

	[Fact]
	public void ReloadBringsBackTheSavedConfigOrSetupWhenErased()
	{
		Lab.Load("CCENT", "Chapter 8", "Router: Lab_A");
		// The current config is saved as startup, and then the hostname is changed in the running
		// config only.
		Assert.Contains("[OK]", Lab.Type("write memory"));
		Lab.Configure("Router: Lab_A", "hostname Changed");

		// reload asks whether to save the changed config. no declines, and the empty line confirms
		// the reload.
		Lab.Type("reload");
		Lab.Type("no");
		Lab.Type("");
		Assert.Equal("login", Console.Mode);
		// Booting from the saved startup config brings the old hostname back.
		Assert.Equal("Lab_A", RouterConfig.runningConfig.Switchname);

		// An empty line gets past the login prompt, and enable with the password reaches
		// privileged mode.
		Lab.Type("");
		Lab.Type("enable");
		Lab.Type("norvetro");
		// The erase asks for confirmation, and the empty line that answers it prints the
		// completion message.
		Lab.Type("erase startup-config");
		Assert.Contains("Erase of nvram: complete", Lab.Type(""));
		Lab.Type("reload");
		Lab.Type("no");
		Lab.Type("");
		// With no startup config left, the reload ends in setup mode.
		Assert.Equal("setup", Console.Mode);
	}

	[Fact]
	public void TftpCopyLeavesTheConfigOnTheServerAndABadHostIsNamedAsTyped()
	{
		Lab.Load("CCENT", "Chapter 7", "Router: B");
		Lab.Type("enable");
		Lab.Type("norvetro");
		// copy first asks for the server address and then the file name, and answering the file
		// name starts the transfer.
		Lab.Type("copy running-config tftp");
		Lab.Type("172.16.30.2");

		Assert.Contains("940 bytes copied", Lab.Type("router-b-confg"));
		// The server PC's own config file now holds the copied running config in
		// savedRunningConfigs.
		PC server = (PC)RouterConfig.Load("RunningConfig_TFTP_1.cjc");
		Assert.Equal("RouterB", server.savedRunningConfigs[0].Switchname);

		// copy tftp flash asks for the host first, and a name that cannot be resolved is echoed in
		// the Translating line exactly as typed.
		Lab.Type("copy tftp flash");
		Assert.Contains("Translating \"bad..addr\"", Lab.Type("bad..addr"));
		// copy flash tftp asks for the source file first and the host after it.
		Lab.Type("copy flash tftp");
		Lab.Type("c2600-i-mz.122-28.bin");
		Assert.Contains("Translating \"worse..addr\"", Lab.Type("worse..addr"));

		Lab.Type("configure terminal");
		// do runs the copy from configuration mode, and after the transfer the prompt is still in
		// configuration mode.
		Lab.Type("do copy running-config tftp");
		Lab.Type("172.16.30.2");
		Assert.EndsWith("bytes/sec)\n", Lab.Type("router-b-confg"));
		Assert.Equal("RouterB(config)#", Console.Prompt());
	}

	[Fact]
	public void SetupFromExecAndClearCliHistory()
	{
		Lab.Load("NXOS", "default", "RA");
		// RA's CLI history holds the hostname command from the lab's own config.
		Assert.Contains("hostname RA", Lab.Type("show cli history | include hostname"));

		Lab.Type("clear cli history");
		Assert.DoesNotContain("hostname RA", Lab.Type("show cli history | include hostname"));

		// setup can be entered straight from exec mode.
		Lab.Type("setup");
		Assert.Equal("setup", Console.Mode);
	}

	[Fact]
	public void AccessListDenyBlocksTheMatchingSource()
	{
		RoutedChapter8(true);
		Lab.Configure("Router: Lab_A", "access-list 101 deny ip 172.16.10.0 0.0.0.255 any", "access-list 101 permit ip any any", "interface serial 0/0", "ip access-group 101 out");

		Assert.Contains("!!!!!", Lab.Type("ping 172.16.40.2"));
		Topology.switchConsole("PC: 1");
		Assert.Contains(".....", Lab.Type("ping 172.16.40.2"));

		Lab.Configure("Router: Lab_A", "interface serial 0/0", "no ip access-group 101 out");
		Topology.switchConsole("PC: 1");
		Assert.Contains("!!!!!", Lab.Type("ping 172.16.40.2"));

		// A permit that names both the PC's network and Lab_C's network with wildcards lets the
		// PC's ping through.
		Lab.Configure("Router: Lab_A", "access-list 102 permit ip 172.16.10.0 0.0.0.255 172.16.40.0 0.0.0.255", "interface serial 0/0", "ip access-group 102 out");
		Topology.switchConsole("PC: 1");
		Assert.Contains("!!!!!", Lab.Type("ping 172.16.40.2"));

		// "host" on one side, on the other, and on both.
		int list = 103;
		foreach (string entry in new[] { "host 172.16.10.2 any", "any host 172.16.40.2", "host 172.16.10.2 host 172.16.40.2" })
		{
			// list is raised before it is used, so the three entries go into lists 104, 105 and
			// 106, each applied outbound on serial 0/0 in turn.
			list++;
			Lab.Configure("Router: Lab_A", "access-list " + list + " permit ip " + entry, "interface serial 0/0", "ip access-group " + list + " out");
			Topology.switchConsole("PC: 1");
			Assert.Contains("!!!!!", Lab.Type("ping 172.16.40.2"));
		}
	}

	[Fact]
	public void Ospfv3OnTheSerialLinkCarriesIpv6AcrossIt()
	{
		Lab.Load("ICND2", "Chapter 6", "Router: RouterA");
		// With OSPFv3 running only on RouterA, the ping fails.
		Lab.Configure("Router: RouterA", "interface serial 0/0", "ipv6 ospf 1 area 0", "interface g0/0", "ipv6 ospf 1 area 0");
		Assert.Contains(" ipv6 ospf 1 area 0\n", Lab.Type("show running-config | section Serial0/0"));
		Assert.Contains(".....", Lab.Type("ping 2001:db8:3c4d:15::2"));

		// Once RouterB joins the process, with its g0/0 in area 1, the same ping from RouterA
		// succeeds.
		Lab.Configure("Router: RouterB", "interface serial 0/0", "ipv6 ospf 1 area 0", "interface g0/0", "ipv6 ospf 1 area 1");
		Topology.switchConsole("Router: RouterA");
		Assert.Contains("!!!!!", Lab.Type("ping 2001:db8:3c4d:15::2"));

		// Lab_B's first link, to Lab_A, runs no OSPFv3 on Lab_B's side.
		Lab.Load("CCENT", "Chapter 8", "Router: Lab_A");
		// Lab_A's fa0/0 joins OSPFv3, but nothing on Lab_A's serial link to Lab_B does.
		Lab.Configure("Router: Lab_A", "ipv6 unicast-routing", "interface fa0/0", "ipv6 address 2001:db8:10::1/64", "ipv6 ospf 1 area 0");
		Lab.Configure("Router: Lab_C", "ipv6 unicast-routing", "interface s0/0", "ipv6 address 2001:db8:30::2/64", "ipv6 ospf 1 area 0", "interface fa0/0", "ipv6 address 2001:db8:40::1/64", "ipv6 ospf 1 area 0");
		// Lab_B runs OSPFv3 only on s0/1, its link to Lab_C.
		Lab.Configure("Router: Lab_B", "ipv6 unicast-routing", "interface s0/1", "ipv6 address 2001:db8:30::1/64", "ipv6 ospf 1 area 0");
		// The console is still on Lab_B, the last device configured, so this ping goes from Lab_B
		// to Lab_C's fa0/0 over the one OSPFv3 link they share.
		Assert.Contains("!!!!!", Lab.Type("ping 2001:db8:40::1"));
	}

	[Fact]
	public void StandardNamedAndMissingAccessListsFilterAsIosDoes()
	{
		Lab.Load("CCNA R/S", "Chapter 12", "Router: LA");
		Lab.Configure("Router: LA", "access-list 10 deny 192.168.10.0 0.0.0.255", "access-list 10 permit any", "interface fa0/0", "ip access-group 10 out");
		// Group 99 names a list that was never defined. It still shows in the running config, and
		// Corp's pings below still pass.
		Lab.Configure("Router: SF", "interface serial 0/0", "ip access-group 99 in");
		Assert.Contains("\n ip address 172.16.10.2 255.255.255.252\n ip access-group 99 in\n", Lab.Type("show running-config | section Serial0/0"));
		Topology.switchConsole("Router: Corp");
		Assert.Contains("!!!!!", Lab.Type("ping 192.168.20.2"));
		Assert.Contains("!!!!!", Lab.Type("ping 192.168.10.2"));
		Topology.switchConsole("PC: 1");
		Assert.Contains(".....", Lab.Type("ping 192.168.20.2"));

		Lab.Configure("Router: SF", "ip access-list standard ONLYCORP", "permit 172.16.10.0 0.0.0.3", "interface serial 0/0", "ip access-group ONLYCORP in");
		Topology.switchConsole("Router: Corp");
		Assert.Contains("!!!!!", Lab.Type("ping 192.168.10.2"));
		Topology.switchConsole("Router: LA");
		Assert.Contains(".....", Lab.Type("ping 192.168.10.2"));

		Lab.Configure("Router: SF", "access-list 5 deny 172.16.10.1", "access-list 5 permit any", "interface serial 0/0", "ip access-group 5 in");
		Topology.switchConsole("Router: Corp");
		Assert.Contains(".....", Lab.Type("ping 192.168.10.2"));
		Topology.switchConsole("Router: LA");
		Assert.Contains("!!!!!", Lab.Type("ping 192.168.10.2"));

		Lab.Configure("Router: SF", "access-list 6 permit host 172.16.10.6", "interface serial 0/0", "ip access-group 6 in");
		Topology.switchConsole("Router: LA");
		Assert.Contains("!!!!!", Lab.Type("ping 192.168.10.2"));
		Lab.Configure("Router: SF", "access-list 7 deny host 172.16.10.6", "access-list 7 permit any", "interface serial 0/0", "ip access-group 7 in");
		Topology.switchConsole("Router: LA");
		Assert.Contains(".....", Lab.Type("ping 192.168.10.2"));
	}

	[Fact]
	public void NatTranslatesTheTelnetClientOnTheWayOut()
	{
		RoutedChapter8(true);
		Lab.Configure("Router: Lab_B", "ip nat pool OUT 172.16.30.100 172.16.30.110 netmask 255.255.255.0", "access-list 1 permit 172.16.20.0 0.0.0.255", "ip nat inside source list 1 pool OUT", "interface serial 0/0", "ip nat inside", "interface serial 0/1", "ip nat outside");
		Topology.switchConsole("Router: Lab_A");

		Lab.Type("telnet 172.16.30.2");
		Lab.Type("norvetro");

		// Lab_C's user list names the telnet client by the first pool address.
		Assert.Contains("172.16.30.100", Lab.Type("show users"));

		// Chapter 13's chain ISP - Lab_A - Lab_B - Lab_C, whose last link is FastEthernet.
		Lab.Load("CCENT", "Chapter 13", "Router: ISP");
		Lab.Configure("Router: ISP", "interface serial 0/0", "ip address 10.1.1.1 255.255.255.0", "no shutdown", "line vty 0 4", "password norvetro", "login", "exit",
			"ip route 10.2.2.0 255.255.255.0 10.1.1.2", "ip route 192.168.1.0 255.255.255.0 10.1.1.2");
		Lab.Configure("Router: Lab_A", "interface serial 0/1", "ip address 10.1.1.2 255.255.255.0", "no shutdown", "interface serial 0/0", "ip address 10.2.2.1 255.255.255.0", "no shutdown", "exit",
			"ip route 192.168.1.0 255.255.255.0 10.2.2.2");
		Lab.Configure("Router: Lab_C", "interface fastEthernet 0/0", "ip address 192.168.1.2 255.255.255.0", "no shutdown", "line vty 0 4", "password norvetro", "login", "exit",
			"ip route 10.1.1.0 255.255.255.0 192.168.1.1", "ip route 10.2.2.0 255.255.255.0 192.168.1.1");
		Lab.Configure("Router: Lab_B", "interface serial 0/0", "ip address 10.2.2.2 255.255.255.0", "no shutdown", "ip nat outside", "interface fastEthernet 0/0", "ip address 192.168.1.1 255.255.255.0", "no shutdown", "ip nat inside", "exit",
			"ip route 10.1.1.0 255.255.255.0 10.2.2.1", "ip nat pool OUT 10.2.2.100 10.2.2.110 netmask 255.255.255.0", "access-list 1 permit 192.168.1.0 0.0.0.255", "ip nat inside source list 1 pool OUT");
		Topology.switchConsole("Router: Lab_C");
		Lab.Type("telnet 10.1.1.1");
		Lab.Type("norvetro");
		// ISP sees Lab_C's session as coming from 10.2.2.100.
		Assert.Contains("10.2.2.100", Lab.Type("show users"));
		// exit closes the session before Lab_B is configured the other way round.
		Lab.Type("exit");

		// The same router the other way round: inside on the serial port, outside on FastEthernet.
		Lab.Configure("Router: Lab_B", "interface serial 0/0", "ip nat inside", "interface fastEthernet 0/0", "ip nat outside", "exit",
			"ip nat pool IN 192.168.1.100 192.168.1.110 netmask 255.255.255.0", "access-list 2 permit 10.1.1.0 0.0.0.255", "ip nat inside source list 2 pool IN");
		Topology.switchConsole("Router: ISP");
		Lab.Type("telnet 192.168.1.2");
		Lab.Type("norvetro");
		Assert.Contains("192.168.1.100", Lab.Type("show users"));
	}

	/// <summary>
	/// A chain of routers R1 to Rn, each link a FastEthernet network 10.0.i.0/24, all running RIP,
	/// built the way the chapter builders build their devices; the console is left on R1.
	/// </summary>
	static void RipChain(int routers)
	{
		Lab.Use("IOS");
		// The lab's connection and device lists are replaced with empty ones, and the configs
		// directory is removed.
		Topology.connections = new System.Collections.Generic.List<ClassExtensions.StringArray>();
		Topology._devices = new System.Collections.Generic.List<string>();
		PathManager.RemoveConfigsDirectory(true);
		// Building from Rn down to R1 makes R1 the last device set up, and so the one left on the
		// console.
		for (int i = routers; i >= 1; i--)
		{
			string name = "Router: R" + i;
			Topology._devices.Add(name);
			// Each link is stored twice, once from each end.
			if (i < routers)
			{
				Topology.connections.Add(new string[5] { Topology.ConnectionTypeFastEthernet, name, "0/1", "Router: R" + (i + 1), "0/0" });
				Topology.connections.Add(new string[5] { Topology.ConnectionTypeFastEthernet, "Router: R" + (i + 1), "0/0", name, "0/1" });
			}
			// Each router gets a new config and console set directly as the running ones. Global
			// mode makes the lines below configuration commands.
			Console.device = Console.deviceCon = name;
			RouterConfig.runningConfig = new RouterConfig(name, RouterConfig.NetworkDeviceType.Router);
			ConsoleCurrent.runningConsole = new ConsoleCurrent();
			Console.Mode = "global";
			if (i > 1)
			{
				Lab.Type("interface fastEthernet 0/0");
				Lab.Type("ip address 10.0." + (i - 1) + ".2 255.255.255.0");
				Lab.Type("no shutdown");
			}
			if (i < routers)
			{
				Lab.Type("interface fastEthernet 0/1");
				Lab.Type("ip address 10.0." + i + ".1 255.255.255.0");
				Lab.Type("no shutdown");
			}
			Lab.Type("router rip");
			Lab.Type("network 10.0.0.0");
			Lab.Type("end");
			// The config and console are saved before the next router replaces the running pair.
			RouterConfig.runningConfig.SaveRun();
			ConsoleCurrent.runningConsole.saveCon();
		}
	}

	[Fact]
	public void RipReachesANetworkFifteenHopsAwayAndNoFurther()
	{
		RipChain(18);

		Assert.Contains("!!!!!", Lab.Type("ping 10.0.16.2"));
		Assert.Contains(".....", Lab.Type("ping 10.0.17.2"));
	}

	[Fact]
	public void StaticRoutesCarryTrafficWhereRipCannotReach()
	{
		RipChain(18);
		Lab.Configure("Router: R18", "ip route 10.0.1.0 255.255.255.0 10.0.17.1");
		Lab.Configure("Router: R1", "ip route 10.0.17.0 255.255.255.0 10.0.1.2");

		Assert.Contains("!!!!!", Lab.Type("ping 10.0.17.2"));
	}
}
