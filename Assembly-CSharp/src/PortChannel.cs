/*
 * Models one port-channel group and renders its etherchannel status text. Members are found by
 * scanning the running config's FastEthernet and GigabitEthernet lists for a PortGroup equal to
 * Index. showEtherchannel follows each member's topology links to the far device, loads that
 * device's saved running config, and sorts the member as bundled, down or invalid from the peer's
 * shutdown state and group number. Output is produced only when exists is set, and the version
 * argument picks the detailed or the summary layout.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using System.Net;
using ProtoBuf;
using ProtoBuf.Meta;
using System.Xml.Serialization;
using System.IO;
using UnityEngine;

[ProtoContract]
public class PortChannel : Interface
{
    public PortChannel() { }

    /// <summary>
    /// A new group starts with exists false, so showEtherchannel returns an empty string until
    /// exists is set.
    /// </summary>
    public PortChannel(int index) {
        Index = index;
        exists = false;
    }

    [ProtoMember(1, IsRequired = true)]
    public int Index { get; set; }

    [ProtoMember(2, IsRequired = true)]
    public bool exists { get; set; }

    /// <summary>
    /// Each entry is [type name, slot/port, PortGroupMode]: FastEthernet members come first, then
    /// GigabitEthernet, each in config order. The list is empty when no interface names this group.
    /// </summary>
    public List<ClassExtensions.StringArray> Interfaces()
    {
        List<ClassExtensions.StringArray> ret = new List<ClassExtensions.StringArray>();
        foreach (Ethernet faInt in RouterConfig.runningConfig.E)
        {
            if (faInt.PortGroup == Index)
            {
                ret.Add(new string[] { "FastEthernet", faInt.slotPortString(false), faInt.PortGroupMode });
            }
        }
        foreach (Ethernet geInt in RouterConfig.runningConfig.GE)
        {
            if (geInt.PortGroup == Index)
            {
                ret.Add(new string[] { "GigabitEthernet", geInt.slotPortString(false), geInt.PortGroupMode });
            }
        }
        return ret;
    }

    public new string ToString()
    {
        // Only the interface header and a '!' terminator are written, with no per-interface
        // settings.
        string ret = "interface Port-channel" + Index + "\n";
        ret += "!\n";
        return ret;
    }

    public string showEtherchannel(string version)
    {
        string ret = string.Empty;
        // Each member ends up in exactly one of these lists. pChannelInts holds members whose up
        // peer is in the same group number, invalidInts those whose up peer is in another group,
        // and downInts those with no up peer.
        List<ClassExtensions.StringArray> pChannelInts = new List<ClassExtensions.StringArray>();
        List<ClassExtensions.StringArray> downInts = new List<ClassExtensions.StringArray>();
        List<ClassExtensions.StringArray> invalidInts = new List<ClassExtensions.StringArray>();
        List<ClassExtensions.StringArray> allInts = Interfaces();
        foreach (ClassExtensions.StringArray i in allInts)
        {
            List<ClassExtensions.StringArray> conns = Topology.ConnectionsOfTypeToDevice(i[0], RouterConfig.runningConfig._DeviceName, i[1], true);
            bool intUp = false;
            foreach (string[] c in conns)
            {
                string _device;
                string _port;
                // A connection record lists both ends, and whichever end is not this device is the
                // peer, so fields 3 and 4 are used when this device is field 1.
                if (c[1] == RouterConfig.runningConfig._DeviceName)
                {
                    _device = c[3];
                    _port = c[4];
                }
                else
                {
                    _device = c[1];
                    _port = c[2];
                }
                // The peer's config is read from its saved file, with ': ' in the device name
                // turned into '_', so device 'SW: 2' loads 'RunningConfig_SW_2.cjc'.
                RouterConfig tmp = RouterConfig.Load("RunningConfig_" + _device.Replace(": ", "_") + ".cjc", false);
                if (c[0] == Topology.ConnectionTypeFastEthernet)
                {
                    Ethernet eth = tmp.getE(Console.InterfaceIndexFromString(_port, Topology.ConnectionTypeFastEthernet));
                    if (!eth.Shut)
                    {
                        intUp = true;
                        // The peer counts as bundled only if its own PortGroup number equals this
                        // group's Index.
                        if (eth.PortGroup == Index)
                        {
                            pChannelInts.Add(i);
                        }
                        else
                        {
                            invalidInts.Add(i);
                        }
                        // The first unshut peer decides the member's bucket and later connections
                        // are skipped, which keeps a member from landing in two lists.
                        break;
                    }
                }
                else if (c[0] == Topology.ConnectionTypeGigEthernet)
                {
                    Ethernet eth = tmp.getGE(Console.InterfaceIndexFromString(_port, Topology.ConnectionTypeGigEthernet));
                    if (!eth.Shut)
                    {
                        intUp = true;
                        if (eth.PortGroup == Index)
                        {
                            pChannelInts.Add(i);
                        }
                        else
                        {
                            invalidInts.Add(i);
                        }
                        break;
                    }
                }
            }
            // Reached when no connection is of a recognised Ethernet type or every peer is shut.
            if (!intUp)
            {
                downInts.Add(i);
            }
        }
        // Nothing is rendered for a group that does not exist, and an unrecognised version string
        // also leaves ret empty.
        if (exists)
        {
            if (version == "port-channel")
            {
                ret += "Group: " + Index + "\n----------\n                Port-channels in the group:\n" +
                    "                ---------------------------\n\n" +
                    "Port-channel: Po" + Index + "\n------------\n\n" +
                    "Logical slot/port   = 2/" + Index + "       Number of ports = " + pChannelInts.Count + "\n" +
                    "GC                  = 0x00000000      HotStandBy port = null\n" +
                    "Port state          = Port-channel \n" +
                    "Protocol            =   PAGP\n";

                if (pChannelInts.Count > 0)
                {
                    ret += "Port Security       = Disabled\n\n" +
                        "Ports in the Port-channel:\n\n" +
                        "Index   Load   Port     EC state        No of bits\n" +
                        "------+------+------+------------------+-----------\n";

                    foreach (string[] i in pChannelInts)
                    {
                        // Substring(0, 3) shortens the type to 'Fas' or 'Gig'. For example,
                        // FastEthernet 0/1 with mode 'desirable' appends '  0     00     Fas0/1
                        // desirable-Sl        0'.
                        ret += "  0     00     " + i[0].Substring(0, 3) + i[1].PadRight(7, ' ') + (i[2] + "-Sl").PadRight(20, ' ') + "0\n";
                    }

                }
            }
            else if (version == "summary")
            {
                // The columns are fixed-width: group 7 chars, Po name 16 and protocol 10, 33 in
                // all. Group 1 with a bundled member starts '1      Po1(SU)         PAgP      ';
                // SU means at least one member is bundled, SD none. PAgP appears whenever the
                // group has any member, since every member sits in one of the three lists.
                ret = Index.ToString().PadRight(7, ' ') + ("Po" + Index.ToString() + "(S" + (pChannelInts.Count > 0 ? "U)" : "D)")).PadRight(16, ' ') +
                    ((pChannelInts.Count > 0) || (downInts.Count > 0) || (invalidInts.Count > 0) ? "PAgP      " : " -        ");
                int j=0;
                foreach (ClassExtensions.StringArray i in allInts)
                {
                    // After every third port the line wraps and is indented 33 spaces, so later
                    // ports line up under the first port column.
                    if (j != 0 && j % 3 == 0)
                    {
                        ret += "\n                                 ";
                    }
                    j++;
                    if (i[0] == Topology.ConnectionTypeFastEthernet)
                    {
                        ret = ret + "Fa" + i[1] + "(";
                    }
                    else if (i[0] == Topology.ConnectionTypeGigEthernet)
                    {
                        ret = ret + "Gig" + i[1] + "(";
                    }
                    if (pChannelInts.Contains(i))
                    {
                        ret += "P)    ";
                    }
                    else if (downInts.Contains(i))
                    {
                        ret += "D)    ";
                    }
                    else if (invalidInts.Contains(i))
                    {
                        ret += "I)    ";
                    }
                }
                ret += "\n";
            }
        }

        return ret;
    }
}
