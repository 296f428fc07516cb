/*
 * Holds one simulated network device's whole configuration as a protobuf-serialized object, and
 * decides which shared instance the console is editing. Three static slots hold the local running,
 * telnet running and startup configs, and runningConfig returns the telnet one whenever
 * Console.telnetInto[0] is set, so the static validators and many instance methods act on
 * whichever device the console addresses. Construction runs the field initializers, then
 * initRouterConfig, which builds interfaces from the comma-separated port lists of
 * SimulatorInfo.CurrentSimulator(), plus VLANs, the built-in alias, a console user, an identifier
 * and a MAC. Setters and many lookups raise _runningConfigMayHaveChanged, and Save clears it after
 * ConfigManager writes the file. Routes, aliases, hostnames and NAT source lists are kept as
 * string arrays whose column positions carry meaning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using System.Net;
using ProtoBuf;
using System.Xml.Serialization;
using ClassExtensions;

//									###########################################################
//									#******************** RouterConfig.cs ********************#
//									###########################################################

[ProtoContract]
[ProtoInclude(513, typeof(PC))]
public class RouterConfig
{
    /// <summary>
    /// Unknown means no explicit type was set, which makes getNetworkDeviceType fall back to
    /// guessing from the device name.
    /// </summary>
    public enum NetworkDeviceType {Router = 1, Switch = 2, PC = 3, Unknown = 4}
	//V3.2 methods
	[ProtoMember(1, IsRequired=true) ] public bool _runningConfigMayHaveChanged;
	/// <summary>
	/// The features getter compares this against the current simulator's version, and a mismatch
	/// triggers merging in the feature list from the database.
	/// </summary>
	[ProtoMember(2, IsRequired=true) ] public string _simulatorVersion = "0";
	/// <summary>
	/// Stays Unknown unless initRouterConfig or setNetworkDeviceType stores an explicit type, and
	/// in that case the device name decides the type.
	/// </summary>
	[ProtoMember(59, IsRequired=true) ] public NetworkDeviceType _networkDeviceType = NetworkDeviceType.Unknown;
	/// <summary>
	/// Filled from SQLManager on every construction. OverwriteList makes protobuf-net replace this
	/// list with the stored one on load instead of appending to the fresh list.
	/// </summary>
	[ProtoMember(60, IsRequired=true, OverwriteList = true) ] public List<SimCommandObjectDerived> _features = SQLManager.sharedSQLManager().getAllRouterFeatures();
	
	/// <summary>
	/// The base config puts no restriction on commands and returns null. The member is virtual so
	/// derived config types can supply their own list.
	/// </summary>
	public virtual string[] onlyValidCommands{ get{return null;} }
	
	/// <summary>
	/// Reports the _Routing flag as it is stored. Nothing here derives it from the routing
	/// protocols.
	/// </summary>
	public bool isIpRoutingEnabled()
	{
		return _Routing;
	}

	/// <summary>
	/// An explicit type always wins. Otherwise the first letter of _DeviceName decides: 'p'/'P'
	/// gives PC, 's'/'S' gives Switch, and any other letter gives Router. For example "Switch: 2"
	/// gives Switch and "R1" gives Router, while a null or empty name gives Unknown.
	/// </summary>
	public NetworkDeviceType getNetworkDeviceType()
	{
		if(_networkDeviceType != NetworkDeviceType.Unknown)
			return _networkDeviceType;
		if(_DeviceName != null && _DeviceName.Length > 0)
		{
			char c = _DeviceName[0];
			if(c == 'p' || c == 'P')
				return NetworkDeviceType.PC;
			else if(c == 's' || c == 'S')
				return NetworkDeviceType.Switch;
			else
				return NetworkDeviceType.Router;
		}
		else
			return NetworkDeviceType.Unknown;
	}

	/// <summary>
	/// Unlike most setters in this class, this one does not mark the config as changed.
	/// </summary>
	public void setNetworkDeviceType(NetworkDeviceType type)
	{
		_networkDeviceType = type;
	}

	/// <summary>
	/// Builds the FastEthernet list from a comma-separated "slot/port" string. For example
	/// "0/0,0/1,1/0/c" gives two normal ports and one combo port. Items with another shape are
	/// skipped, and items whose numbers fail to parse are dropped silently by the empty catch
	/// blocks.
	/// </summary>
	public static List<Ethernet> instantiateInterfaces(NetworkDeviceType dt = NetworkDeviceType.Unknown)
	{
		List<Ethernet> theInterfaces = new List<Ethernet>();
		
		// Router ports are the default. Only the switch branch below may swap in the switch list.
		string theInterfacesListString = SimulatorInfo.CurrentSimulator().ethernetInterfaces; // Default to router interfaces
		bool hasIP = true;
		
		// A switch is recognized either from the argument or from the "Switch: " prefix of
		// Console.deviceCon, so a call with Unknown still builds switch ports while the console
		// sits on a switch. Console.deviceCon must be non-null here.
		if(dt == NetworkDeviceType.Switch || Console.deviceCon.StartsWith("Switch: "))
		{
			// Switch ports are created without IP capability, which is passed to each Ethernet
			// below.
			hasIP = false;
			// Only isIOS switches use the separate switch list. Other switches keep the router
			// list but still get hasIP false.
			if(SimulatorInfo.CurrentSimulator().isIOS) // IOS Switches have different Fast Ether intefaces
				theInterfacesListString = SimulatorInfo.CurrentSimulator().ethernetInterfacesSwitch;
		}
		
			
		// A missing list yields an empty list rather than null, so callers can iterate the result
		// directly.
		if(string.IsNullOrEmpty(theInterfacesListString))
			return new List<Ethernet>();
		
		string[] theInterfacesList = theInterfacesListString.Split(new Char[] {','});
		
	    foreach (string interfaceItem in theInterfacesList)
		{
			// For "1/2" this gives ["1","2"], that is slot 1 and port 2, and for "1/0/c" it gives
			// three parts that mark a combo port.
			string[] interfaceSlotPort = interfaceItem.Split(new Char[] {'/'});
			
			if(interfaceSlotPort.Length == 2)
			{
				// normal port
				try
				{
					// The false argument marks a normal, non-combo port, and the port carries the
					// FastEthernet connection type plus the console's device string.
					theInterfaces.Add(new Ethernet(int.Parse(interfaceSlotPort[0]), int.Parse(interfaceSlotPort[1]), false, hasIP, Topology.ConnectionTypeFastEthernet, Console.deviceCon, dt));
				}
				catch(System.Exception e)
				{
				}
			}
			else if(interfaceSlotPort.Length == 3 && interfaceSlotPort [2] == "c")
			{
				// combo port
				try
				{
					// Same as the normal port except that the combo flag is true.
					theInterfaces.Add (new Ethernet(int.Parse(interfaceSlotPort[0]), int.Parse(interfaceSlotPort[1]), true, hasIP, Topology.ConnectionTypeFastEthernet, Console.deviceCon, dt));
				}
				catch(System.Exception e)
				{
				}
			}
		}
		
		return theInterfaces;
	}

	/// <summary>
	/// Builds the GigabitEthernet list the same way as instantiateInterfaces, but the device kind
	/// picks the list. Switches get the switch list without IP, routers get the router list with
	/// IP, and any other device gets an empty list.
	/// </summary>
	public static List<Ethernet> instantiateGEInterfaces(NetworkDeviceType dt = NetworkDeviceType.Unknown)
	{
		List<Ethernet> theInterfaces = new List<Ethernet>();

		string theInterfacesListString;
		bool hasIP = true;

        if(dt == NetworkDeviceType.Switch || Console.deviceCon.StartsWith("Switch: "))
		{
			hasIP = false;
			// The switch test comes first, so a console on a switch beats a Router argument.
			theInterfacesListString = SimulatorInfo.CurrentSimulator().gigabitEthernetInterfacesSwitch; // Default to Switch SGE interfaces
		}
		else if(dt == NetworkDeviceType.Router || Console.deviceCon.StartsWith("Router: "))
		{
			hasIP = true;
			// Recognized by the argument or by the "Router: " console prefix.
			theInterfacesListString = SimulatorInfo.CurrentSimulator().gigabitEthernetInterfacesRouter; // Default to Router SGE interfaces
		}
		else
			theInterfacesListString = string.Empty;
		
		// Covers both the "neither switch nor router" case and a simulator that defines no gigabit
		// ports.
		if(string.IsNullOrEmpty(theInterfacesListString))
			return new List<Ethernet>();
		
		string[] theInterfacesList = theInterfacesListString.Split(new Char[] {','});
		
	    foreach (string interfaceItem in theInterfacesList)
		{
			string[] interfaceSlotPort = interfaceItem.Split(new Char[] {'/'});
			
			if(interfaceSlotPort.Length == 2)
			{
				// normal port
				try
				{
					// These ports carry the GigabitEthernet connection type instead of
					// FastEthernet.
					theInterfaces.Add(new Ethernet(int.Parse(interfaceSlotPort[0]), int.Parse(interfaceSlotPort[1]), false, hasIP, Topology.ConnectionTypeGigEthernet, Console.deviceCon, dt));
				}
				catch(System.Exception e)
				{
				}
			}
			else if(interfaceSlotPort.Length == 3 && interfaceSlotPort [2] == "c")
			{
				// combo port
				try
				{
					theInterfaces.Add (new Ethernet(int.Parse(interfaceSlotPort[0]), int.Parse(interfaceSlotPort[1]), true, hasIP, Topology.ConnectionTypeGigEthernet, Console.deviceCon, dt));
				}
				catch(System.Exception e)
				{
				}
			}
		}		
		return theInterfaces;
	}

	/// <summary>
	/// Builds the serial port list, but only for routers; any other device gets an empty list. This
	/// is also called from the _SerialInterfaces field initializer, so the result depends on the
	/// console prefix at construction time.
	/// </summary>
	public static List<Serial> instantiateSerialInterfaces(NetworkDeviceType dt = NetworkDeviceType.Unknown)
	{
        // Returns null rather than an empty list when no console device is selected, because
        // StartsWith below would otherwise throw.
        if (Console.deviceCon == null)
        {
            return null;
        }

		List<Serial> theInterfaces = new List<Serial>();
		
		string theInterfacesListString;
        // Recognized by the argument or by the "Router: " prefix of the console device.
        if (dt == NetworkDeviceType.Router || Console.deviceCon.StartsWith("Router: "))
			theInterfacesListString = SimulatorInfo.CurrentSimulator().serialInterfaces; // Default to Serial only interfaces
		else
			theInterfacesListString = string.Empty;		
		
		if(string.IsNullOrEmpty(theInterfacesListString))
			return new List<Serial>();
		
		string[] theInterfacesList = theInterfacesListString.Split(new Char[] {','});
		
	    foreach (string interfaceItem in theInterfacesList)
		{
			string[] interfaceSlotPort = interfaceItem.Split(new Char[] {'/'});
			
			if(interfaceSlotPort.Length == 2)
			{
				// normal port
				try
				{
					// Serial ports get a null fourth argument and true as the fifth. A parse
					// failure here is swallowed without logging.
					theInterfaces.Add (new Serial(int.Parse(interfaceSlotPort[0]), int.Parse(interfaceSlotPort[1]), false, null, true, Console.deviceCon, dt));
				}
				catch(System.Exception e)
				{
				}
			}
			else if(interfaceSlotPort.Length == 3 && interfaceSlotPort [2] == "c")
			{
				// combo port
				try
				{
					theInterfaces.Add (new Serial(int.Parse(interfaceSlotPort[0]), int.Parse(interfaceSlotPort[1]), true, null, true, Console.deviceCon, dt));
				}
				catch(Exception e)
				{
					// Only the combo branch logs its parse failure. The normal-port branch ignores
					// it.
					Console.Log(e.ToString());
				}
			}
		}
		
		return theInterfaces;
	}

	public static List<Line> instantiateLines()
	{
		List<Line> theLines = new List<Line>();
		
		theLines.Add(new ConLine(0));
		theLines.Add(new AuxLine(0));
		
		for(int i=0 ; i<=181; i++)
		{
			theLines.Add (new VtyLine(i));
		}
		
		return theLines;
	}

	/// <summary>
	/// Raises lastVty on the runningConfig singleton, which is the telnet or local config chosen by
	/// its getter, and only when the number is higher. For example with lastVty 4,
	/// enableVtyLine(15) sets it to 15 and enableVtyLine(3) changes nothing.
	/// </summary>
	public void enableVtyLine(int lineNumber)
	{
		if(lineNumber > runningConfig.lastVty)
		{
			runningConfig.lastVty = lineNumber;
			_runningConfigMayHaveChanged = true;
		}
	}

	/// <summary>
	/// Sets Console.errorMarkerLength to the last character of the port text inside the echoed
	/// command: prompt length + its index in the command + its length − 1. For example prompt
	/// "R1(config)#" (11) and "interface 0/1" with the port at index 10 and length 3 give 23. The
	/// port is then thinned and looked up in the device's list.
	/// </summary>
	public static bool validatePort(string chassisPortString)
	{
		Console.errorMarkerLength = Console.EchoedPrompt().Length + Console.Command.IndexOf(chassisPortString) + chassisPortString.Length - 1;
        chassisPortString = SimHelper.thinChasisPort(chassisPortString);
		
		string leftoverPortString;
		
		// Only the "Switch: " console prefix selects the switch list. Routers and every other
		// device check the router list.
		if(Console.deviceCon.StartsWith("Switch: "))
			leftoverPortString = SimulatorInfo.CurrentSimulator().ethernetInterfacesSwitch;
        else if (Console.deviceCon.StartsWith("Router: "))
            leftoverPortString = SimulatorInfo.CurrentSimulator().ethernetInterfaces;
		else
			leftoverPortString = SimulatorInfo.CurrentSimulator().ethernetInterfaces;
        
		// Membership is a plain substring test on the comma-separated list, and an empty thinned
		// string is rejected.
		return (!string.IsNullOrEmpty(chassisPortString) && leftoverPortString.Contains(chassisPortString));
	}

	/// <summary>
	/// Works like validatePort, but picks the list from runningConfig's device type instead of the
	/// console prefix, with a general gigabit list for PCs and unknown devices.
	/// </summary>
	public static bool validateGEPort(string chassisPortString)
	{
		Console.errorMarkerLength = Console.EchoedPrompt().Length + Console.Command.IndexOf(chassisPortString) + chassisPortString.Length - 1;
        chassisPortString = SimHelper.thinChasisPort(chassisPortString);
		
		string leftoverPortString;
		
		if(runningConfig.getNetworkDeviceType() == NetworkDeviceType.Switch)
			leftoverPortString = SimulatorInfo.CurrentSimulator().gigabitEthernetInterfacesSwitch;
		else if(runningConfig.getNetworkDeviceType() == NetworkDeviceType.Router)
			leftoverPortString = SimulatorInfo.CurrentSimulator().gigabitEthernetInterfacesRouter;
		else
			leftoverPortString = SimulatorInfo.CurrentSimulator().gigabitEthernetInterfaces;


		return (!string.IsNullOrEmpty(chassisPortString) && leftoverPortString.Contains(chassisPortString));
	}

	/// <summary>
	/// Validates "slot/port.sub" against the parent port list. When the parent is valid, it also
	/// creates the sub-interface in runningConfig._SubE unless one with the same slot, port and sub
	/// number already exists. Creation is a side effect of validation, and the return value only
	/// reflects the parent port.
	/// </summary>
	public static bool validateSubPort(string chassisPortSubString) //en s/p.sp
	{
		// The unthinned original is kept because the slot/port/sub split below needs all three
		// parts, which the thinned form used for the list lookup does not supply.
		string checkPortSubString = chassisPortSubString;
		Console.errorMarkerLength = Console.EchoedPrompt().Length + Console.Command.IndexOf(chassisPortSubString) + chassisPortSubString.Length - 1;

		chassisPortSubString = SimHelper.thinChasisPort(chassisPortSubString);
		
		string leftoverPortString;
		
		if(runningConfig.getNetworkDeviceType() == NetworkDeviceType.Switch)
			leftoverPortString = SimulatorInfo.CurrentSimulator().ethernetInterfacesSwitch;
		else if(runningConfig.getNetworkDeviceType() == NetworkDeviceType.Router)
			leftoverPortString = SimulatorInfo.CurrentSimulator().ethernetInterfaces;
		else
			leftoverPortString = SimulatorInfo.CurrentSimulator().ethernetInterfaces;
		
		char[] splitters = { '/', '.' };
		// For "0/1.5" this gives ["0","1","5"], and these are compared as text against Slot, Port
		// and SubPort.
		string[] chassisPortSubStringSplit = checkPortSubString.Split(splitters);  //split on the . between SP and SubPort
		
		if(!string.IsNullOrEmpty(chassisPortSubString) && leftoverPortString.Contains(chassisPortSubString))
		{
			bool exists = false;		//since it exists, look it up to see if we've previously created it. if we have then list it as int already created
			foreach(Ethernet tempSubE in runningConfig._SubE) // e s/p.sp
			{
				if ( tempSubE.Slot.ToString() == chassisPortSubStringSplit[0]) //if slot matches
				{
					if( tempSubE.Port.ToString() == chassisPortSubStringSplit[1]) //if port matches
					{					
						if( tempSubE.SubPort.ToString() == chassisPortSubStringSplit[2])
							exists = true;
					}
				}
			}
			
			if(!exists)
			{
				// A new sub-interface is created without the combo flag and brought up with
				// NoShutdown, so it is active as soon as it exists.
				Ethernet newe = new Ethernet(int.Parse(chassisPortSubStringSplit[0]),  int.Parse(chassisPortSubStringSplit[1]), false); //add port,create default interface
				newe.SubPort = uint.Parse(chassisPortSubStringSplit[2]);
				newe.NoShutdown();
				runningConfig._SubE.Add(newe);
			}
		}
		
		// Repeats the parent-port test, so the result is true for both a new and an existing
		// sub-interface.
		return (!string.IsNullOrEmpty(chassisPortSubString) && leftoverPortString.Contains(chassisPortSubString));
    }

	/// <summary>
	/// Only routers have serial ports; for other devices the empty list makes every port invalid.
	/// </summary>
	public static bool validateSerialPort(string chassisPortString)
	{
		Console.errorMarkerLength = Console.EchoedPrompt().Length + Console.Command.IndexOf(chassisPortString) + chassisPortString.Length - 1;
		chassisPortString = SimHelper.thinChasisPort(chassisPortString);
		
		string leftoverPortString;
		if(runningConfig.getNetworkDeviceType() == NetworkDeviceType.Router)
			leftoverPortString = SimulatorInfo.CurrentSimulator().serialInterfaces;
		else
			leftoverPortString = string.Empty;
		

		return (!string.IsNullOrEmpty(chassisPortString) && leftoverPortString.Contains(chassisPortString));
	}
	
	/// <summary>
	/// Validates a serial "slot/port.sub" and enters serial sub-interface mode. It returns false at
	/// once on non-routers. When the parent port exists but is not FRAME-RELAY, it prints an error,
	/// switches to global mode and returns true without creating anything. Otherwise it reuses or
	/// creates the sub-interface and sets Console.Mode and Console.IntNum.
	/// </summary>
	public static bool validateSerialSubPort(string chassisPortSubString) //en s/p.sp
	{
		string checkPortSubString = chassisPortSubString;
		Console.errorMarkerLength = Console.EchoedPrompt().Length + Console.Command.IndexOf(chassisPortSubString) + chassisPortSubString.Length - 1;
		
		string leftoverPortString;
		
		// The thinned form is used for the list check and the parent lookup, and the raw form is
		// used for the three-part split and Console.IntNum.
		string chassisPortSubStringthin = SimHelper.thinChasisPort(chassisPortSubString);

		
		if(runningConfig.getNetworkDeviceType() == NetworkDeviceType.Router)
			leftoverPortString = SimulatorInfo.CurrentSimulator().serialInterfaces;
		else
			return false;
		
		char[] splitters = { '/', '.' };
		string[] chassisPortSubStringSplit = checkPortSubString.Split(splitters);  //split on the . between SP and SubPort
		
		if(!string.IsNullOrEmpty(chassisPortSubStringthin) && leftoverPortString.Contains(chassisPortSubStringthin))
		{
			// getS accepts the thinned text and pulls out the port number when it contains '/'. It
			// returns null when that port index is out of range.
			Serial serialInt = runningConfig.getS(chassisPortSubStringthin);
			
			
			// A null parent skips this check, so a sub-interface can still be created when the
			// parent lookup fails.
			if(serialInt!=null && serialInt.Encapsulation!="FRAME-RELAY")
			{
				Console.print("%Unable to create frame-relay subinterface\n");
				Console.Mode = "global";
				return true;
			}
			
			bool exists = false;		//since it exists, look it up to see if we've previously created it. if we have then list it as int already created
			foreach(Serial tempSubS in runningConfig._SubS) // e s/p.sp
			{

				if(tempSubS.Slot.ToString() == chassisPortSubStringSplit[0])        //if slot matches
				{				
                	if( tempSubS.Port.ToString() == chassisPortSubStringSplit[1])      //if port matches
					{					
						if( tempSubS.SubPort.ToString() == chassisPortSubStringSplit[2])       
						{
							// Mode and IntNum are set for each match. The loop does not break, so
							// a later duplicate would set the same values again.
							Console.Mode = "serial-subint";
							Console.IntNum = chassisPortSubString;
							exists = true;                                              //if all three match, the subint exists
						}
					}
				}
			}
			
			if(!exists)                                                                     //only create subint if it doesnt already exist
			{
				// A new sub-interface defaults to FRAME-RELAY encapsulation and is brought up
				// immediately, and the console then enters its configuration mode.
				Serial newS =new Serial( int.Parse(chassisPortSubStringSplit[0]),  int.Parse(chassisPortSubStringSplit[1]), false);     //make a new subint
				newS.SubPort = int.Parse(chassisPortSubStringSplit[2]);
				newS.Encapsulation = "FRAME-RELAY";
				newS.NoShutdown();
				runningConfig._SubS.Add(newS);
				Console.Mode = "serial-subint";
				Console.IntNum = chassisPortSubString;
			}
		}
		
		// Returns true on the creation and reuse paths, the same as the parent-port test.
		return (!string.IsNullOrEmpty(chassisPortSubStringthin) && leftoverPortString.Contains(chassisPortSubStringthin));
	}

	/// <summary>
	/// Shared by both constructors and by Reset through them. The steps are ordered because the
	/// device type must be stored before getNetworkDeviceType is asked about the name, and
	/// _DeviceName must be set before the identifier and the MAC code are derived from it.
	/// </summary>
	public void initRouterConfig(string routerName = null, NetworkDeviceType devType = NetworkDeviceType.Unknown)
	{		
		setNetworkDeviceType(devType);
		// With no name, _DeviceName keeps its empty default, so the parameterless constructor
		// yields an Unknown device with an empty name and MAC code "0".
		if(routerName != null)
		{
			_DeviceName = routerName;
			// Switches get the prompt name "Switch", replacing the field default.
			if(getNetworkDeviceType() == NetworkDeviceType.Switch)
			   Switchname = "Switch";
		}

		Vlan v1 = new Vlan(1);
		_Vlans.Add(v1); //add vlan1 to every new config, the default vlan, which cannot be deleted
		
		// Seeds the built-in first alias entry. getAlias skips the first entry when printing, and
		// AddAlias and RemoveAlias refuse to touch the name "alias".
		Alias.Add(new string[2]{"alias","show cli alias"});
		
		Line l = new Line(0, "con");
		User tempUser = new User(l,string.Empty,Console.device);
		l = new Line();	//create a blank default line for the rest of the lines
		
        // Assigned through the properties, which also mark the config as changed.
        E = instantiateInterfaces(devType);
        GE = instantiateGEInterfaces(devType);
		ConnectedUsers = new List<User>
		{
			tempUser
		};

		// Built from the name plus the current clock ticks, so two configs created at different
		// moments get different identifiers even when they share a name.
		_uniquIdentifier = "id_"+_DeviceName+"_"+DateTime.Now.Ticks.ToString();
				               
		if(SimulatorInfo.CurrentSimulator().isIOS)
		{
			// addVlan ignores index 1, which was added above, so this leaves VLANs 1 through 1005.
			// Each call re-sorts the list.
			for(int index = 1; index <= 1005; index++)
				addVlan(index);
			// Of the 1005 VLANs, only 1 and 1002–1005 are marked as logically existing, and only
			// 1002–1005 get names.
			getVlan(1).logicalExists = true;
			getVlan(1002).logicalExists = true;
			getVlan(1003).logicalExists = true;
			getVlan(1004).logicalExists = true;
			getVlan(1005).logicalExists = true;
			
			getVlan(1002).Name = "fddi-default";
			getVlan(1003).Name = "token-ring-default";
			getVlan(1004).Name = "fddinet-default";
			getVlan(1005).Name = "trnet-default";
			
			// On isIOS switches every FastEthernet and GigabitEthernet port starts in switchport
			// mode.
			if(getNetworkDeviceType() == NetworkDeviceType.Switch)
			{
				foreach(Ethernet ne in E)
					ne.Switchport = true;
				foreach(Ethernet ge in GE)
					ge.Switchport = true;
				// Creates port-channels with indices 1 to 48.
				for(int pcIndex = 1; pcIndex<= 48; pcIndex++)
					PortChannels.Add(new PortChannel(pcIndex));

			}
		}


		// Turns the device's position in Topology.devices into one character: 0–9 stay digits and
		// 10–15 become A–F. A name that is not found, or an index of 16 or more, keeps "0". For
		// example index 11 gives "B" and a MAC of "00DB:00DB:A18C".
		string deviceCode = "0";
		for(int i=0; i<Topology.devices.Count; i++)
		{
			if(Topology.devices[i] == _DeviceName)
			{
				if(i<10)
					deviceCode = i.ToString();
				if(i == 10)
					deviceCode = "A";
				if(i == 11)
					deviceCode = "B";
				if(i == 12)
					deviceCode = "C";
				if(i == 13)
					deviceCode = "D";
				if(i == 14)
					deviceCode = "E";
				if(i == 15)
					deviceCode = "F";
				break;
			}
		}
		_Mac = "00D"+deviceCode+":00DB:A18C";		

		// A freshly built config counts as unsaved.
		_runningConfigMayHaveChanged = true;

    }


//									#***********************************************#
//									#****************** Singletons *******************#
//									#***********************************************#

	public static bool hasContructedConfig()
	{
		// Looks only at the local slot, so a loaded telnet config alone does not count.
		return !(_runningConfig == null);
	}
	
	/// <summary>
	/// The three shared configs. Each static accessor below chooses among them, and SetConfig and
	/// Reset swap them by reference identity.
	/// </summary>
	static RouterConfig _runningConfig;
	static RouterConfig _telnetRunningConfig;
	static RouterConfig _startUpConfig;

	/// <summary>
	/// Always returns the local slot, creating a default config on first use, and ignores any
	/// telnet target.
	/// </summary>
	public static RouterConfig forcedRunningConfig
	{
		get {
			if(_runningConfig == null)
				_runningConfig = new RouterConfig();
			return _runningConfig;
		}
		set{ _runningConfig = value;}
	}

	/// <summary>
	/// Any non-empty telnet target redirects reads to the telnet config. The setter always writes
	/// the local slot, even while telnet is active.
	/// </summary>
	public static RouterConfig runningConfig 
	{
		//Apparently, the setters are required as well..

		get {
			if(!string.IsNullOrEmpty (Console.telnetInto[0]))
			{
				return telnetRunningConfig;
			}
			else
			{
				return forcedRunningConfig;
			}
		}
		set{
				forcedRunningConfig = value;
		}
	}
	
	/// <summary>
	/// Also true after telnet has ended, as long as a telnet config is still cached in its slot.
	/// </summary>
	public static bool hasTelnetRunning()
	{
		if(!string.IsNullOrEmpty (Console.telnetInto[0]))
			return true;

		if(_telnetRunningConfig != null)
			return true;
		return false;
	}
	
	/// <summary>
	/// Loads the telnet target's running-config file on first access and caches it. The cache is
	/// not keyed by target, so it is returned until the slot is reassigned. When loading yields
	/// null, reads fall back to the local config.
	/// </summary>
	public static RouterConfig telnetRunningConfig 
	{
		//Apparently, the setters are required as well..
		
		get {
			if(!string.IsNullOrEmpty (Console.telnetInto[0]) && _telnetRunningConfig == null)
			{
				// For example the target "Router: 2" gives "RunningConfig_Router_2.cjc".
				string defaultRunTelnet = "RunningConfig_"+Console.telnetInto[0].Replace(": ","_")+ ".cjc";
				_telnetRunningConfig  = Load(defaultRunTelnet, false);
			}
			
			if(_telnetRunningConfig != null)
				return _telnetRunningConfig;
			else
				return forcedRunningConfig;
		}
		set{ _telnetRunningConfig = value;}
	}

	// Determines whether startup config exists and instantiates it if so
	public static RouterConfig startupConfig 
	{		
		// Reloads from disk on every read whenever the console device's startup file exists,
		// replacing the cached slot. It returns null when there is no file and leaves the slot as
		// it was.
		get 
		{ 
			if(hasStartupConfig())
			{
				_startUpConfig = Load (_DefaultPath);
				return _startUpConfig; 
			}
			return null;
		}
		set{ _startUpConfig = value;}
	}
		
	/// <summary>
	/// Replaces whichever static slot holds this instance. Callers must fetch the config again
	/// through the static accessors, because this object stays as it was apart from its changed
	/// flag.
	/// </summary>
	public void Reset()
	{
		SetConfig(new RouterConfig());
		_runningConfigMayHaveChanged = true;
	}

	/// <summary>
	/// Passes the name and type on, but SetConfig rebuilds the running slot from this instance's
	/// own _DeviceName and type.
	/// </summary>
	public void Reset(string DeviceName, RouterConfig.NetworkDeviceType dt)
	{
		SetConfig(new RouterConfig(DeviceName, dt));
		_runningConfigMayHaveChanged = true;
	}
	
	/// <summary>
	/// Field initializers such as the feature list, Switchname, Mgmt0, serial ports and lines run
	/// before initRouterConfig executes here.
	/// </summary>
	public RouterConfig()
	{
		initRouterConfig();
	}
	
	public RouterConfig(string DeviceName, NetworkDeviceType devType)
	{
		initRouterConfig(DeviceName, devType);
	}
	
	// Used for reset
	public void SetConfig(RouterConfig n)
	{
		if(this == _runningConfig)
			_runningConfig = new RouterConfig(_DeviceName, getNetworkDeviceType());
		else if (this == _startUpConfig)
			_startUpConfig = new RouterConfig();
		else if (this == _telnetRunningConfig)
			_telnetRunningConfig = new RouterConfig();
		else
			Commands.OutputError("RouterConfig.SetConfig()", "Missing pointer..");

		_runningConfigMayHaveChanged = true;
	}
	
	
	
	// 		#########################################	
	// 		# globals and methods involving clocks  #						
	// 		#########################################	


	[ProtoMember(57, IsRequired=true) ] public bool _FrameRelaySwitching = false;
	/// <summary>
	/// Serialized under tag 61 in addition to the backing field's own tag 27. The setter marks the
	/// config as changed.
	/// </summary>
	[ProtoMember(61, IsRequired=true) ] public TimeSpan TimeOffset
	{
		get{ return _timeOffset;}
		set{ 
			_timeOffset = value; 
			_runningConfigMayHaveChanged = true;
		}
	}
	
	/// <summary>
	/// Only the backing field _saveTime is serialized. This property just adds change tracking.
	/// </summary>
	public DateTime SaveTime
	{
		get{ return _saveTime;}
		set{ 
			_saveTime = value; 
			_runningConfigMayHaveChanged = true;
		}
	}
	
	/// <summary>
	/// Stores the gap between the parsed date and the real clock, so the simulated clock then
	/// advances in real time from that value. For example, setting 10:00 when the real clock reads
	/// 09:30 stores +30 minutes, and at 09:45 CurrentTime shows 10:15. The method returns true.
	/// </summary>
	public bool setDateTime(string dateString)
	{
		DateTime myDate = SimHelper.parseDate(dateString);
		_timeOffset = myDate - DateTime.Now;
		_runningConfigMayHaveChanged = true;
		return true;
   	}
	
	/// <summary>
	/// Every simulated timestamp, including route times and save times, comes from this
	/// real-clock-plus-offset sum.
	/// </summary>
	public DateTime CurrentTime()
	{
		return DateTime.Now + _timeOffset;
	}
	
	public DateTime Now()
	{
		return CurrentTime();
	}

	// 		#########################################	
	// 		# globals and methods involving users   #						
	// 		#########################################	
	[ProtoMember(6, IsRequired=true) ] public string _Switchname = SimulatorInfo.CurrentSimulator().isIOS ? "Router" : "switch";
	/// <summary>
	/// Configured user/password entries. The Users property marks the config as changed even on
	/// reads.
	/// </summary>
	[ProtoMember(7, IsRequired=true, OverwriteList = true) ] public List<UserPass> _Users = new List<UserPass>();
	[ProtoMember(9, IsRequired=true) ] public string _EnablePassword = string.Empty;
	[ProtoMember(10, IsRequired=true) ] public bool _SecurePass = false;
	/// <summary>
	/// Sessions attached to the device. initRouterConfig replaces this list with one holding the
	/// console user.
	/// </summary>
	[ProtoMember(47, IsRequired=true, OverwriteList = true) ] public List<User> _ConnectedUsers = new List<User>();
	
	/// <summary>
	/// The prompt name. Its initial value depends on isIOS and is overridden for switches in
	/// initRouterConfig.
	/// </summary>
	public string Switchname
	{
		get { return _Switchname;}
		set {
			_Switchname = value;
			_runningConfigMayHaveChanged = true;
		}
	}
	
	/// <summary>
	/// The getter also raises the changed flag, so edits made through the returned list count as
	/// changes.
	/// </summary>
	public List<UserPass> Users
	{
		get { _runningConfigMayHaveChanged = true; return _Users;}
		set {
			_Users = value;
			_runningConfigMayHaveChanged = true;
		}
	}

	public bool SecurePass
	{
		get { return _SecurePass;}
		set {
			_SecurePass = value;
			_runningConfigMayHaveChanged = true;
		}
	}
	
	/// <summary>
	/// Produces the running-config line only when strength checking is off. When it is on, the
	/// output is empty.
	/// </summary>
	public string getSecurePass()
	{
		if(!_SecurePass)
			return "no password strength-check\n";
		
		return string.Empty;
	}

	// 		#########################################	
	// 		# globals and methods involving SNMP	#						
	// 		#########################################	
	[ProtoMember(11, IsRequired=true) ] public string _SnmpR = string.Empty;
	/// <summary>
	/// Write community string, changed with tracking through SnmpRW.
	/// </summary>
	[ProtoMember(12, IsRequired=true) ] public string _SnmpRW = string.Empty;
	/// <summary>
	/// Each entry is a nine-word NAT command "ip nat inside source list N pool NAME [overload]",
	/// and index 5 holds the list number that the source-list methods match on.
	/// </summary>
	[ProtoMember(53, IsRequired=true, OverwriteList = true) ] public List<ClassExtensions.StringArray> _SourceLists = new List<ClassExtensions.StringArray>();

   /// <summary>
   /// Read community string, with change tracking on set.
   /// </summary>
   public string SnmpR
	{
		get { return _SnmpR;}
		set {
			_SnmpR = value;
			_runningConfigMayHaveChanged = true;
		}
	}
	
	public string SnmpRW
	{
		get { return _SnmpRW;}
		set {
			_SnmpRW = value;
			_runningConfigMayHaveChanged = true;
		}
	}

	// 		#########################################	
	// 		# globals and methods involving mgmt 	#						
	// 		#########################################	
    [ProtoMember(45, IsRequired = true)]
    public Ethernet _Mgmt0 = SimulatorInfo.CurrentSimulator().isIOS ? null : new Ethernet(0);
	/// <summary>
	/// Null on isIOS simulators, so callers must expect a missing management port there.
	/// </summary>
	public Ethernet Mgmt0
	{
		get { return _Mgmt0;}
		set {
			_Mgmt0 = value;
			_runningConfigMayHaveChanged = true;
		}
	}
	
	// 		#########################################	
	// 		# globals and methods involving COPP	#						
	// 		#########################################	
	
	[ProtoMember(13, IsRequired=true) ] public bool _Vrf = true;
	
	/// <summary>
	/// Control-plane policy name, starting as "strict".
	/// </summary>
	[ProtoMember(21, IsRequired=true) ] public string _Copp = "strict";
	
	public string Copp
	{
		get { return _Copp;}
		set {
			_Copp = value;
			_runningConfigMayHaveChanged = true;
		}
	}

	// 		#########################################	
	// 		# globals and methods involving Nat	PAT	#						
	// 		#########################################	
	[ProtoMember(52, IsRequired=true, OverwriteList = true) ] public List<Nat> _Nat = new List<Nat>();
	
	
	// 		#########################################	
	// 		# globals and methods involving routes	#						
	// 		#########################################	
	[ProtoMember(16, IsRequired=true) ] public bool _Telnet = true;
	/// <summary>
	/// SSH service flags and RSA key size, each with a tracked property below.
	/// </summary>
	[ProtoMember(17, IsRequired=true) ] public bool _Ssh = true;
	[ProtoMember(18, IsRequired=true) ] public bool _SshDsa = false;
	[ProtoMember(19, IsRequired=true) ] public bool _SshRsa = true;
	[ProtoMember(20, IsRequired=true) ] public int _SshRsaBits = 1024;
    /// <summary>
    /// Null until set, in which case getDefaultGatewayString prints nothing.
    /// </summary>
    [ProtoMember(14, IsRequired = true)]
    public IPAddress _DefaultGateway;
    [ProtoMember(15, IsRequired = true)]
    public IPAddress _DefaultNetwork;
    [ProtoMember(22, IsRequired = true)]
    public IPAddress _NtpIp;
	/// <summary>
	/// Fibre Channel and zoning flags and the trunk value, exposed through tracked properties
	/// below.
	/// </summary>
	[ProtoMember(23, IsRequired=true) ] public bool _FCSwitch = false;
	[ProtoMember(24, IsRequired=true) ] public int _FCTrunk = 1;
    [ProtoMember(25, IsRequired=true) ] public bool _ZonePolicy = false;
    [ProtoMember(26, IsRequired=true) ] public bool _FullZone = false;
	
	/// <summary>
	/// The offset is measured at construction, so a fresh device's clock reads 2000-01-01 00:00 at
	/// the moment it is built and runs forward from there.
	/// </summary>
	[ProtoMember(27, IsRequired=true) ] public TimeSpan _timeOffset = 
        (new DateTime(2000, 1, 1, 0, 0, 0) - DateTime.Now);
	/// <summary>
	/// Updated from the simulated clock by Save.
	/// </summary>
	[ProtoMember(28, IsRequired=true) ] public DateTime _saveTime = new DateTime(2000,1,1,0,0,0);
	
	/// <summary>
	/// Each row is [network, interface or empty, next hop or port, time added]. containsRoute
	/// matches only the first three columns, so the time never affects lookups.
	/// </summary>
	[ProtoMember(29, IsRequired=true, OverwriteList = true) ] public List<ClassExtensions.StringArray> _Routes = new List<ClassExtensions.StringArray>();
	/// <summary>
	/// Each row is [uppercased IPv6 prefix, interface type, interface number], as written by
	/// addRoute6.
	/// </summary>
	[ProtoMember(30, IsRequired=true, OverwriteList = true) ] public List<ClassExtensions.StringArray> _Routes6 = new List<ClassExtensions.StringArray>();
    [ProtoMember(31, IsRequired = true, OverwriteList = true)]
    public List<ClassExtensions.StringArray> _Alias = new List<ClassExtensions.StringArray>();
	
	/// <summary>
	/// Main FastEthernet ports. getE indexes this list by position, so its order matters.
	/// </summary>
	[ProtoMember(32, IsRequired=true, OverwriteList = true) ] public List<Ethernet> _E = new List<Ethernet>();
	/// <summary>
	/// Ethernet sub-interfaces, created by validateSubPort and matched by slot, port and sub
	/// number.
	/// </summary>
	[ProtoMember(33, IsRequired=true, OverwriteList = true) ] public List<Ethernet> _SubE = new List<Ethernet>();
	/// <summary>
	/// GigabitEthernet ports, indexed by position in getGE.
	/// </summary>
	[ProtoMember(34, IsRequired=true, OverwriteList = true) ] public List<Ethernet> _GE = new List<Ethernet>();
    [ProtoMember(35, IsRequired = true, OverwriteList = true)]
    public List<Serial> _SerialInterfaces = SimulatorInfo.CurrentSimulator().isIOS ? instantiateSerialInterfaces(NetworkDeviceType.Unknown) : new List<Serial>();
	/// <summary>
	/// Serial sub-interfaces, created by validateSerialSubPort.
	/// </summary>
	[ProtoMember(36, IsRequired=true, OverwriteList = true) ] public List<Serial> _SubS = new List<Serial>();
    [ProtoMember(37, IsRequired = true, OverwriteList = true)]
    public List<Line> _Lines = SimulatorInfo.CurrentSimulator().isIOS ? instantiateLines() : new List<Line>();
	
    /// <summary>
    /// Set in initRouterConfig from the device's position in Topology.devices.
    /// </summary>
    [ProtoMember(55, IsRequired = true)]
    public string _Mac = string.Empty;
	
	/// <summary>
	/// Mixed list of routing protocol instances of several subclasses, filtered by type in the
	/// lookups.
	/// </summary>
	[ProtoMember(38, IsRequired=true, OverwriteList = true) ] public List<Router> _RoutingProtocols = new List<Router>();
	
	/// <summary>
	/// Kept ordered by vlanCompare, because addVlan re-sorts after each insert.
	/// </summary>
	[ProtoMember(39, IsRequired=true, OverwriteList = true) ] public List<Vlan> _Vlans = new List<Vlan>();
	
	/// <summary>
	/// Kept ordered by aclCompare, because addAcl re-sorts after each call.
	/// </summary>
	[ProtoMember(40, IsRequired=true, OverwriteList = true) ] public List<AccessList> _Acls = new List<AccessList>();
	[ProtoMember(49, IsRequired=true) ] public bool _DomainLookup = true;
	[ProtoMember(41, IsRequired=true) ] public bool _Blinking = false;
	[ProtoMember(42, IsRequired = true)]
    public int _CdpTimer = 60;
	[ProtoMember(43, IsRequired=true) ] public int _CdpHoldtime = 180;
	[ProtoMember(44, IsRequired=true) ] public bool _CdpV2ad = true;
	/// <summary>
	/// Each row is [hostname, IP text], appended by AddHostname.
	/// </summary>
	[ProtoMember(46, IsRequired=true, OverwriteList = true) ] public List<ClassExtensions.StringArray> _Hostnames = new List<ClassExtensions.StringArray>();
	/// <summary>
	/// Highest enabled VTY line, raised by enableVtyLine.
	/// </summary>
	[ProtoMember(48, IsRequired=true) ] public int lastVty = 4;
	
	/// <summary>
	/// Read by isIpRoutingEnabled.
	/// </summary>
	[ProtoMember(51, IsRequired=true) ] public bool _Routing = false;
	/// <summary>
	/// Required before ospfv3 or eigrpv6 instances can be created in addRoutingProtocol.
	/// </summary>
	[ProtoMember(54, IsRequired=true) ] public bool _IPv6UnicastRouting = false;
	/// <summary>
	/// Filled with indices 1–48 on isIOS switches during initRouterConfig.
	/// </summary>
	[ProtoMember(56, IsRequired=true, OverwriteList = true) ] public List<PortChannel> _PortChannels = new List<PortChannel>();
	/// <summary>
	/// Kept sorted by Index when enterTunnel adds one.
	/// </summary>
	[ProtoMember(58, IsRequired=true, OverwriteList = true) ] public List<Tunnel> _Tunnels = new List<Tunnel>();

	public IPAddress DefaultGateway
	{
		get { return _DefaultGateway;}
		set {
			_DefaultGateway = value;
			_runningConfigMayHaveChanged = true;
		}
	}
	
	public string getDefaultGatewayString()
	{
		if(_DefaultGateway != null)
			return "\tip route 0.0.0.0/0 " + _DefaultGateway + "\n";
		
		return string.Empty;
	}
	
	public IPAddress DefaultNetwork
	{
		get { return _DefaultNetwork;}
		set {
			_DefaultNetwork = value;
			_runningConfigMayHaveChanged = true;
		}
	}
	
	/// <summary>
	/// Text that does not parse leaves the old value untouched and returns false.
	/// </summary>
	public bool setDefaultNetwork(string ip)
	{
		IPAddress parsedIp;
		if(IPAddress.TryParse(ip, out parsedIp))
		{
			_DefaultNetwork = parsedIp;
			_runningConfigMayHaveChanged = true;
			return true;
		}
		return false;
	}
	
	public bool Telnet
	{
		get { return _Telnet;}
		set {
			_Telnet = value;
			_runningConfigMayHaveChanged = true;
		}
	}
	
	public bool Ssh
	{
		get { return _Ssh;}
		set {
			_Ssh = value;
			_runningConfigMayHaveChanged = true;
		}
	}
	
	public bool SshDsa
	{
		get { return _SshDsa;}
		set {
			_SshDsa = value;
			_runningConfigMayHaveChanged = true;
		}
	}
	
	public bool SshRsa
	{
		get { return _SshRsa;}
		set {
			_SshRsa = value;
			_runningConfigMayHaveChanged = true;
		}
	}
	
	public int SshRsaBits
	{
		get { return _SshRsaBits;}
		set {
			_SshRsaBits = value;
			_runningConfigMayHaveChanged = true;
		}
	}
	
	public IPAddress NtpIp
	{
		get { return _NtpIp;}
		set {
			_NtpIp = value;
			_runningConfigMayHaveChanged = true;
		}
	}
	
	public bool FCSwitch
	{
		get { return _FCSwitch;}
		set {
			_FCSwitch = value;
			_runningConfigMayHaveChanged = true;
		}
	}
	
	public int FCTrunk
	{
		get { return _FCTrunk;}
		set {
			_FCTrunk = value;
			_runningConfigMayHaveChanged = true;
		}
	}
	
	public bool ZonePolicy
	{
		get { return _ZonePolicy;}
		set {
			_ZonePolicy = value;
			_runningConfigMayHaveChanged = true;
		}
	}
	
	public bool FullZone
	{
		get { return _FullZone;}
		set {
			_FullZone = value;
			_runningConfigMayHaveChanged = true;
		}
	}
	
	public int CdpTimer
	{
		get { return _CdpTimer;}
		set {
			_CdpTimer = value;
			_runningConfigMayHaveChanged = true;
		}
	}
	
	public int CdpHoldtime
	{
		get { return _CdpHoldtime;}
		set {
			_CdpHoldtime = value;
			_runningConfigMayHaveChanged = true;
		}
	}
	
	public bool CdpV2ad
	{
		get { return _CdpV2ad;}
		set {
			_CdpV2ad = value;
			_runningConfigMayHaveChanged = true;
		}
	}

    //V3 methods
    //Return the running interface which has the given IP
    public Interface getInterfaceFromIP(IPAddress ip, bool isSubnet = false)
    {
        foreach(Ethernet nextE in E)
        {
            if(!nextE.Shut && !nextE.Switchport && nextE.Ip != null && (nextE.Ip.ToString() == ip.ToString() || 
                (isSubnet && Interface.isIPAddressWithinSubnet(ip, nextE.Ip, SimHelper.ConvertIPToSlashInt(nextE.Subnet)))))
                return nextE;
        }

        foreach (Ethernet nextE in GE)
        {
            if (!nextE.Shut && !nextE.Switchport && nextE.Ip != null && (nextE.Ip.ToString() == ip.ToString() ||
                (isSubnet && Interface.isIPAddressWithinSubnet(ip, nextE.Ip, SimHelper.ConvertIPToSlashInt(nextE.Subnet)))))
                return nextE;
        }

        foreach (Serial nextS in Serial)
        {
            if (!nextS.Shut && nextS.Ip != null && (nextS.Ip.ToString() == ip.ToString() ||
                (isSubnet && Interface.isIPAddressWithinSubnet(ip, nextS.Ip, SimHelper.ConvertIPToSlashInt(nextS.Subnet)))))
                return nextS;
        }

        return null;
    }
    
    public List<Interface> getAllInterfaces()
	{
		return getAllInterfaces(false);	
	}

	/// <summary>
	/// Lists physical ports in a fixed order: FastEthernet, GigabitEthernet, then serial. With
	/// includeVirtualInterfaces, each parent is followed by its sub-interfaces and tunnels come
	/// last. The backing lists are sorted in place by Port, which also changes the positions that
	/// getE and getGE index into.
	/// </summary>
	public List<Interface> getAllInterfaces(bool includeVirtualInterfaces)
	{
		List<Interface> allInterfaces = new List<Interface>();

		if(_SubE != null)
		{
			// Sub-interfaces are ordered by sub number so they list in order under each parent.
			if(_SubE.Count > 0)
				_SubE.Sort(delegate(Ethernet se1, Ethernet se2){ return se1.SubPort.CompareTo(se2.SubPort);});
		}

		if(_E != null)
		{
			_E.Sort (delegate(Ethernet e1, Ethernet e2){ return e1.Port.CompareTo(e2.Port);});
            foreach (Ethernet e in _E)
            {
                allInterfaces.Add(e);

                if (includeVirtualInterfaces)
                {
                    if (_SubE != null)
                    {
                        if (_SubE.Count > 0)
                        {
                            foreach (Ethernet se in _SubE)
                            {
                                // A sub-interface belongs to a parent when slot and port both
                                // match, so each sub-interface appears after exactly the parents
                                // with that pair.
                                if (se.Slot == e.Slot && se.Port == e.Port)
                                {
                                    allInterfaces.Add(se);
                                }
                            }
                        }
                    }
                }
            }
		}
		
		if(_GE != null)
		{
			_GE.Sort (delegate(Ethernet ge1, Ethernet ge2){ return ge1.Port.CompareTo(ge2.Port);});
			allInterfaces.AddRange(_GE);
		}
		if(_SubS != null)
		{
			if(_SubS.Count > 0)
				_SubS.Sort(delegate(Serial s1, Serial s2){ return s1.Port.CompareTo(s2.Port);});
		}
		if(_SerialInterfaces != null)
		{
			_SerialInterfaces.Sort (delegate(Serial s1, Serial s2){ return s1.Port.CompareTo(s2.Port);});
            foreach(Serial si in _SerialInterfaces)
            {
                allInterfaces.Add(si);

                if (includeVirtualInterfaces)
                {
                    if (_SubS != null)
                    {
                        if (_SubS.Count > 0)
                        {
                            foreach (Serial ssi in _SubS)
                            {
                                if (ssi.Slot == si.Slot && ssi.Port == si.Port)
                                {
                                    allInterfaces.Add(ssi);
                                }
                            }
                        }
                    }
                }
            }
		}

		if(includeVirtualInterfaces)
		{
			if(_Tunnels != null)
			{
				if(_Tunnels.Count > 0)
					_Tunnels.Sort(delegate(Tunnel t1, Tunnel t2){ return t1.Port.CompareTo(t2.Port); });
				allInterfaces.AddRange(_Tunnels);
			}
		}

		return allInterfaces;
	}
	
	/// <summary>
	/// Virtual so derived config types can supply their own FastEthernet list. The setter marks the
	/// config as changed.
	/// </summary>
	public virtual List<Ethernet> E
	{
		get { return _E;}
		set {
			_E = value;
			_runningConfigMayHaveChanged = true;
		}
	}
	
	public List<Ethernet> GE
	{
		get { return _GE;}
		set {
			_GE = value;
			_runningConfigMayHaveChanged = true;
		}
	}
	
	public List<Serial> Serial
	{
        get { return _SerialInterfaces; }
        set
        {
            _SerialInterfaces = value;
            _runningConfigMayHaveChanged = true;
        }
	}

	/// <summary>
	/// A read-only list of physical ports only, without sub-interfaces or tunnels. It sorts the
	/// backing lists in place by Port, the same way getAllInterfaces does.
	/// </summary>
	public List<Interface> Interfaces
	{
		get { 
			List<Interface> theInterfaces = new List<Interface>();
			if(_E != null)
			{
				_E.Sort (delegate(Ethernet e1, Ethernet e2){ return e1.Port.CompareTo(e2.Port);});
				theInterfaces.AddRange(_E);
			}
			if(_GE != null)
			{
				_GE.Sort (delegate(Ethernet ge1, Ethernet ge2){ return ge1.Port.CompareTo(ge2.Port);});
				theInterfaces.AddRange(_GE);
			}
			if(_SerialInterfaces != null)
			{
				_SerialInterfaces.Sort (delegate(Serial s1, Serial s2){ return s1.Port.CompareTo(s2.Port);});
				theInterfaces.AddRange(_SerialInterfaces);
			}
			return theInterfaces;
			
		}
	}
	
	public List<PortChannel> PortChannels
	{
		get { return _PortChannels;}
		set {
			_PortChannels = value;
			_runningConfigMayHaveChanged = true;
		}
	}

	/// <summary>
	/// Looks up a port by list position. On NX-OS, or when the device name starts with "Switch: ",
	/// numbering is 1-based, so getE(1) returns _E[0]. An out-of-range index returns null. Reads
	/// raise the changed flag, and the owning device name is filled in when missing.
	/// </summary>
	public virtual Ethernet getE(int port)
	{
		if(SimulatorInfo.CurrentSimulator().isNXOS || _DeviceName.StartsWith("Switch: "))
			port--;
		
		if(port>=0 && port < _E.Count)
		{
			Ethernet E = _E[port];
			_runningConfigMayHaveChanged = true;
			if(E.parentDeviceName == null)
				E.parentDeviceName = _DeviceName;
			return E;
		}
		return null;
	}
	
	/// <summary>
	/// Takes "slot/port.sub", turns the dot into a slash and compares the three parts as text. For
	/// example "0/1.5" matches Slot 0, Port 1, SubPort 5. The input needs all three parts once any
	/// sub-interface exists, or the indexing throws.
	/// </summary>
	public Ethernet getSubE(string slotPortSub)
	{
		foreach(Ethernet ethernetInt in _SubE) // e s/p.sp
		{
			string[] portSubStringSplit = slotPortSub.Replace('.','/').Split(new Char[] {'/'});
			
			if(ethernetInt.Slot.ToString() == portSubStringSplit[0])        //if slot matches
			{				
               	if(ethernetInt.Port.ToString() == portSubStringSplit[1])      //if port matches
				{					
					if(ethernetInt.SubPort.ToString() == portSubStringSplit[2])       
					{
						_runningConfigMayHaveChanged = true;
						if(ethernetInt.parentDeviceName == null)
							ethernetInt.parentDeviceName = _DeviceName;
						return ethernetInt;
					}
				}
			}
		}
		return null;
	}

    /// <summary>
    /// The serial counterpart of getSubE, with the same three-part text match and the same side
    /// effects on a hit.
    /// </summary>
    public Serial getSubS(string slotPortSub)
	{
		foreach(Serial theSerial in _SubS) // e s/p.sp
		{
			string[] portSubStringSplit = slotPortSub.Replace('.','/').Split(new Char[] {'/'});
			
			if(theSerial.Slot.ToString() == portSubStringSplit[0])        //if slot matches
			{				
               	if(theSerial.Port.ToString() == portSubStringSplit[1])      //if port matches
				{					
					if(theSerial.SubPort.ToString() == portSubStringSplit[2])       
					{
						_runningConfigMayHaveChanged = true;
						if(theSerial.parentDeviceName == null)
							theSerial.parentDeviceName = _DeviceName;
						return theSerial;
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Takes the parent's "slot/port" and returns every sub-interface under it. The owning device
	/// name and type are filled in when missing, so later lookups on these objects know their
	/// device.
	/// </summary>
	public List<Ethernet> getAllSubEthernetInterfaces(string parentSlotPort)
	{
		List<Ethernet> allSubInterfaces = new List<Ethernet>();

		foreach(Ethernet ethernetInt in _SubE) // e s/p.sp
		{			
			string[] portSubStringSplit = parentSlotPort.Split(new Char[] {'/'});
			
			if(ethernetInt.Slot.ToString() == portSubStringSplit[0])        //if slot matches
			{				
               	if(ethernetInt.Port.ToString() == portSubStringSplit[1])      //if port matches
				{
					if(ethernetInt.parentDeviceName == null)
						ethernetInt.parentDeviceName = _DeviceName;
                    if (ethernetInt.parentDeviceType == NetworkDeviceType.Unknown)
                        ethernetInt.parentDeviceType = getNetworkDeviceType();
					allSubInterfaces.Add(ethernetInt);
				}
			}
		}

		return allSubInterfaces;
	}

	/// <summary>
	/// Like the Ethernet version, but only the device name is filled in.
	/// </summary>
	public List<Serial> getAllSubSerialInterfaces(string parentSlotPort)
	{
		List<Serial> allSubInterfaces = new List<Serial>();
		
		foreach(Serial serialInt in _SubS) // e s/p.sp
		{			
			string[] portSubStringSplit = parentSlotPort.Split(new Char[] {'/'});
			
			if(serialInt.Slot.ToString() == portSubStringSplit[0])        //if slot matches
			{				
               	if(serialInt.Port.ToString() == portSubStringSplit[1])      //if port matches
				{
					if(serialInt.parentDeviceName == null)
						serialInt.parentDeviceName = _DeviceName;
					allSubInterfaces.Add(serialInt);
				}
			}
		}
		
		return allSubInterfaces;
	}
	
	/// <summary>
	/// Numeric FastEthernet and GigabitEthernet numbers are used as list positions directly. Other
	/// forms are first resolved to a position by Console.InterfaceIndexFromString. Serial numbers
	/// go to getS in either form, and an unknown type returns null.
	/// </summary>
	public Interface getInterface(string number, string type)
	{	
		int iNumber = 0;
		if(type == Topology.ConnectionTypeFastEthernet && int.TryParse(number, out iNumber))
			return getE(iNumber);
		else if(type == Topology.ConnectionTypeFastEthernet && !int.TryParse(number, out iNumber))
			return getE(Console.InterfaceIndexFromString(number, type, this));
		else if(type == Topology.ConnectionTypeGigEthernet && int.TryParse(number, out iNumber))
			return getGE(iNumber);
		else if(type == Topology.ConnectionTypeGigEthernet && !int.TryParse(number, out iNumber))
			return getGE(Console.InterfaceIndexFromString(number, type, this));
		else if(type == Topology.ConnectionTypeSerial)
			return getS(number);		
		return null;
	}
	
	/// <summary>
	/// On NX-OS or on switches, numbering is 1-based, so the index is decremented. An out-of-range
	/// index returns null.
	/// </summary>
	public virtual Ethernet getGE(int port)
	{
		if(SimulatorInfo.CurrentSimulator().isNXOS || getNetworkDeviceType() == NetworkDeviceType.Switch)
			port--;
		
		if(port>=0 && port < _GE.Count)
		{
			Ethernet GE = _GE[port];
			_runningConfigMayHaveChanged = true;
			return GE;
		}		
		return null;
	}

	/// <summary>
	/// A "slot/port" string has its port pulled out with Rex.SerialPort, and a bare number is used
	/// as is. The result is a 0-based position in _SerialInterfaces with no switch adjustment.
	/// </summary>
	public virtual Serial getS(string interfaceNumber)
	{
		int port;
		
		if(interfaceNumber.Contains("/"))
			port = int.Parse(Regex.Match(interfaceNumber, Rex.SerialPort).ToString());
		else
			port = int.Parse (interfaceNumber);
		


		if(port>=0 && port < _SerialInterfaces.Count)
		{
			Serial S = _SerialInterfaces[port];
			_runningConfigMayHaveChanged = true;
			if(S.parentDeviceName == null)
				S.parentDeviceName = _DeviceName;
			return S;
		}
		return null;
	}
	
	/// <summary>
	/// Returns the first line with the given number and type, or null.
	/// </summary>
	public Line getLine(int interfaceNumber, string type)
	{
		foreach(Line Li in _Lines)
		{
			if(Li.Number == interfaceNumber && Li.Type == type)
				return Li;
		}
		return null;
	}
	
	/// <summary>
	/// Only rip, ospf, ospfv3 and eigrp are recognized. Any other type string returns false, even
	/// when an instance of it exists.
	/// </summary>
	public bool RPofTypeExists(string type)
	{
        if (type == "rip" && _RoutingProtocols.OfType(typeof(Rip)).Count > 0)
            return true;
        if (type == "ospf" && _RoutingProtocols.OfType(typeof(Ospf)).Count > 0)
            return true;
        if (type == "ospfv3" && _RoutingProtocols.OfType(typeof(Ospfv3)).Count > 0)
            return true;
        if (type == "eigrp" && _RoutingProtocols.OfType(typeof(Eigrp)).Count > 0)
            return true;
        return false;
	}
	
	/// <summary>
	/// Returns the first protocol for which Router.Equals(name, type) holds, raising the changed
	/// flag.
	/// </summary>
	public Router getRP(string name, string type)
	{
		foreach(Router RP in _RoutingProtocols)
		{
			if(RP.Equals(name, type))
			{
				_runningConfigMayHaveChanged = true;
				return RP;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Like getRP, but matches with the single-argument Equals overload.
	/// </summary>
	public Router getRPByType(string type)
	{
		foreach(Router RP in _RoutingProtocols)
		{
			if(RP.Equals(type))
			{
				_runningConfigMayHaveChanged = true;
				return RP;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Ospfv3 instances are matched by name ignoring case.
	/// </summary>
	public Router getOspfv3(string name)
	{		
		foreach(Ospfv3 RP in _RoutingProtocols.OfType(typeof(Ospfv3)))
		{
			if(string.Compare(RP.Name, name, StringComparison.OrdinalIgnoreCase) == 0)
			{
				_runningConfigMayHaveChanged = true;
				return RP;
			}
		}
		return null;
	}



	// 		UNIQUE ROUTER IDENTIFIER TO DETERMINE WHETHER A ROUTER EXISTS OR NOT	
	// 		USED FOR CONFIG LOAD/SAVE BECAUSE THERE IS NO OTHER WAY TO IDENTIFIER
	[ProtoMember(50, IsRequired = true)]
    public string _uniquIdentifier;

    /// <summary>
    /// The key used to tell stored configs apart, built in initRouterConfig from name and ticks.
    /// </summary>
    public string UniquIdentifier
    {
        get
        {
            return _uniquIdentifier;
        }
        set
        {
            _uniquIdentifier = value;
            _runningConfigMayHaveChanged = true;
        }
    }

	/// <summary>
	/// Lists each feature command between commas, so enabled ospf and rip give ",ospf,rip,", and no
	/// enabled features give ",". In add mode every feature is listed whether enabled or not.
	/// Reading features may first merge in newer database entries.
	/// </summary>
	public string getEnabledFeatureString()
	{
		string theString = ",";
		
		List<SimCommandObjectDerived> enabledFeatures = features.FindAll(delegate(SimCommandObjectDerived obj){ return obj.isEnabled; });
		if(Commands.isAddMode)
			enabledFeatures = features;
		
		foreach(SimCommandObjectDerived enabledFeature in enabledFeatures)
			theString = theString + enabledFeature.command + ",";
		
		return theString;
	}

	/// <summary>
	/// Reports whether the port at Console.InterfaceNum is in switchport mode, as
	/// "%EthernetRequires:%switchport=%true" or "...false". It returns empty when getE finds no
	/// port.
	/// </summary>
	public string getCommandInforExtraRequiredString()
	{
		Ethernet E = getE(Console.InterfaceNum);
		
		if(E != null)
		{
			string info = string.Empty;
			
			info += "%EthernetRequires:%switchport=%" + (E.Switchport ? "true" : "false");
			
			return info;
		}
		return string.Empty;
	}

	
	/// <summary>
	/// A version mismatch merges database features into the list before returning it. The setter
	/// discards assignments, so the list can only change through its contents.
	/// </summary>
	public List<SimCommandObjectDerived> features
	{
		get{ 
			if(_simulatorVersion != SimulatorInfo.CurrentSimulator().version)
				updateConfigForNewSQLDB();
			return _features; 
		}
		set{}
	}
	
	/// <summary>
	/// Prefix match that ignores case, so "os" finds the first command starting with "os". It reads
	/// _features directly without the version merge. On no match it reports through OutputError and
	/// returns null.
	/// </summary>
	public SimCommandObjectDerived getFeatureForByName(string name)
	{
		SimCommandObjectDerived featureObj = _features.Find(delegate(SimCommandObjectDerived obj){ return obj.command.StartsWith(name, StringComparison.OrdinalIgnoreCase); });
		
		if(featureObj == null)
			Commands.OutputError("RouterConfig.runningConfig.getFeatureForByName()", "Feature does not exist");
		
		return featureObj;
	}
	
	
	/// <summary>
	/// Merges every database feature, re-sorts by command name ignoring case, and marks the config
	/// as changed.
	/// </summary>
	private void updateConfigForNewSQLDB()
	{
		List<SimCommandObjectDerived> features = SimCommandObjectDerived.getAllRouterFeatures();
		
		foreach(SimCommandObjectDerived feature in features)
			updateFeature(feature);
		
		_features.Sort(delegate(SimCommandObjectDerived x, SimCommandObjectDerived y){ return (string.Compare(x.command, y.command, StringComparison.OrdinalIgnoreCase));});
		
		_runningConfigMayHaveChanged = true;
	}
	
	/// <summary>
	/// Commands are matched ignoring case. Unknown commands are appended. A known command with a
	/// different version is replaced, carrying over isEnabled and the old feature's states
	/// 0..quantity−1. A same-version match is left untouched.
	/// </summary>
	private void updateFeature(SimCommandObjectDerived newFeature)
	{
		SimCommandObjectDerived oldFeature = _features.Find(delegate(SimCommandObjectDerived obj){ return (string.Compare(obj.command, newFeature.command, StringComparison.OrdinalIgnoreCase) == 0); });
		
		if(oldFeature == null)
			_features.Add(newFeature);
		else if(oldFeature != null && oldFeature.version != newFeature.version)
		{
			newFeature.isEnabled = oldFeature.isEnabled;
			for(int i=0; i<oldFeature.quantity; i++)
				newFeature.setState(i, oldFeature.getState(i));
			
			_features.Remove(oldFeature);
			_features.Add(newFeature);
		}
		
		_runningConfigMayHaveChanged = true;
	}

	// 		#########################################	
	// 		# globals and methods involving alias	#						
	// 		#########################################	
	
	public List<ClassExtensions.StringArray> Alias
	{
		get { return  _Alias;}
		set{
			_Alias = value;
			_runningConfigMayHaveChanged = true;
		}
	}
	

	// 		#########################################	
	// 		# globals and methods involving users	#						
	// 		#########################################	
	
	public List<User> ConnectedUsers
	{
		// The setter replaces the whole list and marks the config as changed.
		get { return _ConnectedUsers;}
		set {
			_ConnectedUsers = value;
			_runningConfigMayHaveChanged = true;
		}
	}
	
	/// <summary>
	/// Always appends, with no duplicate check, and returns true.
	/// </summary>
	public bool addUser(User u)
	{
		_runningConfigMayHaveChanged = true;
		ConnectedUsers.Add(u);
		return true;
	}

	/// <summary>
	/// Skips the first entry, which is the built-in "alias" seed from initRouterConfig, and prints
	/// the rest as "cli alias name NAME TEXT". A list holding only the seed prints nothing.
	/// </summary>
	public string getAlias()
	{
		string output = string.Empty;
		bool thefirst = true;
		foreach(string[] alias in _Alias)
		{
			if(thefirst) 
			{
				thefirst = false;
				continue;
			}
			output += "cli alias name " + alias[0] + " " + alias[1] + "\n";
		}
		return output;
	}
	
	/// <summary>
	/// The built-in name "alias" is refused with an error. Otherwise any entry of the same name,
	/// ignoring case, is replaced by removing it and appending the new pair.
	/// </summary>
	public void AddAlias(string a, string b)
	{
		if(string.Compare(a, "alias", StringComparison.OrdinalIgnoreCase) == 0)
			More.Start ("Error:Overriding system defined values not permitted\n");
		else
		{
			// Scans runningConfig's list but removes from this instance's Alias. The break right
			// after Remove keeps the enumeration from continuing over a changed list.
			foreach(ClassExtensions.StringArray alias in runningConfig.Alias)
			{
				if(string.Compare(a, alias[0].ToString(), StringComparison.OrdinalIgnoreCase) == 0)
				{
					Alias.Remove(alias);
					break;
				}
			}
			
			_Alias.Add(new string[2]{a,b});
		}
		
		_runningConfigMayHaveChanged = true;
	}
	
	
	//The opposite of AddAlias
	public void RemoveAlias(string name)
	{
		if(string.Compare(name, "alias", StringComparison.OrdinalIgnoreCase) == 0)
			More.Start ("Error:Overriding system defined values not permitted\n");
		else
		{
			foreach(ClassExtensions.StringArray alias in runningConfig.Alias)
			{
				if(string.Compare(name, alias[0].ToString(), StringComparison.OrdinalIgnoreCase) == 0)
				{
					Alias.Remove(alias);
					break;
				}
			}			
		}
		
		_runningConfigMayHaveChanged = true;
	}

	
	// 		#########################################	
	// 		# globals and methods involving Interfaces #						
	// 		#########################################	
	
	[ProtoMember(8, IsRequired=true) ] public string _EnableSecret = string.Empty;
	
	
	// 		#########################################	
	// 		# globals and methods involving ROUTING #						
	// 		#########################################	
	
	[ProtoMember(3, IsRequired=true) ] public string _DeviceName = string.Empty;
	
	
	
	// 		#########################################	
	// 		# globals and methods involving HOSTNAMES#						
	// 		#########################################	
	
	public List<ClassExtensions.StringArray> Hostname
	{
		get{ return _Hostnames;}
		// Replacing the whole list marks the config as changed.
		set{ _Hostnames = value; _runningConfigMayHaveChanged = true; }
	}
	
	/// <summary>
	/// Appends with no duplicate check, so lookups return the earliest entry for a name.
	/// </summary>
	public void AddHostname(string hostname, string ip)
	{
		_Hostnames.Add(new string[2]{hostname,ip});
        _runningConfigMayHaveChanged = true;
	}
	
	/// <summary>
	/// The query is trimmed but stored names are not, and the comparison is case-sensitive.
	/// </summary>
	public bool IsHostname(string hostname)
	{
		foreach(string[] hostone in Hostname)
			if(hostone[0] == hostname.Trim())
				return true;
		return false;
	}
	
	/// <summary>
	/// Returns the IP of the first matching entry whose IP text parses. Entries with text that does
	/// not parse are skipped, so a later duplicate can still answer.
	/// </summary>
	public IPAddress HostnameToIp(string hostname)
	{
		foreach(string[] hostone in Hostname)
		{
			if(hostone[0] == hostname.Trim())
			{
				IPAddress IP = null;
				if(IPAddress.TryParse(hostone[1], out IP))
					return IP;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Banner texts. The Motd default is the access verification text.
	/// </summary>
	[ProtoMember(4, IsRequired=true) ] public string _Motd = "User Access Verification";
	[ProtoMember(5, IsRequired=true) ] public string _LoginBanner = string.Empty;
	
	// 		#########################################	
	// 		# globals and methods involving ACLS    #						
	// 		#########################################	
	
	
	public List<AccessList> Acls
	{
		// The setter replaces the list and marks the config as changed.
		get { return _Acls;}
		set {
			_runningConfigMayHaveChanged = true;
			_Acls = value;
		}
	}


	
	/// <summary>
	/// The local flag records whether the name already exists. When it does, nothing is appended,
	/// but the list is still re-sorted. The method returns true.
	/// </summary>
	public bool addAcl(string name)
	{
		bool add = false;
		foreach(AccessList acl in _Acls)
		{
			if(acl.Name == name)
			{
				add = true;
			}
		}
		if(!add)
		{
			_Acls.Add(new AccessList(name));
		}
		_Acls.Sort(new aclCompare());
			
		_runningConfigMayHaveChanged = true;
		return true;
	}
	
	/// <summary>
	/// Returns the named list when it exists. Otherwise, on the "IOS" simulator, when the command's
	/// first word is a prefix of "access-list" (such as "access") and its second word is numeric,
	/// it creates the list and returns it through runningConfig. Any other case returns a new,
	/// empty AccessList that is not stored, so edits to it are lost.
	/// </summary>
	public AccessList getAcl(string name)
	{
		string[] commandWords = Console.Command.Split(new char[] {' '});
		int c=0;
		AccessList acl = new AccessList();
		
		if(_Acls.Count == 0)
		{
			if(SimulatorInfo.CurrentSimulator().operatingSystem == "IOS" && "access-list".StartsWith(commandWords[0], StringComparison.OrdinalIgnoreCase) && int.TryParse(commandWords[1], out c))
			{
				_Acls.Add(new AccessList(name));
				_runningConfigMayHaveChanged = true;
				return runningConfig.getAcl(name);
			}
			else
				return acl;
		}
		
		foreach(AccessList existingAcl in _Acls)
		{
			if(existingAcl.Name == name)
			{
				return existingAcl;
			}			
		}
		
		if(SimulatorInfo.CurrentSimulator().operatingSystem == "IOS" && "access-list".StartsWith(commandWords[0], StringComparison.OrdinalIgnoreCase) && int.TryParse(commandWords[1], out c))
		{
			_Acls.Add(new AccessList(name));
			_runningConfigMayHaveChanged = true;
			return runningConfig.getAcl(name);
		}
		
		return acl;
	}
	
	/// <summary>
	/// Hands the space-split input to doAddEntry on every list named Console.Name. An exception is
	/// logged and reported as false.
	/// </summary>
	public bool updateAcl(string input)
	{
		try
		{
			foreach(AccessList acl in _Acls)
			{
				if(acl.Name == Console.Name)
					acl.doAddEntry(input.Split(new char[] {' '}));
			}
			
			_runningConfigMayHaveChanged = true;
			return true;

		}
		catch(System.Exception e)
		{
			Console.Log(e.ToString());
		}
		
		return false;
	}
	
	// 		#########################################	
	// 		# globals and methods involving ROUTES	#						
	// 		#########################################	
	

	

	public int containsRoute(string[] search)
	{
		// Returns the index of the first row whose first three columns equal the search, or −1. A
		// fourth search column, such as a timestamp, is ignored.
		int counter = 0;
		foreach(string[] route in _Routes)
		{
			if(route[0] == search[0] && route[1] == search[1] && route[2] == search[2])
				return counter;
			else
				counter++;
		}
		return -1;
	}	
	
	public int containsRoute6(string[] search)
	{
		int counter = 0;
		foreach(string[] route in _Routes6)
		{
			if(route[0] == search[0] && route[1] == search[1] && route[2] == search[2])
				return counter;
			else 
				counter++;
		}
		return -1;		
	}
	
	/// <summary>
	/// format picks how the space-separated words map to columns. 1: "net mask hop" gives [net plus
	/// mask, "", hop]. 2: "net hop" gives [net, "", hop]. 3 and 4 store an Ethernet name and port
	/// and set that port's AdminDistance to 1. 5 stores a serial route, [net mask, word 4, ""], and
	/// sets the serial's AdminDistance. A route already present is not added again.
	/// </summary>
	public void addRoute(int format, string routeInfo)
	{
		string[] routeInfoSplit = routeInfo.Split(new char[] {' '});
		switch (format)
		{
			case 1:
				if(SimulatorInfo.CurrentSimulator().isIOS)
				{
					if(SimHelper.SubnetID(IPAddress.Parse(routeInfoSplit[0]), IPAddress.Parse(routeInfoSplit[1])).ToString() != routeInfoSplit[0])
					{
						Console.print("%Inconsistent address and mask\n");
    					break;
					}
					// A next hop that equals an address on one of this router's up Ethernet or
					// serial ports is refused. These returns skip the changed flag at the end,
					// unlike the break above.
					foreach(Ethernet n in runningConfig.E)
					{
						if(!n.Shut && n.Ip != null && n.Ip.ToString() == routeInfoSplit[2])
						{
							Console.print("%Invalid next hop address (it's this router)\n");
    						return;
						}
					}
					foreach(Serial m in runningConfig.Serial)
					{
						if(!m.Shut && m.Ip != null && m.Ip.ToString() == routeInfoSplit[2])
						{
							Console.print("%Invalid next hop address (it's this router)\n");
    						return;
						}
					}
				}
				// NX-OS stores "net/len" and other simulators store "net mask". The timestamp
				// column does not affect the duplicate check.
				if(containsRoute(new string[4]{routeInfoSplit[0]+(SimulatorInfo.CurrentSimulator().isNXOS? "/"+Commands.SubToSlash(routeInfoSplit[1]):" "+routeInfoSplit[1]),string.Empty,routeInfoSplit[2],runningConfig.Now().ToString()}) == -1)
					_Routes.Add(new string[4]{routeInfoSplit[0]+(SimulatorInfo.CurrentSimulator().isNXOS? "/"+Commands.SubToSlash(routeInfoSplit[1]):" "+routeInfoSplit[1]),string.Empty,routeInfoSplit[2],runningConfig.Now().ToString()});	//	[network next-hop admind uptime]
				break;
			case 2:
				if(containsRoute(new string[4]{routeInfoSplit[0],string.Empty,routeInfoSplit[1],runningConfig.Now().ToString()}) == -1)
					_Routes.Add(new string[4]{routeInfoSplit[0],string.Empty,routeInfoSplit[1],runningConfig.Now().ToString()});	//	[network next-hop admind uptime]
				break;
			case 3:
				if(containsRoute(new string[4]{routeInfoSplit[0] + "/" + Commands.SubToSlash(routeInfoSplit[1]),routeInfoSplit[3],routeInfoSplit[4],runningConfig.Now().ToString()}) == -1)
				{
					_Routes.Add(new string[4]{routeInfoSplit[0] + "/" + Commands.SubToSlash(routeInfoSplit[1]),routeInfoSplit[3],routeInfoSplit[4],runningConfig.Now().ToString()});	//	[network interface portnumber ad"m" uptime]
					// The Ethernet port is found from the port number Rex.IntPort extracts from
					// the interface word, used as a position by getE.
					runningConfig.getE(int.Parse(Regex.Match(routeInfoSplit[3], Rex.IntPort).ToString())).AdminDistance = 1;
				}
				break;
			case 4:
				if(containsRoute(new string[4]{ routeInfoSplit[0],routeInfoSplit[2],routeInfoSplit[3],runningConfig.Now().ToString()}) == -1)
				{
					_Routes.Add(new string[4]{ routeInfoSplit[0],routeInfoSplit[2],routeInfoSplit[3],runningConfig.Now().ToString()});	//network   prefix     interface     portnumber    admin    uptime
					runningConfig.getE(int.Parse(Regex.Match(routeInfoSplit[2], Rex.IntPort).ToString())).AdminDistance = 1;
				}
				break;
			case 5:
				if(containsRoute(new string[4]{ routeInfoSplit[0]+ " "+ routeInfoSplit[1], routeInfoSplit[3],string.Empty, runningConfig.Now().ToString()}) == -1)
				{
					_Routes.Add(new string[4]{ routeInfoSplit[0]+" "+routeInfoSplit[1], routeInfoSplit[3], string.Empty,runningConfig.Now().ToString()});	//	[network next_hop     portnumber       admin     uptime]
					runningConfig.getS(routeInfoSplit[3]).AdminDistance = 1;
				}
				break;
			default:
				break;
		}
		
		_runningConfigMayHaveChanged = true;
	}
	
	/// <summary>
	/// Rebuilds the same first three columns that addRoute stored for each format and removes the
	/// first matching row. It prints a notice when there is none. Interface routes in formats 3–5
	/// reset the port's AdminDistance to 0.
	/// </summary>
	public void deleteRoute(int format, string routeInfo)
	{
		string[] routeInfoSplit = routeInfo.Split(new char[] {' '});

		switch (format)
		{
			default:
				break;
			case 1:
				if(containsRoute(new string[4]{routeInfoSplit[0]+(SimulatorInfo.CurrentSimulator().isNXOS? "/"+Commands.SubToSlash(routeInfoSplit[1]):" "+routeInfoSplit[1]),string.Empty,routeInfoSplit[2],string.Empty}) > -1)
					_Routes.Remove(_Routes[containsRoute(new string[3]{routeInfoSplit[0]+ (SimulatorInfo.CurrentSimulator().isNXOS? "/"+Commands.SubToSlash(routeInfoSplit[1]):" "+routeInfoSplit[1]),string.Empty,routeInfoSplit[2]})]);
				else
					Console.print("% Route not deleted, it does not exist\n");
				break;
			case 2:
				if(containsRoute(new string[4]{routeInfoSplit[0],string.Empty,routeInfoSplit[1],string.Empty}) > -1)
					_Routes.Remove(_Routes[containsRoute(new string[4]{routeInfoSplit[0],string.Empty,routeInfoSplit[1],string.Empty})]);	
				else
					Console.print("% Route not deleted, it does not exist\n");
				break;			
			case 3:
				if(containsRoute(new string[4]{routeInfoSplit[0] + "/" + Commands.SubToSlash(routeInfoSplit[1]),routeInfoSplit[3],routeInfoSplit[4],string.Empty}) > -1)
				{
					_Routes.Remove(_Routes[containsRoute(new string[4]{routeInfoSplit[0] + "/" + Commands.SubToSlash(routeInfoSplit[1]),routeInfoSplit[3], routeInfoSplit[4],string.Empty})]);	//	[network interface portnumber ad"m" uptime]
					runningConfig.getE(int.Parse(Regex.Match(routeInfoSplit[3], Rex.IntPort).ToString())).AdminDistance = 0;
				}
				else
					Console.print("% Route not deleted, it does not exist\n");
				break;
			case 4:
				if(containsRoute(new string[4]{ routeInfoSplit[0],routeInfoSplit[2],routeInfoSplit[3],string.Empty}) > -1)
				{
					_Routes.Remove(_Routes[containsRoute(new string[4]{ routeInfoSplit[0],routeInfoSplit[2],routeInfoSplit[3],string.Empty})]);	//	[network interface portnumber ad"m" uptime]
					runningConfig.getE(int.Parse(Regex.Match(routeInfoSplit[2], Rex.IntPort).ToString())).AdminDistance = 0;
				}
				else
					Console.print("% Route not deleted, it does not exist\n");
				break;
			case 5:
				if(containsRoute(new string[4]{ routeInfoSplit[0]+ " "+ routeInfoSplit[1], routeInfoSplit[3],string.Empty,string.Empty}) > -1)
				{
					_Routes.Remove(_Routes[containsRoute(new string[4]{ routeInfoSplit[0]+ " "+ routeInfoSplit[1],routeInfoSplit[3],string.Empty,string.Empty})]);	//	[network next_hop admin_d uptime]
					runningConfig.getS(routeInfoSplit[3]).AdminDistance = 0;
				}
				else
					Console.print("% Route not deleted, it does not exist\n");
				break;
		}
		
		_runningConfigMayHaveChanged = true;
	}
	
	/// <summary>
	/// Rows with an empty interface column print "ip route NET HOP". Other rows insert the word
	/// "Ethernet" on NX-OS, or "Serial" on others, before the interface column. Non-NX-OS output
	/// starts with a newline, and trailing newlines are trimmed, so an empty route list yields "".
	/// </summary>
	public string getRouteRun()
	{
		string RouteString = SimulatorInfo.CurrentSimulator().isNXOS ? string.Empty : "\n";
		
		string ifaceInt = SimulatorInfo.CurrentSimulator().isNXOS ? "Ethernet" : "Serial";
		
		foreach(string[] route in _Routes)
		{
			if(string.IsNullOrEmpty(route[1]))
				RouteString += "ip route " + route[0] + " " + route[2] + "\n";
			else
				RouteString += "ip route " + route[0] + " "+ifaceInt + " " + route[1] + " " + route[2] + "\n";
		}
		return RouteString.TrimEnd(new char[] {'\n'});
	}
	
	/// <summary>
	/// The routing table display is produced entirely by SimHelper.shIpRoute.
	/// </summary>
	public string getRouteStrings()
	{
		return SimHelper.shIpRoute();
	}



	

	
	/// <summary>
	/// Normalizes the prefix to its network address. The address part and the length from
	/// Rex.ipv6Slash go to SubnetIDv6, "::" is appended, the result is round-tripped through
	/// IPAddress.Parse to canonical text, and "/len" is added back. The duplicate check runs on
	/// isIOS only, so elsewhere every call appends.
	/// </summary>
	public bool addRoute6(string ipv6Address, string interfaceType, string interfaceNumber)
	{
        string correctedIP = System.Net.IPAddress.Parse(SimHelper.SubnetIDv6(System.Net.IPAddress.Parse(ipv6Address.Split('/')[0]), int.Parse(Regex.Match(ipv6Address, Rex.ipv6Slash).ToString())) + "::").ToString() + "/" + Regex.Match(ipv6Address, Rex.ipv6Slash).ToString();
		           
        if (SimulatorInfo.CurrentSimulator().isIOS)
        {
			foreach(string[] route6 in _Routes6)
			{
				if(route6[0] == correctedIP.ToUpper()
					&& route6[1] == interfaceType
					&& route6[2] == interfaceNumber)
				{
					return false;
				}
			}
        }
		
		// The row is stored uppercased, as the duplicate check above compares it.
		_Routes6.Add(new string[3]{correctedIP.ToUpper(),interfaceType,interfaceNumber});
		
		_runningConfigMayHaveChanged = true;
        return true;        
	}
	
	/// <summary>
	/// Normalizes the prefix the same way as addRoute6 and removes the first matching row. On
	/// non-isIOS simulators nothing is removed and the result is false.
	/// </summary>
	public bool deleteRoute6(string ipv6Address, string interfaceType, string interfaceNumber)
	{
        string correctedIP = System.Net.IPAddress.Parse(SimHelper.SubnetIDv6(System.Net.IPAddress.Parse(ipv6Address.Split('/')[0]), int.Parse(Regex.Match(ipv6Address, Rex.ipv6Slash).ToString())) + "::").ToString() + "/" + Regex.Match(ipv6Address, Rex.ipv6Slash).ToString();
        
        if (SimulatorInfo.CurrentSimulator().isIOS)
        {
	    	for(int i=0; i<_Routes6.Count; i++)
				if(_Routes6[i][0] == correctedIP.ToUpper()
					&& _Routes6[i][1] == interfaceType
					&& _Routes6[i][2] == interfaceNumber)
				{
					_Routes6.RemoveAt(i);
					_runningConfigMayHaveChanged = true;
					return true;
				}
        }
		
		return false;
	}
	
	/// <summary>
	/// Prints each row as "ipv6 route PREFIX TYPE NUMBER", with the same leading and trailing
	/// newline handling as getRouteRun.
	/// </summary>
	public string getRouteRun6()
	{
		string RouteString = SimulatorInfo.CurrentSimulator().isNXOS ? string.Empty : "\n";
		

		
		foreach(string[] route6 in _Routes6)
		{
            RouteString += "ipv6 route " + route6[0] + " " + route6[1] + " " + route6[2] + "\n";            
		}
		
		
		return RouteString.TrimEnd(new char[] {'\n'});
	}
	
	/// <summary>
	/// The word "full" is passed on as "All", and any other parameter is passed unchanged.
	/// </summary>
	public string getRouteStrings6(string param)
	{
		return SimHelper.shIpRouteVersion6(param == "full" ? "All" : param);
	}

	// 		#########################################	
	// 		# globals and methods involving NAT		#						
	// 		#########################################	
	
	public bool addNat(string name, string start, string end, string netmask)
	{
		//For error checking
		IPAddress startIp=IPAddress.Parse(start);
		IPAddress endIp=IPAddress.Parse(end);
		IPAddress netmaskIp=IPAddress.Parse(netmask);
		// Both checks run before returning so both messages can print for one command. The mask
		// must not exceed the smallest subnet that spans start to end, and end must not precede
		// start.
		bool error=false;
		if(SimHelper.IpGreaterThan(netmaskIp,SimHelper.smallestSubnet(startIp,endIp)))
		{
			Console.print("%Pool "+name+" mask "+netmask+" too small; should be at least "+SimHelper.smallestSubnet(startIp,endIp)+"\n");
			error=true;
		}
		if(SimHelper.IpLessThan(endIp,startIp))
		{
			Console.print("%End address less than start address\n");
			error=true;
		}
		if(error == true)
			return false;
		
		//Start code
		List <Nat> tempList = new List<Nat>();		
		// A pool of an existing name is rebuilt in place: the list is copied with the new Nat at
		// the old position. A new name is appended at the end.
		bool foundName = false;
		if(_Nat != null)
		{			
			foreach(Nat nat in _Nat)
			{
				if(nat.Name == name)
				{
					tempList.Add (new Nat(name,start,end,netmask,_DeviceName));
					foundName = true;
				}
				else
					tempList.Add(nat);
			}
		}
		else
		{
			_Nat.Add(new Nat(name,start,end,netmask,_DeviceName));
			return true;
		}
		
		if(foundName)
			_Nat = tempList;
		else
			_Nat.Add(new Nat(name,start,end,netmask,_DeviceName));
		
		// After the steps above the list holds at least one pool, so this returns true.
		if(_Nat.Count < 1)
			return false;
		return true;
	}
	
	public Nat getNat(string name)
	{
		// Returns the first pool with the exact name, or null.
		if(_Nat != null)
		{
			foreach(Nat nat in _Nat)
			{
				if(nat.Name == name)
					return nat;
			}			
		} 
		return null;
	}
	
	public bool deleteNat(string name)
	{
		Nat natToDelete = null;
		if(_Nat != null)
		{
			foreach(Nat nat in _Nat)
			{
				if(nat.Name == name)
				{
					natToDelete = nat;
					
					foreach(string[] translation in nat.Translations)
						if(translation[4] == "0.0.0.0")
						{
							Console.print("%Pool "+name+" in use, cannot destroy\n");
							return false;
						}
				}
			}
			if(natToDelete != null)
			{
				_Nat.Remove(natToDelete);
				return true;
			}
			else
			{
				Console.print("%Pool "+name+" not found\n");
				return false;
			}
		}
		return false;
	}


	// 		#########################################	
	// 		# globals and methods involving RP		#						
	// 		#########################################	
	
	
	public void addRoutingProtocol(string type, string name)
	{
		// Each type is allowed on isIOS or when its feature is enabled. The console enters the
		// protocol's mode with Console.Name set even when an instance of that name already exists.
		// A new instance is added only when no name matches, ignoring case. ospfv3 and eigrpv6
		// also need IPv6 unicast routing, and an unrecognized type does nothing but mark the
		// config as changed.
		switch (type)
		{
			case "rip":
				// On non-isIOS simulators getFeatureForByName must find the feature, because its
				// result is dereferenced directly.
				if(SimulatorInfo.CurrentSimulator().isIOS || runningConfig.getFeatureForByName("rip").isEnabled)
				{
					Console.Name = name;
					Console.Mode = "rip";
					bool add = true;
                    foreach (Rip rp in _RoutingProtocols.OfType(typeof(Rip)))
					{
						if(String.Compare(rp.Name, name, StringComparison.OrdinalIgnoreCase) == 0)
						{
							add = false;
							break;
						}
					}
					if(add == true)
						_RoutingProtocols.Add(new Rip(name));

				}
				else
				{
					Console.print("% Invalid command at '^' marker.\n");
				}
				break;
			case "eigrp":
				if(SimulatorInfo.CurrentSimulator().isIOS || runningConfig.getFeatureForByName("eigrp").isEnabled)
				{
					Console.Name = name;
					Console.Mode = "eigrp";
					bool add = true;
                    foreach (Eigrp rp in _RoutingProtocols.OfType(typeof(Eigrp)))
					{
						if(String.Compare(rp.Name, name, StringComparison.OrdinalIgnoreCase) == 0)
						{
							add = false;
							break;
						}
					}
					if(add == true)
						_RoutingProtocols.Add(new Eigrp(name));
				}
				else
				{
					Console.print("% Invalid command at '^' marker.\n");
				}
				break;
			case "ospf":
				if(SimulatorInfo.CurrentSimulator().isIOS || runningConfig.getFeatureForByName("ospf").isEnabled)
				{
					Console.Name = name;
					Console.Mode = "ospf";
					bool add = true;
                    foreach (Ospf rp in _RoutingProtocols.OfType(typeof(Ospf)))
					{
						if(String.Compare(rp.Name, name, StringComparison.OrdinalIgnoreCase) == 0)
						{
							add = false;
							break;
						}
					}
					if(add == true)
						_RoutingProtocols.Add(new Ospf(name));
				}
				else
				{
					Console.print("% Invalid command at '^' marker.\n");
				}
				break;
			case "ospfv3":
				if(SimulatorInfo.CurrentSimulator().isIOS || runningConfig.getFeatureForByName("ospfv3").isEnabled)
				{
					if(_IPv6UnicastRouting)
					{
						Console.Name = name;
						Console.Mode = "ospfv3";
						bool add = true;
                        foreach (Ospfv3 rp in _RoutingProtocols.OfType(typeof(Ospfv3)))
						{
							if(String.Compare(rp.Name, name, StringComparison.OrdinalIgnoreCase) == 0)
							{
								add = false;
								break;
							}
						}
						if(add == true)
							_RoutingProtocols.Add(new Ospfv3(name));
					}
					else
					{
						Console.print("% IPv6 routing not enabled IPv6 routing not enabled\n");
					}
				}
				else
				{
					Console.print("% Invalid command at '^' marker.\n");
				}
				break;
			case "eigrpv6":
				if(SimulatorInfo.CurrentSimulator().isIOS || runningConfig.getFeatureForByName("eigrpv6").isEnabled)
				{
					if(_IPv6UnicastRouting)
					{
						Console.Name = name;
						Console.Mode = "eigrpv6";
						bool add = true;
                        foreach (Eigrpv6 rp in _RoutingProtocols.OfType(typeof(Eigrpv6)))
						{
							if(String.Compare(rp.Name, name, StringComparison.OrdinalIgnoreCase) == 0)
							{
								add = false;
								break;
							}
						}
						if(add == true)
							_RoutingProtocols.Add(new Eigrpv6(name));
					}
					else
					{
						Console.print("% IPv6 routing not enabled IPv6 routing not enabled\n");
					}
				}
				else
				{
					Console.print("% Invalid command at '^' marker.\n");
				}
				break;
		}		
		_runningConfigMayHaveChanged = true;
	}
	
	public void deleteRoutingProtocol(string type, string name)
	{
		// Name is matched ignoring case and Type exactly. The break right after Remove keeps the
		// enumeration from continuing over a changed list, so only the first match is removed.
		foreach(Router RP in _RoutingProtocols)
		{
			if(String.Compare(RP.Name, name, StringComparison.OrdinalIgnoreCase) == 0 && RP.Type == type)
			{
				_RoutingProtocols.Remove(RP);
				break;
			}
		}
		_runningConfigMayHaveChanged = true;
	}

	
	// 		#########################################	
	// 		# globals and methods involving portchan#						
	// 		#########################################	
	
	public PortChannel getPortChannel(int index)
	{
		// Returns the first port-channel with the index, or null.
		foreach(PortChannel pc in _PortChannels)
		{
			if(pc.Index == index)
				return pc;
		}
		return null;
	}
	
	
	// 		#########################################	
	// 		# globals and methods involving tunnel	#						
	// 		#########################################	
	
	
	public bool enterTunnel(long index)
	{
		// Creates the tunnel when missing and keeps the list sorted by Index. The console enters
		// tunnel mode for that index either way. Creation here does not raise the changed flag.
		bool doesNotExist = true;
		
		foreach(Tunnel nextTunnel in _Tunnels)
		{
			if(nextTunnel.Index == index)
			{
				doesNotExist = false;
				break;
			}			
		}
		
		if(doesNotExist)
		{
			_Tunnels.Add(new Tunnel(index));
			_Tunnels.Sort(delegate(Tunnel t1, Tunnel t2){ return t1.Index.CompareTo(t2.Index);});
		}
		
		Console.IntNum = index.ToString();
		Console.Mode = "tunnel";
		
		return true;
	}
	
	public Tunnel getT(long index)
	{
		// Returns the first tunnel with the index and raises the changed flag, or returns null.
		foreach(Tunnel nextTunnel in _Tunnels)
		{
			if(nextTunnel.Index == index)
			{
				_runningConfigMayHaveChanged = true;
				return nextTunnel;
			}
		}
		
		return null;		
	}
	
	public bool tunnelExists(long index)
	{
		// A lookup with no side effects, unlike getT.
		foreach (Tunnel nextTunnel in _Tunnels)
		{
			if(nextTunnel.Index == index)
				return true;
		}
		return false;
	}
	// 		#########################################	
	// 		# globals and methods involving vlans	#						
	// 		#########################################	
	

	public void addVlan(int index)
	{
		// A duplicate index returns silently without re-sorting or marking changes.
		foreach(Vlan vlan in _Vlans)
			if(vlan.Index == index)
				return;		
		
		_Vlans.Add(new Vlan(index));
		
		_Vlans.Sort(new vlanCompare());
		
		_runningConfigMayHaveChanged = true;
	}

	
	public void deleteVlan(int index)
	{
		// Removes the first VLAN with the index. When none matches, it prints an error and marks
		// nothing as changed.
		foreach(Vlan vlan in _Vlans)
		{
			if(vlan.Index == index)
			{
				_Vlans.Remove(vlan);
				_runningConfigMayHaveChanged = true;
				return;
			}
		}
		Console.print("ERROR: None of the VLANs exist");
	}
	
	public Vlan getVlan(int index)
	{
		// Lookups raise the changed flag, because callers edit the returned VLAN in place.
		foreach(Vlan vlan in _Vlans)
		{
			if(vlan.Index == index)
			{
				_runningConfigMayHaveChanged = true;
				return vlan;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Indices below 1006 count as normal ("user") VLANs and 1006 or above as extended. After isIOS
	/// init (VLANs 1–1005) this gives total 1005, user 1005 and extended 0. An unknown type gives
	/// 0.
	/// </summary>
	public int countVlans(string type)
	{
		int beneCount = 0;
		int extendCount = 0;
		
		foreach(Vlan vlan in _Vlans)
		{
			if(vlan.Index < 1006)
				beneCount ++;
			else
				extendCount ++;
		}
		
		switch(type)
		{
			case "total":
				return beneCount + extendCount;
			case "user":
				return beneCount;
			case "extended":
				return extendCount;
			default:
				return 0;
		}
	}

	//NAT
	public bool addSourceList(int listNumber, string poolName, bool overload)
	{
		bool found = false;

		// Stops at the first entry whose list number matches and replaces it with the rebuilt
		// command. When none matches, the command is appended.
		for(int i=0; i < _SourceLists.Count && !found; i++)
		{
			if(	_SourceLists[i][5] == listNumber.ToString() )
			{
				found = true;
				_SourceLists[i] = new string[] {"ip",
		    								    "nat",
										        "inside",
								    		    "source",
								        		"list",
								        		listNumber.ToString(),
												"pool",
												poolName,
												overload ? "overload" : string.Empty};
			}
		}

		if(!found)
		{
			_SourceLists.Add(new string[] {"ip",
		  								  "nat",
								          "inside",
								     	   "source",
								          	"list",
								          	listNumber.ToString(),
											"pool",
											poolName,
											overload ? "overload" : string.Empty});
        }
		
		// Persists immediately, writing runningConfig under a file name built from this instance's
		// device name, with ": " replaced by "_".
		runningConfig.Save("RunningConfig_"+_DeviceName.Replace(": ","_")+".cjc");
        return true;
	}

	
	public string[] getSourceList(int listNumber)
	{
		// Returns the first entry with that list number at index 5, or null.
		foreach(string[] sourceList in _SourceLists)
		{
			if(sourceList[5] == listNumber.ToString())
			{
				return sourceList;
			}
		}
		return null;
	}
	
	public bool deleteSourceList(int listNumber)
	{
		// Removes only the first match and returns at once, so the cached count is never used
		// after the list shrinks.
		int listSize = _SourceLists.Count;
		for(int i = 0; i < listSize; i++)
		{	
			if(_SourceLists[i][5] == listNumber.ToString())
			{
				_SourceLists.RemoveAt(i);
				return true;
			}
		}
		Console.print("%Dynamic mapping not found\n");
		return false;
	}


	//V3 methods
	public static string _DefaultPath
	{
		// The static names follow the console's current device, and the instance names below
		// follow _DeviceName. For example "Router: 1" gives "StartupConfig_Router_1.cjc".
		get {return "StartupConfig_" + Console.deviceCon.Replace(": ","_") + ".cjc";}
	}
	
	public static string _DefaultRun
	{
		get {return "RunningConfig_" + Console.deviceCon.Replace(": ","_") + ".cjc";}
	}
	
	public string defaultPath
	{
		get {return "StartupConfig_"+_DeviceName.Replace(": ","_")+".cjc";}
	}
	public string defaultRun
	{
		get {return "RunningConfig_"+_DeviceName.Replace(": ","_")+".cjc";}
	}

	/// <summary>
	/// Replaces the local running slot with the loaded startup file at once, even while telnet is
	/// active. NX-OS then prints a progress bar, and isIOS enters copy mode with a destination
	/// prompt, remembering the previous mode unless Console.doing is set.
	/// </summary>
	public bool copyStartRun()
	{
		_runningConfig = Load(defaultPath);
		
		//NXOS
		if(SimulatorInfo.CurrentSimulator().isNXOS)
			Console.delayPrint("[", SimHelper.explodeCharacters("########################################"), "] 100%\nCopy complete.\n");
		else if(SimulatorInfo.CurrentSimulator().isIOS)
		{
			if(!Console.doing)
				Console.PMode = Console.Mode;
			Console.Mode = "copy";
			Console.PromptSet = "Destination filename [running-config]? ";
		}
		return true;
	}
	
	/// <summary>
	/// Only NX-OS writes the startup file here, under the console device's name. isIOS just
	/// switches to copy mode with a prompt. The changed flag is raised afterwards, even after Save
	/// has cleared it.
	/// </summary>
	public bool copyRunStart()
	{
		//NXOS
		if(SimulatorInfo.CurrentSimulator().isNXOS)
		{
			Console.delayPrint("[", SimHelper.explodeCharacters("########################################"), "] 100%\nCopy complete.\n");
			Save(_DefaultPath);
		}
		else if(SimulatorInfo.CurrentSimulator().isIOS)
		{
			if(!Console.doing)
				Console.PMode = Console.Mode;
			Console.Mode = "copy";
			Console.PromptSet = "Destination filename [startup-config]? ";
		}
		
		_runningConfigMayHaveChanged = true;
		return true;
	}
	
	public void SaveRun()
	{
		Save(defaultRun);
	}
	
	/// <summary>
	/// Loads the named device's running file into the local slot, bypassing any telnet slot.
	/// </summary>
	public void LoadRun(string device)
	{
		_runningConfig = Load("RunningConfig_"+device.Replace(": ","_")+ ".cjc");
	}
	
	/// <summary>
	/// Deletes the startup file of the console's current device, which may differ from this
	/// instance's device.
	/// </summary>
	public void writeErase()
	{
		Delete(_DefaultPath);
	}

	/// <summary>
	/// Erases the startup file, then resets the running config, so every runningConfig call below
	/// reaches the new instance. It then reinitializes console state and starts setup. LastReset is
	/// set 6.5 days back, PID is 4000–9998 because the upper bound of Next is exclusive, and Usec
	/// joins the milliseconds with a three-digit random number, so 42 and 7 give "42007".
	/// </summary>
	public static void clearStartupConfig()
	{
		Console.ConOut = "";
		runningConfig.writeErase();
		runningConfig.Reset(runningConfig._DeviceName, runningConfig.getNetworkDeviceType());
		
		System.Random rand = new System.Random();
		Console.Mode = "global";
		Console.Command = string.Empty;
		Console.TimeIn = System.DateTime.Now;
		Console.LastReset = Console.TimeIn.AddDays(-6).AddHours(-12);
		Console.PID = rand.Next(4000,9999);
		Console.Usec = Console.TimeIn.Millisecond.ToString() + rand.Next(0,999).ToString("000");
				
		// VLAN 1 and the built-in alias are added only where the reset config lacks them.
		runningConfig.addVlan(1); //add vlan1 to every new config, the default vlan, which cannot be deleted
		// The reset config normally already holds VLAN 1 and the seed alias from initRouterConfig.
		// These calls keep both present without duplicating them.
		if(runningConfig.Alias.Count == 0)
			runningConfig.Alias.Add(new string[2]{"alias","show cli alias"});
		Console.CurrentUser = "admin";
		Console.Mode = "setup";
		Setup.Step = 0;
		Setup.Start();
	}

    /// <summary>
    /// Stamps the save with the simulated clock, writes through ConfigManager, and clears the
    /// changed flag last so a failed save does not clear it.
    /// </summary>
    public void Save(string configFileName)
	{
		_saveTime = Now();
		ConfigManager.save(this, configFileName, false);
        _runningConfigMayHaveChanged = false;
	}

    /// <summary>
    /// Removes the named stored config through ConfigManager.
    /// </summary>
    public static void Delete(string configFileName)
    {
        ConfigManager.deleteConfig(configFileName);
    }
		
	/// <summary>
	/// Checks the startup file of the console's current device.
	/// </summary>
	public static bool hasStartupConfig()
	{
		return hasStartupConfig(_DefaultPath);
	}
	
    public static bool hasStartupConfig(string configFileName)
    {
        return ConfigManager.hasConfig(configFileName);
    }

    /// <summary>
    /// Checks the running file of the console's current device.
    /// </summary>
    public static bool hasRunningConfig()
	{
		return hasRunningConfig(_DefaultRun);
	}

    public static bool hasRunningConfig(string configFileName)
    {
        return ConfigManager.hasConfig(configFileName);
    }

    /// <summary>
    /// Returns whatever ConfigManager.loadRC yields for the name. telnetRunningConfig treats a null
    /// result as no stored file.
    /// </summary>
    public static RouterConfig Load(string configFileName, bool isFilePath = false)
    {
        return ConfigManager.loadRC(configFileName);
    }

    /// <summary>
    /// Shows the device name for debugging output.
    /// </summary>
    public override string ToString()
    {
        return "RouterConfig: " + _DeviceName;
    }
}
