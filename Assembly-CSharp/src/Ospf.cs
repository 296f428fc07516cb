/*
 * Keeps an OSPF process's network statements as string triples, answers which entries and areas
 * cover a given address or interface, and builds the text shown for the process. On IOS the
 * constructor picks the router ID from the running interface configuration. Areas() supplies the
 * area list that alterHoppingVariable uses to turn the initial hop value into an area number.
 * getAreasSupportingInterface does the subnet matching, and getAreasSupportingInterfaceInt turns
 * its results into numbers. IPv4, the network list and NeighborhoodID are serialized under tags 1
 * to 3, while the parameterless constructor runs no router-ID selection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using ProtoBuf;
using System;

/// <summary>
/// An OSPF process; each network is stored as [network, wildcard, area] strings.
/// </summary>
[ProtoContract]
public class Ospf : Router
{
    [ProtoMember(1, IsRequired = true)]
    public bool IPv4 { get; set; }
    
    /// <summary>
    /// OverwriteList makes deserialization replace the list instead of appending to the entries the
    /// field initializer created.
    /// </summary>
    [ProtoMember(2, IsRequired = true, OverwriteList = true)]
    public List<ClassExtensions.StringArray> networks = new List<ClassExtensions.StringArray>();

    [ProtoMember(3, IsRequired = true)]
    public string NeighborhoodID { get; set; }

    public Ospf() { }

    public Ospf(string name)
        : base(name)
    {
        Type = TypeString;
        AD = 110;
        // Only IOS derives a router ID here; on other simulators NeighborhoodID stays null until
        // it is set or loaded.
        if (SimulatorInfo.CurrentSimulator().isIOS)
        {
            foreach (Interface i in RouterConfig.runningConfig.Interfaces)
            {
                if (!i.Shut && !i.Switchport && i.Ip != null && i.Subnet != null && (NeighborhoodID == null || SimHelper.IpGreaterThan(i.Ip, IPAddress.Parse(NeighborhoodID))))
                    NeighborhoodID = i.Ip.ToString();
            }
        }
    }

    public static int initialHopping { get { return -1; } }

    public static string TypeString { get { return "ospf"; } }

    public List<ClassExtensions.StringArray> Networks { get { return networks; } set { networks = value; } }

    /// <summary>
    /// The initial hop value of -1 becomes the first configured area; with no areas it becomes 0.
    /// </summary>
    public override int alterHoppingVariable(int hop)
    {
        if (hop == initialHopping)
        {
            List<int> areas = Areas();
            // Areas() keeps first-seen order, so the first numeric area in the network list is
            // chosen.
            if(areas.Count == 0)
                return hop + 1;
            else
                return areas[0];

        }
        return hop;
    }

    public override string Info(string type)
    {
        string results = string.Empty;

        // Any other type yields an empty string.
        if (type == Ospf.TypeString)
        {
            if (SimulatorInfo.CurrentSimulator().isNXOS)
            {
                // On NX-OS the router ID and the other figures are fixed text, not derived from
                // the configuration.
                results = " Routing Process " + Name + " with ID 172.16.10.1 VRF default\n" +
                      " Stateful High Availability enabled\n" +
                      " Graceful-restart is configured\n" +
                      "  Grace period: 60 state: Inactive\n" +
                      "  Last graceful restart exit status: None\n" +
                      " Supports only single TOS(TOS0) routes\n" +
                      " Supports opaque LSA\n" +
                      " Administrative distance 110\n" +
                      " Reference Bandwidth is 40000 Mbps\n" +
                      " Initial SPF schedule delay 200.000 msecs\n" +
                      "   minimum inter SPF delay of 1000.000 msecs,\n" +
                      "   maximum inter SPF delay of 5000.000 msecs\n" +
                      " Initial LSA generation delay 0.000 msecs,\n" +
                      "   minimum inter LSA delay of 5000.000 msecs,\n" +
                      "   maximum inter LSA delay of 5000.000 msecs\n" +
                      " Minimum LSA arrival 1000.000 msec\n" +
                      " Maximum paths to destination 8\n" +
                      " Number of external LSAs 0, checksum sum 0\n" +
                      " Number of opaque AS LSAs 0, checksum sum 0\n" +
                      " Number of areas is 0, 0 normal, 0 stub, 0 nssa\n" +
                      " Number of active areas is 0, 0 normal, 0 stub, 0 nssa\n";
            }
            else
            {
                // If no router ID was chosen, NeighborhoodID is null and the ID is printed as
                // blank text. Everything after the ID line is fixed text.
                results = " Routing Process " + Name + " with ID " + NeighborhoodID + "\n" +
                " Supports only single TOS(TOS0) routes\n" +
                " Supports opaque LSA\n" +
                " SPF schedule delay 5 secs, Hold time between two SPFs 10 secs\n" +
                " Minimum LSA interval 5 secs. Minimum LSA arrival 1 secs\n" +
                " Number of external LSA 0. Checksum Sum 0x000000\n" +
                " Number of opaque AS LSA 0. Checksum Sum 0x000000\n" +
                " Number of DCbitless external and opaque AS LSA 0\n" +
                " Number of DoNotAge external and opaque AS LSA 0\n" +
                " Number of areas in this router is 1. 1 normal 0 stub 0 nssa\n" +
                " External flood list length 0\n" +
                "    Area BACKBONE(0)\n" +
                "        Number of interfaces in this area is 2\n" +
                "        Area has no authentication\n" +
                "        SPF algorithm executed 6 times\n" +
                "        Area ranges are\n" +
                "        Number of LSA 3. Checksum Sum 0x018d07\n" +
                "        Number of opaque link LSA 0. Checksum Sum 0x000000\n" +
                "        Number of DCbitless LSA 0\n" +
                "        Number of indication LSA 0\n" +
                "        Number of DoNotAge LSA 0\n" +
                "        Flood list length 0\n";
            } 
        }

        return results;
    }

    /// <summary>
    /// The duplicate check depends on how StringArray implements equality.
    /// </summary>
    public bool addNetwork(string networkNumber, string wildCard, string area)
    {
        string[] arguments = {networkNumber,wildCard,area};

        if (!Networks.Contains(arguments))
        {
            Networks.Add(arguments);
            return true;
        }
        else
            return false;
    }

    public bool deleteNetwork(string networkNumber, string wildCard, string area)
    {
        int entry = -1;
        for (int i = 0; i < Networks.Count; i++)
        {
            if (networkNumber == Networks[i][0] && wildCard == Networks[i][1] && area == Networks[i][2])
            {
                entry = i;
                break;
            }
        }

        if (entry >= 0)
        {
            Networks.RemoveAt(entry);
            return true;
        }
        else
            return false;
    }

    public override string RouteInfo()
    {
        return string.Empty;
    }

    public List<string> getAreasSupportingInterface(Interface curInt)
    {
        // A null interface gives null rather than an empty list.
        if (curInt == null)
            return null;

        List<string> results = new List<string>();
        foreach (string[] network in Networks)
        {
            // Entries with an empty field are skipped. Both the interface address and the network
            // are masked with the wildcard's prefix length, and the area is reported when the
            // results match.
            if (string.IsNullOrEmpty(network[0]) || string.IsNullOrEmpty(network[1]) || string.IsNullOrEmpty(network[2]))
                continue;

            int slashMask = SimHelper.WildcardToSlash(network[1]);
            IPAddress tempSubnet = null;
            // Entries whose network text is not a valid address are skipped silently.
            if (IPAddress.TryParse(network[0], out tempSubnet))
            {
                IPAddress subnet = SimHelper.SubnetIDwihSlash(tempSubnet, slashMask);
                IPAddress curSubnet = SimHelper.SubnetIDwihSlash(curInt.Ip, slashMask);

                // Several matching entries each add their area, so the list can hold duplicates.
                if (subnet.Equals(curSubnet))
                    results.Add(network[2]);
            }
        }
        return results;
    }

    /// <summary>
    /// Areas that are not integers are dropped. Duplicates and the order of the string results are
    /// kept.
    /// </summary>
    public List<int> getAreasSupportingInterfaceInt(Interface curInt)
    {
        List<int> ints = new List<int>();

        List<string> areaCandidates = getAreasSupportingInterface(curInt);

        foreach (string s in areaCandidates)
        {
            int areaInt;
            if(int.TryParse(s, out areaInt))
                ints.Add(areaInt);
        }

        return ints;
    }

    public override bool doesNetworksContainIP(IPAddress ip)
    {
        return isBroadcastingForIPAddres(ip);
    }

    public bool isBroadcastingForIPAddres(IPAddress ipIn)
    {
        if (ipIn == null)
            return false;

        // defaultArea never changes from -1, so every entry whose area is numeric is checked;
        // entries with a non-numeric area are skipped.
        int defaultArea = -1;

        foreach (string[] ospfNetwork in Networks)
        {
            int area;
            if (int.TryParse(ospfNetwork[2], out area))
            {
                if (area == defaultArea || defaultArea == -1)
                {
                    int slashMask = SimHelper.WildcardToSlash(ospfNetwork[1]);
                    IPAddress subnet = null;
                    if (IPAddress.TryParse(ospfNetwork[0], out subnet))
                    {
                        // Returns on the first entry whose subnet covers the address, so order
                        // does not affect the result.
                        if (Interface.isIPAddressWithinSubnet(ipIn, subnet, slashMask))
                            return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Areas of all matching entries are joined with spaces, for example "0 1"; the result is empty
    /// when none match.
    /// </summary>
    public string areaFromNetwork(IPAddress subnet, IPAddress wildcard)
    {
        string results = string.Empty;
        foreach (string[] ospfNetwork in Networks)
        {
            // Matches by text, so both addresses must print exactly as stored. Entries typed with
            // leading zeros never match.
            if (ospfNetwork[0] == subnet.ToString() && ospfNetwork[1] == wildcard.ToString())
                results += (string.IsNullOrEmpty(results) ? string.Empty : " ") + ospfNetwork[2];
        }

        return results;
    }

    /// <summary>
    /// Gives each distinct numeric area once, in the order it first appears. For example, areas
    /// "1", "0", "1", "x" give [1, 0].
    /// </summary>
    public List<int> Areas()
    {
        List<int> results = new List<int>();

        foreach (string[] ospfNetwork in Networks)
        {
            // A non-numeric area is skipped, as elsewhere in this class.
            int area;
            if (int.TryParse(ospfNetwork[2], out area) && !results.Contains(area))
            {
                results.Add(area);
            }
        }

        return results;
    }
}
