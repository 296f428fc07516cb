/*
 * Models one network interface of a simulated router or switch as an abstract protobuf-net
 * contract, whose subclasses are the five types named in its ProtoInclude attributes. It holds
 * layer-2 and layer-3 settings and checks each new IPv4 address against the other interfaces in
 * RouterConfig.runningConfig before accepting it. It renders IOS-style or NX-OS-style command
 * output, chosen by SimulatorInfo.CurrentSimulator(). Link state comes from walking Topology
 * connections and loading each peer device's saved running config through RouterConfig.Load.
 * SuperInit must run once slot, port, Type and parentDeviceName are final, because it derives Mac
 * and the link-local address that Ipv6AutoConfig later reuses.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System;
using ProtoBuf;
using ClassExtensions;

/// <summary>
/// The ProtoInclude numbers 600 to 604 record which subclass a saved interface is rebuilt as, so
/// they must stay unique and unchanged for saved configs to load back as the same types.
/// </summary>
[ProtoContract]
[ProtoInclude(600, typeof(Ethernet))]
[ProtoInclude(601, typeof(PortChannel))]
[ProtoInclude(602, typeof(Serial))]
[ProtoInclude(603, typeof(Tunnel))]
[ProtoInclude(604, typeof(Vlan))]
public abstract class Interface
{
    /// <summary>
    /// The type name is compared with Topology's connection type constants in SuperInit, TruePort
    /// and PingIdentifier, and with other interfaces' Type in the overlap check and InterfaceID, so
    /// an override changes MAC codes and identity matching.
    /// </summary>
    public virtual string Type
    {
        get
        {
            return "Interface";
        }
    }
    /// <summary>
    /// Read and written through Encapsulation. ShowFrameRelayLmi lower-cases it before comparing it
    /// with frame-relay, while ShowSubInt compares the parent serial interface's value, not this
    /// one, exactly with FRAME-RELAY.
    /// </summary>
    [ProtoMember(2, IsRequired = true)]
    public string encapsulation = "ARPA";
    /// <summary>
    /// Slot and port, together with Type, are what the overlap check and InterfaceID use to decide
    /// that two interface objects are the same interface; subPort is not part of that test.
    /// </summary>
    [ProtoMember(3, IsRequired = true)]
    public int slot; //slot=module number in NXOS
    [ProtoMember(4, IsRequired = true)]
    public int port;
    /// <summary>
    /// -1 marks a main interface. Shut treats any value from 0 up as a subinterface, slotPortString
    /// and ShowFrameRelayLmi add the suffix from 0 up, and PingIdentifier adds it only above 0.
    /// </summary>
    [ProtoMember(5, IsRequired = true)]
    public long subPort = -1;
    /// <summary>
    /// Normally written through Switchport, whose setter also drops the IPv4 address and mask when
    /// this turns true; NX-OS ToString prints a switchport line from it.
    /// </summary>
    [ProtoMember(6, IsRequired = true)]
    public bool switchPort; //true=switchport (router=false;switch=true)
    /// <summary>
    /// Interfaces start shut, and while shut an IPv4 address is accepted without the overlap check;
    /// NoShutdown runs that check before clearing this flag.
    /// </summary>
    [ProtoMember(7, IsRequired = true)]
    public bool shutdown = true;
    /// <summary>
    /// Writing this field directly, as SetIPandMask and Switchport do, skips the overlap check that
    /// the Ip property setter performs.
    /// </summary>
    [ProtoMember(8, IsRequired = true)]
    public IPAddress ip;
    /// <summary>
    /// OverwriteList makes protobuf-net replace the list built by the initializer rather than
    /// append the saved entries to it, so a loaded interface holds only its saved addresses.
    /// </summary>
    [ProtoMember(9, IsRequired = true, OverwriteList = true)]
    public List<IPAddress> Ipv6 = new List<IPAddress>();
    /// <summary>
    /// Returns the same list object, so changes made through either name are seen by both; after
    /// deleteAllIPv6 swaps in a new list, this getter returns the new one.
    /// </summary>
    public List<IPAddress> Ipv6AddressList { get{ return Ipv6; } }
    /// <summary>
    /// Holds the prefix lengths for Ipv6 and is restored the same way, so both lists come back with
    /// the counts they were saved with.
    /// </summary>
    [ProtoMember(10, IsRequired = true, OverwriteList = true)]
    public List<int> Ipv6Slash = new List<int>();
    public List<int> Ipv6SlashList { get{ return Ipv6Slash; } }
    /// <summary>
    /// Set by SuperInit from Mac; ShowIpv6Int reads its bytes to print the link-local
    /// solicited-node group.
    /// </summary>
    [ProtoMember(13, IsRequired = true)]
    public IPAddress ipv6LocalLink;
    /// <summary>
    /// Empty until SuperInit runs. Ipv6AutoConfig takes Mac.Substring(7), so SuperInit has to run
    /// before auto-configuration is switched on.
    /// </summary>
    [ProtoMember(14, IsRequired = true)]
    public string Mac = string.Empty;
    /// <summary>
    /// Read-only view of Mac that subclasses can override.
    /// </summary>
    public virtual string mac { get { return Mac; } }
    [ProtoMember(16, IsRequired = true)]
    public bool ipv6AutoConfig;
    /// <summary>
    /// Holds the dotted IPv4 mask, not the subnet ID. The Ip setter reads it, so callers must set
    /// Subnet first; IOS ToString prints it right after the address.
    /// </summary>
    [ProtoMember(17, IsRequired = true)]
    public virtual IPAddress Subnet { get; set; }
    /// <summary>
    /// The first three of these strings are what getRoutingString returns for rip, eigrp and ospf;
    /// RoutingOspfArea cannot be reached through it.
    /// </summary>
    [ProtoMember(18, IsRequired = true)]
    public string RoutingRip { get; set; }
    [ProtoMember(19, IsRequired = true)]
    public string RoutingEigrp { get; set; }
    [ProtoMember(20, IsRequired = true)]
    public string RoutingOspf { get; set; }
    [ProtoMember(21, IsRequired = true)]
    public string RoutingOspfArea { get; set; }
    /// <summary>
    /// Stamped with RouterConfig.runningConfig.Now() whenever SetIPandMask accepts an address;
    /// RouteString prints the route's age as Now() minus this value.
    /// </summary>
    [ProtoMember(22, IsRequired = true)]
    public DateTime Updated { get; set; }
    /// <summary>
    /// Not a protobuf member itself; the Description property is, so loading a saved config passes
    /// the text through its trimming setter.
    /// </summary>
    private string description;
    /// <summary>
    /// Switches Show, ToString and PingIdentifier to mgmt naming with the port number, and gives
    /// Show a separate set of fixed counters.
    /// </summary>
    [ProtoMember(23, IsRequired = true)]
    public bool isMgmtInt;
    [ProtoMember(24, IsRequired = true)]
    public int AdminDistance { get; set; }
    /// <summary>
    /// Compared with "negotiate" by the SwitchportMode setter on IOS, and printed by
    /// SwitchportString as the administrative trunking encapsulation.
    /// </summary>
    [ProtoMember(25, IsRequired = true)]
    public string TrunkEncap { get; set; }
    /// <summary>
    /// When this holds a number, the Vlan getter returns that number instead of the stored value,
    /// and ShowSubInt prints it as an encapsulation dot1Q line.
    /// </summary>
    [ProtoMember(26, IsRequired = true)]
    public string Encap { get; set; } // vlan-encap for subinterfaces
    [ProtoMember(27, IsRequired = true)]
    public bool PortSecurity { get; set; }
    /// <summary>
    /// PortSecurity, PsMax and PsViolation feed ShowPS, which prints Shutdown when PsViolation is
    /// null or empty.
    /// </summary>
    [ProtoMember(28, IsRequired = true)]
    public int PsMax { get; set; }
    [ProtoMember(29, IsRequired = true)]
    public string PsViolation { get; set; }
    /// <summary>
    /// PortFast and Bpduguard each add a spanning-tree line to the IOS ToString output when true.
    /// </summary>
    [ProtoMember(30, IsRequired = true)]
    public bool PortFast { get; set; }
    [ProtoMember(31, IsRequired = true)]
    public bool Bpduguard { get; set; }
    /// <summary>
    /// Set together by setChannelGroup; ToString prints a channel-group line only when PortGroup is
    /// above 0 and PortGroupMode is not empty.
    /// </summary>
    [ProtoMember(32, IsRequired = true)]
    public int PortGroup { get; set; }
    [ProtoMember(33, IsRequired = true)]
    public string PortGroupMode { get; set; }
    private bool serializing;
    /// <summary>
    /// These flags tell property accessors that a protobuf or serialization pass is in progress.
    /// </summary>
    [System.Runtime.Serialization.OnSerializing()]
    public void OnSerializing()
    {
        serializing = true;
    }
    [System.Runtime.Serialization.OnSerialized()]
    public void OnSerialized()
    {
        serializing = false;
    }
    /// <summary>
    /// Raised by OnDeserializing and lowered by OnDeserialized. While it is raised, the Vlan getter
    /// ignores Encap and the SwitchportMode setter skips its trunk check, because other members may
    /// not be restored yet.
    /// </summary>
    private bool deserializing;
    [System.Runtime.Serialization.OnDeserializing()]
    public void OnDeserializing()
    {
        deserializing = true;
    }
    [System.Runtime.Serialization.OnDeserialized()]
    public void OnDeserialized()
    {
        deserializing = false;
    }
    /// <summary>
    /// Default access VLAN 1, returned by Vlan only when Encap is empty or not a number.
    /// </summary>
    int _Vlan = 1;
    /// <summary>
    /// Saving reads this getter, so the stored value is the number in Encap whenever Encap parses.
    /// For example, Encap "20" with _Vlan 1 saves 20, and Encap "abc" saves _Vlan.
    /// </summary>
    [ProtoMember(34, IsRequired = true)]
    public int Vlan
    {
        get
        {
            // TryParse overwrites this local, so the initial 1 is never returned; when parsing
            // fails, the getter falls through to _Vlan.
            int vlan = 1;
            // The number parsed from Encap, the subinterface's vlan encapsulation, takes
            // precedence over the stored _Vlan. While deserializing, the stored value is returned
            // instead, so a half-loaded Encap cannot stand in for it.
            if (!deserializing && !string.IsNullOrEmpty(Encap) && int.TryParse(Encap, out vlan))
            {
                return vlan;
            }
            return _Vlan;
        }
        set
        {
            _Vlan = value;
        }
    }
    [ProtoMember(35, IsRequired = true)]
    public virtual bool SwitchPortMonitor { get; set; }
    /// <summary>
    /// AccessGroupIn and AccessGroupOut are the names printed after ip access-group by IOS ToString
    /// and by AccessGroupString; an empty value prints nothing for that direction.
    /// </summary>
    [ProtoMember(36, IsRequired = true)]
    public virtual string AccessGroupIn { get; set; }
    [ProtoMember(37, IsRequired = true)]
    public virtual string AccessGroupOut { get; set; }
    [ProtoMember(38, IsRequired = true)]
    public bool LinkConnected { get; set; }
    /// <summary>
    /// Duplex and Speed are printed as they stand on IOS routed ports by ToString.
    /// </summary>
    [ProtoMember(39, IsRequired = true)]
    public string Duplex { get; set; }
    [ProtoMember(40, IsRequired = true)]
    public string Speed { get; set; }
    /// <summary>
    /// Gates ShowCdpInt, which prints nothing unless this is true and the simulator is IOS.
    /// </summary>
    [ProtoMember(41, IsRequired = true)]
    public bool CdpEnable { get; set; }
    [ProtoMember(42, IsRequired = true)]
    public string ipNat { get; set; }
    [ProtoMember(43, IsRequired = true, OverwriteList = true)]
    public string[] ospfv3 = new string[2] { string.Empty, string.Empty };
    [ProtoMember(44, IsRequired = true)]
    public string eigrpv6 { get; set; }//<--Kept for old save migration.
    /// <summary>
    /// Matched against Topology.allDevices by SuperInit and against connection[1] by
    /// Ipv6AutoConfig, and opens every PingIdentifier.
    /// </summary>
    [ProtoMember(45, IsRequired = true)]
    public string parentDeviceName;
    [ProtoMember(46, IsRequired = true)]
    public RouterConfig.NetworkDeviceType parentDeviceType = RouterConfig.NetworkDeviceType.Unknown;

    /// <summary>
    /// The owner is taken from Console.deviceCon at the moment of construction, so an interface
    /// built while the console is on another device is attributed to that device until the name is
    /// changed.
    /// </summary>
    public Interface()
    {
        // A new interface belongs to the device the console is currently on, unless a name is
        // already set.
        if (parentDeviceName == null)
        {
            parentDeviceName = Console.deviceCon;
        }
    }

    /// <summary>
    /// The match is exact and case-sensitive, so "RIP" or "ospfv3" also gets the empty string.
    /// </summary>
    public string getRoutingString(string typeString)
    {
        if (typeString == "rip")
        {
            return RoutingRip;
        }
        else if (typeString == "eigrp")
        {
            return RoutingEigrp;
        }
        else if (typeString == "ospf")
        {
            return RoutingOspf;
        }
        // Protocol names other than rip, eigrp and ospf yield an empty string.
        return string.Empty;
    }

    /// <summary>
    /// ShowFrameRelayLmi lower-cases this to choose which counter lines follow the header; a value
    /// other than dce, dte or nni prints the header alone.
    /// </summary>
    [ProtoMember(47, IsRequired = true)]
    public string FrIntfType = "dte"; //DTE or DCE

    /// <summary>
    /// Entry index 0 is the input DLCI, which AddFrRoute keeps unique across entries; OverwriteList
    /// makes a load replace the list rather than extend it.
    /// </summary>
    [ProtoMember(48, IsRequired = true, OverwriteList = true)]
    public List<ClassExtensions.StringArray> FrRoute = new List<ClassExtensions.StringArray>(); //DLCI input,Interface Type,Interface Number,DLCI output
    /// <summary>
    /// 0 means no DLCI. ShowFrameRelayMap lists the interface only above 0, and ShowSubInt prints
    /// the interface-dlci line only above 15; writes through IntDlci are checked against the other
    /// serial interfaces on this port.
    /// </summary>
    [ProtoMember(49, IsRequired = true)]
    public int intDlci = 0; //DLCI to use on this interface

    /// <summary>
    /// Super Initialization. Sets Mac to generated value based on port info;
    /// </summary>
    public void SuperInit()
    {
        // With an empty Topology.allDevices the index stays 0; otherwise the name is looked up as
        // given and then with a leading dot.
        int parentDeviceIndex = 0;
        if (Topology.allDevices.Count > 0)
        {
            parentDeviceIndex = Topology.allDevices.IndexOf(parentDeviceName);
            if (parentDeviceIndex < 0)
            {
                parentDeviceIndex = Topology.allDevices.IndexOf(parentDeviceName);
            }
            if (parentDeviceIndex < 0)
            {
                parentDeviceIndex = Topology.allDevices.IndexOf("." + parentDeviceName);
            }
            if (parentDeviceIndex < 0)
            {
                // A device not found in Topology.allDevices gets index Count, one past the last
                // real index, so its MAC still differs from those of listed devices.
                parentDeviceIndex = Topology.allDevices.Count;
            }
        }
        // Two hex digits padded with 'B': index 3 gives "B3" and index 26 gives "1A". An index of
        // 256 or more keeps only its first two digits, so 300 (12C) gives "12".
        string tnum = Int2Hex(parentDeviceIndex, 2, "B");
        // "A" covers every Type other than the three compared below.
        string typenum = "A";
        if (Type == Topology.ConnectionTypeFastEthernet)
        {
            typenum = "2";
        }
        else if (Type == Topology.ConnectionTypeGigEthernet)
        {
            typenum = "3";
        }
        else if (Type == Topology.ConnectionTypeSerial)
        {
            typenum = "4";
        }
        // The MAC is built from the device index, the interface type code, slot+1 and port+1,
        // padded with 'B' or '0'. For example, device index 3, GigEthernet, slot 0 and port 1 give
        // "0000:00B3:31B2".
        Mac = "0000:00" + tnum + ":" + typenum + Int2Hex(slot + 1, 1, "0") + Int2Hex(port + 1, 2, "B");
        // The link-local address reuses the MAC from character 7 on. From "0000:00B3:31B2" this
        // gives "FE80::20D:BDFF:FEB3:31B2".
        if (!IPAddress.TryParse("FE80::20D:BDFF:FE" + Mac.Substring(7), out ipv6LocalLink))
        {
            // IPAddress.TryParse leaves ipv6LocalLink null on failure, so only this log line
            // records the problem.
            Debug.Log("Failed to setup ipv6LocalLink");
        }
    }

    /// <summary>
    /// Formats the value as uppercase hex, prepends pad until the text reaches length, then keeps
    /// the leftmost length characters if the text is longer. For example, (5, 2, "B") gives "B5",
    /// and (16, 1, "0") gives "1" from "10".
    /// </summary>
    string Int2Hex(int intInt, int length = 2, string pad = "0")
    {
        string Ihex = String.Format("{0:X}", intInt);
        while (Ihex.Length < length)
        {
            Ihex = pad + Ihex;
        }
        if (Ihex.Length > length)
        {
            Ihex = Ihex.Substring(0, length);
        }
        return Ihex;
    }

    /// <summary>
    /// Backing store that the setter writes only after the trunk check passes; IOS SwitchportString
    /// reads it directly.
    /// </summary>
    private string switchportMode { get; set; }
    [ProtoMember(50, IsRequired = true)]
    public string SwitchportMode
    {
        get
        {
            return switchportMode;
        }
        set
        {
            // An IOS interface whose trunk encapsulation is "negotiate" cannot be set to trunk:
            // the message is printed and the old mode is kept. The check is skipped while a saved
            // config is loaded.
            if (!deserializing && (SimulatorInfo.CurrentSimulator().isIOS) && value == "trunk" && TrunkEncap == "negotiate")
            {
                Console.print("Command rejected: An interface whose trunk encapsulation is \"Auto\" can not be configured to \"trunk\" mode.\n");
                return;
            }
            switchportMode = value;
        }
    }

    /// <summary>
    /// Callers use this text as the interface number when matching Topology connections, as Up and
    /// SwitchportString do, and when comparing in AddFrRoute. The suffix comes from the SubPort
    /// property, which subclasses can override.
    /// </summary>
    public virtual string slotPortString(bool includeSubPort = false)
    {
        // The subinterface number is appended only when requested and subPort > -1, e.g. "0/1.5".
        return slot + "/" + port + ((includeSubPort && subPort > -1) ? "." + SubPort : string.Empty);
    }
    /// <summary>
    /// inIP is the candidate's subnet ID, derived from this interface's own ip and Subnet when
    /// null. printString may hold [ipAdd_in], [taken_type] and [taken_SlotPort], which are replaced
    /// for each report. printEveryFind collects one line per overlap, and continuePastFound keeps
    /// scanning after an overlap with an interface that is up.
    /// </summary>
    private bool doesInterfaceOverlapAnyOtherInterface(IPAddress inIP = null, string printString = null, bool printEveryFind = false, bool continuePastFound = false)
    {
        if (inIP == null)
        {
            inIP = SimHelper.SubnetID(ip, Subnet);
        }
        string foundSlotPort = string.Empty;
        string foundType = string.Empty;
        bool TakenNotShutdowned = true;
        string multipleAccumString = string.Empty;


        foreach (Interface intf in RouterConfig.runningConfig.getAllInterfaces())
        {
            // Interfaces with no IPv4 address cannot overlap and are skipped.
            if (intf.Ip == null) { continue; }
            //If not the same interface, check to see if IPs overlap.
            if (intf.Type != Type || intf.slot != slot || intf.port != port)
            {
                IPAddress theirIP = SimHelper.SubnetID(intf.Ip, intf.Subnet);
                // Overlap means that the other interface's subnet ID, under its own mask, or its
                // own address equals the candidate subnet ID, all compared as text.
                if (theirIP.ToString() == inIP.ToString() || intf.Ip.ToString() == inIP.ToString())
                {
                    // This stays true only while every overlapping interface found so far is shut
                    // down, so overlaps with shut interfaces alone are never reported.
                    TakenNotShutdowned = TakenNotShutdowned && intf.shutdown;
                    // Only the last overlap found is kept for the single-message case.
                    foundType = intf.Type;
                    foundSlotPort = intf.slot + "/" + intf.port;
                    if (printEveryFind && printString != null)
                    {
                        multipleAccumString += printString.Replace("[ipAdd_in]", inIP.ToString()).Replace("[taken_type]", foundType).Replace("[taken_SlotPort]", foundSlotPort) + "\n";
                    }
                    // Without continuePastFound the scan stops at the first overlap with an
                    // interface that is up.
                    if (!TakenNotShutdowned && !continuePastFound) { break; }
                    continue;
                }
            }
        }
        if (!string.IsNullOrEmpty(multipleAccumString))
        {
            // All per-find lines go out in one More.Start call, before the result is decided.
            More.Start(multipleAccumString);
        }
        // The result is false when nothing overlaps or every overlapping interface is shut down.
        // Messages collected per find have already been shown by then.
        if (string.IsNullOrEmpty(foundSlotPort) || TakenNotShutdowned)
        {
            return false;
        }
        else
        {
            // A single message is printed only when no per-find messages were collected.
            if (printString != null && string.IsNullOrEmpty(multipleAccumString))
            {
                More.Start(printString.Replace("[ipAdd_in]", inIP.ToString()).Replace("[taken_type]", foundType).Replace("[taken_SlotPort]", foundSlotPort));
            }
            return true;
        }
    }
    public IPAddress Ip
    {
        get
        {
            return ip;
        }
        set
        {
            // A shut interface or a null value skips the overlap check; the check runs again in
            // NoShutdown. Subnet must be set before Ip, because the subnet ID is computed from it.
            if (shutdown || value == null)
            {
                ip = value;
            }
            else
            {
                if (Subnet == null)
                {
                    Debug.LogError("ERROR!!!!! Subnet is null. This will probably cause setting the Ip to fail. Please alter the order of how the ipaddress command so subnet is set first.");
                }
                // The scan compares the subnet ID of the proposed address under the current mask.
                // On overlap, the message goes to More.Start and ip keeps its old value.
                IPAddress inIP = SimHelper.SubnetID(value, Subnet);
                // Called with the defaults, so the scan stops at the first overlap with an unshut
                // interface and prints one message naming it.
                if (!doesInterfaceOverlapAnyOtherInterface(inIP, "% " + value.ToString() + " overlaps with address configured on [taken_type][taken_SlotPort]"))
                {
                    ip = value;
                }
            }
        }
    }

    public IPAddress Ipv6LocalLink
    {
        get
        {
            return ipv6LocalLink;
        }
        set
        {
            ipv6LocalLink = value;
        }
    }

    public bool Ipv6AutoConfig
    {
        get
        {
            return ipv6AutoConfig;
        }
        set
        {
            // Turning this on looks for a link from this interface whose far end has a /64
            // address; turning it off changes no addresses.
            ipv6AutoConfig = value;
            if (ipv6AutoConfig)
            {
                // Each connection is read as type, this device, this slot/port, peer device and
                // peer slot/port, so only links recorded with this device on the first side are
                // used.
                foreach (string[] connection in Topology.connections)
                {
                    Interface localInt = RouterConfig.runningConfig.getInterface(connection[2], connection[0]);
                    //1: FE -- 2: 0/1 --3:SW1  --4:FA --5:0/1
                    if (connection[0] == Type && connection[1] == parentDeviceName && localInt == this && localInt.Ipv6.Count < 1 && !localInt.Shut)
                    {
                        // The peer's saved config file name is built from its device name with ":
                        // " replaced by "_".
                        RouterConfig r = RouterConfig.Load("RunningConfig_" + connection[3].Replace(": ", "_") + ".cjc");
                        Interface other = r.getInterface(connection[4], connection[0]);
                        // Only a peer whose first IPv6 address is a /64 is used. Its 64-bit prefix
                        // is joined with the MAC-derived host part, the same one used for the
                        // link-local address.
                        if (other != null && other.Ipv6.Count > 0 && !other.Shut && other.Ipv6Slash[0] == 64)//XXXX:XXXX:XXXX:XXXX
                        {
                            string newIpString = (SimHelper.SubnetIDv6(other.Ipv6[0], other.Ipv6Slash[0]) + ":20D:BDFF:FE" + Mac.Substring(7) + "/" + other.Ipv6Slash[0]);
                            addIPv6(newIpString);
                        }
                        continue;
                    }
                }
            }
        }
    }

    public virtual string[] OSPFv3
    {
        get
        {
            return ospfv3;
        }
        set
        {
            ospfv3 = value;
        }
    }

    public virtual bool Switchport
    {
        get
        {
            return switchPort;
        }
        set
        {
            // Turning switchport off does not bring the old address back.
            switchPort = value;
            //setting an IP will override switchport
            if (value)
            {
                // Turning on switchport removes the layer-3 address and mask.
                ip = null;
                Subnet = null;
            }
        }
    }

    public int Slot
    {
        get
        {
            return slot;
        }
    }

    public int Port
    {
        get
        {
            return port;
        }
    }

    public int TruePort
    {
        get
        {
            if (SimulatorInfo.CurrentSimulator().isNXOS && Type == Topology.ConnectionTypeGigEthernet)
            {
                // Gig ports are numbered after the other ports. On NX-OS they are offset by 384;
                // on IOS they are offset by the count of runningConfig.E.
                return port + 384;
            }
            else if (SimulatorInfo.CurrentSimulator().isIOS && Type == Topology.ConnectionTypeGigEthernet)
            {
                return port + RouterConfig.runningConfig.E.Count;
            }
            else
            {
                return port;
            }
        }
    }

    public string Encapsulation
    {
        get
        {
            return encapsulation;
        }
        set
        {
            encapsulation = value;
        }
    }

    public virtual long SubPort
    {
        get
        {
            return subPort;
        }
        set
        {
            subPort = value;
        }
    }

    [ProtoMember(51, IsRequired = true)]
    public string Description
    {
        get
        {
            return description;
        }
        set
        {
            // The description is stored trimmed; null becomes an empty string.
            description = value != null ? value.Trim() : string.Empty;
        }
    }

    public virtual bool Shut
    {
        get
        {
            // A subinterface (subPort >= 0) never reports itself as shut through Shut, whatever
            // its shutdown flag holds.
            if (subPort >= 0)
            {
                return false;
            }
            // Up, StateUpAdmin, Show and ToString read the shutdown field rather than Shut, so
            // they still report a shut subinterface as down.
            return shutdown;
        }
        set
        {
            shutdown = value;
        }
    }
    public virtual bool Up
    {
        get
        {
            // A shut interface is down without any peer being consulted.
            if (shutdown)
            {
                return false;
            }


            // The interface is up only when it is not shut and at least one connected peer, loaded
            // from that device's saved running config, is not shut.
            foreach (string[] connection in Topology.ConnectionsOfTypeToDevice(Type, RouterConfig.runningConfig._DeviceName, slotPortString(false), true))
            {
                //1: FE -- 2: 0/1 --3:SW1  --4:FA --5:0/1
                RouterConfig r = RouterConfig.Load("RunningConfig_" + Topology.cleanDeviceName(connection[1] == RouterConfig.runningConfig._DeviceName ? connection[3] : connection[1]).Replace(": ", "_") + ".cjc");
                Interface other = r == null ? null : r.getInterface(connection[1] == RouterConfig.runningConfig._DeviceName ? connection[4] : connection[2], connection[0]);
                // A null config, or a peer config without that interface, is skipped and the next
                // connection is tried.
                if (r != null && other != null && !other.Shut)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Ip = null goes through the property, whose null branch stores the value without any check.
    /// </summary>
    public void NoIP()
    {
        Ip = null;
        Subnet = null;
    }
    public void NoIP(string ipAddress, string subnetMask)
    {
        // The address and mask must match the stored ones exactly as text, so the mask has to be
        // in dotted form such as 255.255.255.0. Anything else prints the error and keeps both.
        if (!string.IsNullOrEmpty(ipAddress) && !string.IsNullOrEmpty(subnetMask) && Ip != null && Subnet != null && ipAddress == Ip.ToString() && subnetMask == Subnet.ToString())
        {
            this.Ip = null;
            this.Subnet = null;
        }
        else { Console.print("% No such address configured on this interface\n"); }
    }
    /// <summary>
    /// Both strings must parse. On success the address and mask are written to the fields together,
    /// bypassing the Ip setter, so the overlap check runs only once, here.
    /// </summary>
    public void SetIPandMask(string _IpIN, string _SubnetIN)
    {
        IPAddress inIP;
        IPAddress inSubnet;
        if (IPAddress.TryParse(_IpIN, out inIP) && IPAddress.TryParse(_SubnetIN, out inSubnet))
        {
            // A shut interface takes the address without the overlap check. A failed parse of
            // either string clears both the address and the mask.
            if (shutdown || inIP == null || inSubnet == null)
            {
                ip = inIP;
                Subnet = inSubnet;
                Updated = RouterConfig.runningConfig.Now();
            }
            else
            {
                IPAddress inIPAdd = SimHelper.SubnetID(inIP, inSubnet);
                string printStringForIOS = "% " + inIP.ToString() + " overlaps with address configured on [taken_type][taken_SlotPort]";
                // On IOS one overlap line is printed for every overlapping interface; on other
                // systems only one is printed.
                bool printForEveryFound = SimulatorInfo.CurrentSimulator().isIOS;
                // The scan continues past the first overlap and prints a line for each one on IOS;
                // on overlap, the address, the mask and Updated all stay unchanged.
                if (!doesInterfaceOverlapAnyOtherInterface(inIPAdd, printStringForIOS, printForEveryFound, true))
                {
                    ip = inIP;
                    Subnet = inSubnet;
                    Updated = RouterConfig.runningConfig.Now();
                }
            }
        }
        else
        {
            ip = null;
            Subnet = null;
        }
    }

    /// <summary>
    /// address is "address/prefix": the text before the first '/' is the address, and the prefix
    /// length is a match of Rex.ipv6Slash on the whole string. Duplicates are found by normalized
    /// text, so 2001:db8::1 and 2001:DB8:0::1 are the same, and the second add returns false
    /// whatever its prefix.
    /// </summary>
    public bool addIPv6(string address)
    {
        foreach (IPAddress checkIp in Ipv6)
        {
            if (checkIp.ToString() == IPAddress.Parse(address.Split('/')[0]).ToString())
            {
                return false;
            }
        }
        Ipv6.Add(IPAddress.Parse(address.Split('/')[0]));
        // Ipv6 and Ipv6Slash are parallel lists: entry i of Ipv6Slash is the prefix length of
        // Ipv6[i]. Every add and remove must touch both.
        Ipv6Slash.Add(int.Parse(Regex.Match(address, Rex.ipv6Slash).ToString()));
        return true;
    }

    /// <summary>
    /// An entry is removed only when both the address, compared as normalized text, and the
    /// prefix-length text match. A matching address with another prefix returns false and leaves
    /// both lists as they were.
    /// </summary>
    public bool deleteIPv6(string address)
    {
        for (int i = 0; i < Ipv6.Count; i++)
        {
            if (Ipv6[i].ToString() == IPAddress.Parse(address.Split('/')[0]).ToString())
            {
                if (Ipv6Slash[i].ToString() == Regex.Match(address, Rex.ipv6Slash).ToString())
                {
                    // Both parallel lists are removed at the same index so they stay aligned.
                    Ipv6.RemoveAt(i);
                    Ipv6Slash.RemoveAt(i);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Always returns true, even when there was nothing to delete.
    /// </summary>
    public bool deleteAllIPv6()
    {
        // Both lists are replaced together so they stay the same length.
        Ipv6 = new List<IPAddress>();
        Ipv6Slash = new List<int>();
        return true;
    }

    /// <summary>
    /// Requires IPv6 unicast routing and at least one IPv6 address; each failure prints its message
    /// and returns false with ospfv3 unchanged.
    /// </summary>
    public bool setOspfv3(string processId, string area)
    {
        if (!RouterConfig.runningConfig._IPv6UnicastRouting)
        {
            Console.print("% IPv6 routing not enabled\n");
            return false;
        }
        if (Ipv6.Count < 1)
        {
            Console.print("OSPFv3: No IPV6 enabled on this interface\n");
            return false;
        }
        // addRoutingProtocol may change the console name and mode. Both are put back so the user
        // stays in interface configuration.
        string tmp = Console.Name;
        string mode = Console.Mode;
        RouterConfig.runningConfig.addRoutingProtocol("ospfv3", processId);
        Console.Name = tmp;
        Console.Mode = mode;
        // The array is replaced rather than edited, so the previous process and area are dropped.
        ospfv3 = new string[2] { processId, area };
        return true;
    }

    /// <summary>
    /// A null channel from getPortChannel returns false with no message. A channel not yet marked
    /// as existing is marked and announced before the member limit is checked.
    /// </summary>
    public bool setChannelGroup(int groupNumber, string mode)
    {
        PortChannel outChannel = RouterConfig.runningConfig.getPortChannel(groupNumber);
        if (outChannel == null)
        {
            return false;
        }
        else if (!outChannel.exists)
        {
            outChannel.exists = true;
            Console.print("Creating a port-channel interface Port-channel " + groupNumber + "\n\n");
        }
        // A port channel holds at most 8 member interfaces.
        if (outChannel.Interfaces().Count >= 8)
        {
            // Type.Substring(0, 2) gives the two-letter short name used in the message.
            Console.print("Command rejected (Port-channel" + groupNumber + ", " + this.Type.Substring(0, 2) + this.slotPortString(false) + "): Channel group limit reached\n\n% Interface range command failed for " + Type + slotPortString(false) + "\n");
            return false;
        }
        // Only membership is recorded, as the group number and mode on this interface; this method
        // adds nothing to the channel object.
        PortGroup = groupNumber;
        PortGroupMode = mode;
        return true;
    }

    /// <summary>
    /// This function will add a frame relay route to an interface
    /// </summary>
    public bool AddFrRoute(string DlciInput, string InterfaceType, string InterfaceNumber, string DlciOutput)
    {
        // Any empty argument returns false without a message.
        if (string.IsNullOrEmpty(DlciInput) || string.IsNullOrEmpty(InterfaceType) || string.IsNullOrEmpty(InterfaceNumber) || string.IsNullOrEmpty(DlciOutput))
        {
            return false;
        }
        // Each entry is read as a string array; index 0 is the input DLCI, and a repeat of it on
        // this interface is refused.
        foreach (string[] dlciString in FrRoute)
        {
            if (dlciString[0] == DlciInput)
            {
                Console.print("Can't use same dlci on overlapping circuits\n");
                return false;
            }
        }
        // Switching onto this same interface is refused when InterfaceType is a case-insensitive
        // prefix of Type and InterfaceNumber equals the slot/port text, so abbreviations of the
        // type name also match.
        if (Type.StartsWith(InterfaceType, StringComparison.OrdinalIgnoreCase) && slotPortString(false) == InterfaceNumber)
        {
            Console.print("Can not switch on same interface\n");
            return false;
        }
        FrRoute.Add(new string[] { DlciInput, InterfaceType, InterfaceNumber, DlciOutput });
        return true;
    }

    public int IntDlci
    {
        get
        {
            return intDlci;
        }
        set
        {
            // Setting the current value again is a no-op and skips the in-use check.
            if (value == intDlci)
            {
                return;
            }
            // usedPorts stays empty when the DLCI is free; a non-empty value both blocks the
            // change and names the interface in the message.
            string usedPorts = string.Empty;
            // A DLCI already used by the unshut main serial interface, or by an unshut
            // subinterface on the same slot/port, is rejected. When there are several such
            // interfaces, only the last one is named.
            if (!RouterConfig.runningConfig.getS(slot + "/" + port).shutdown && RouterConfig.runningConfig.getS(slot + "/" + port).intDlci == value)
            {
                usedPorts = Type + Slot + "/" + Port + "\n";
            }
            foreach (Serial s in RouterConfig.runningConfig._SubS)
            {
                if (!s.shutdown && s.slot == slot && s.port == port && s.intDlci == value)
                {
                    usedPorts = s.Type + s.Slot + "/" + s.Port + "." + s.SubPort + "\n";
                }
            }
            if (string.IsNullOrEmpty(usedPorts))
            {
                intDlci = value;
            }
            else
            {
                Console.print("%PVC already assigned to sub-interface " + usedPorts + "\n");
            }
        }
    }

    public int InterfaceID()
    {
        int i = 0;
        // The ID is the 1-based position in getAllInterfaces(false); 0 means the interface was not
        // found.
        foreach (Interface intf in RouterConfig.runningConfig.getAllInterfaces(false))
        {
            i++;
            // The match ignores subPort, so a subinterface gets the ID of the first interface with
            // the same type and slot/port.
            if (intf.Type == Type && intf.slotPortString(false) == slotPortString(false))
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Same as reading Up, including its reload of the peers' configs.
    /// </summary>
    public bool StateUp()
    {
        return Up;
    }
    /// <summary>
    /// Three states: "administratively down" when shut, otherwise "up" or "down" from Up.
    /// </summary>
    public virtual string StateUpAdmin()
    {
        if (shutdown)
        {
            return "administratively down";
        }
        else
        {
            if (StateUp())
            {
                return "up";
            }
            else
            {
                return "down";
            }
        }
    }
    /// <summary>
    /// Builds NX-OS style show interface text. Only the state lines, description, address,
    /// encapsulation, port mode and the mgmt or Ethernet branch vary; the counters are fixed text.
    /// </summary>
    public virtual string Show()
    {
        string outString = string.Empty;

        if (isMgmtInt)
        {
            outString += "mgmt" + port + " is " + (shutdown ? "down" : "up") + "\n";
        }
        else
        {
            // Up is read twice on this line, and each read loads the peers' saved configs again.
            outString += Type + slot + "/" + port + " is " + (Up ? "up" : "down") + (shutdown ? " (Administratively down)" : string.Empty) + (!shutdown && !Up ? " (Link not connected)" : string.Empty) + "\n";
        }
        // The last group of the burned-in address is port plus 4035 in lowercase hex, padded to
        // four digits; port 1 gives 4036, printed as 0fc4.
        outString += "admin state is " + (shutdown ? "down" : "up") + ", Dedicated Interface\n\tHardware: "
            + (isMgmtInt ? Type + ", address: 4055.3925.8c18 (bia 4055.3925.8c18)\n" : "10/100/1000 Ethernet, address: 0026.9823.7c41 (bia f866.f23e." + (port + 4035).ToString("x").PadLeft(4, '0') + ")\n");
        if (!string.IsNullOrEmpty(description))
        {
            outString += "\tDescription: " + description + "\n";
        }
        if (ip != null)
        {
            // A missing mask prints the address as /0.
            string subAppend = "/0";
            if (Subnet != null)
            {
                subAppend = "/" + Commands.SubToSlash(Subnet.ToString());
            }
            outString += "\tInternet Address is " + ip.ToString() + subAppend + "\n";
        }
        outString += "\tMTU 1500 bytes, BW 1000000 Kbit, DLY 10 usec\n\treliability 255/255, txload 1/255, rxload 1/255\n\tEncapsulation " + encapsulation + ", medium is broadcast\n"
           + ((Switchport) ? "\tPort mode is " + SwitchportMode + "\n" : string.Empty) + "\t" + (isMgmtInt ? "full-duplex, 100 Mb/s\n" : "auto-duplex, auto-speed\n")
           + (isMgmtInt ? string.Empty : "\tBeacon is turned off\n") + "\tAuto-Negotiation is turned on\n"
           + (isMgmtInt ? string.Empty : "\tInput flow-control is off, output flow-control is off\n")
           + "\tAuto-mdix is turned " + (isMgmtInt ? "on" : "off") + "\n" + (isMgmtInt ? string.Empty : "\tswitchport monitor is off\n");
        outString += "EtherType is 0x" + (isMgmtInt ? "0000\n" : "8100\n")
           + (isMgmtInt ? string.Empty : "\tEEE (efficient-ethernet) : n/a\n\tLast link flapped never\n\tLast clearing of \"show interface\" counters never\n\t0 interface resets\n")
           + "\t" + (isMgmtInt ? "1 minute" : "30 seconds") + " input rate " + (isMgmtInt ? "848" : "0") + " bits/sec, 0 packets/sec\n"
           + "\t" + (isMgmtInt ? "1 minute" : "30 seconds") + " output rate " + (isMgmtInt ? "40" : "0") + " bits/sec, 0 packets/sec\n"
           + (isMgmtInt ?
           "\tRx\n\t\t5149 input packets 2 unicast packets 2643 multicast packets\n\t\t2504 broadcast packets 676767 bytes\n\tTx\n\t\t353 output packets 210 unicast packets 115 multicast packets\n\t\t28 broadcast packets 42994 bytes\n\n"
           : "\tLoad-Interval #2: 5 minute (300 seconds)\n\t\tinput rate 0 bps, 0 pps; output rate 0 bps, 0 pps\n" +
               (Switchport ? string.Empty : "\tL3 in Switched:\n\t\tucast: 0 pkts, 0 bytes - mcast: 0 pkts, 0 bytes\n\tL3 out Switched:\n\t\tucast: 0 pkts, 0 bytes - mcast: 0 pkts, 0 bytes\n") +
               "\tRX\n\t\t0 unicast packets  0 multicast packets  0 broadcast packets\n\t\t0 input packets  0 bytes\n\t\t0 jumbo packets  0 storm suppression packets\n\t\t0 runts  0 giants  0 CRC  0 no buffer\n\t\t0 input error  0 short frame  0 overrun   0 underrun  0 ignored\n\t\t0 watchdog  0 bad etype drop  0 bad proto drop  0 if down drop\n\t\t0 input with dribble  0 input discard\n\t\t0 Rx pause\n\tTX\n\t\t0 unicast packets  0 multicast packets  0 broadcast packets\n\t\t0 output packets  0 bytes\n\t\t0 jumbo packets\n\t\t0 output error  0 collision  0 deferred  0 late collision\n\t\t0 lost carrier  0 no carrier  0 babble  0 output discard\n\t\t0 Tx pause\n\n");

        return outString;
    }

    public void Shutdown()
    {
        // Only the flag changes; addresses and other settings stay, so NoShutdown can bring the
        // interface back with them.
        shutdown = true;
    }
    public void NoShutdown()
    {
        // Without an IPv4 address there is nothing to overlap, so the interface comes up directly.
        if (ip == null)
        {
            shutdown = false;
            return;
        }
        string printStringForIOS = string.Empty;
        // The check uses the current address and mask, so an address accepted while shut can be
        // found to overlap only at this point.
        IPAddress inIP = SimHelper.SubnetID(Ip, Subnet);
        printStringForIOS = "% " + ip.ToString() + " overlaps with address configured on [taken_type][taken_SlotPort]";
        bool printForEveryFound = SimulatorInfo.CurrentSimulator().isIOS;

        if (SimulatorInfo.CurrentSimulator().isNXOS)
        {
            // On NX-OS the overlap is reported as a netstack log line instead of the IOS message.
            printStringForIOS = RouterConfig.runningConfig.Now().ToString("yyyy MMM d h:mm:ss") + " switch %$ VDC-1 %$ %NETSTACK-2-CRIT_FAILURE: netstack [3837] Failed to configure IP address on " + Type + slotPortString(false) + ". IP address overlaps with one of the address configured on [taken_type][taken_SlotPort]." + Type + slotPortString(false) + " has been shutdown. Please change the IP address to avoid overlap and perform a \"no shutdown\"";
        }
        // On overlap the interface stays shut down; otherwise it is brought up.
        if (doesInterfaceOverlapAnyOtherInterface(inIP, printStringForIOS, printForEveryFound, true))
        {
            shutdown = true;
        }
        else
        {
            shutdown = false;
        }
    }
    public virtual string ToString()
    {
        // Writes the running-config stanza for this interface. NX-OS names it Ethernet or mgmt
        // whatever Type holds, IOS uses Type, and any other simulator gets an empty string.
        string outString = string.Empty;
        if (SimulatorInfo.CurrentSimulator().isNXOS)
        {
            if (isMgmtInt)
            {
                outString += "interface mgmt" + port + "\n";
            }
            else
            {
                outString += "interface Ethernet" + Slot + "/" + Port + "\n";
            }
            if (!string.IsNullOrEmpty(description))
            {
                outString += "\tdescription " + description + "\n";
            }
            if (ip != null)
            {
                string subAppend = "/0";
                if (this.Subnet != null)
                {
                    subAppend = "/" + Commands.SubToSlash(this.Subnet.ToString());
                }
                outString += "\tip address " + this.ip.ToString() + subAppend + "\n";
            }
            if (switchPort)
            {
                outString += "\tswitchport\n";
            }
            if (SwitchportMode == "trunk")
            {
                outString += "\tswitchport mode trunk\n";
            }
            if (SwitchportMode == "access")
            {
                outString += "\tswitchport mode access\n";
            }
            if (!shutdown)
            {
                outString += "\tno shutdown\n";
            }
            outString += "\n";
        }
        else if (SimulatorInfo.CurrentSimulator().isIOS)
        {
            outString += "interface " + Type + Slot + '/' + Port + "\n";
            if (!string.IsNullOrEmpty(description))
            {
                outString += " description " + description + "\n";
            }
            // On IOS, an address line is printed only for routed ports, and a routed port without
            // an address prints no ip address.
            if (ip != null && !Switchport)
            {
                outString += " ip address " + Ip.ToString() + " " + Subnet.ToString() + "\n";
            }
            else if (!Switchport)
            {
                outString += " no ip address\n";
            }
            if (!string.IsNullOrEmpty(AccessGroupIn))
            {
                outString += " ip access-group " + AccessGroupIn + " in\n";
            }
            if (!string.IsNullOrEmpty(AccessGroupOut))
            {
                outString += " ip access-group " + AccessGroupOut + " out\n";
            }
            // The access VLAN line depends only on Vlan differing from 1, which includes a VLAN
            // taken from a numeric Encap.
            if (Vlan != 1)
            {
                outString += " switchport access vlan " + Vlan + "\n";
            }
            if (SwitchportMode == "trunk")
            {
                outString += " switchport mode trunk\n";
            }
            if (SwitchportMode == "access")
            {
                outString += " switchport mode access\n";
            }
            // Duplex, speed, IPv6 and OSPFv3 lines are written only for routed ports; IPv6
            // addresses are upper-cased and paired with Ipv6Slash by index.
            if (!Switchport)
            {
                outString += " duplex " + Duplex + "\n speed " + Speed + "\n";
                for (int i = 0; i < Ipv6.Count; i++)
                {
                    outString += " ipv6 address " + Ipv6[i].ToString().ToUpper() + "/" + Ipv6Slash[i] + "\n";
                }
                Ospfv3 ospfv3 = (Ospfv3)RouterConfig.runningConfig.getRP(OSPFv3[0], "ospfv3");
                foreach (Ospfv3 o in RouterConfig.runningConfig._RoutingProtocols.OfType(typeof(Ospfv3)))
                {
                    if (String.Compare(o.Name, OSPFv3[0], StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        ospfv3 = o;
                    }
                }
                // An empty process ID leaves out the ipv6 ospf line.
                if (!string.IsNullOrEmpty(OSPFv3[0]))
                {
                    outString += " ipv6 ospf " + OSPFv3[0] + " area " + OSPFv3[1] + "\n";
                }
            }
            if (shutdown)
            {
                outString += " shutdown\n";
            }
            if (PortGroup > 0 && !string.IsNullOrEmpty(PortGroupMode))
            {
                outString += " channel-group " + PortGroup + " mode " + PortGroupMode + "\n";
            }
            if (PortFast)
            {
                outString += " spanning-tree portfast\n";
            }
            if (Bpduguard)
            {
                outString += " spanning-tree bpduguard enable\n";
            }
            // Each IOS stanza ends with a "!" line.
            outString += "!\n";
        }
        return outString;
    }
    /// <summary>
    /// Builds a label such as SW1(int Fa0/1-Vlan:1), here for device SW1, a Type starting with Fa,
    /// slot 0, port 1 and VLAN 1.
    /// </summary>
    public virtual string PingIdentifier()
    {
        string outString = parentDeviceName + "(";
        if (isMgmtInt)
        {
            outString += "int mgmt" + port;
        }
        else
        {
            // In ping identifiers the subinterface number appears only when subPort is above 0.
            outString += "int " + Type.Substring(0, 2) + Slot + '/' + Port + (subPort > 0 ? "." + subPort : string.Empty);
        }
        // Serial interfaces carry no VLAN, so the identifier omits it and its closing parenthesis.
        if (Type != Topology.ConnectionTypeSerial)
        {
            outString += "-Vlan:" + Vlan + ")";
        }
        return outString;
    }

    public string RouteString()
    {
        // Routes are reported only for an interface that is not shut, is not a switchport and has
        // an IPv4 address; otherwise the result is empty.
        if (!shutdown && !switchPort && ip != null)
        {
            TimeSpan ts = (RouterConfig.runningConfig.Now() - Updated);
            string tsString = string.Empty;
            if (ts.TotalDays >= 1)
            {
                // An age of a day or more prints as days and hours, e.g. "1d2h"; anything shorter
                // prints as hh:mm:ss, e.g. "02:05:09".
                tsString = ts.Days + "d" + ts.Hours + "h";
            }
            else
            {
                tsString = ts.Hours.ToString().PadLeft(2, '0') + ":" + ts.Minutes.ToString().PadLeft(2, '0') + ":" + ts.Seconds.ToString().PadLeft(2, '0');
            }
            // Two routes are listed: the connected subnet and the interface's own /32 as local.
            return SimHelper.SubnetID(ip, Subnet) + "/" + Commands.SubToSlash(Subnet.ToString()) + ", ubest/mbest: 1/0, attached\n    *via " + ip + ", Eth" + slot + "/" + port + ", [0/0], " + tsString + ", direct\n" + ip + "/32, ubest/mbest: 1/0, attached\n    *via " + ip + ", Eth" + slot + "/" + port + ", [0/0], " + tsString + ", local\n";
        }
        else
        {
            return string.Empty;
        }
    }

    public string ShowIpv6Int()
    {
        // An interface without IPv6 addresses prints nothing.
        if (Ipv6AddressList.Count <= 0)
        {
            return string.Empty;
        }
        // StateUp is read for each line that shows state, and every read loads the peers' configs
        // again; when the link is down, " [TEN]" follows the link-local and global addresses.
        string outString = Type + slotPortString(false) + " is " + StateUpAdmin() + ", line protocol is " + (StateUp() ? "up" : "down") +
        "\nIPv6 is up, link-local address is " + Ipv6LocalLink + (StateUp() ? string.Empty : " [TEN]") + "\nNo Virtual link-local address(es):\nGlobal unicast address(es):\n";
        for (int i = 0; i < Ipv6AddressList.Count; i++)
        {
            // This loop variable shadows the ip field inside the loop.
            IPAddress ip = Ipv6AddressList[i];
            // The subnet is the prefix of the address at its prefix length, with "::" appended to
            // make a full address.
            IPAddress subnet = IPAddress.Parse(SimHelper.SubnetIDv6(ip, Ipv6SlashList[i]) + "::");
            outString += ip + ", subnet is " + subnet + (StateUp() ? string.Empty : " [TEN]") + "\n";
        }
        outString += "Joined group address(es):\n";
        foreach (IPAddress ip in Ipv6AddressList)
        {
            // Each solicited-node group is FF02::1:FF followed by the last three bytes of the
            // address, as IPv6 defines it. The last two bytes form one group without leading zeros.
            outString += "FF02::1:FF" + ip.GetAddressBytes()[13].ToString("X2") + ":" + (ip.GetAddressBytes()[14] * 256 + ip.GetAddressBytes()[15]).ToString("X") + "\n";
        }
        // The link-local group is listed after the global ones, followed by fixed ND and ICMP
        // text.
        outString += "FF02::1:FF" + ipv6LocalLink.GetAddressBytes()[13].ToString("X2") + ":" + (ipv6LocalLink.GetAddressBytes()[14] * 256 + ipv6LocalLink.GetAddressBytes()[15]).ToString("X") + "\nMTU is 1500 bytes\nICMP error messages limited to one every 100 milliseconds\nICMP redirects are enabled\nICMP unreachables are sent\nND DAD is enabled, number of DAD attempts: 1\nND reachable time is 30000 milliseconds\nND advertised reachable time is 0 milliseconds\nND advertised retransmit interval is 0 milliseconds\nND router advertisements are sent every 200 seconds\nND router advertisements live for 1800 seconds\nND advertised default router preference is Medium\nHosts use stateless autoconfig for addresses.\n";
        return outString;
    }

    public string SwitchportString()
    {
        string outString = string.Empty;
        // NX-OS output varies only in the switchport, monitor, operational mode and access VLAN
        // lines; VLAN 1 is marked as the default.
        if (SimulatorInfo.CurrentSimulator().isNXOS)
        {
            outString += "Ethernet" + slot + '/' + port + "\n  Switchport: ";
            if (!switchPort)
            {
                outString += "Disabled\n\n";
            }
            else
            {
                outString += "Enabled\n";
            }
            outString += "  Switchport Monitor: ";

            if (SwitchPortMonitor)
            {
                outString += "Enabled\n";
            }
            else
            {
                outString += "Not enabled\n";
            }
            outString += "  Operational Mode: " + SwitchportMode + "\n  Access Mode VLAN: " + Vlan;
            if (Vlan == 1)
            {
                outString += " (default)";
            }
            outString += "\n  Trunking Native Mode VLAN: 1 (default)\n  Trunking VLANs Allowed: 1-4094\n  FabricPath Topology List Allowed: 0\n  Administrative private-vlan primary host-association: none\n  Administrative private-vlan secondary host-association: none\n  Administrative private-vlan primary mapping: none\n  Administrative private-vlan secondary mapping: none\n  Administrative private-vlan trunk native VLAN: none\n  Administrative private-vlan trunk encapsulation: dot1q\n  Administrative private-vlan trunk normal VLANs: none\n  Administrative private-vlan trunk private VLANs: none\n  Operational private-vlan: none\n";
        }
        else if (SimulatorInfo.CurrentSimulator().isIOS)
        {
            string operationalMode = "static access";
            // The operational mode starts as static access or trunk from the stored mode and
            // becomes down when no peer is up.
            if (switchportMode == "trunk")
            {
                operationalMode = "trunk";
            }
            bool isUp = false;
            // Each far end is read from entries 3 and 4 of the connection and looked up as an
            // Ethernet interface through Console.InterfaceIndexFromString; one unshut peer is
            // enough.
            foreach (string[] s in Topology.ConnectionsOfTypeToDevice(Topology.ConnectionTypeAny, RouterConfig.runningConfig._DeviceName, slotPortString(false), true))
            {
                RouterConfig r = RouterConfig.Load("RunningConfig_" + s[3].Replace(": ", "_") + ".cjc");
                if (r != null)
                {
                    Ethernet other = r.getE(Console.InterfaceIndexFromString(s[4]));
                    if (other != null && !other.Shut)
                    {
                        isUp = true;
                    }
                }
            }
            // Operational mode shows "down" unless some connected peer Ethernet interface is not
            // shut.
            if (!isUp)
            {
                operationalMode = "down";
            }
            // The name is always printed as Fa with slot and port, and Administrative Mode prints
            // the stored mode as it stands.
            outString += "Name: Fa" + slot + '/' + port + "\nSwitchport: " + (switchPort ? "Enabled\n" : "Disabled\n")
                + "Administrative Mode: " + switchportMode + "\nOperational Mode: " + operationalMode + "\nAdministrative Trunking Encapsulation: " + TrunkEncap + "\nNegotiation of Trunking: On"
                + "\nAccess Mode VLAN: " + Vlan + "\nTrunking Native Mode VLAN: 1 (default)\nAdministrative Native VLAN tagging: enabled\nVoice VLAN: none"
                + "\nAdministrative private-vlan host-association: none\nAdministrative private-vlan mapping: none\nAdministrative private-vlan trunk native VLAN: none\nAdministrative private-vlan trunk Native VLAN tagging: enabled"
                + "\nAdministrative private-vlan trunk encapsulation: dot1q\nAdministrative private-vlan trunk normal VLANs: none"
                + "\nAdministrative private-vlan trunk associations: none\nAdministrative private-vlan trunk mappings: none\nOperational private-vlan: none\nTrunking VLANs Enabled: ALL"
                + "\nPruning VLANs Enabled: 2-1001\nCapture Mode Disabled\nCapture VLANs Allowed: ALL"
                + "\n\n\nProtected: false\nUnknown unicast blocked: disabled\nUnknown multicast blocked: disabled\nAppliance trust: none\n";
        }
        return outString;
    }

    public string AccessGroupString()
    {
        // Prints an Ethernet-named stanza only when at least one direction has a name; otherwise
        // the result is empty.
        if (!string.IsNullOrEmpty(AccessGroupIn) || !string.IsNullOrEmpty(AccessGroupOut))
        {
            string outString = "interface Ethernet" + slot + "/" + port + "\n";
            if (!string.IsNullOrEmpty(AccessGroupIn))
            {
                outString += "  ip access-group " + AccessGroupIn + " in\n";
            }
            if (!string.IsNullOrEmpty(AccessGroupOut))
            {
                outString += "  ip access-group " + AccessGroupOut + " out\n";
            }
            return outString += "\n";
        }
        return string.Empty;
    }

    public string ShowCdpInt()
    {
        // Outside IOS, or with CDP off, the result is empty; the timer and holdtime come from the
        // running config.
        if (SimulatorInfo.CurrentSimulator().isIOS && CdpEnable)
        {
            // Line protocol is up only when the interface is not shut and its link is connected.
            return Type + slot + "/" + port + " is " + (!shutdown ? "up" : "administratively down") + ", line protocol is " + (Up ? "up" : "down")
            + "\n  Encapsulation " + encapsulation + "\n  Sending CDP packets every " + RouterConfig.runningConfig.CdpTimer + " seconds\n  Holdtime is " + RouterConfig.runningConfig.CdpHoldtime + " seconds\n";
        }
        return string.Empty;
    }

    public string ShowIpOspf()
    {
        // Needs an IPv4 address on an interface not reported as shut. The first OSPF process with
        // a network entry whose first field equals this address as text supplies the process name,
        // and that entry's third field gives the area.
        if (Ip != null && !Shut)
        {
            foreach (Router r in RouterConfig.runningConfig._RoutingProtocols)
            {
                // Protocols whose Type is "ospf" are cast to Ospf; other protocol types are passed
                // over.
                if (r.Type == "ospf")
                {
                    Ospf o = (Ospf)r;
                    foreach (string[] network in o.Networks)
                    {
                        if (network[0] == Ip.ToString())
                        {
                            return Type + slotPortString(false) + " is up, line protocol is up\n  Internet address is " + ip.ToString() + "/" + SimHelper.ConvertIPToSlash(Subnet).ToString() + ", Area " + network[2] + "\n  Process ID " + o.Name + ", Router ID " + o.NeighborhoodID + ", Network Type BROADCAST, Cost: 1\n  Transmit Delay is 1 sec, State WAITING, Priority 1\n  No designated router on this network\n  Timer intervals configured, Hello 10, Dead 40, Wait 40, Retransmit 5\n    Hello due in 00:00:07\n  Index 1/1, flood queue length 0\n  Next 0x0(0)/0x0(0)\n  Last flood scan length is 1, maximum is 1\n  Last flood scan time is 0 msec, maximum is 0 msec\n  Neighbor Count is 0, Adjacent neighbor count is 0\n  Suppress hello for 0 neighbor(s)\n";
                        }
                    }
                }
            }
        }
        // Every case without a match, including no address or a shut interface, gets the
        // not-enabled message.
        return "%OSPF: OSPF not enabled on " + Type + slotPortString(false) + "\n";
    }

    public string ShowSubInt()
    {

        if (Type == Topology.ConnectionTypeSerial)
        {
            // A serial subinterface is listed only when its parent serial interface uses
            // FRAME-RELAY encapsulation.
            if (RouterConfig.runningConfig.getS(Slot + "/" + Port).Encapsulation != "FRAME-RELAY")
            {
                return string.Empty;
            }
        }
        // Only DLCIs above 15 are printed as frame-relay interface-dlci.
        return "interface " + Type + slot + "/" + port + "." + subPort + "\n" + ((!string.IsNullOrEmpty(Encap)) ? " encapsulation dot1Q " + Encap + "\n" : string.Empty) + ((ip != null) ? " ip address " + Ip + " " + Subnet + "\n" : " no ip address\n") + (shutdown ? " shutdown\n" : string.Empty) + ((intDlci > 15) ? " frame-relay interface-dlci " + intDlci + "\n" : string.Empty) + "!\n";
    }

    public string ShowPS()
    {
        // Only the enable state, violation mode and maximum vary; every other value is fixed text.
        return "Port Security              : " + (PortSecurity ? "Enabled\n" : "Disabled\n") + "Port Status                : Secure-down\nViolation Mode             : " + (string.IsNullOrEmpty(PsViolation) ? "Shutdown" : PsViolation) + "\nAging Time                 : 0 mins\nAging Type                 : Absolute\nSecureStatic Address Aging : Disabled\nMaximum MAC Addresses      : " + PsMax + "\nTotal MAC Addresses        : 0\nConfigured MAC Addresses   : 0\nSticky MAC Addresses       : 0\nLast Source Address:Vlan   : 0000.0000.0000:0\nSecurity Violation Count   : 0\n\n";
    }

    public string ShowFrameRelayLmi()
    {
        string outString = string.Empty;
        // Any casing of frame-relay enables the output; otherwise the result is empty. A
        // subinterface adds its number after the port.
        if (encapsulation.ToLower() == "frame-relay")
        {
            outString += "LMI Statistics for interface " + Type + Slot + '/' + Port + (subPort >= 0 ? "." + subPort : string.Empty) + " (Frame Relay " + FrIntfType.ToUpper() + ") LMI TYPE = CISCO\n" +
            "  Invalid Unnumbered info 0             Invalid Prot Disc 0\n" +
            "  Invalid dummy Call Ref 0              Invalid Msg Type 0\n" +
            "  Invalid Status Message 0              Invalid Lock Shift 0\n" +
            "  Invalid Information ID 0              Invalid Report IE Len 0\n" +
            "  Invalid Report Request 0              Invalid Keep IE Len 0\n";
            if (FrIntfType.ToLower() == "dce")
            {
                outString += "  Num Status Enq. Rcvd 0                Num Status msgs Sent 0\n" +
            "  Num Update Status Sent 0              Num St Enq. Timeouts 0\n";
            }
            else if (FrIntfType.ToLower() == "dte")
            {
                outString += "  Num Status Enq. Sent 0                Num Status msgs Rcvd 0\n" +
            "  Num Update Status Rcvd 0              Num Status Timeouts 16\n";
            }
            else if (FrIntfType.ToLower() == "nni")
            {
                outString += " Num Status Enq. Rcvd 0                Num Status msgs Sent 0\n" +
            "  Num Update Status Rcvd 0              Num St Enq. Timeouts 0\n" +
            "  Num Status Enq. Sent 0                Num Status msgs Rcvd 0\n" +
            "  Num Update Status Sent 0              Num Status Timeouts 16\n";
            }
        }
        return outString;
    }

    public string ShowFrameRelayPvc()
    {
        string outString = string.Empty;
        // Only the DLCI and the interface name vary, and the subinterface number is appended
        // whatever its value.
        outString += "DLCI = " + intDlci + ", DLCI USAGE = LOCAL, PVC STATUS = ACTIVE, INTERFACE = " + Type + slot + "/" + port + "." + subPort + "\n" +
        "\ninput pkts 14055       output pkts 32795        in bytes 1096228\n" +
        "out bytes 6216155      dropped pkts 0           in FECN pkts 0\n" +
        "in BECN pkts 0         out FECN pkts 0          out BECN pkts 0\n" +
        "in DE pkts 0           out DE pkts 0\n" +
        "out bcast pkts 32795   out bcast bytes 6216155\n" +
        "\n";
        return outString;
    }

    public string ShowFrameRelayMap()
    {
        //#R1#show frame-relay map
        //#Serial1/0 (up): point-to-point dlci, dlci 100(0x64,0x1840), broadcast status defined, active
        //#Serial1/0.123 (down): point-to-point dlci, dlci 103(0x67,0x1870), broadcast status defined, inactive
        string outString = string.Empty;
        // With no matching connection, the far-end status stays down; with several, the last one
        // checked wins.
        string s1upDown = "down";
        foreach (string[] con in Topology.ConnectionsOfTypeToDevice(Type, RouterConfig.runningConfig._DeviceName, slot + "/" + port, true))
        {
            if (con[1] == RouterConfig.runningConfig._DeviceName)
            {
                // The status is taken from the far end of the connection, whichever side this
                // device is on.
                s1upDown = (RouterConfig.Load("RunningConfig_" + con[3].Replace(": ", "_") + ".cjc").getInterface(con[4], con[0]).shutdown ? "down" : "up");
            }
            else if (con[3] == RouterConfig.runningConfig._DeviceName)
            {
                s1upDown = (RouterConfig.Load("RunningConfig_" + con[1].Replace(": ", "_") + ".cjc").getInterface(con[2], con[0]).shutdown ? "down" : "up");
            }
        }
        s1upDown = (shutdown ? "administratively down" : s1upDown);
        // An entry is listed only for an unshut interface with a DLCI above 0. It shows "inactive"
        // whenever the status ends in "down".
        if (!shutdown && intDlci > 0)
        {
            // The DLCI is also printed in uppercase hex, so 100 appears as 0x64.
            outString += Type + slot + "/" + port + "." + subPort + " (" + s1upDown + "): point-to-point dlci, dlci " + intDlci + "(0x" + intDlci.ToString("X") + "), broadcast status defined, " + (s1upDown.EndsWith("down") ? "in" : string.Empty) + "active\n";
        }
        return outString;
    }
    #region Utilities

    /// <summary>
    /// True when there is an IPv4 address or at least one IPv6 address.
    /// </summary>
    public bool hasIPAddress()
    {
        if (ip != null)
        {
            return true;
        }
        if (Ipv6AddressList != null && Ipv6AddressList.Count > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Uses IPAddress.Equals for IPv4 and List.Contains, which relies on Equals, for the IPv6 list;
    /// a null input is never found.
    /// </summary>
    public bool ipAddressExistsOnInterface(IPAddress inIP)
    {
        if (inIP == null) { return false; }
        if (ip != null && ip.Equals(inIP)) { return true; }
        if (Ipv6AddressList != null && Ipv6AddressList.Count > 0 && Ipv6AddressList.Contains(inIP)) { return true; }
        return false;
    }
    /// <summary>
    /// True when any address of OtherIPList is on this interface; an empty or null list on either
    /// side gives false.
    /// </summary>
    public bool IPV6AddressListContains(List<IPAddress> OtherIPList)
    {
        if (Ipv6AddressList == null || Ipv6AddressList.Count == 0) { return false; }
        if (OtherIPList == null || OtherIPList.Count == 0) { return false; }
        foreach (IPAddress ip6 in OtherIPList)
        {
            if (Ipv6AddressList.Contains(ip6))
            {
                return true;
            }
        }
        return false;
    }
    public IPAddress getIPaddressPossiblyInSubnet(IPAddress inSubnet)
    {
        // Only an IPv6 subnet is matched against the IPv6 list; null or IPv4 subnets go straight
        // to the fallback.
        if (inSubnet != null && inSubnet.AddressFamily == AddressFamily.InterNetworkV6)
        {
            string subAsString = inSubnet.ToString();
            foreach (IPAddress ip6 in Ipv6AddressList)
            {
                // The match is on address text, so any address whose text contains the subnet
                // string is returned.
                if (ip6.ToString().Contains(subAsString))
                {
                    // For example, subnet 2001:db8:1:: has the text 2001:db8:1::, which appears
                    // inside 2001:db8:1::5, so that address is returned.
                    return ip6;
                }
            }
        }
        // Without an IPv6 match, the IPv4 address is preferred over the first IPv6 address.
        if (ip != null)
        {
            return ip;
        }
        if (Ipv6AddressList != null && Ipv6AddressList.Count > 0)
        {
            return Ipv6AddressList[0];
        }
        return null;
    }
    /// <summary>
    /// Checks the other interface's IPv4 address against this interface's subnet unless forceIPv6
    /// is set, then each of its IPv6 addresses; one hit returns true.
    /// </summary>
    public bool isInterfaceOnSameSubnet(Interface inI, bool forceIPv6 = false)
    {
        if (!forceIPv6)
        {
            if (inI.Ip != null && isIPAddressWithinInterfaceSubnet(inI.Ip))
            {
                return true;
            }
        }
        if (inI.Ipv6AddressList != null && inI.Ipv6AddressList.Count > 0)
        {
            foreach (IPAddress ip6 in inI.Ipv6AddressList)
            {
                if (isIPAddressWithinInterfaceSubnet(ip6))
                {
                    return true;
                }
            }
        }
        return false;
    }
    public bool isIPAddressWithinInterfaceSubnet(IPAddress ipAdd)
    {

        // The address family of ipAdd alone chooses the branch.
        if (ipAdd.AddressFamily == AddressFamily.InterNetworkV6)
        {
            if (Ipv6AddressList == null)
            {
                return false;
            }
            // Each own address is compared with ipAdd at that address's own prefix length, so
            // ipAdd counts as inside when it shares the prefix of any configured IPv6 network.
            for (int i = 0; i < Ipv6AddressList.Count; i++)
            {
                // An address with no matching prefix length entry is skipped.
                if (Ipv6SlashList.Count <= i)
                {
                    continue;
                }
                int slash = Ipv6SlashList[i];
                string subnetIDofExisting = SimHelper.SubnetIDv6(ipAdd, slash).ToLower();
                string subnetIDofInterface = SimHelper.SubnetIDv6(Ipv6AddressList[i], slash).ToLower();
                if (subnetIDofExisting.Equals(subnetIDofInterface))
                {
                    return true;
                }

            }
        }
        else
        {
            if (Subnet == null)
            {
                return false;
            }
            // This interface's address and ipAdd are both reduced with this interface's mask, so
            // the candidate is judged by the local mask alone.
            IPAddress subID = SimHelper.SubnetID(Ip, Subnet);
            IPAddress inSubID = SimHelper.SubnetID(ipAdd, Subnet);
            if (subID == null || inSubID == null)
            {
                return false;
            }

            return subID.Equals(inSubID);
        }
        return false;
    }
    /// <summary>
    /// Compares ipAdd and subAdd reduced to the same prefix length; the family of ipAdd alone picks
    /// IPv6 or IPv4 handling.
    /// </summary>
    public static bool isIPAddressWithinSubnet(IPAddress ipAdd, IPAddress subAdd, int slash)
    {
        if (ipAdd == null || subAdd == null) { return false; }
        // A prefix length of 0 matches every address.
        if (slash == 0) { return true; }
        if (ipAdd.AddressFamily == AddressFamily.InterNetworkV6)
        {

            string subnetIDofExisting = SimHelper.SubnetIDv6(ipAdd, slash).ToLower();
            string subnetIDofInterface = SimHelper.SubnetIDv6(subAdd, slash).ToLower();
            if (subnetIDofExisting.Equals(subnetIDofInterface))
            {
                return true;
            }

        }
        else
        {
            IPAddress subnetIDofExisting = SimHelper.SubnetIDwihSlash(ipAdd, slash);
            IPAddress subnetIDofInterface = SimHelper.SubnetIDwihSlash(subAdd, slash);

            return subnetIDofExisting.Equals(subnetIDofInterface);
        }
        return false;
    }
    /// <summary>
    /// Classful variant, in which IPv6 addresses always give false.
    /// </summary>
    public static bool isIPAddressWithinSubnet(IPAddress ipAdd, IPAddress classFulSubnet)
    {
        if (ipAdd == null || classFulSubnet == null)
        {
            return false;
        }
        if (ipAdd.AddressFamily == AddressFamily.InterNetworkV6)
        {
            return false;
        }
        // The prefix length comes from the address class of classFulSubnet, not from a mask.
        int slash = SimHelper.SlashForClassfulIP(classFulSubnet);
        IPAddress subnetIDofExisting = SimHelper.SubnetIDwihSlash(classFulSubnet, slash);
        IPAddress subnetIDofInterface = SimHelper.SubnetIDwihSlash(ipAdd, slash);

        return subnetIDofInterface.Equals(subnetIDofExisting);
    }
    public static bool isIPAddressWithinSubnet(IPAddress ipAdd, string subnetAndMask)
    {
        if (ipAdd == null || subnetAndMask == null || ! subnetAndMask.Contains("/"))
        {
            return false;
        }
        string[] sam = subnetAndMask.Split('/');
        if(sam == null || sam.Length < 2)
        {
            return false;
        }
        IPAddress subAdd;
        int slash;
        if(!(IPAddress.TryParse(sam[0], out subAdd) && int.TryParse(sam[1],out slash)))
        {
            return false;
        }
        return isIPAddressWithinSubnet(ipAdd, subAdd, slash);
    }
    #endregion
}
