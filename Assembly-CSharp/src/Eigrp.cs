/*
 * Models an EIGRP routing process that extends Router and is serialized with protobuf. Its network
 * list decides which destination addresses the process advertises. isBroadcastingForIPAddres tests
 * an address against each stored network through Interface.isIPAddressWithinSubnet, and
 * doesNetworksContainIP passes that result on only while AutoSummary is off. Info builds a mostly
 * fixed status text whose router ID and counts come from the Ethernet entries in
 * RouterConfig.runningConfig.E bound to this process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using ProtoBuf;

[ProtoContract]
public class Eigrp : Router
{
    [ProtoMember(1, IsRequired = true)]
    public bool IPv4 { get; set; }

    [ProtoMember(2, IsRequired = true)]
    public int AS { get; set; }

    [ProtoMember(3, IsRequired = true, OverwriteList = true)]
    public List<IPAddress> networks = new List<IPAddress>();

    /// <summary>
    /// Unlike the members above, this field has no ProtoMember attribute, and it starts true on
    /// every new instance; while it is true, doesNetworksContainIP returns false for every address.
    /// </summary>
    public bool AutoSummary = true;

    public Eigrp() { }

    public Eigrp(string name)
        : base(name)
    {
        Type = TypeString;
        AS = 0;
        // 90 matches the "Int distance: 90" line that Info prints.
        AD = 90;
    }

    public static int initialHopping { get { return 0; } }

    public static string TypeString { get { return "eigrp"; } }

    public List<IPAddress> Networks { get { return networks; } set { networks = value; } }

    /// <summary>
    /// Returns false and leaves the list unchanged when an equal address is already stored.
    /// </summary>
    public bool addNetwork(IPAddress networkIP)
    {
        if (!Networks.Contains(networkIP))
        {
            Networks.Add(networkIP);
        }
        else
        {
            return false;
        }

        return true;
    }

    public override string Info(string type)
    {
        if (type == Eigrp.TypeString)
        {
            int count = 0;
            string routerID = string.Empty;
            // Counts each Ethernet entry whose RoutingEigrp equals Name, ignoring case. The first
            // matching entry that has an address supplies the router ID, so the ID depends on the
            // list order; with no match it stays empty.
            foreach (Ethernet e in RouterConfig.runningConfig.E)
            {
                if (string.Compare(e.RoutingEigrp, Name, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    if (string.IsNullOrEmpty(routerID) && e != null && e.Ip != null)
                        routerID = e.Ip.ToString();
                    count++;
                }
            }
            // The single count fills both the interface and peer lines; the other figures are
            // constant text.
            string results = "IP-EIGRP AS " + AS + " ID " + routerID + " VRF default\n" +

                "\tProcess-tag: " + Name + "\n" +
                "Status: running\n" +
                "Authentication mode: none\n" +
                "Authentication key-chain: none\n" +
                "Metric weights: K1=1 K2=0 K3=1 K4=0 K5=0\n" +
                "IP proto: 88 Multicast group: 224.0.0.10\n" +
                "Int distance: 90 Ext distance: 170\n" +
                "Max paths: 8\n" +
                "Number of EIGRP interfaces: " + count + " (0 loopbacks)\n" +
                "Number of EIGRP passive interfaces: 0\n" +
                "Number of EIGRP peers: " + count + "\n" +
                "Graceful-Restart: Enabled\n" +
                "Stub-Routing: Disabled\n" +
                "NSF converge time limit/expiries: 120/0\n" +
                "NSF route-hold time limit/expiries: 240/0\n" +
                "NSF signal time limit/expiries: 20/0\n" +
                "Redistributed max-prefix: Disabled\n";
            return results;
        }
        else
            return string.Empty;
    }

    /// <summary>
    /// Stops at the first address that matches; an empty list yields false.
    /// </summary>
    public bool isBroadcastingForAnyIPAddress(List<IPAddress> destIPs)
    {
        foreach (IPAddress destIP in destIPs)
        {
            if (isBroadcastingForIPAddres(destIP))
                return true;
        }

        return false;
    }

    public override bool doesNetworksContainIP(IPAddress ip)
    {
        // For example, a matching address gives false while AutoSummary is true and gives true
        // once it is set to false.
        return AutoSummary == false && isBroadcastingForIPAddres(ip);
    }

    public bool isBroadcastingForIPAddres(IPAddress destIP)
    {
        // A null address, or an empty Networks list, never matches.
        if (destIP == null)
            return false;

        foreach (IPAddress network in Networks)
        {
            if (Interface.isIPAddressWithinSubnet(destIP, network))
                return true;
        }

        return false;
    }

    public override string RouteInfo()
    {
        return string.Empty;
    }
}
