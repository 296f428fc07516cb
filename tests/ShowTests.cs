/*
 * Checks the text of show commands on the chapter labs against literal fragments of the expected
 * output, covering configs, device, interface, routing, IPv6 and switch views, paging and output
 * filters. TypeAll collects paged output by answering each pager prompt with a space until the
 * console leaves the more mode, while Lab.Type alone returns only the first page. Commands typed
 * after Lab.Configure run on the device just configured, and several tests rely on this to read a
 * neighbour's view.
 */
using Xunit;

public class ShowTests
{
	/// <summary>
	/// Types a line and pages through all it prints.
	/// </summary>
	static string TypeAll(string line)
	{
		// Each space typed at the pager prints the next page, which is appended in order.
		string output = Lab.Type(line);
		while (Console.Mode == "more")
			output += Lab.Type(" ");
		return output;
	}

	[Fact]
	public void RunningAndStartupConfigHoldTheLabSettings()
	{
		Lab.Load("CCENT", "Chapter 12", "Router: Corp");

		string run = TypeAll("show running-config");
		Assert.Contains("\nhostname Corp\n!\nenable secret 5 ", run);
		Assert.Contains("\ninterface Serial0/1\n ip address 172.16.10.5 255.255.255.252\n!\n", run);
		Assert.Contains("\nip classless\nip route 192.168.10.0 255.255.255.0 172.16.10.2\nip route 192.168.20.0 255.255.255.0 172.16.10.6\n!\n", run);
		Assert.Contains("\nline vty 0 4\n password norvetro\n login\n!\nend\n", run);

		// There is no startup config before the first copy.
		Assert.Contains("startup-config is not present", Lab.Type("show startup-config"));
		Lab.Type("copy running-config startup-config");
		// The empty line accepts the destination file name that is offered.
		Lab.Type("");
		string start = TypeAll("show startup-config");
		Assert.Contains("\nhostname Corp\n", start);
		Assert.Contains("\ninterface Serial0/1\n ip address 172.16.10.5 255.255.255.252\n!\n", start);
		Assert.Contains("\nip classless\nip route 192.168.10.0 255.255.255.0 172.16.10.2\n", start);
	}

	[Fact]
	public void DeviceViewsShowTheRouterAndItsNeighbours()
	{
		Lab.Load("CCENT", "Chapter 7", "Router: C");

		Assert.Contains("Cisco 2620 (MPC860) processor", TypeAll("show version"));
		Assert.Contains("c2600-i-mz.122-28.bin", Lab.Type("sh flash"));
		// The asterisk marks the console line the command was typed on.
		Assert.Contains("*  0 con 0", Lab.Type("show users"));
		Assert.Contains("RouterA          Ser 0/0", Lab.Type("show cdp neighbors"));
		Assert.Contains("Device ID: RouterA\nEntry address(es):\n  IP address: 172.16.40.1\n", TypeAll("show cdp entry *"));
		Assert.Contains("\tSending CDPv2 advertisements is  enabled\n", Lab.Type("show cdp"));
		// The history lists the command as it was typed, abbreviated.
		Assert.Contains("  sh flash\n", Lab.Type("show history"));

		Lab.Type("configure terminal");
		// ip host maps the name statically, and it is shown as perm.
		Lab.Type("ip host TFTP 172.16.30.2");
		Assert.Contains("TFTP                (perm, OK)  0   IP    172.16.30.2", Lab.Type("do show hosts"));
		Lab.Type("access-list 1 permit 172.16.30.0 0.0.0.255");
		Lab.Type("ip access-list standard Web");
		Lab.Type("permit host 172.16.30.2");
		// The named list gives its first entry sequence number 10.
		Assert.Contains("\nIP access list Web\n        10 permit host 172.16.30.2\n", Lab.Type("do show access-lists"));

		Lab.Load("NXOS", "default", "RB");
		Assert.Contains("\nrip                   1         enabled", Lab.Type("show feature"));
		Assert.Contains("N7K-M148GT-11", TypeAll("show module 1"));
	}

	[Fact]
	public void InterfaceAndSwitchViewsFollowTheLab()
	{
		Lab.Load("ICND2", "Chapter 1", "Switch: S2");

		Assert.Contains("\nGi1/1       on           802.1q         trunking      1\n", Lab.Type("show interfaces trunk"));
		Assert.Contains("\n2    VLAN0002                         active    \n", Lab.Type("sh vlan br"));
		Assert.Contains("\nGigabitEthernet1/1     unassigned      YES unset  up                    up\n", TypeAll("show ip interface brief"));
		Assert.Contains("Name: Fa0/1\nSwitchport: Enabled\nAdministrative Mode: trunk\n", Lab.Type("show interfaces switchport"));
		Lab.Type("q");
		string tree = TypeAll("show spanning-tree");
		Assert.Contains("#show spanning-tree\nVLAN0001\n", tree);
		Assert.EndsWith("Gi1/2            Desg FWD 4         128.26   p2p\n", tree);
		Assert.Contains("\nGi1/1            Desg FWD 4         128.25   p2p\n", Lab.Type("show spanning-tree vlan 2"));
		// S2 gets priority 4096 for VLAN 1. Configure with no lines then only moves the console to
		// S3 through configuration mode and back.
		Lab.Configure("Switch: S2", "spanning-tree vlan 1 priority 4096");
		Lab.Configure("Switch: S3");
		// On S3, Gi1/1 now forwards VLAN 1 and Gi1/2 forwards none.
		Assert.Contains("\nGi1/1       1\nGi1/2       none\n", Lab.Type("show interfaces trunk"));

		Lab.Load("CCENT", "Chapter 7", "Router: C");
		Lab.Type("configure terminal");
		Lab.Type("interface serial 0/0");
		// do runs the show from interface configuration mode.
		Assert.Contains("Serial0/0 is up, line protocol is up\n  Hardware is GT96K Serial\n  Internet address is 172.16.40.2/24\n", Lab.Type("do sh int s0/0"));

		Lab.Load("NXOS", "default", "RB");
		string port = Lab.Type("show interface ethernet 3/20");
		Assert.Contains("Ethernet3/20 is up\nadmin state is up, Dedicated Interface\n", port);
		Assert.Contains("\tDescription: link to Switch: NX7\n\tInternet Address is 172.16.20.2/24\n", port);

		// Eth3/1 moves from VLAN 1 to VLAN 10 and Eth3/31 becomes a trunk, so both drop out of
		// VLAN 1's port list, which wraps onto indented lines.
		Lab.Configure("Switch: S12", "vlan 10", "exit", "interface ethernet 3/1", "switchport access vlan 10", "interface ethernet 3/31", "switchport mode trunk");
		string vlans = Lab.Type("show vlan");
		Assert.Contains("\n1    default                          active    Eth3/2,Eth3/3,", vlans);
		Assert.Contains("Eth3/30,\n                                                Eth3/32,", vlans);
	}

	[Fact]
	public void ShowOfAPortTheDeviceLacksIsRefused()
	{
		Lab.Load("CCENT", "Chapter 7", "Router: C");
		// The whole output, echo included, is compared, with the caret placed under the port the
		// router lacks.
		Assert.Equal("RouterC#show interfaces fastEthernet 0/9\n                                       ^\n% Invalid input detected at '^' marker.\n", Lab.Type("show interfaces fastEthernet 0/9"));
		Assert.EndsWith("^\n% Invalid input detected at '^' marker.\n", Lab.Type("show interfaces serial 0/5"));

		Lab.Load("ICND2", "Chapter 1", "Switch: S1");
		Lab.Type("enable");
		Lab.Type("norvetro");
		Assert.EndsWith("^\n% Invalid input detected at '^' marker.\n", Lab.Type("show port-security interface fa0/30"));
		// A missing VLAN interface gets a message that names it instead of a caret.
		Assert.EndsWith("#show interfaces vlan 4000\n%Interface Vlan4000 does not exist.\n", Lab.Type("show interfaces vlan 4000"));

		Lab.Load("NXOS", "default", "RB");
		// NX-OS words the same refusal differently.
		Assert.EndsWith("^\n% Invalid command at '^' marker.\n", Lab.Type("show interface ethernet 9/1"));
	}

	[Fact]
	public void RoutingViewsShowRoutesLearntFromTheNeighbours()
	{
		Lab.Load("CCENT", "Chapter 9", "Router: Lab_A");
		Lab.Configure("Router: Lab_A", "router ospf 1", "network 172.16.10.0 0.0.0.255 area 0", "network 172.16.20.0 0.0.0.255 area 0");
		Lab.Configure("Router: Lab_B", "router ospf 1", "network 172.16.20.0 0.0.0.255 area 0", "network 172.16.30.0 0.0.0.255 area 0");
		Lab.Configure("Router: Lab_C", "router ospf 1", "network 172.16.30.0 0.0.0.255 area 0", "network 172.16.40.0 0.0.0.255 area 0");

		// Read on Lab_C, the last device configured.
		string routes = Lab.Type("show ip route");
		Assert.Contains("\n     172.16.0.0/24 is subnetted, 4 subnets  \n", routes);
		Assert.Contains("\nO       172.16.20.0 [110/129] via 172.16.30.1, 00:00:03, Serial0/0\n", routes);
		Assert.Contains("\nC       172.16.40.0 is directly connected, FastEthernet0/0\n", routes);
		Assert.Contains("O       172.16.10.0 ", Lab.Type("show ip route ospf"));
		Assert.Contains("\n172.16.30.1       0   FULL/  -        00:00:36    172.16.30.1     Serial0/0\n", Lab.Type("show ip ospf neighbor"));
		Assert.Contains(" network 172.16.40.0 0.0.0.255 area 0\n", Lab.Type("show running-config | section router ospf"));

		Lab.Load("CCENT", "Chapter 8", "Router: Lab_A");
		Lab.Configure("Router: Lab_A", "interface fastEthernet 0/0", "ip address 9.1.1.1 255.255.255.0", "router ospf 1");
		Assert.Contains("Routing Process \"ospf 1\" with ID 172.16.20.1\n", Lab.Type("show ip ospf"));
	}

	[Fact]
	public void LongOutputIsPagedUntilQuit()
	{
		Lab.Load("CCENT", "Chapter 7", "Router: C");

		// The first page, echo line included, stops at the pager prompt.
		string page = Lab.Type("show running-config");
		Assert.Equal("more", Console.Mode);
		Assert.Equal(" --More-- ", Console.Prompt());
		Assert.Equal(26, page.Split('\n').Length);
		// Enter moves on by one line and a space by a page, while q ends paging and returns to the
		// privileged prompt.
		Assert.Equal(" no ip address\n", Lab.Type(""));
		Assert.Contains("interface Serial0/0\n ip address 172.16.40.2 255.255.255.0\n", Lab.Type(" "));
		Lab.Type("q");
		Assert.Equal("exec", Console.Mode);
		Assert.Equal("RouterC#", Console.Prompt());
	}

	[Fact]
	public void LearntRoutesCarryTheirMetricAndNextHop()
	{
		Lab.Load("CCENT", "Chapter 8", "Router: Lab_A");
		// The console ends on Lab_C, whose RIP routes are read next with the echoed command cut
		// off.
		foreach (string router in new string[] { "Router: Lab_A", "Router: Lab_B", "Router: Lab_C" })
			Lab.Configure(router, "router rip", "network 172.16.0.0");
		Assert.Equal("R       172.16.10.0 [120/1] via 172.16.30.1, 00:00:03, Serial0/0\nR       172.16.20.0 [120/1] via 172.16.30.1, 00:00:03, Serial0/0\n", Lab.Type("show ip route rip").Substring("Lab_C#show ip route rip\n".Length));

		Lab.Load("ICND2", "Chapter 5", "Router: RouterA");
		for (int i = 1; i <= 2; i++)
			Lab.Configure(i == 1 ? "Router: RouterA" : "Router: RouterB", "router eigrp 10", "no auto-summary", "network 10.0.0.0", "network 192.168.1.0", "exit",
				"ipv6 router eigrp 10", "no shutdown", "router-id " + i + "." + i + "." + i + "." + i, "exit", "interface serial 0/0", "ipv6 eigrp 10", "interface gigabitEthernet 0/0", "ipv6 eigrp 10");
		Assert.Contains("\nD       10.1.1.0 [90/156160] via 192.168.1.1, 00:00:03, Serial0/0\n", Lab.Type("show ip route"));
		Assert.Contains("\nD    2001:DB8:3C4D:101::/64 [90/2170112]\n     via FE80::20D:BDFF:FEB0:41B1, Serial0/0\n", Lab.Type("show ipv6 route eigrp"));
		Assert.Contains("\nfe80::20d:bdff:feb0:41b1                    6 000D.BDB0.41B1  REACH Se0/0\n", Lab.Type("show ipv6 neighbors"));

		Lab.Load("ICND2", "Chapter 6", "Router: RouterA");
		// RouterB is configured first, so the console ends on RouterA.
		foreach (string router in new string[] { "Router: RouterB", "Router: RouterA" })
			Lab.Configure(router, "ipv6 router eigrp 10", "no shutdown", "exit", "interface serial 0/0", "ipv6 eigrp 10", "interface gigabitEthernet 0/0", "ipv6 eigrp 10");
		Assert.Contains("\nD    2001:DB8:3C4D:15::/64 [90/2170112]\n", Lab.Type("show ipv6 route eigrp"));

		// Lab_A has no network in 10.0.0.0/8, so Lab_C's summary is learnt, not its own.
		Lab.Load("CCENT", "Chapter 8", "Router: Lab_A");
		Lab.Configure("Router: Lab_C", "interface fastEthernet 0/0", "ip address 10.1.1.1 255.255.255.0", "router eigrp 100", "network 172.16.0.0", "network 10.0.0.0");
		foreach (string router in new string[] { "Router: Lab_B", "Router: Lab_A" })
			Lab.Configure(router, "router eigrp 100", "network 172.16.0.0");
		// Lab_A sees the summary through Lab_B at 172.16.20.2.
		Assert.Contains("\nD    10.0.0.0/8 [90/156160] via 172.16.20.2, 00:00:03, Serial0/0\n", Lab.Type("show ip route"));
		// Taking the IPv4 address off Lab_B's end of the link leaves Lab_A's connected route,
		// which comes from Lab_A's own address.
		Lab.Configure("Router: Lab_B", "ipv6 unicast-routing", "interface serial 0/0", "no ip address", "ipv6 address 2001:db8:20::2/64");
		Topology.switchConsole("Router: Lab_A");
		Assert.Contains("\nC       172.16.20.0 is directly connected, Serial0/0\n", Lab.Type("show ip route"));
	}

	[Fact]
	public void ConnectedRoutesUseTheInterfaceMaskAndHostRoutesTheAddress()
	{
		Lab.Load("CCENT", "Chapter 12", "Router: Corp");
		// With /30 masks, the two serial subnets .0 and .4 are listed under a /30 heading.
		Assert.Contains("\n     172.16.0.0/30 is subnetted, 2 subnets  \nC       172.16.10.0 is directly connected, Serial0/0\nC       172.16.10.4 is directly connected, Serial0/1\n", Lab.Type("show ip route"));

		Lab.Load("ICND2", "Chapter 6", "Router: RouterA");
		// RouterA's own serial address appears as a /128 local route via ::.
		Assert.Contains("\nL    2001:DB8:3C4D:14::1/128 [0/0]\n     via ::, Serial0/0\n", TypeAll("show ipv6 route"));
	}

	[Fact]
	public void FiltersDropOrKeepWholeLinesAndTakeAbbreviations()
	{
		Lab.Load("CCENT", "Chapter 7", "Router: C");

		// exclude drops each line containing the word and keeps the header line.
		Assert.Equal("RouterC#show ip interface brief | exclude unassigned\nInterface              IP-Address      OK? Method Status                Protocol\nSerial0/0              172.16.40.2     YES manual up                    up\n", Lab.Type("show ip interface brief | exclude unassigned"));
		Assert.Equal("RouterC#show running-config | inc shutdown\n shutdown\n shutdown\n shutdown\n shutdown\n shutdown\n shutdown\n", Lab.Type("show running-config | inc shutdown"));
		// i is taken as include, and whole lines are kept.
		Assert.EndsWith("\n ip address 172.16.40.2 255.255.255.0\n no ip address\n no ip address\nip classless\n", Lab.Type("show running-config | i ip"));
		// begin starts at the first matching line and keeps everything after it.
		Assert.Equal("RouterC#show running-config | begin line\nline con 0\nline aux 0\nline vty 0 4\n password norvetro\n login\n!\nend\n", Lab.Type("show running-config | begin line"));
	}

	[Fact]
	public void RoutingViewsNameTheRightPortsAndInterfaces()
	{
		Lab.Load("CCENT", "Chapter 9", "Router: Lab_A");
		Lab.Configure("Router: Lab_A", "router eigrp 10", "network 172.16.10.0 0.0.0.255", "network 172.16.20.0 0.0.0.255");
		Lab.Configure("Router: Lab_C", "router eigrp 10", "network 172.16.30.0 0.0.0.255", "network 172.16.40.0 0.0.0.255");
		Lab.Configure("Router: Lab_B", "router eigrp 10", "network 172.16.20.0 0.0.0.255", "network 172.16.30.0 0.0.0.255", "router rip", "network 172.16.0.0");
		Assert.Contains("\n1   172.16.30.2     Se0/1          14 ", Lab.Type("show ip eigrp neighbors"));
		Assert.Contains("Key-chain\n    Serial0/0             1     1 2\n    Serial0/1             1     1 2\n", Lab.Type("show ip protocols"));
		Lab.Configure("Router: Lab_B", "interface fastEthernet 0/0", "no shutdown");
		// Bringing up fa0/0 leaves the interface list unchanged.
		Assert.Contains("Key-chain\n    Serial0/0             1     1 2\n    Serial0/1             1     1 2\n", Lab.Type("show ip protocols"));
		// The OSPF sources of the three lab routers, each with or without its process.
		Lab.Configure("Router: Lab_B", "router ospf 101", "network 172.16.20.2 0.0.0.0 area 0", "network 172.16.30.1 0.0.0.0 area 0");
		Lab.Configure("Router: Lab_A", "router ospf 100", "network 172.16.20.1 0.0.0.0 area 0");
		// Read on Lab_A, the last device configured, this lists the two OSPF sources, of Lab_A and
		// Lab_B.
		Assert.Contains("Last Update\n    172.16.20.1                    110      00:00:03\n    172.16.30.1                    110      00:00:03\n  Distance", TypeAll("show ip protocols"));
		Lab.Configure("Router: Lab_A", "no router ospf 100");
		Lab.Configure("Router: Lab_C", "router ospf 102", "network 172.16.30.2 0.0.0.0 area 0");
		Assert.Contains("Last Update\n    172.16.30.1                    110      00:00:03\n    172.16.40.1 ", TypeAll("show ip protocols"));
		Lab.Configure("Router: Lab_B", "interface serial 0/1", "no ip address");
		// On Lab_B, with serial 0/1 stripped of its address, only one source is left.
		Assert.Contains("Last Update\n    172.16.30.1                    110      00:00:03\n  Distance", TypeAll("show ip protocols"));
		Lab.Configure("Router: Lab_B", "interface serial 0/1", "ip address 172.16.30.1 255.255.255.0", "exit", "no router ospf 101");
		// Once Lab_B's OSPF process is removed, its RIP process is still reported.
		Assert.Contains("Routing Protocol is \"rip\"", TypeAll("show ip protocols"));
		// Configure with no lines only moves the console to Lab_C.
		Lab.Configure("Router: Lab_C");
		Assert.Contains("Last Update\n    172.16.40.1                    110      00:00:03\n  Distance", TypeAll("show ip protocols"));

		Lab.Load("NXOS", "default", "RB");
		// RB's route shows its next hop on Eth3/20.
		Assert.Contains("\t*via 172.16.20.2, Eth3/20, [0/0], 00:00:0", Lab.Type("show ip route"));
	}

	[Fact]
	public void Ipv6ViewsFollowTheTypedConfiguration()
	{
		Lab.Load("ICND2", "Chapter 5", "Router: RouterA");
		// With no OSPFv3 neighbours, the output is only the echoed command.
		Assert.Equal("RouterA#show ipv6 ospf neighbor\n", Lab.Type("show ipv6 ospf neighbor"));
		Assert.Contains("for addresses.\nSerial0/0 is up, line protocol is up\n", TypeAll("show ipv6 interface"));

		Lab.Configure("Router: RouterA", "ipv6 route 2001:db8:3c4d:102::/64 serial 0/0", "ipv6 router eigrp 10", "no shutdown", "router-id 1.1.1.1", "exit", "interface serial 0/0", "ipv6 eigrp 10");
		// A static route given only an interface is shown via :: with distance 1.
		Assert.Contains("\nS    2001:DB8:3C4D:102::/64 [1/0]\n     via ::, Serial0/0\n", Lab.Type("show ipv6 route static"));
		Assert.Contains("\nP 2001:DB8:3C4D:1::/64, 1 successors, FD is 28160 [0/0]\n", Lab.Type("show ipv6 eigrp topology"));
		Assert.Contains("\nipv6 router eigrp 10\n no shutdown\n router-id 1.1.1.1\n", TypeAll("show running-config"));
	}

	[Fact]
	public void SwitchViewsShowVlansChannelsAndPriorities()
	{
		Lab.Load("CCENT", "Chapter 10", "Switch: S1");
		// S2 bundles Fa0/1 and Fa0/2 into channel group 4 and brings up interface VLAN 20.
		Lab.Configure("Switch: S2", "interface range fastEthernet 0/1 - 2", "channel-group 4 mode active", "exit", "vlan 20", "exit", "interface vlan 20", "no shutdown");
		// The echoed command is cut off, so the status line has to come first.
		Assert.StartsWith("Vlan20 is up, line protocol is up\n", Lab.Type("show interfaces vlan 20").Substring("Switch#show interfaces vlan 20\n".Length));

		Lab.Configure("Switch: S1", "interface range fastEthernet 0/17 - 18", "channel-group 4 mode active", "exit", "spanning-tree vlan 1 priority 4096");
		// On S1, Po4 bundles Fa0/17 and Fa0/18.
		Assert.Contains("\n4      Po4(SU)         PAgP      Fa0/17(P)    Fa0/18(P)    \n", Lab.Type("show etherchannel summary"));
		Assert.Equal("Switch#show running-config | include spanning\nspanning-tree vlan 1 priority 4096\n", Lab.Type("show running-config | include spanning"));

		// S1 is the root, S2 the next best; S3 ties S2 on distance and loses on priority.
		Lab.Configure("Switch: S2", "spanning-tree vlan 1 priority 8192");
		// The console is on S2 at this point.
		Assert.Contains("DYNAMIC     Fa0/5\n", Lab.Type("show mac-address-table"));
		// S3's Fa0/1 and Fa0/5 become dot1q trunks.
		Lab.Configure("Switch: S3", "interface fastEthernet 0/1", "switchport trunk encapsulation dot1q", "switchport mode trunk", "interface fastEthernet 0/5", "switchport trunk encapsulation dot1q", "switchport mode trunk");
		string trunks = Lab.Type("show interfaces trunk");
		Assert.Contains("not pruned\nFa0/1       1\n", trunks);
		Assert.Contains("\nFa0/5       none\n", trunks);
		string tree = TypeAll("show spanning-tree");
		// The root priority of 4097 is S1's 4096 plus 1 for VLAN 1's system ID extension, and S3's
		// own 32769 is 32768 plus 1. A root cost of 19 is a single FastEthernet hop through Fa0/1.
		Assert.Contains("  Root ID    Priority    4097\n             Address     00D1:00DB:A18C\n             Cost        19\n             Port        1(FastEthernet0/1)\n", tree);
		Assert.Contains("  Bridge ID  Priority    32769  (priority 32768 sys-id-ext 1)\n", tree);
		Assert.Contains("\nFa0/5            Altn BLK 19 ", tree);
		// With its links to S1 down, S3 reaches the root through S2.
		Lab.Configure("Switch: S3", "interface fastEthernet 0/1", "shutdown", "interface fastEthernet 0/2", "shutdown");
		// Through S2, the cost becomes 19 + 19 = 38, and the root port moves to Fa0/5, which now
		// forwards VLAN 1.
		Assert.Contains("\n             Cost        38\n             Port        5(FastEthernet0/5)\n", TypeAll("show spanning-tree"));
		Assert.Contains("not pruned\nFa0/5       1\n", Lab.Type("show interfaces trunk"));
	}
}
