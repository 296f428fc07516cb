/*
 * Models a RIP routing process that extends Router and is serialized with protobuf. It stores
 * classful network IDs and passive interface names. Adding, removing and matching networks all
 * reduce addresses with SimHelper.SubnetIDclassful first, so membership is decided per classful
 * network rather than per exact address. isCompatiableWithProtocol runs the base check and then
 * rejects pairings where either end's interface is passive. Info lists the running-config Ethernet
 * entries bound to this process by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using UnityEngine;
using ProtoBuf;

[ProtoContract]
public class Rip : Router
{
    [ProtoMember(1, IsRequired = true)]
    public bool IPv4 { get; set; }

    [ProtoMember(2, IsRequired = true)]
    public bool IPv6 { get; set; }

    [ProtoMember(3, IsRequired = true, OverwriteList = true)]
    public List<IPAddress> networks = new List<IPAddress>();

    [ProtoMember(4, IsRequired = true, OverwriteList = true)]
    public List<string> passive = new List<string>();

    public Rip() { }

    public Rip(string name)
        : base(name)
    {
        Name = name;
        Type = TypeString;
        IPv4 = false;
        // 120 matches the "Admin-distance: 120" line that Info prints.
        AD = 120;
    }

    public static string TypeString { get { return "rip"; } }

    public static int initialHopping { get { return 0; } }

    public static int maxHopping { get { return 15; } }

    public List<IPAddress> Networks { get { return networks; } set { networks = value; } }

    public List<string> PassiveInterfaces { get { return passive; } set { passive = value; } }

    public override string Info(string type)
    {
        if (type == Rip.TypeString)
        {
            string results = "Process Name \"" + Name + "\" VRF \"default\"\n" +
                "RIP port 520, multicast-group 224.0.0.9\n" +
                "Admin-distance: 120\n" +
                "Updates every 30 sec, expire in 180 sec\n" +
                "Collect garbage int 120 sec\n" +
                "Default-metric: 1\n" +
                "Max-paths: 8\n" +
                "Process is up and running\n" +
                "\tInterfaces supported by ipv4 RIP :\n";

            // Adds one "EthernetSlot/Port" line for each Ethernet entry whose RoutingRip equals
            // Name, ignoring case.
            foreach (Ethernet e in RouterConfig.runningConfig.E)
            {
                if (string.Compare(e.RoutingRip, Name, StringComparison.OrdinalIgnoreCase) == 0)
                    results += "\t\tEthernet" + e.Slot + "/" + e.Port + "\n";
            }
                
            return results;
        }
        else
            return string.Empty;
    }

    public override string RouteInfo()
    {
        return string.Empty;
    }

    /// <summary>
    /// IPAddress.Parse throws on text that is not an address. Two addresses that reduce to the same
    /// classful ID share one entry, so adding the second returns false.
    /// </summary>
    public bool addNetwork(string networkNumber)
    {
        //Not going to check for proper classful networking. easier to just support Class A - C
        IPAddress subnet = SimHelper.SubnetIDclassful(IPAddress.Parse(networkNumber));

        if (!Networks.Contains(subnet))
        {
            Networks.Add(subnet);
            return true;
        }
        else
            return false;
    }

    public bool removeNetwork(string networkNumber)
    {
        //Not going to check for proper classful networking. easier to just support Class A - C
        IPAddress subnet = SimHelper.SubnetIDclassful(IPAddress.Parse(networkNumber));

        // Matches on the addresses' text and removes only the first matching entry.
        for(int i = 0; i < Networks.Count; i++)
        {
            if(Networks[i].ToString() == subnet.ToString())
            {
                Networks.RemoveAt(i);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The type may be any prefix of "serial" or "ethernet", such as "s" or "eth"; an empty type
    /// matches "serial" first. Any other type adds no letter. There is no duplicate check, and the
    /// result is always true.
    /// </summary>
    public bool addPassive(string type, string portSlot)
    {
        string name = string.Empty;
        if ("serial".StartsWith(type, StringComparison.OrdinalIgnoreCase))
            name = "s";
        else if ("ethernet".StartsWith(type, StringComparison.OrdinalIgnoreCase))
            name = "f";
        name += portSlot;

        passive.Add(name);

        return true;
    }

    public override bool doesNetworksContainIP(IPAddress ip)
    {
        return isBroadcastingForIPAddres(ip);
    }

    public bool isBroadcastingForIPAddres(IPAddress destIP)
    {
        // Only the classful network of the address is looked up, so any host inside a stored
        // classful network matches.
        IPAddress subnet = SimHelper.SubnetIDclassful(destIP);

        if (networks.Contains(subnet))
            return true;

        return false;
    }

    /// <summary>
    /// Requires otherProtocol to be a Rip, because its passive list is read through a cast.
    /// </summary>
    public override bool isCompatiableWithProtocol(Interface myInt, Router otherProtocol, Interface otherInt)
    {
        if(!base.isCompatiableWithProtocol(myInt, otherProtocol, otherInt))
        {
            return false;   
        }

        if (passive != null && passive.Count > 0)
        {
            // A passive entry matches only when it equals the interface type's first letter,
            // lower-cased, followed by slotPortString; addPassive must build names in that same
            // form.
            string check = myInt.Type.Substring(0, 1).ToLower() + myInt.slotPortString();

            if (passive.Contains(check))
            {
                return false;   
            }
        }

        if (((Rip)otherProtocol).passive != null && ((Rip)otherProtocol).passive.Count > 0)
        {
            string check = otherInt.Type.Substring(0, 1).ToLower() + otherInt.slotPortString();

            if (((Rip)otherProtocol).passive.Contains(check))
            {
                return false;                   
            }
        }

        return true;
    }
}
