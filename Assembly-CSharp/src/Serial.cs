/*
 * Models a serial port on a simulated router as an Interface subclass whose pppAuth, ClockRate and
 * Bandwidth are protobuf members 1 to 3. The constructors take the device name and type from
 * RouterConfig.runningConfig when one has been constructed, then pass everything to initSerial.
 * initSerial sets the serial defaults and calls SuperInit last. From that state, Show builds "show
 * interface" text, ToString builds the running-config block, and ShowCdpInt builds the CDP status
 * text.
 */
using System;
using System.Collections.Generic;
using System.Net;
using ProtoBuf;


/// <summary>
/// This class is for using the protobuf serialization engine, do not remove attributes or change this file without
/// modifying the precompiled serializer, MySerializer (SolridexSimSerializer/src)
/// </summary>
[ProtoBuf.ProtoContract]
public class Serial : Interface
{
    /// <summary>
    /// Sets only the parent device name, and only when a running config exists. It does not call
    /// initSerial, so slot, port and encapsulation stay unset, while bandwidth (1544) and pppAuth
    /// (empty) keep their field initializers.
    /// </summary>
    public Serial()
    {
        if (RouterConfig.hasContructedConfig())
        { parentDeviceName = RouterConfig.runningConfig._DeviceName; }
    }

    /// <summary>
    /// Builds a port with no IP address and shutdown set to true. The device type is Unknown unless
    /// a running config has been constructed.
    /// </summary>
    public Serial(int slotNumber, int portNumber, bool linkConnected)
    {
        string pdName = null;
        RouterConfig.NetworkDeviceType pDevType = RouterConfig.NetworkDeviceType.Unknown;
        if (RouterConfig.hasContructedConfig())
        {
            pdName = RouterConfig.runningConfig._DeviceName;
            pDevType = RouterConfig.runningConfig.getNetworkDeviceType();
        }

        initSerial(slotNumber, portNumber, linkConnected, null, true, pdName, pDevType);
    }

    public Serial(int slotNumber, int portNumber, bool linkConnected, IPAddress ipAdd,
        bool shut, string consoleName, RouterConfig.NetworkDeviceType pDevType)
    {
        initSerial(slotNumber, portNumber, linkConnected, ipAdd, shut, consoleName, pDevType);
    }

    #region overrides
    public override string Type
    {
        get { return Topology.ConnectionTypeSerial; }
    }
    /// <summary>
    /// The setter ignores the value and always stores false, so a serial port can never become a
    /// switchport.
    /// </summary>
    public override Boolean Switchport 
    {
        get { return false;  }
        set
        {
            switchPort = false;
        }
    }
    #endregion overrides

    #region methods
    /// <summary>
    /// If consoleName is null it falls back to the running config's device name. If that is also
    /// unavailable, parentDeviceName keeps its previous value, but parentDeviceType is always
    /// overwritten.
    /// </summary>
    public void initSerial(int slotNumber, int portNumber, bool linkConnected, IPAddress ipAdd,
        bool shut, string consoleName, RouterConfig.NetworkDeviceType pDevType)
    {
        if (consoleName == null && RouterConfig.hasContructedConfig())
            consoleName = RouterConfig.runningConfig._DeviceName;
        if(consoleName != null) parentDeviceName = consoleName;
        parentDeviceType = pDevType;

        slot = slotNumber;
        port = portNumber;
        LinkConnected = linkConnected;

        // Encapsulation starts as HDLC, and ToString treats HDLC as the default by leaving it out
        // of the config text.
        encapsulation = "HDLC";
        AdminDistance = 0;
        shutdown = true;
        CdpEnable = true;
        ip = ipAdd;
        shutdown = shut;

        // SuperInit runs only after every field above is assigned.
        SuperInit(); 
    }

    #endregion methods

    #region properities
    public override Int64 SubPort
    {
        get { return subPort; }
        set { subPort = value; }
    }

    public IPAddress Ipv6LocalLink
    {
        get { return ipv6LocalLink; }
        set { ipv6LocalLink = value; }
    }

    /// <summary>
    /// Tags 1 to 3 are this class's protobuf members. Changing a tag number or IsRequired changes
    /// the serialized form.
    /// </summary>
    [ProtoMember(1, IsRequired = true)]
    public string pppAuth = String.Empty; 

    #region protocolType property
    private int clockRate;
    [ProtoMember(2, IsRequired = true)]
    public int ClockRate
    {
        get { return clockRate; }
        set { clockRate = value; }
    }
    #endregion serialType property

    #region bandwidth property
    private int bandwidth = 1544;
    [ProtoMember(3, IsRequired = true)]
    public int Bandwidth
    {
        get { return bandwidth; }
        set { bandwidth = value; }
    }
    #endregion bandwidth property
    #endregion properities

    #region methods
    /// <summary>
    /// The first line reports the admin state as up only when the port is not shut down. The line
    /// protocol is up only when the port is Up, i.e. a connected peer port is not shut either. Of
    /// the figures below, only Available Bandwidth follows the Bandwidth field: 1544 * .75 prints
    /// 1158.
    /// </summary>
    public override string Show()
    {
        // The address line appears only when ip and Subnet are both set and the port is not shut
        // down. Every other figure is fixed text except encapsulation and Available Bandwidth.
        string text = string.Empty;
        text += Type + slot + "/" + port + " is " +
            (!this.shutdown ? "up" : "administratively down") +
            ", line protocol is " + (this.Up ? "up" : "down") +
            "\n" +
            "  Hardware is GT96K Serial\n" +
            (this.ip != null && this.Subnet != null && !this.shutdown ? ("  Internet address is " + this.ip + "/" + SimHelper.ConvertIPToSlash(this.Subnet) + "\n") : string.Empty) +
            "  MTU 1500 bytes, BW 1544 Kbit/sec, DLY 20000 usec,\n" +
            "     reliability 255/255, txload 1/255, rxload 1/255\n" +
            "  Encapsulation " + encapsulation + ", loopback not set\n" +
            "  Keepalive set (10 sec)\n" +
            "  CRC checking enabled\n" +
            "  Last input never, output never, output hang never\n" +
            "  Last clearing of \"show interface\" counters never\n" +
            "  Input queue: 0/75/0/0 (size/max/drops/flushes); Total output drops: 0\n" +
            "  Queueing strategy: weighted fair\n" +
            "  Output queue: 0/1000/64/0 (size/max total/threshold/drops)\n" +
            "     Conversations  0/0/256 (active/max active/max total)\n" +
            "     Reserved Conversations 0/0 (allocated/max allocated)\n" +
            "     Available Bandwidth " + (bandwidth * .75) + " kilobits/sec\n" +
            "  5 minute input rate 0 bits/sec, 0 packets/sec\n" +
            "  5 minute output rate 0 bits/sec, 0 packets/sec\n" +
            "     0 packets input, 0 bytes, 0 no buffer\n"
            + "     Received 0 broadcasts (0 IP multicasts)\n" +
            "     0 runts, 0 giants, 0 throttles\n" +
            "     0 input errors, 0 CRC, 0 frame, 0 overrun, 0 ignored, 0 abort\n" + 
            "     0 packets output, 0 bytes, 0 underruns\n" +
            "     0 output errors, 0 collisions, 3 interface resets\n" +
            "     0 unknown protocol drops\n" +
            "     0 output buffer failures, 0 output buffers swapped out\n" +
            "     0 carrier transitions\n" +
            "     DCD=down  DSR=down  DTR=down  RTS=down  CTS=down\n\n";
        return text;
    }

    /// <summary>
    /// Emits config lines in a fixed order and ends with "!". Lines that hold only default values
    /// are left out.
    /// </summary>
    public override string ToString()
    {
        string text = string.Empty;
        text += "interface Serial" + Slot + '/' + port + '\n';
        if (!String.IsNullOrEmpty(Description))
        {
            text += " description " + Description + '\n';
        }
        // When ip is set, Subnet is printed too, so ip is expected to have a subnet beside it.
        if (ip != null)
        {
            text += " ip address " + Ip.ToString() + " " + Subnet.ToString() + '\n';
        }
        else
        {
            text += " no ip address\n";
        }
        if (!String.IsNullOrEmpty(AccessGroupIn))
        {
            text += " ip access-group " + AccessGroupIn + " in" + '\n';
        }
        if (!String.IsNullOrEmpty(AccessGroupOut))
        {
            text += " ip access-group " + AccessGroupOut + " out" + '\n';
        }
        // Ipv6 and Ipv6Slash are read as parallel lists with the same index, so Ipv6Slash needs at
        // least as many entries as Ipv6. Addresses are printed in upper case.
        for (int i = 0; i < Ipv6.Count; i++)
        {
            text += " ipv6 address " + Ipv6[i].ToString().ToUpper() + "/" + Ipv6Slash[i].ToString() + '\n';
        }
        if (!String.IsNullOrEmpty(eigrpv6))
        {
            text += " ipv6 eigrp " + eigrpv6 + '\n';
        }
        // OSPFv3 holds the process in slot 0 and the area in slot 1, and the line is written only
        // when slot 0 is non-empty.
        if (!String.IsNullOrEmpty(OSPFv3[0]))
        {
            text += " ipv6 ospf " + OSPFv3[0] + " area " + OSPFv3[1] + '\n';
        }
        if (!String.IsNullOrEmpty(encapsulation) && encapsulation != "HDLC")
        {
            text += " encapsulation " + encapsulation + '\n';
        }
        if (shutdown)
        {
            text += " shutdown" + '\n';
        }
        // A clock rate of 0 or less counts as unset and is not written.
        if (ClockRate > 0)
        {
            text += " clock rate " + ClockRate + '\n';
        }

        // DTE is treated as the default interface type and is left out case-insensitively, so
        // "DTE" and "dte" both print nothing.
        if (!String.IsNullOrEmpty(FrIntfType) && FrIntfType.ToLower()!="dte")
        {
            text += " frame-relay intf-type " + FrIntfType + '\n';
        }
        // Each FrRoute entry needs at least four strings. s[1] and s[2] are joined with no space
        // between them.
        foreach (string[] s in FrRoute)
        {
            text += " frame-relay route " + s[0] + " interface " + s[1] + s[2] + " " + s[3] + '\n';
        }
        // Only a DLCI above 15 is written, so 0 through 15 print nothing.
        if (intDlci > 15)
        {
            text += " frame-relay interface-dlci " + intDlci + '\n';
        }
        if (!String.IsNullOrEmpty(ipNat))
        {
            text += " ip nat " + ipNat + '\n';
        }
        text += "!\n";
        return text;
    }


    /// <summary>
    /// Accepts only the exact rates in the list, so "64000" returns true and "64001" returns false.
    /// Int32.Parse throws instead of returning false when the text is null, not numeric or outside
    /// the Int32 range.
    /// </summary>
    public Boolean ValidClockRate(string clockRate)
    {
        List<int> validClockRates = new List<int> { 1200,2400,4800,9600,14400,19200,28800, 32000,
            38400,  48000,  56000,  57600,  64000,  72000,  115200, 125000,
                128000, 148000, 192000, 250000, 256000, 384000, 500000, 512000,
                768000, 800000, 1000000, 2000000, 4000000, 5300000, 8000000};
        if (validClockRates.Contains(Int32.Parse(clockRate)))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public string ShowCdpInt()
    {
        string text = string.Empty;
        // Returns an empty string unless the simulator is in IOS mode and CDP is enabled on this
        // port. The timer and holdtime come from the running config, not from the port.
        if (SimulatorInfo.CurrentSimulator().isIOS && CdpEnable)
        {
            text += Type + slot + "/" + port + " is " +
                (!this.shutdown ? "up" : "administratively down") +
                ", line protocol is " + (this.Up ? "up" : "down") + 
                "\n" +
                "  Encapsulation " + Encapsulation + "\n"
                + "  Sending CDP packets every " + RouterConfig.runningConfig.CdpTimer + " seconds" + "\n"
                + "  Holdtime is " + RouterConfig.runningConfig.CdpHoldtime + " seconds" + "\n";

        }
        return text;
    }
    #endregion methods
}
