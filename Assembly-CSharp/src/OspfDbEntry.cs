/*
 * Records one OSPF adjacency: two device configs, the facing interfaces, each side's OSPF process
 * and the area number, all serialized by protobuf. The string constructor loads each device's
 * running config file and resolves the interfaces and processes inside it, while the other
 * constructor stores the given references. OspfDatabase starts a walk from the running config's
 * device name.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class OspfDbEntry
{
	[ProtoMember(1, IsRequired = true)]
	public RouterConfig DeviceA;
	[ProtoMember(2, IsRequired = true)]
	public RouterConfig DeviceB;
	[ProtoMember(3, IsRequired = true)]
	public Interface InterfaceA;
	[ProtoMember(4, IsRequired = true)]
	public Interface InterfaceB;
	[ProtoMember(5, IsRequired = true)]
	public Ospf OspfA;
	[ProtoMember(6, IsRequired = true)]
	public Ospf OspfB;
	[ProtoMember(7, IsRequired = true)]
	public int Area;

	public OspfDbEntry()
	{
		
	}
	
	public OspfDbEntry(string deviceA, string deviceB, string interfaceType, string interfaceA, string interfaceB, string ospfA, string ospfB, int area)
	{
		// The name has ": " replaced by "_" and then leading dots trimmed, so ".Router: 1" loads
		// "RunningConfig_Router_1.cjc".
		DeviceA = RouterConfig.Load("RunningConfig_"+deviceA.Replace(": ", "_").TrimStart('.')+".cjc", false);
		DeviceB = RouterConfig.Load("RunningConfig_"+deviceB.Replace(": ", "_").TrimStart('.')+".cjc", false);
		// If either load gives null, the interfaces and processes stay null and Area stays 0.
		if(DeviceA == null || DeviceB == null)
			return;
		InterfaceA = DeviceA.getInterface(interfaceA, interfaceType);
		InterfaceB = DeviceB.getInterface(interfaceB, interfaceType);
		// The cast throws InvalidCastException if getRP returns something other than an Ospf.
		OspfA = (Ospf)DeviceA.getRP(ospfA, "ospf");
		OspfB = (Ospf)DeviceB.getRP(ospfB, "ospf");
		Area = area;
	}
	
	public OspfDbEntry(RouterConfig deviceA, RouterConfig deviceB, Interface interfaceA, Interface interfaceB, Ospf ospfA, Ospf ospfB, int area)
	{
		this.DeviceA = deviceA;
		this.DeviceB = deviceB;
		this.InterfaceA = interfaceA;
		this.InterfaceB = interfaceB;
		this.OspfA = ospfA;
		this.OspfB = ospfB;
		this.Area = area;
	}
	
	public static List<OspfDbEntry> OspfDatabase()
	{
		return OspfDatabase(new List<OspfDbEntry>());
	}
	
	private static List<OspfDbEntry> OspfDatabase(List<OspfDbEntry> OspfDb)
	{
		List<string> doneDevices = new List<string>();
		doneDevices.Add(RouterConfig.runningConfig._DeviceName);
		return null;
	}
}
