/*
 * Checks that configs and consoles survive a round trip through their files. A test sets state
 * through the console, QuitAndStartAgain writes everything out and empties the in-memory caches,
 * and ConfigManager.loadRC or loadCC then has to rebuild that state from disk. The loaded objects
 * are compared field by field with the ones held before the quit.
 */
using System.Collections;
using System.Linq;
using System.Reflection;
using Xunit;

public class SerializerTests
{
	/// <summary>
	/// Quits as the application does, writing every config to its file, and starts again with
	/// nothing in memory, so the next load reads the files through the serializer.
	/// </summary>
	static void QuitAndStartAgain()
	{
		// The type model has to be MySerializer before anything is written.
		Assert.IsType<MySerializer>(ProtobufHelper.solridexSimTypeModel());
		ConfigManager.applicationWillQuit();
		// Clearing both private caches by reflection makes the next load read the file instead of
		// returning the object still held in memory.
		foreach (string cache in new string[] { "routerConfigsInMemory", "consoleCurrentsInMemory" })
			((IDictionary)typeof(ConfigManager).GetField(cache, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
	}

	static string ShowRunningConfig()
	{
		string before = Console.ConOut;
		Lab.Type("show running-config");
		// More.Space prints the next page for as long as the pager holds the console.
		while (Console.Mode == "more")
			More.Space();
		// The result is everything printed since the command, across all pages.
		return Console.ConOut.Substring(before.Length);
	}

	[Fact]
	public void TypedConfigComesBackFromTheStartupFile()
	{
		Lab.Load("CCENT", "Chapter 7", "Router: C");
		// The empty last line accepts the destination name offered by the copy.
		foreach (string line in new string[] { "conf t", "hostname LabR", "ipv6 unicast-routing", "interface s0/1", "ip address 10.1.1.1 255.255.255.252",
			"ip nat outside", "no shutdown", "interface fa0/0", "ip address 192.168.5.1 255.255.255.0", "ipv6 address 2001:db8::1/64", "ipv6 ospf 7 area 0",
			"ip nat inside", "no shutdown", "exit", "ip route 0.0.0.0 0.0.0.0 10.1.1.2", "router rip", "network 10.0.0.0", "exit",
			"router ospf 1", "network 192.168.5.0 0.0.0.255 area 0", "exit", "access-list 1 permit 192.168.5.0 0.0.0.255",
			"ip nat pool P1 10.1.1.5 10.1.1.6 netmask 255.255.255.252", "ip nat inside source list 1 pool P1 overload",
			"username bob password secret1", "line vty 0 4", "password cisco5", "end", "copy running-config startup-config", "" })
			Lab.Type(line);
		RouterConfig saved = RouterConfig.runningConfig;
		string shown = ShowRunningConfig();

		QuitAndStartAgain();
		RouterConfig loaded = ConfigManager.loadRC("StartupConfig_Router_C.cjc");
		// A separate object shows that the config was read from the file.
		Assert.NotSame(saved, loaded);
		RouterConfig.runningConfig = loaded;
		// The loaded config has to print exactly what the saved one printed.
		Assert.Equal(shown, ShowRunningConfig());
		Assert.Equal("LabR", loaded.Switchname);
		Assert.Equal("10.1.1.1", loaded.getS("0/1").Ip.ToString());
		Assert.Equal(new string[] { "7", "0" }, loaded.getE(0).ospfv3);
		Assert.Equal(saved._Routes.Single().items, loaded._Routes.Single().items);
		Assert.Equal("10.0.0.0", loaded._RoutingProtocols.OfType<Rip>().Single().Networks.Single().ToString());
		Assert.Single(loaded._RoutingProtocols.OfType<Ospf>());
		Assert.Equal(saved._Acls.Single().Entries.Single().items, loaded._Acls.Single().Entries.Single().items);
		Assert.Equal(saved._SourceLists.Single().items, loaded._SourceLists.Single().items);
		// The NAT entry comes back without any translations.
		Assert.Empty(loaded._Nat.Single().Translations);
		Assert.Equal("secret1", loaded._Users.Single(u => u.Username == "bob").Password);
		Assert.Equal("cisco5", loaded.getLine(4, "vty").Password);
		Assert.Equal(saved.UniquIdentifier, loaded.UniquIdentifier);
	}

	[Fact]
	public void ConsoleWithATelnetSessionComesBackFromItsFile()
	{
		Lab.Load("CCENT", "Chapter 7", "Router: C");
		Lab.Type("telnet 172.16.40.1");
		Lab.Type("norvetro");
		ConsoleCurrent saved = ConsoleCurrent.runningConsole;
		Assert.Equal("Router: A", saved._telnetInto[0]);

		QuitAndStartAgain();
		// The console file keeps the open telnet session: its address, device and mode.
		ConsoleCurrent loaded = ConfigManager.loadCC("console_Router_C.cjc");
		Assert.NotSame(saved, loaded);
		Assert.Equal(saved._mode, loaded._mode);
		Assert.Equal(saved._conOut, loaded._conOut);
		Assert.Equal(saved._telnetInto, loaded._telnetInto);
		Assert.Equal(saved._sessions.Single().Address, loaded._sessions.Single().Address);
		Assert.Equal(saved._sessions.Single().Device, loaded._sessions.Single().Device);
		Assert.Equal(saved._sessions.Single().Mode, loaded._sessions.Single().Mode);
	}

	[Fact]
	public void DeviceTypeSurvivesTheFile()
	{
		Lab.Use("IOS");
		foreach (RouterConfig.NetworkDeviceType type in new[] { RouterConfig.NetworkDeviceType.Router, RouterConfig.NetworkDeviceType.Switch })
		{
			// A router and a switch are each saved and read back, and the device type has to reach
			// both the config and its first Ethernet interface.
			ConfigManager.save(new RouterConfig("Typed", type), "Typed.cjc", true);
			RouterConfig loaded = ConfigManager.loadRC("Typed.cjc");
			Assert.Equal(type, loaded.getNetworkDeviceType());
			Assert.Equal(type, loaded.getE(0).parentDeviceType);
		}
	}
}
