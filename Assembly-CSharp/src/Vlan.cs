/*
 * Models one VLAN interface of a simulated switch, serialized with protobuf-net, and builds the
 * text for several show commands from it and from global simulator state
 * (SimulatorInfo.CurrentSimulator, RouterConfig.runningConfig, Topology.connections). The indexed
 * constructor sets per-simulator defaults, and the exists and STPPriority setters guard how state
 * changes. SpanningTreeLists and showSpanningTree run the same spanning-tree computation. Each
 * keeps links between switches that both carry this VLAN, walks outward from this switch over
 * those links, elects a root by lowest priority and then lowest MAC string, and sorts each local
 * link into root, blocked or forwarding. SpanningTreeLists returns that split as three lists,
 * while showSpanningTree formats it as a table or a one-line summary. Both load other switches'
 * running configs from "RunningConfig_<name>.cjc" files.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;

/// <summary>
/// The ProtoMember tags 1 to 6 below define the serialized layout, so renumbering them stops
/// previously saved configs from loading into the right members.
/// </summary>
[ProtoContract]
public class Vlan : Interface
{
	/// <summary>
	/// Sets no Name or Protocol and leaves every field at its declared default, so whatever builds
	/// an instance this way, such as deserialization, must supply those values.
	/// </summary>
	public Vlan() { }

	/// <summary>
	/// Protocol depends on the simulator flavor at construction time and is not recomputed later if
	/// the simulator changes.
	/// </summary>
	public Vlan(int index)
	{
		Index = index;
		if(SimulatorInfo.CurrentSimulator().isNXOS)
		{
			Protocol = "rstp";
		}
		else
		{
			Protocol = "ieee";
		}
		// VLAN 1 is the only VLAN that starts out existing, both through exists and logicalExists.
		// Because the exists setter skips index 1, this assignment never touches shutdown.
		if(Index == 1)
		{
			Name = "default";
			exists = true;
			logicalExists = true;
		}
		else
		{
			// "D4" zero-pads to four digits, so index 7 gives "VLAN0007" and 1234 gives
			// "VLAN1234". Larger indices are not cut off, so 12345 gives "VLAN12345".
			Name = "VLAN" + index.ToString("D4");
		}
	}

	[ProtoMember(1, IsRequired = true)]
	#region Description: Int 'Index' {GET: return 'index' of this vlan instance, SET: set 'index' of this vlan instance}
	public int Index
	{
		get;
		set;
	}
	#endregion
	
	[ProtoMember(2, IsRequired = true)]
	#region Description: String 'Name' {GET: return 'name' of this vlan instance, SET: set 'name' of this vlan instance}
	public string Name
	{
		get;
		set;
	}
	#endregion

	[ProtoMember(3, IsRequired = true)]
	#region Description: String 'Protocol' {GET: return 'protocol' of this vlan instance, SET: set 'protocol' of this vlan instance}
	public string Protocol
	{
		get;
		set;
	}
	#endregion

	/// <summary>
	/// This is a public field and it carries the serialization tag, so deserialization writes
	/// _exists directly and skips the setter's side effect on shutdown.
	/// </summary>
	[ProtoMember(4, IsRequired = true)]
	public bool _exists = false;
	public bool exists {
		get {
			return _exists;
		}
		set {
			// Only a false-to-true change on a VLAN other than 1 clears shutdown. Setting exists
			// to true again on a VLAN that already exists keeps a shutdown set earlier, and VLAN 1
			// keeps whatever shutdown it has.
			if(!_exists && value && Index != 1) {
				shutdown = false;
			}
			_exists = value;
		}
	}
	/// <summary>
	/// Kept apart from exists. Info, Info0, SpanningTreeLists and showSpanningTree test
	/// logicalExists, while shVlan and ShowRunIntString test exists.
	/// </summary>
	[ProtoMember(5, IsRequired = true)]
	public bool logicalExists = false;
	public Vlan Default()
	{
		// Resets only the existence flag and name, and only for index 1. Every other VLAN gets
		// null back, so callers must check the result. logicalExists is left as it is.
		if(Index == 1)
		{
			exists = true;
			Name = "default";
			return this;
		}
		else
		{
			return null;
		}
	}

	[ProtoMember(6, IsRequired = true)]
	public uint stpPriority = 32768;
	public uint STPPriority
	{
		get {
			return stpPriority;
		}
		set {
			// Any multiple of 4096 passes, including 0 and values above 61440 such as 65536. A
			// value like 1000 prints the error below and leaves the stored priority unchanged.
			if(value % 4096 == 0)
			{
				stpPriority = value;
			}
			else
			{
				// Reports the bad value on the simulated console instead of throwing, so callers
				// get no signal that the assignment was ignored.
				Console.print("% Bridge Priority must be in increments of 4096.\n% Allowed values are:\n  0     4096  8192  12288 16384 20480 24576 28672\n  32768 36864 40960 45056 49152 53248 57344 61440\n");
			}
		}
	}

	public bool setIPandSubnet(string ip, string subnet)
	{
		System.Net.IPAddress tempIP = null;
		System.Net.IPAddress tempSubnet = null;
		// All or nothing: if either string fails to parse, neither Ip nor Subnet changes and false
		// is returned. Only address syntax is checked here.
		if (!System.Net.IPAddress.TryParse(ip, out tempIP) || !System.Net.IPAddress.TryParse(subnet, out tempSubnet))
		{
			return false;
		}
		// All IP validation passed, overwrite current IP
		Ip = tempIP;
		Subnet = tempSubnet;
		
		return true;
	}

	// Used to format output of 'show ip interface brief'
	public string Info()
	{
		// Modified to display switchports.  Ports that are 'trunking' or 'access' will be listed.
		// Modified to display all switch types output
		string infoString = (Index).ToString().PadRight(4) + " " + Name.PadRight(32) + " " + "active".PadRight(9) + " ";
		// The first row is index padded to 4, a space, name padded to 32, a space, "active" padded
		// to 9 and a space, which is 48 characters. That is why each wrapped continuation line
		// below is indented with exactly 48 spaces, so the port lists line up in one column.
		string extraLine = string.Empty;
		
		// NXOS will include ALL ports of vlan 1 excluding trunk ports in the default vlan.  Interesting.
		if(SimulatorInfo.CurrentSimulator().isNXOS)
		{
			// '1' only gets switchports
			if(Index == 1 && SimulatorInfo.CurrentSimulator().isNXOS)
			{
				// Get all switchports of vlan 1 that are not trunks
				foreach(Ethernet eth in RouterConfig.runningConfig.E)
				{
					// Switchport add it to the list
					if(eth.Switchport && eth.SwitchportMode != "trunk" && eth.Vlan == Index)
					{
						// Should never concatenate the empty space
						if(extraLine.Length + 
						   ("Eth" + eth.Slot + '/' + eth.Port + ',').Length < 32)
						{
							// This branch wraps when the total would reach 32, while the other two
							// branches wrap only above 32. With "Eth1/1,"-style names of 7
							// characters, four fit (28) and the fifth (35) starts a new line.
							extraLine += "Eth" + eth.Slot + '/' + eth.Port + ',';
						}
						else
						{
							// A wrap flushes the current port line into the result and starts a
							// new line holding the port that did not fit, so no port is dropped.
							infoString += extraLine + "\n";
							for(int i = 0; i < 48; i++)
							{
								infoString += ' ';
							}
							extraLine = "Eth" + eth.Slot + '/' + eth.Port + ',';
						}
					}
				}
			}
			else
			{
				// Get all access and trunk switchports
				foreach(Ethernet eth in RouterConfig.runningConfig.E)
				{
					// Switchport and assigned to current vlan, add it to the list
					if(eth.Switchport)
					{
						// On IOS a switchport on this VLAN counts whatever its mode. Otherwise
						// only access or dynamic-auto ports on this VLAN count, and on NXOS every
						// trunk switchport is listed whatever its VLAN.
						if(((eth.SwitchportMode == "access" || eth.SwitchportMode == "dynamic auto" || SimulatorInfo.CurrentSimulator().isIOS) && (eth.Vlan == Index)) || 
						   SimulatorInfo.CurrentSimulator().isNXOS && eth.SwitchportMode == "trunk")
						{
							// Trunking ports 8 and 15 to 18 on the device named "Switch: S1", and
							// ports 1 to 6 on "Switch: S2", are left out of the list.
							if(Console.deviceCon == "Switch: S1" && 
							   (eth.SwitchportMode == "trunk" && 
							    (eth.Port == 8 || eth.Port == 15 || eth.Port == 16 || 
							    eth.Port == 17 || eth.Port == 18)))
							{
								continue;//to next ethernet port
							}
							if((Console.deviceCon == "Switch: S2" || Console.deviceCon == "Switch: S2") &&
							   (eth.SwitchportMode == "trunk" && 
							    (eth.Port == 1 || eth.Port == 2 || eth.Port == 3 || 
							    eth.Port == 4 || eth.Port == 5 || eth.Port == 6)))
							{
								continue;//to next ethernet port
							}
							
							// Assemble the port name
							string workingString = SimulatorInfo.CurrentSimulator().isNXOS ? ("Eth" + eth.Slot + '/' + eth.Port + ',') : ("Fa" + eth.Slot + '/' + eth.Port + ", ");
							
							// Should never concatenate the empty space
							if(extraLine.Length + workingString.Length <= 32)
							{
								extraLine += workingString;
							}
							else
							{
								infoString += extraLine + "\n";
								for(int i = 0; i < 48; i++)
								{
									infoString += ' ';
								}
								extraLine = workingString;
							}
						}
					}
				}
			}
		}
		else if(SimulatorInfo.CurrentSimulator().isIOS && logicalExists)
		{
			foreach(Ethernet eth in RouterConfig.runningConfig.E)
			{
				// Switchport, assigned to the current vlan
				if(eth.Switchport && eth.Vlan == Index)
				{
					// Set when the trunk's peer port is up, which drops this port from the VLAN's
					// list.
					bool removed = false;
					// Make sure that a trunked switchport isn't contributing to another vlan
					if(eth.SwitchportMode == "trunk" && !eth.shutdown)
					{
						// Each returned entry holds this device and port in items 1 and 2 and the
						// peer device and port in items 3 and 4. Only entries that match this
						// exact port are looked at.
						List<ClassExtensions.StringArray> connectedToEth = Topology.ConnectionsOfTypeToDevice(Topology.ConnectionTypeFastEthernet, eth.parentDeviceName, eth.slotPortString(false), false);
						foreach(ClassExtensions.StringArray conDev in connectedToEth)
						{
							// Backwards, but it doesn't matter...
							if(conDev.items[1] == eth.parentDeviceName && conDev.items[2] == eth.slotPortString(false))
							{
								// The peer's config is loaded from "RouterConfig_" plus the
								// cleaned peer name with ": " replaced by "_". A peer port that is
								// not shut removes this trunk from the list, while a shut peer
								// port keeps it.
								if(!RouterConfig.Load("RouterConfig_" + Topology.cleanDeviceName(conDev.items[3]).Replace(": ", "_") + ".cjc", false).getE(SimHelper.parsePort(conDev.items[4])).shutdown)
								{
									removed = true;
								}
							}
						}
					}
					
					// Put it at the correct position in line
					if(!removed)
					{
						string workingString = "Fa" + eth.Slot + '/' + eth.Port + ", ";
						
						// Should never concatenate the empty space
						if(extraLine.Length + workingString.Length <= 32)
						{
							extraLine += workingString;
						}
						else
						{
							infoString += extraLine + "\n";
							for(int i = 0; i < 48; i++)
							{
								infoString += ' ';
							}
							extraLine = workingString;
						}
					}
				}
			}
		}
		else
		{
			// Any other simulator, or an IOS VLAN without logicalExists, contributes no row at
			// all, not even the header part.
			return string.Empty;
		}
		// Removes the trailing separator from the last line, so "Fa0/1, Fa0/2, " becomes "Fa0/1,
		// Fa0/2". With no ports the row ends right after the padded "active " text.
		infoString += extraLine.TrimEnd(' ').TrimEnd(',') + "\n";
		return infoString;
	}

	public string Info0()
	{
		if(SimulatorInfo.CurrentSimulator().isIOS && logicalExists)
		{
			// Fixed-format row for IOS. The second column is "10" followed by the index
			// zero-padded to four digits, so VLAN 20 gives 100020 and VLAN 1 gives 100001.
			return Index.ToString().PadRight(4, ' ') + " enet  10" + Index.ToString().PadLeft(4, '0') + "     1500  -      -      -        -    -        0      0\n";
		}
		else
		{
			return string.Empty;
		}
	}
	
	public string shVlan()
	{
		string returnString = string.Empty;
		// 'exists makes sense for vlan0
		if(exists)
		{
			// Only the index, the shutdown state and the internet address line vary. Every other
			// line of this output is constant text.
			returnString += "Vlan" + Index.ToString() + " is " + (shutdown ? "administratively down, line protocol is down\n" : "up, line protocol is up\n");
			returnString += "  Hardware is CPU Interface, address is 0001.c9d8.5690 (bia 0001.c9d8.5690)\n";
			// The address line is left out entirely when no IP has been set.
			returnString += (Ip == null ? string.Empty : "  Internet address is " + Ip.ToString() + "\n");
			returnString += "  MTU 1500 bytes, BW 100000 Kbit, DLY 1000000 usec,\n     reliability 255/255, txload 1/255, rxload 1/255\n";
			returnString += "  Encapsulation ARPA, loopback not set\n";
			returnString += "  ARP type: ARPA, ARP Timeout 04:00:00\n";
			returnString += "  Last input 21:40:21, output never, output hang never\n";
			returnString += "  Last clearing of \"show interface\" counters never\n";
			returnString += "  Input queue: 0/75/0/0 (size/max/drops/flushes); Total output drops: 0\n";
			returnString += "  Queueing strategy: fifo\n";
			returnString += "  Output queue: 0/40 (size/max)\n";
			returnString += "  5 minute input rate 0 bits/sec, 0 packets/sec\n";
			returnString += "  5 minute output rate 0 bits/sec, 0 packets/sec\n";
			returnString += "     1682 packets input, 530955 bytes, 0 no buffer\n";
			returnString += "     Received 0 broadcasts (0 IP multicast)\n";
			returnString += "     0 runts, 0 giants, 0 throttles\n";
			returnString += "     0 input errors, 0 CRC, 0 frame, 0 overrun, 0 ignored\n";
			returnString += "     563859 packets output, 0 bytes, 0 underruns\n";
			returnString += "     0 output errors, 23 interface resets\n";
			returnString += "     0 output buffer failures, 0 output buffers swapped out\n";
		}
		else
		{
			// A VLAN that has not been created yields only this error line.
			returnString += "%Interface Vlan" + Index.ToString() + " does not exist.\n";
		}
		
		return returnString;
	}

	public override string PingIdentifier() {
		// For example, parent "Switch: S1" with index 10 gives "Switch: S1(vlan 10)".
		return parentDeviceName + "(vlan " + Index + ")";
	}

	public string showPriority()
	{
		// The default 32768 is not written out, so only a changed priority produces a config line.
		// For example, 4096 on VLAN 10 gives "spanning-tree vlan 10 priority 4096".
		if(STPPriority == 32768)
		{
			return string.Empty;
		}
		else
		{
			return "spanning-tree vlan " + Index + " priority " + STPPriority.ToString() + "\n";
		}
	}

	/*
	*  EXAMPLE
	*  switch1(config)#interface fa0/14
	*  switch1(config-if)#switchport mode access
	*  switch1(config-if)#switchport access vlan 38
	*  switch1(config-if)#interface vlan 50
	*  switch1(config-if)#ip address 192.168.50.1 255.255.255.0 
	*/
	public string ShowRunIntString()
	{
		string returnString = string.Empty;
		
		// A VLAN that does not exist adds nothing. Blocks after VLAN 1 start with a blank line,
		// and each block ends in "!" with no trailing newline, so the caller supplies the line
		// break.
		if(exists)
		{
			if(Index > 1)
			{
				returnString += "\n";
			}
			returnString += "interface Vlan" + Index + "\n";
			if(ip != null && Subnet != null)
			{
				returnString += " ip address " + ip.ToString() + " " + Subnet.ToString() + "\n";
			}
			else
			{
				returnString += " no ip address\n";
			}
			
			if(shutdown)
			{
				returnString += " shutdown\n";
			}
			returnString += "!";
		}
		
		return returnString;
	}

	public List<string>[] SpanningTreeLists()
	{
		// Returns three lists: index 0 holds the root port, index 1 forwarding ports and index 2
		// blocked ports. Each entry is the connection type followed by the local port string. A
		// device whose name does not start with "Switch: ", or a VLAN without logicalExists, gets
		// three empty lists.
		if(!RouterConfig.runningConfig._DeviceName.StartsWith("Switch: ") || !logicalExists)
		{
			return new List<string>[]{new List<string>(), new List<string>(), new List<string>()};
		}

		List<ClassExtensions.StringArray> activeConlist = new List<ClassExtensions.StringArray>();
		List<ClassExtensions.StringArray> stpSwitches = new List<ClassExtensions.StringArray>();

		// Populate connected devices with all active connections.
		// This list will not include inactive ports that should appear
		// in a tree.

		// Populate the list of interfaces associated with this vlan
		List<string>[] returnList = new List<string>[]{new List<string>(), new List<string>(), new List<string>()};

		// Populate active connection list
		foreach(string[] conDev in Topology.connections)
		{
			// Each connection is read as [0] type, [1] device A, [2] port on A, [3] device B, [4]
			// port on B. Links with a non-switch end and a non-router peer are forwarding on this
			// switch if the local port is on this VLAN or its mode is neither access nor dynamic
			// auto. They never enter the tree walk.
			if(!conDev[1].StartsWith("Switch: ") || !conDev[3].StartsWith("Switch: "))
			{
				// Connection to a device that is not a switch, the local port forwards
				if(!conDev[1].StartsWith("Router: ") && conDev[3] == RouterConfig.runningConfig._DeviceName)
				{
					if(RouterConfig.runningConfig.getInterface(conDev[4], conDev[0]).Vlan == Index || 
						(!(RouterConfig.runningConfig.getInterface(conDev[4], conDev[0]).SwitchportMode == "access") && 
					    !(RouterConfig.runningConfig.getInterface(conDev[4], conDev[0]).SwitchportMode == "dynamic auto")))
					{
						returnList[1].Add(conDev[0] + conDev[4]);
						continue;//conDev
					}
				}
				if(!conDev[3].StartsWith("Router: ") && conDev[1] == RouterConfig.runningConfig._DeviceName)
				{
					if(RouterConfig.runningConfig.getInterface(conDev[2], conDev[0]).Vlan == Index || 
						(!(RouterConfig.runningConfig.getInterface(conDev[2], conDev[0]).SwitchportMode == "access") && 
					    !(RouterConfig.runningConfig.getInterface(conDev[2], conDev[0]).SwitchportMode == "dynamic auto")))
					{
						returnList[1].Add(conDev[0] + conDev[2]);
					}
				}
			}
			else
			{
				// String connection is between two switches
				RouterConfig aSwitch = RouterConfig.Load("RunningConfig_"+conDev[1].Replace(": ", "_")+".cjc", false);
				RouterConfig bSwitch = RouterConfig.Load("RunningConfig_"+conDev[3].Replace(": ", "_")+".cjc", false);
				if(aSwitch.getVlan(Index) == null || bSwitch.getVlan(Index) == null)
				{
					continue;//conDev
				}
				if(!aSwitch.getVlan(Index).logicalExists || !bSwitch.getVlan(Index).logicalExists)
				{
					continue;
				}
				if(conDev[0] == Topology.ConnectionTypeFastEthernet || 
			   		conDev[0] == Topology.ConnectionTypeGigEthernet)
				{
					Interface aInt = aSwitch.getInterface(conDev[2], conDev[0]);
					Interface bInt = bSwitch.getInterface(conDev[4], conDev[0]);
					// A link counts if both ports are switchports and not shut, and the modes pair
					// up as trunk with trunk or dynamic auto, or both ports sit on this VLAN in
					// access or dynamic-auto mode. Links touching this switch also go into
					// stpSwitches for the port roles later.
					if(!aInt.Shut && !bInt.Shut && aInt.Switchport && bInt.Switchport)
					{
						// Both interfaces are switchports and should be added to the list.
						if((aInt.SwitchportMode == "trunk" && bInt.SwitchportMode == "trunk") || 
					   	(aInt.SwitchportMode == "trunk" && bInt.SwitchportMode == "dynamic auto") || 
					   	(aInt.SwitchportMode == "dynamic auto" && bInt.SwitchportMode == "trunk") || 
					   	(aInt.Vlan == Index && bInt.Vlan == Index && 
					   		((aInt.SwitchportMode == "access" && bInt.SwitchportMode == "access") || 
					   		(aInt.SwitchportMode == "dynamic auto" && bInt.SwitchportMode == "access") || 
					   		(aInt.SwitchportMode == "access" && bInt.SwitchportMode == "dynamic auto") || 
					   		(aInt.SwitchportMode == "dynamic auto" && bInt.SwitchportMode == "dynamic auto"))))
						{
							// Associated with this vlan, add it to the list (Do not show inactive ports)
							activeConlist.Add(conDev);
							if(conDev[1] == RouterConfig.runningConfig._DeviceName ||
						   		conDev[3] == RouterConfig.runningConfig._DeviceName)
							{
								stpSwitches.Add(conDev);
							}
						}
					}
				}
			}
		}

		// Leaf/Branch population section
		uint bridgePriority = stpPriority;
		string highestPrioritySwitch = RouterConfig.runningConfig._DeviceName;
		RouterConfig containerSwitch = RouterConfig.Load("RunningConfig_"+highestPrioritySwitch.Replace(": ", "_")+".cjc", false);
		
		List<string> walkedDevices = new List<string>();
		List<string> walkThese = new List<string>();
		walkThese.Add(RouterConfig.runningConfig._DeviceName);

		// Breadth-first walk. Each pass collects neighbours of the current frontier that have not
		// been queued or visited yet, and the loop ends after a pass finds none. Every reachable
		// switch is visited once.
		while(walkThese.Count > 0)// (7_7)
		{
			List<string> nextWalkSet = new List<string>();
			
			// Walk all devices in walkThese, taking note of all devices that they
			// connect to.
			for(int i = 0; i < walkThese.Count; i++)
			{
				foreach(string[] conDev in activeConlist)
				{
					if(conDev[1] == walkThese[i])
					{
						if(!nextWalkSet.Contains(conDev[3]) && !walkThese.Contains(conDev[3]) && !walkedDevices.Contains(conDev[3]))
						{
							nextWalkSet.Add(conDev[3]);
						}
					}
					else if(conDev[3] == walkThese[i])
					{
						if(!nextWalkSet.Contains(conDev[1]) && !walkThese.Contains(conDev[1]) && !walkedDevices.Contains(conDev[1]))
						{
							nextWalkSet.Add(conDev[1]);
						}
					}
				}
			}
			
			// Add all walked devices into the return value and 
			// start another pass.
			foreach(string walkedDevice in walkThese)
			{
				walkedDevices.Add(walkedDevice);

				RouterConfig walkedDeviceConfig = RouterConfig.Load("RunningConfig_"+walkedDevice.Replace(": ", "_")+".cjc", false);
				if(walkedDeviceConfig.getVlan(Index) != null)
				{
					// A lower priority wins. On equal priority, the switch whose _Mac string
					// compares lower wins. For example, if this switch has 32768 and a neighbour
					// has 4096, the neighbour becomes root. Walked devices whose config lacks this
					// VLAN are skipped.
					if(walkedDeviceConfig.getVlan(Index).STPPriority < bridgePriority ||
					  (walkedDeviceConfig.getVlan(Index).STPPriority == bridgePriority &&
					   string.Compare(walkedDeviceConfig._Mac, containerSwitch._Mac) < 0))
					{
						bridgePriority = walkedDeviceConfig.getVlan(Index).STPPriority;
						highestPrioritySwitch = walkedDevice;
						containerSwitch = walkedDeviceConfig;
					}
				}
			}
			
			// Starts while again or ends the loop
			walkThese = nextWalkSet;	
		}// (!7_7)
		
		// Determine port name
		string[] rootPathData = SimHelper.shortestPath(walkedDevices, activeConlist, RouterConfig.runningConfig._DeviceName, highestPrioritySwitch);
		// Starting at int.MaxValue means the first local link to the next hop is taken. A Gigabit
		// link (cost 4) then replaces a FastEthernet one (19), but not the other way round.
		// Gigabit port numbers are offset by the count of E interfaces, so with 24 of them a port
		// that parses to 1 gives "25(GigabitEthernet...)".
		int costToRoot = int.MaxValue;
		string rootPortDescriptor = string.Empty;
		foreach(string[] conDev in stpSwitches)
		{
			if(conDev[1] == RouterConfig.runningConfig._DeviceName && conDev[3] == rootPathData[1])
			{
				if(conDev[0] == Topology.ConnectionTypeFastEthernet && costToRoot > 19)
				{
					costToRoot = 19;
					rootPortDescriptor = SimHelper.parsePort(conDev[2]).ToString() + "(FastEthernet" + conDev[2] + ")";
				}
				else if(conDev[0] == Topology.ConnectionTypeGigEthernet && costToRoot > 4)
				{
					costToRoot = 4;
					rootPortDescriptor = (SimHelper.parsePort(conDev[2]) + RouterConfig.runningConfig.E.Count).ToString() + "(GigabitEthernet" + conDev[2] + ")";
				}
			}
			else if(conDev[3] == RouterConfig.runningConfig._DeviceName && conDev[1] == rootPathData[1])
			{
				if(conDev[0] == Topology.ConnectionTypeFastEthernet && costToRoot > 19)
				{
					costToRoot = 19;
					rootPortDescriptor = SimHelper.parsePort(conDev[4]).ToString() + "(FastEthernet" + conDev[4] + ")";
				}
				else if(conDev[0] == Topology.ConnectionTypeGigEthernet && costToRoot > 4)
				{
					costToRoot = 4;
					rootPortDescriptor = (SimHelper.parsePort(conDev[4]) + RouterConfig.runningConfig.E.Count).ToString() + "(GigabitEthernet" + conDev[4] + ")";
				}
			}
		}

		// Determine all interfaces that should be FWD (part of root path)
		int infCount = RouterConfig.runningConfig.E.Count;
		foreach(string[] conDev in stpSwitches)
		{
			// For each local switch link, the far end is whichever side is not this device, and
			// both ends' costs to the root are compared.
			string otherSwitchID = conDev[conDev[1] == RouterConfig.runningConfig._DeviceName ? 3 : 1];
			RouterConfig otherSwitch = RouterConfig.Load("RunningConfig_"+otherSwitchID.Replace(": ", "_")+".cjc", false);
			int costThisSwitch = int.Parse(SimHelper.shortestPath(walkedDevices, activeConlist, RouterConfig.runningConfig._DeviceName, highestPrioritySwitch)[0]);
			int costOtherSwitch = int.Parse(SimHelper.shortestPath(walkedDevices, activeConlist, otherSwitch._DeviceName, highestPrioritySwitch)[0]);

			Interface ownInterface = RouterConfig.runningConfig.getInterface(conDev[conDev[1] == RouterConfig.runningConfig._DeviceName ? 2 : 4], conDev[0]);
			// Determine if this connection is the root path
			if(rootPortDescriptor == (conDev[0] == Topology.ConnectionTypeGigEthernet ?
			   (ownInterface.Port + RouterConfig.runningConfig.E.Count).ToString() + "(GigabitEthernet" : ownInterface.Port.ToString() + "(FastEthernet") + conDev[conDev[1] == RouterConfig.runningConfig._DeviceName ? 2 : 4] + ")")
			{
				returnList[0].Add(conDev[0] + conDev[conDev[1] == RouterConfig.runningConfig._DeviceName ? 2 : 4]);
			}
			// Determine if this connection is blocked
			else if(costThisSwitch > costOtherSwitch || (costThisSwitch == costOtherSwitch && 
			                                             (RouterConfig.runningConfig.getVlan(Index).STPPriority > otherSwitch.getVlan(Index).STPPriority ||
			                                            (RouterConfig.runningConfig.getVlan(Index).STPPriority == otherSwitch.getVlan(Index).STPPriority &&
			                                             string.Compare(RouterConfig.runningConfig._Mac, otherSwitch._Mac) > 0))))
			{
				returnList[2].Add(conDev[0] + conDev[conDev[1] == RouterConfig.runningConfig._DeviceName ? 2 : 4]);
			}
			else
			{
				returnList[1].Add(conDev[0] + conDev[conDev[1] == RouterConfig.runningConfig._DeviceName ? 2 : 4]);
			}
		}

		return returnList;
	}

	public string showSpanningTree()
	{
		// Prints the full table, not the summary row.
		return showSpanningTree(false);
	}

	public string showSpanningTree(bool summary)
	{
		if(SimulatorInfo.CurrentSimulator().isIOS)
		{
			// On IOS a non-switch device or a VLAN without logicalExists stops here. Other
			// simulators skip this check and go on to the computation.
			if(RouterConfig.runningConfig.getNetworkDeviceType() != RouterConfig.NetworkDeviceType.Switch || !logicalExists)
			{
				// IOS and NXOS undoubtedly will have different behavior...
				return "No spanning tree instance exists.\n";
			}
		}

		List<ClassExtensions.StringArray> activeConlist = new List<ClassExtensions.StringArray>();
		List<ClassExtensions.StringArray> stpSwitches = new List<ClassExtensions.StringArray>();
		// Index 0 counts blocked ports and index 3 counts forwarding ports. All four are printed
		// and summed in the summary row.
		int[] stpCounters = new int[4];
		int infCount = RouterConfig.runningConfig.E.Count;

		// Populate connected devices with all active connections.
		// This list will not include inactive ports that should appear
		// in a tree.
		List<string> intData = new List<string>();
		string returnString = string.Empty;

		// Populate active connection list
		foreach(string[] conDev in Topology.connections)
		{
			// IOS does not show remote switch routing ports, but NXOS does?
			if(SimulatorInfo.CurrentSimulator().isIOS)
			{
				// On IOS, links with a non-switch end become table rows straight away and then hit
				// continue, so they never reach the switch-link checks. On other simulators every
				// connection goes on to those checks.
				if(!conDev[1].StartsWith("Switch: ") || !conDev[3].StartsWith("Switch: "))
				{
					// Populate list of actual devices plugged into this switch
					string infCountString = string.Empty;
					if(conDev[0] == Topology.ConnectionTypeFastEthernet)
					{
						// Cost text by link type. Prio.Nbr is 128 followed by the number after
						// "/", plus the E count for Gigabit links. For example, Fa0/5 gives
						// "128.5", and Gi0/1 with 24 E interfaces gives "128.25".
						infCountString = "19";
					}
					else if(conDev[0] == Topology.ConnectionTypeGigEthernet)
					{
						infCountString = "4";
					}
					
					if(!conDev[1].StartsWith("Router: ") && conDev[3] == RouterConfig.runningConfig._DeviceName)
					{
						// This device and the current config contributes to the spanning tree
						if(RouterConfig.runningConfig.getInterface(conDev[4], conDev[0]).Vlan == Index || 
							(!(RouterConfig.runningConfig.getInterface(conDev[4], conDev[0]).SwitchportMode == "access") && 
						    !(RouterConfig.runningConfig.getInterface(conDev[4], conDev[0]).SwitchportMode == "dynamic auto")))
						{
							// Add (but don't add duplicate interfaces).
							if(!intData.Contains(conDev[0].Substring(0, 2) + conDev[4].PadRight(15, ' ') + "Desg FWD " + infCountString.PadRight(10, ' ') + "128." + (int.Parse(conDev[4].Split('/')[1])+(infCountString == "19" ? 0 : RouterConfig.runningConfig.E.Count)).ToString().PadRight(5, ' ') +"p2p\n"))
							{
								intData.Add(conDev[0].Substring(0, 2) + conDev[4].PadRight(15, ' ') + "Desg FWD " + infCountString.PadRight(10, ' ') + "128." + (int.Parse(conDev[4].Split('/')[1])+(infCountString == "19" ? 0 : RouterConfig.runningConfig.E.Count)).ToString().PadRight(5, ' ') +"p2p\n");
								stpCounters[3]++;
							}
							continue;//conDev
						}
					}
					if(!conDev[3].StartsWith("Router: ") && conDev[1] == RouterConfig.runningConfig._DeviceName)
					{
						// This device and the current config contributes to the spanning tree
						if(RouterConfig.runningConfig.getInterface(conDev[2], conDev[0]).Vlan == Index || 
							(!(RouterConfig.runningConfig.getInterface(conDev[2], conDev[0]).SwitchportMode == "access") && 
						    !(RouterConfig.runningConfig.getInterface(conDev[2], conDev[0]).SwitchportMode == "dynamic auto")))
						{
							if(!intData.Contains(conDev[0].Substring(0, 2) + conDev[2].PadRight(15, ' ') + "Desg FWD " + infCountString.PadRight(10, ' ') + "128." + (int.Parse(conDev[2].Split('/')[1])+(infCountString == "19" ? 0 : RouterConfig.runningConfig.E.Count)).ToString().PadRight(5, ' ') +"p2p\n"))
							{
								intData.Add(conDev[0].Substring(0, 2) + conDev[2].PadRight(15, ' ') + "Desg FWD " + infCountString.PadRight(10, ' ') + "128." + (int.Parse(conDev[2].Split('/')[1])+(infCountString == "19" ? 0 : RouterConfig.runningConfig.E.Count)).ToString().PadRight(5, ' ') +"p2p\n");
								stpCounters[3]++;
							}
						}
					}
					
					// IOS will never add data from switches to other devices other than itself to the table.
					continue;//conDev
				}
			}

			// String connection is between two switches
			bool duplicated = false;
			// Two entries count as one link when they have the same type and the same endpoints in
			// either direction, so (Fast, A, 0/1, B, 0/2) and (Fast, B, 0/2, A, 0/1) collapse into
			// one. && binds tighter than ||, so the test reads as same direction or reversed.
			// SpanningTreeLists does no such filtering.
			foreach(string[] preconDev in activeConlist)
			{
				// Duplicate detection and removal
				if(preconDev[0] == conDev[0])//Fe vs Fe, Gi vs Gi
				{
					if((preconDev[1] == conDev[1] && preconDev[2] == conDev[2]) && 
					   (preconDev[3] == conDev[3] && preconDev[4] == conDev[4]) ||
					   (preconDev[1] == conDev[3] && preconDev[2] == conDev[4]) && 
					   (preconDev[3] == conDev[1] && preconDev[4] == conDev[2]))
					{
						duplicated = true;
					}
				}
			}
			// Move on to the next connection if this one was a duplicate.
			if(duplicated)
			{
				continue;//conDev
			}

			if((SimulatorInfo.CurrentSimulator().isIOS && 
			    (!conDev[1].StartsWith("Switch: ") || !conDev[3].StartsWith("Switch: "))))
			{
				continue;//conDev
			}
			
			RouterConfig aSwitch = RouterConfig.Load("RunningConfig_"+conDev[1].Replace(": ", "_")+".cjc", false);
			RouterConfig bSwitch = RouterConfig.Load("RunningConfig_"+conDev[3].Replace(": ", "_")+".cjc", false);
			if(aSwitch.getVlan(Index) == null || bSwitch.getVlan(Index) == null)
			{
				continue;//conDev
			}
			// The vlan must logically exist for it to contribute to the STP
			if(!aSwitch.getVlan(Index).logicalExists || !bSwitch.getVlan(Index).logicalExists)
			{
				continue;
			}
			if(conDev[0] == Topology.ConnectionTypeFastEthernet || 
		   		conDev[0] == Topology.ConnectionTypeGigEthernet)
			{
				Interface aInt = aSwitch.getInterface(conDev[2], conDev[0]);
				Interface bInt = bSwitch.getInterface(conDev[4], conDev[0]);
				if(!aInt.Shut && !bInt.Shut && aInt.Switchport && bInt.Switchport)
				{
					// Both interfaces are switchports and should be added to the list.
					if((aInt.SwitchportMode == "trunk" && bInt.SwitchportMode == "trunk") || 
					   (aInt.SwitchportMode == "trunk" && bInt.SwitchportMode == "dynamic auto") || 
					   (aInt.SwitchportMode == "dynamic auto" && bInt.SwitchportMode == "trunk") || 
					   (aInt.Vlan == Index && bInt.Vlan == Index && 
					    ((aInt.SwitchportMode == "access" && bInt.SwitchportMode == "access") || 
					     (aInt.SwitchportMode == "dynamic auto" && bInt.SwitchportMode == "access") || 
					     (aInt.SwitchportMode == "access" && bInt.SwitchportMode == "dynamic auto") || 
					     (aInt.SwitchportMode == "dynamic auto" && bInt.SwitchportMode == "dynamic auto"))))
					{
						// Associated with this vlan, add it to the list (Do not show inactive ports)
						activeConlist.Add(conDev);
						if(conDev[1] == RouterConfig.runningConfig._DeviceName ||
					   		conDev[3] == RouterConfig.runningConfig._DeviceName)
						{
							stpSwitches.Add(conDev);
						}
					}
				}
			}
		}

		// Leaf/Branch population section
		List<string> walkedDevices = new List<string>();
		List<string> walkThese = new List<string>();
		walkThese.Add(RouterConfig.runningConfig._DeviceName);

		// Here the walk only gathers reachable switches, and the root is elected afterwards over
		// the full set, with the same rules as SpanningTreeLists.
		while(walkThese.Count > 0)// (7_7)
		{
			List<string> nextWalkSet = new List<string>();
			
			// Walk all devices in walkThese, taking note of all devices that they
			// connect to.
			for(int i = 0; i < walkThese.Count; i++)
			{
				foreach(string[] conDev in activeConlist)
				{
					if(conDev[1] == walkThese[i])
					{
						if(!nextWalkSet.Contains(conDev[3]) && !walkThese.Contains(conDev[3]) && !walkedDevices.Contains(conDev[3]))
						{
							nextWalkSet.Add(conDev[3]);
						}
					}
					else if(conDev[3] == walkThese[i])
					{
						if(!nextWalkSet.Contains(conDev[1]) && !walkThese.Contains(conDev[1]) && !walkedDevices.Contains(conDev[1]))
						{
							nextWalkSet.Add(conDev[1]);
						}
					}
				}
			}
			
			// Add all walked devices into the return value and 
			// start another pass.
			foreach(string walkedDevice in walkThese)
			{
				walkedDevices.Add(walkedDevice);
			}
			
			// Starts while again or ends the loop
			walkThese = nextWalkSet;	
		}// (!7_7)

		// Leaf/Branch population and STP calc section
		uint bridgePriority = stpPriority;
		string highestPrioritySwitch = RouterConfig.runningConfig._DeviceName;
		RouterConfig containerSwitch = RouterConfig.Load("RunningConfig_"+highestPrioritySwitch.Replace(": ", "_")+".cjc", false);
		foreach(string walkedDevice in walkedDevices)
		{
			RouterConfig walkedDeviceConfig = RouterConfig.Load("RunningConfig_"+walkedDevice.Replace(": ", "_")+".cjc", false);
			if(walkedDeviceConfig.getVlan(Index) != null)
			{
				if(walkedDeviceConfig.getVlan(Index).STPPriority < bridgePriority ||
				  (walkedDeviceConfig.getVlan(Index).STPPriority == bridgePriority &&
				   string.Compare(walkedDeviceConfig._Mac, containerSwitch._Mac) < 0))
				{
					bridgePriority = walkedDeviceConfig.getVlan(Index).STPPriority;
					highestPrioritySwitch = walkedDevice;
					containerSwitch = walkedDeviceConfig;
				}
			}
		}
		string[] rootPathData = SimHelper.shortestPath(walkedDevices, activeConlist, RouterConfig.runningConfig._DeviceName, highestPrioritySwitch);
		int costToRoot = int.MaxValue;
		string rootPortDescriptor = string.Empty;
		// Unlike SpanningTreeLists, this descriptor uses TruePort and the connection type name, so
		// descriptors from the two methods are not interchangeable.
		foreach(string[] conDev in stpSwitches)
		{
			if(conDev[1] == RouterConfig.runningConfig._DeviceName && conDev[3] == rootPathData[1])
			{
				if(conDev[0] == Topology.ConnectionTypeFastEthernet && costToRoot > 19)
				{
					costToRoot = 19;
					rootPortDescriptor = RouterConfig.runningConfig.getInterface(conDev[2], conDev[0]).TruePort + "(" + conDev[0] + conDev[2] + ")";
				}
				else if(conDev[0] == Topology.ConnectionTypeGigEthernet && costToRoot > 4)
				{
					costToRoot = 4;
					rootPortDescriptor = RouterConfig.runningConfig.getInterface(conDev[2], conDev[0]).TruePort + "(" + conDev[0] + conDev[2] + ")";
				}
			}
			else if(conDev[3] == RouterConfig.runningConfig._DeviceName && conDev[1] == rootPathData[1])
			{
				if(conDev[0] == Topology.ConnectionTypeFastEthernet && costToRoot > 19)
				{
					costToRoot = 19;
					rootPortDescriptor = RouterConfig.runningConfig.getInterface(conDev[4], conDev[0]).TruePort + "(" + conDev[0] + conDev[4] + ")";
				}
				else if(conDev[0] == Topology.ConnectionTypeGigEthernet && costToRoot > 4)
				{
					costToRoot = 4;
					rootPortDescriptor = RouterConfig.runningConfig.getInterface(conDev[4], conDev[0]).TruePort + "(" + conDev[0] + conDev[4] + ")";
				}
			}
		}

		// Determine the spanning tree output
		returnString = 
			"VLAN" + Index.ToString("D4") +"\n"+
			"  Spanning tree enabled protocol " + Protocol + "\n"+
			"  Root ID    Priority    " + (bridgePriority + Index).ToString() +"\n"+
			"             Address     " + containerSwitch._Mac +"\n"+
			(highestPrioritySwitch == RouterConfig.runningConfig._DeviceName ? 
			 "             This bridge is the root\n" : 
			 "             Cost        " + rootPathData[0] +"\n"+
			 "             Port        " + rootPortDescriptor+"\n")+
			"             Hello Time  2 sec  Max Age 20 sec  Forward Delay 15 sec\n"+
			"\n"+
			"  Bridge ID  Priority    " + (stpPriority + Index).ToString()+"  (priority "+stpPriority.ToString()+" sys-id-ext "+Index.ToString()+")\n"+
			"             Address     " + RouterConfig.runningConfig._Mac + "\n"+
			"             Hello Time  2 sec  Max Age 20 sec  Forward Delay 15 sec\n"+
			"             Aging Time  20\n"+
			"\n"+
			"Interface        Role Sts Cost      Prio.Nbr Type\n"+
			"---------------- ---- --- --------- -------- --------------------------------\n";
		foreach(string[] conDev in stpSwitches)
		{
			string otherSwitchID = conDev[conDev[1] == RouterConfig.runningConfig._DeviceName ? 3 : 1];
			RouterConfig otherSwitch = RouterConfig.Load("RunningConfig_"+otherSwitchID.Replace(": ", "_")+".cjc", false);
			int costThisSwitch = int.Parse(SimHelper.shortestPath(walkedDevices, activeConlist, RouterConfig.runningConfig._DeviceName, highestPrioritySwitch)[0]);
			int costOtherSwitch = int.Parse(SimHelper.shortestPath(walkedDevices, activeConlist, otherSwitch._DeviceName, highestPrioritySwitch)[0]);

			Interface ownInterface = RouterConfig.runningConfig.getInterface(conDev[conDev[1] == RouterConfig.runningConfig._DeviceName ? 2 : 4], conDev[0]);
			string infCountString = string.Empty;
			// The label is the first two characters of the connection type, except that NXOS shows
			// Gigabit links as "Eth".
			string portDisplayOversight = conDev[0].Substring(0, 2);
			if(conDev[0] == Topology.ConnectionTypeFastEthernet)
			{
				infCountString = "19";
			}
			else if(conDev[0] == Topology.ConnectionTypeGigEthernet)
			{
				infCountString = "4";
				if(SimulatorInfo.CurrentSimulator().isNXOS)
				{
					portDisplayOversight = "Eth";
				}
			}

			// Determine if the connection is the results of the root path
			if(rootPortDescriptor == 
			   RouterConfig.runningConfig.getInterface(conDev[conDev[1] == RouterConfig.runningConfig._DeviceName ? 2 : 4], conDev[0]).TruePort + "(" + conDev[0] + conDev[conDev[1] == RouterConfig.runningConfig._DeviceName ? 2 : 4] + ")")
			{
				intData.Add(portDisplayOversight + ownInterface.slotPortString(false).PadRight(15, ' ') + "Root FWD " + infCountString.PadRight(10, ' ') + "128." + RouterConfig.runningConfig.getInterface(conDev[conDev[1] == RouterConfig.runningConfig._DeviceName ? 2 : 4], conDev[0]).TruePort.ToString().PadRight(5, ' ') + "p2p\n");
				stpCounters[3]++;
			}
			else if(costThisSwitch > costOtherSwitch || (costThisSwitch == costOtherSwitch && 
			                                             (RouterConfig.runningConfig.getVlan(Index).STPPriority > otherSwitch.getVlan(Index).STPPriority ||
			                                            (RouterConfig.runningConfig.getVlan(Index).STPPriority == otherSwitch.getVlan(Index).STPPriority &&
			                                             string.Compare(RouterConfig.runningConfig._Mac, otherSwitch._Mac) > 0))))
			{
				intData.Add(portDisplayOversight + ownInterface.slotPortString(false).PadRight(15, ' ') + "Altn BLK " + infCountString.PadRight(10, ' ') + "128." + RouterConfig.runningConfig.getInterface(conDev[conDev[1] == RouterConfig.runningConfig._DeviceName ? 2 : 4], conDev[0]).TruePort.ToString().PadRight(5, ' ') + "p2p\n");
				stpCounters[0]++;
			}
			else
			{
				intData.Add(portDisplayOversight + ownInterface.slotPortString(false).PadRight(15, ' ') + "Desg FWD " + infCountString.PadRight(10, ' ') + "128." + RouterConfig.runningConfig.getInterface(conDev[conDev[1] == RouterConfig.runningConfig._DeviceName ? 2 : 4], conDev[0]).TruePort.ToString().PadRight(5, ' ') + "p2p\n");
				stpCounters[3]++;

			}
		}
		// Rows are sorted as text, not in discovery order, so "Fa0/10" comes before "Fa0/2".
		intData.Sort();
		foreach(string dataPiece in intData)
		{
			returnString += dataPiece;
		}

		// Write only the summary information
		if(summary)
		{
			// The summary replaces the table, which was built anyway. The VLAN name is padded to
			// 23, then the four counters and their total are right-aligned at widths 7, 8, 7, 9
			// and 9. The row ends in " \nroot" only when this switch is the root.
			return ("VLAN" + Index.ToString("D4")).PadRight(23, ' ') + stpCounters[0].ToString().PadLeft(7, ' ') + "  "
						+ stpCounters[1].ToString().PadLeft(8, ' ') + "  "
						+ stpCounters[2].ToString().PadLeft(7, ' ') + "  "
						+ stpCounters[3].ToString().PadLeft(9, ' ') + "  "
						+ (stpCounters[0] +
						 stpCounters[1] +
						 stpCounters[2] +
						 stpCounters[3]).ToString().PadLeft(9, ' ') + (highestPrioritySwitch == RouterConfig.runningConfig._DeviceName ?
						                                               " \nroot" : 
						                                               " \n");
		}

		return returnString;
	}
}
