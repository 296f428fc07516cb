/*
 * Models a simulated Ethernet port on a router or switch. Every constructor except the
 * parameterless one funnels into initEthernet. initEthernet resets the port's settings and picks
 * Fast or Gigabit from a type string. For a switch parent, it forces the port up and into
 * switchport mode. The chosen type string is serialized as TypeOfEthernet and read back through
 * Type. Show prints an IOS-style "show interface" block, or hands NX-OS output to the base class.
 */
using System;
using System.Net;
using System.Runtime.InteropServices;
using UnityEngine;
using ProtoBuf;

[ProtoContract]
public class Ethernet : Interface
{
    public Ethernet()
    {
        // Fills in the console's device name only when nothing has set parentDeviceName yet.
        if (parentDeviceName == null)
        {
            parentDeviceName = Console.deviceCon;
        }
    }

    public Ethernet(int mgmtNumber)
    {
        // A management port uses mgmtNumber as both slot and port, and starts linked and not shut.
        // isMgmtInt is set after initEthernet, so the reset inside it cannot undo the flag.
        initEthernet(mgmtNumber, mgmtNumber, true, false, Topology.ConnectionTypeFastEthernet, null, RouterConfig.NetworkDeviceType.Unknown);
        isMgmtInt = true;
    }

    public Ethernet(int mgmtNumber, string deviceName, RouterConfig.NetworkDeviceType pDevType)
    {
        initEthernet(mgmtNumber, mgmtNumber, true, false, Topology.ConnectionTypeFastEthernet, deviceName, pDevType);
        isMgmtInt = true;
    }

    public Ethernet(int slotNumber, int portNumber, bool linkConnected)
    {
        // Passes true for defaultShut, so the port starts administratively down unless the parent
        // turns out to be a switch.
        initEthernet(slotNumber, portNumber, linkConnected, true, Topology.ConnectionTypeFastEthernet, null, RouterConfig.NetworkDeviceType.Unknown);
    }

    public Ethernet(int slotNumber, int portNumber, bool linkConnected, string parentDName, RouterConfig.NetworkDeviceType pDevType)
    {
        initEthernet(slotNumber, portNumber, linkConnected, true, Topology.ConnectionTypeFastEthernet, parentDName, pDevType);
    }

    public Ethernet(int slotNumber, int portNumber, bool linkConnected, bool defaultShut, string FastOrGig)
    {
        // Only the first letter of FastOrGig is checked, case-insensitively. For example, "gig" or
        // "GigabitEthernet" gives Gigabit, while "Fast" or "x" gives FastEthernet.
        initEthernet(slotNumber, portNumber, linkConnected, defaultShut, FastOrGig.StartsWith("g", StringComparison.OrdinalIgnoreCase) ? Topology.ConnectionTypeGigEthernet : Topology.ConnectionTypeFastEthernet, null, RouterConfig.NetworkDeviceType.Unknown);
    }

    public Ethernet(int slotNumber, int portNumber, bool linkConnected, bool defaultShut, string FastOrGig, string parentDName, RouterConfig.NetworkDeviceType pDevType)
    {
        initEthernet(slotNumber, portNumber, linkConnected, defaultShut, FastOrGig.StartsWith("g", StringComparison.OrdinalIgnoreCase) ? Topology.ConnectionTypeGigEthernet : Topology.ConnectionTypeFastEthernet, parentDName, pDevType);
    }

    public Ethernet(int slotNumber, int portNumber, bool linkConnected, IPAddress ipAdd, bool shut, string consoleName, RouterConfig.NetworkDeviceType pDevType)
    {
        initEthernet(slotNumber, portNumber, linkConnected, shut, Topology.ConnectionTypeFastEthernet, consoleName, pDevType);

        // A colon in the text form marks an IPv6 address. It is stored with a fixed /64 prefix. An
        // IPv4 address sets ip only, leaving Subnet unset, so Show omits the address line until
        // Subnet is assigned.
        if (ipAdd.ToString().Contains(":"))
        {
            this.Ipv6.Add(ipAdd);
            this.Ipv6Slash.Add(64);
        }
        else
        {
            this.ip = ipAdd;
        }
    }

    #region Protobuf serializable
    public override string Type
    {
        // Type is whatever string initEthernet stored, so Show's bandwidth check depends on that
        // exact text.
        get { return TypeOfEthernet; }
    }

    [ProtoMember(1, IsRequired=true)]
    public string TypeOfEthernet { get; set; }

    public void initEthernet(int slotNumber, int portNumber, bool linkConnected, bool defaulShut, [Optional] [DefaultParameterValue(null)] string FastOrGig, [Optional] [DefaultParameterValue(null)] string parentDName, [Optional] [DefaultParameterValue(RouterConfig.NetworkDeviceType.Unknown)] RouterConfig.NetworkDeviceType pDevType)
    {
        // A null or empty type falls back to FastEthernet before it is stored in TypeOfEthernet.
        if (string.IsNullOrEmpty(FastOrGig)) { FastOrGig = Topology.ConnectionTypeFastEthernet; }
        parentDeviceType = pDevType;
        parentDeviceName = parentDName;
        // A null parent name is replaced by the console's current device name. The switch check
        // below can then match it by its "Switch: " prefix.
        if (parentDeviceName == null)
        {
            parentDeviceName = Console.deviceCon;
        }
        slot = slotNumber;
        port = portNumber;
        LinkConnected = linkConnected;
        SwitchportMode = "dynamic auto";
        this.Vlan = 1;
        this.PsMax = 1;
        this.PortGroup = -1;
        this.PortSecurity = false;
        this.AdminDistance = 0;
        this.Duplex = "auto";
        this.Speed = "auto";
        this.CdpEnable = true;

        this.TypeOfEthernet = FastOrGig;
        // The caller's shutdown choice is applied first, so the switch branch below can override
        // it.
        shutdown = defaulShut;

        // A switch is recognised either by its device type or by its name prefix. Its ports come
        // up enabled as switchports negotiating trunk encapsulation, whatever defaulShut was.
        if (this.parentDeviceType == RouterConfig.NetworkDeviceType.Switch || (this.parentDeviceName != null && this.parentDeviceName.StartsWith("Switch: ")))
        {
            this.shutdown = false;
            this.Switchport = true;
            this.TrunkEncap = "negotiate"; // from experim.
        }
        SuperInit();
    }

    #endregion

    /// <summary>
    /// Reports "administratively down" only when shutdown is set. Bandwidth is 1000000 Kbit only
    /// when Type equals "GigabitEthernet" exactly, and 100000 otherwise. The MAC is printed twice,
    /// as both address and bia.
    /// </summary>
    public override string Show()
    {
        // NX-OS ports use the NX-OS text of Interface.Show.
        if (SimulatorInfo.CurrentSimulator().isNXOS)
        {
            return base.Show();
        }

        // Line protocol follows Up, as show ip interface brief does; the address line appears only
        // with both ip and subnet set and the port up.
        return this.Type + this.slot + "/" + this.port + " is " + (!this.shutdown ? "up" : "administratively down") + ", " + "line protocol is " + (this.Up ? "up" : "down") + @"
  Hardware is Lance, address is " + this.mac + "(bia " + this.mac + ")\n" +
  (this.ip != null && this.Subnet != null && !this.shutdown ? ("  Internet address is " + this.ip + "/" + SimHelper.ConvertIPToSlash(this.Subnet) + "\n") : string.Empty) +
  @"  MTU 1500 bytes, BW " + (this.Type == "GigabitEthernet" ? "1000000" : "100000") + @" Kbit, DLY 100 usec,
     reliability 255/255, txload 1/255, rxload 1/255
  Encapsulation " + this.encapsulation + @", loopback not set
  ARP type: ARPA, ARP Timeout 04:00:00,
  Last input never, output never, output hang never
  Last clearing of ""show interface"" counters never
  Input queue: 0/75/0 (size/max/drops); Total output drops: 0
  Queueing strategy: fifo
  Output queue: 0/40 (size/max)
  5 minute input rate 0 bits/sec, 0 packets/sec
  5 minute output rate 0 bits/sec, 0 packets/sec
     0 packets input, 0 bytes, 0 no buffer
     Received 0 broadcasts, 0 runts, 0 giants, 0 throttles
     0 input errors, 0 CRC, 0 frame, 0 overrun, 0 ignored, 0 abort
     0 input packets with dribble condition detected
     0 packets output, 0 bytes, 0 underruns
     0 output errors, 0 collisions, 1 interface resets
     0 babbles, 0 late collision, 0 deferred
     0 lost carrier, 0 no carrier
     0 output buffer failures, 0 output buffers swapped out
";
    }
}
