/*
 * Types configuration lines into loaded lab devices and checks that each setting reaches the
 * running configuration or the matching show output. Each test covers one area: device, interface,
 * line, VLAN, routing, access lists and NAT, no forms, or refused values. Several tests cover both
 * the CCENT or ICND2 labs and the NXOS lab, and each group of lines starts with its own Lab.Load.
 * Type sends several lines in order and drops their output.
 */
using Xunit;

public class ConfigurationTests
{
	/// <summary>
	/// Sends each line in turn as if typed at the console; the outputs are not kept.
	/// </summary>
	static void Type(params string[] lines)
	{
		foreach (string line in lines)
			Lab.Type(line);
	}

	[Fact]
	public void DeviceSettingsReachTheRunningConfig()
	{
		Lab.Load("CCENT", "Chapter 7", "Router: C");
		// The banner spans lines: "#" opens it, the next line is its text and a lone "#" closes
		// it, giving "\nAuthorized only\n".
		Type("conf t", "hostname Edge", "enable secret s3cret", "username bob secret pw", "banner motd #", "Authorized only", "#",
			"alias exec sr show running-config", "ip host srv1 10.1.1.1", "no ip domain-lookup", "cdp timer 30", "end",
			"clock set 10:20:30 5 March 2020");

		RouterConfig config = RouterConfig.runningConfig;
		Assert.Equal("Edge", config.Switchname);
		Assert.Equal("s3cret", config._EnableSecret);
		Assert.Contains(config.Users, user => user.Username == "bob" && user.Password == "pw");
		Assert.Equal("\nAuthorized only\n", config._Motd);
		Assert.Contains(config.Alias, alias => alias[0] == "sr" && alias[1] == "show running-config");
		Assert.True(config.IsHostname("srv1"));
		Assert.False(config._DomainLookup);
		Assert.Equal(30, config.CdpTimer);
		// Only the date part of the set clock is compared.
		Assert.Equal(new System.DateTime(2020, 3, 5), config.CurrentTime().Date);

		Lab.Load("NXOS", "default", "RA");
		Type("conf t", "switchname N1", "snmp-server community pub ro", "ntp server 10.0.0.5 use-vrf management", "password strength-check");
		Assert.Equal("N1", RouterConfig.runningConfig.Switchname);
		Assert.Equal("pub", RouterConfig.runningConfig.SnmpR);
		Assert.Equal("10.0.0.5", RouterConfig.runningConfig.NtpIp.ToString());
		Assert.True(RouterConfig.runningConfig.SecurePass);
	}

	[Fact]
	public void InterfaceSettingsReachTheRunningConfig()
	{
		Lab.Load("CCENT", "Chapter 7", "Router: C");
		// fa0/0.10 is a subinterface whose dot1Q tag becomes its VLAN, and int range fa0/0 - 1
		// sets duplex on both ports.
		Type("conf t", "int s0/1", "ip add 10.1.1.1 255.255.255.252", "clock rate 64000", "encapsulation ppp", "ppp authentication chap", "no shut",
			"int fa0/0.10", "encapsulation dot1Q 10", "int tunnel 0", "tunnel destination 2.2.2.2", "int range fa0/0 - 1", "duplex full");

		Serial serial = RouterConfig.runningConfig.getS("0/1");
		Assert.Equal("10.1.1.1", serial.Ip.ToString());
		Assert.Equal(64000, serial.ClockRate);
		Assert.Equal("chap", serial.pppAuth);
		Assert.False(serial.shutdown);
		Assert.Equal(10, RouterConfig.runningConfig.getSubE("0/0.10").Vlan);
		Assert.Equal("2.2.2.2", RouterConfig.runningConfig.getT(0).DestinationIp.ToString());
		Assert.Equal("full", RouterConfig.runningConfig.getInterface("0/1", "FastEthernet").Duplex);
		// The first route points back at serial 0/0, the interface being configured; only the
		// route to s0/1 with DLCI 101 must be kept.
		Type("int s0/0", "frame-relay route 100 interface serial 0/0 200", "frame-relay route 101 interface s0/1 201");
		Assert.Equal("101", Assert.Single(RouterConfig.runningConfig.getS("0/0").FrRoute)[0]);

		Lab.Load("ICND2", "Chapter 6", "Router: RouterA");
		// Only the leading four groups, 64 bits, of the autoconfigured address are checked.
		Lab.Configure("Router: RouterA", "int g0/0", "no ipv6 address", "ipv6 address autoconfig");
		Assert.StartsWith("2001:db8:3c4d:13:", Assert.Single(RouterConfig.runningConfig.getInterface("0/0", "GigabitEthernet").Ipv6).ToString());
		Lab.Load("CCENT", "Chapter 14", "Router: A");
		Lab.Configure("Router: A", "int fa0/0", "ipv6 address 2001:db8:a::1/64");
		// In this lab the same command on Router C must leave the IPv6 address list empty.
		Lab.Configure("Router: C", "int fa0/1", "ipv6 address autoconfig");
		Assert.Empty(RouterConfig.runningConfig.getInterface("0/1", "FastEthernet").Ipv6);

		Lab.Load("ICND2", "Chapter 1", "Switch: S2");
		// Access mode, VLAN 2, port security and portfast are each read back from the one port.
		Type("conf t", "int fa0/3", "switchport mode access", "switchport access vlan 2", "switchport port-security", "spanning-tree portfast");
		Interface port = RouterConfig.runningConfig.getInterface("0/3", "FastEthernet");
		Assert.Equal("access", port.SwitchportMode);
		Assert.Equal(2, port.Vlan);
		Assert.True(port.PortSecurity);
		Assert.True(port.PortFast);

		Lab.Load("NXOS", "default", "RA");
		Type("conf t", "int e3/5", "no switchport", "ip address 10.5.5.1/24", "ip router ospf Norvetro area 0");
		Interface nx = RouterConfig.runningConfig.getInterface("3/5", "Ethernet");
		Assert.Equal("255.255.255.0", nx.Subnet.ToString());
		Assert.Equal("Norvetro", nx.RoutingOspf);
	}

	[Fact]
	public void LineSettingsReachTheRunningConfig()
	{
		Lab.Load("CCENT", "Chapter 7", "Router: C");
		// exec-timeout 5 30 is minutes and seconds, stored as 5 * 60 + 30 = 330.
		Type("conf t", "line con 0", "password cisco", "login", "exec-timeout 5 30", "logging synchronous", "line vty 5", "password five");

		Line console = RouterConfig.runningConfig.getLine(0, "con");
		Assert.Equal("cisco", console.Password);
		Assert.True(console.Login);
		Assert.Equal(330, console.Timeout);
		Assert.True(console.logSync);
		// vty 5 lies past the 0 to 4 lines used in the other tests, and it must still be stored
		// and printed.
		Assert.Equal("five", RouterConfig.runningConfig.getLine(5, "vty").Password);
		Assert.Contains("line vty 5\n password five\n", Line.VtyLinesShow());
	}

	[Fact]
	public void VlanAndSpanningTreeSettingsReachTheRunningConfig()
	{
		Lab.Load("ICND2", "Chapter 1", "Switch: S2");
		// vlan 2000 is created by number alone; exit leaves VLAN mode before the spanning-tree
		// line.
		Type("conf t", "vlan 10", "name Sales", "vlan 2000", "exit", "spanning-tree vlan 10 priority 4096");

		Assert.Equal("Sales", RouterConfig.runningConfig.getVlan(10).Name);
		Assert.True(RouterConfig.runningConfig.getVlan(2000).logicalExists);
		// The priority is unsigned, hence 4096u.
		Assert.Equal(4096u, RouterConfig.runningConfig.getVlan(10).STPPriority);

		Lab.Load("NXOS", "default", "RA");
		Type("conf t", "vlan 30", "name Web");
		Assert.True(RouterConfig.runningConfig.getVlan(30).exists);
		Assert.Equal("Web", RouterConfig.runningConfig.getVlan(30).Name);
	}

	[Fact]
	public void RoutingSettingsReachTheRunningConfig()
	{
		Lab.Load("CCENT", "Chapter 7", "Router: C");
		Type("conf t", "ip route 10.60.0.0 255.255.0.0 s0/0", "ipv6 unicast-routing", "ipv6 route 2001:db8:9::/64 s0/0",
			"router rip", "network 172.16.0.0", "passive-interface fa0/0", "router ospf 1", "router-id 1.1.1.1", "router eigrp 100", "no auto-summary");

		RouterConfig config = RouterConfig.runningConfig;
		Assert.Contains("ip route 10.60.0.0 255.255.0.0 Serial 0/0", config.getRouteRun());
		// IPv6 prefixes come back in upper-case hex, and the passive interface is stored in the
		// short form f0/0.
		Assert.Contains("ipv6 route 2001:DB8:9::/64 Serial 0/0", config.getRouteRun6());
		Assert.Equal("f0/0", Assert.Single(((Rip)config.getRP("1", "rip")).PassiveInterfaces));
		Assert.Equal("1.1.1.1", ((Ospf)config.getRP("1", "ospf")).NeighborhoodID);
		Assert.False(((Eigrp)config.getRP("100", "eigrp")).AutoSummary);
		Type("exit", "ip route 10.70.0.0 255.255.0.0 172.16.40.2", "ipv6 route 2001:db8:9::/64 s0/0");
		Assert.DoesNotContain("10.70.0.0", config.getRouteRun());
		Assert.Single(config._Routes6);

		Lab.Load("NXOS", "default", "RB");
		// On NXOS the EIGRP process is named, E1, and its number comes from autonomous-system.
		Type("conf t", "feature eigrp", "router eigrp E1", "autonomous-system 200", "exit", "ip route 14.0.0.0/8 e3/1 172.16.1.1");
		Assert.Equal(200, ((Eigrp)RouterConfig.runningConfig.getRP("E1", "eigrp")).AS);
		Assert.Contains("ip route 14.0.0.0/8 Ethernet 3/1 172.16.1.1", RouterConfig.runningConfig.getRouteRun());
	}

	[Fact]
	public void AccessListAndNatSettingsReachTheRunningConfig()
	{
		Lab.Load("CCENT", "Chapter 7", "Router: C");
		Type("conf t", "access-list 1 permit 10.0.0.0 0.0.0.255", "ip access-list standard BLOCK", "deny host 10.2.2.2",
			"int fa0/0", "ip access-group BLOCK in", "ip nat inside", "int s0/0", "ip nat outside", "exit",
			"ip nat pool P1 200.1.1.1 200.1.1.10 netmask 255.255.255.0", "ip nat inside source list 1 pool P1 overload", "end");

		Assert.Equal("BLOCK", RouterConfig.runningConfig.getInterface("0/0", "FastEthernet").AccessGroupIn);
		Assert.Equal("outside", RouterConfig.runningConfig.getS("0/0").ipNat);
		Assert.Equal("ip nat pool P1 200.1.1.1 200.1.1.10 netmask 255.255.255.0\nip nat inside source list 1 pool P1 overload", SimHelper.getNatRun());
		string lists = Lab.Type("show access-lists");
		Assert.Contains("Standard IP access list 1\n        10 permit 10.0.0.0/24", lists);
		Assert.Contains("IP access list BLOCK\n        10 deny host 10.2.2.2", lists);
	}

	[Fact]
	public void NoFormsUndoTheirSetting()
	{
		Lab.Load("CCENT", "Chapter 7", "Router: C");
		// Each setting is made and then undone; a cleared description reads as the empty string,
		// not null.
		Type("conf t", "alias exec sr show running-config", "no alias exec sr", "ip route 10.80.0.0 255.255.0.0 172.16.40.1",
			"no ip route 10.80.0.0 255.255.0.0 172.16.40.1", "router rip", "no router rip", "int fa0/0", "description lan", "no description",
			"shutdown", "no shutdown");

		RouterConfig config = RouterConfig.runningConfig;
		Assert.DoesNotContain(config.Alias, alias => alias[0] == "sr");
		Assert.DoesNotContain("10.80.0.0", config.getRouteRun());
		Assert.Null(config.getRP("1", "rip"));
		Assert.Equal("", config.getInterface("0/0", "FastEthernet").Description);
		Assert.False(config.getInterface("0/0", "FastEthernet").shutdown);
	}

	[Fact]
	public void NoDescriptionAndIpv6AddressesLeaveOneCleanLine()
	{
		Lab.Load("CCENT", "Chapter 7", "Router: C");
		// A second identical ipv6 address must not add a second line, and an address without a
		// prefix length is refused.
		Type("conf t", "int s0/0", "description wan", "no description", "ipv6 address 2001:db8:aaaa::1/64", "ipv6 address 2001:db8:aaaa::1/64");
		Assert.Contains("% Invalid input detected at '^' marker.", Lab.Type("ipv6 address 2001:db8:aaaa::2"));
		Lab.Type("end");
		string serial = Lab.Type("show running-config | section Serial0/0");
		Assert.DoesNotContain("description", serial);
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(serial, "ipv6 address"));
		Assert.Contains("interface FastEthernet0/0", Lab.Type("show running-config | include interface"));

		Lab.Load("NXOS", "default", "RA");
		// A cleared description must leave no Description line on NXOS either.
		Type("conf t", "int e3/1", "no description", "end");
		Assert.DoesNotContain("Description:", Lab.Type("show interface ethernet 3/1"));
		Lab.Type("q");
		Assert.Contains("interface Ethernet3/1\n\tip address", Lab.Type("show running-config | section Ethernet3/1"));
	}

	[Fact]
	public void ValueOutsideItsRangeIsRefused()
	{
		Lab.Load("CCENT", "Chapter 7", "Router: C");
		Lab.Type("conf t");

		// Both out-of-range values are refused and leave the earlier settings, 60 and 600, in
		// place.
		Assert.Contains("% Invalid input detected at '^' marker.", Lab.Type("cdp timer 300"));
		Assert.Equal(60, RouterConfig.runningConfig.CdpTimer);
		Lab.Type("line con 0");
		Assert.Contains("% Invalid input detected at '^' marker.", Lab.Type("exec-timeout 35792"));
		Assert.Equal(600, RouterConfig.runningConfig.getLine(0, "con").Timeout);
	}
}
