/*
 * Holds one routing-table entry and precomputes the text shown after its prefix. All three
 * constructors call iniIPRoute, which stores the fields and builds viaPart by branching on address
 * family, simulator (IOS or NX-OS), route type code and output format. Any combination that no
 * branch handles leaves viaPart empty, and isValidRoute and ToString treat that as no route.
 * destinationSubnet and getClassfulSubnet are computed on first use and cached. sortRoutes,
 * areRoutesEqual and IPRouteEqualityComparer order and deduplicate routes by subnet, mask, type
 * and viaPart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;

public class IPRoute
{
    private IPAddress destinationIP = null;
    private int destinationSubnetSlash = 0;
    private Interface assocInter = null;
    private IPAddress nextHopIP = null;
    
    private string lastUpdateString = string.Empty;

    public string routeType = string.Empty;
    /// <summary>
    /// 255 until iniIPRoute overwrites it with the constructor's AD.
    /// </summary>
    public int AdministrativeDistance = 255;

    /// <summary>
    /// Selects the output layout. The code checks "show ip route", "show ipv6 route", "show ip
    /// eigrp topology" and "show ipv6 eigrp topology".
    /// </summary>
    private string format = "show ip route";
    /// <summary>
    /// Used two ways: iniIPRoute tries to parse it as the last update time, and the NX-OS branches
    /// append it after "ospf-", "rip-" or "eigrp-" as a process tag.
    /// </summary>
    private string specialInfo = string.Empty;

    /// <summary>
    /// Everything printed after the destination and mask; an empty value marks the route as
    /// invalid.
    /// </summary>
    public string viaPart = string.Empty;

    /// <summary>
    /// Caches for getClassfulSubnet and destinationSubnet; nothing in this class clears them.
    /// </summary>
    private IPAddress _classful = null;
    private IPAddress _dSubnet = null;

    /// <summary>
    /// C# prefers an overload that needs no default values, so a call with exactly seven arguments
    /// binds here rather than to the next constructor; both paths end in iniIPRoute with the same
    /// defaults.
    /// </summary>
    public IPRoute(RouterConfig currentDevice, IPAddress dIP, int dSlashMask, Interface aInt, IPAddress nhIP, string rType, int AD)
    {
        iniIPRoute(currentDevice, dIP, dSlashMask, aInt, nhIP, rType, AD);
    }

    public IPRoute(RouterConfig currentDevice, IPAddress dIP, int dSlashMask, Interface aInt, IPAddress nhIP, string rType, int AD, string fmt = "show ip route", string sinfo = null)
    {
        iniIPRoute(currentDevice, dIP, dSlashMask, aInt, nhIP, rType, AD, fmt, sinfo);
    }

    public IPRoute(RouterConfig currentDevice, IPAddress dIP, IPAddress dMask, Interface aInt, IPAddress nhIP, string rType, int AD, string fmt = "show ip route", string sinfo = null)
    {
        int slashMask = 0;
        // A null mask falls back to the classful prefix length of dIP; otherwise the mask is
        // turned into slash text, and that text must parse as an int.
        if (dMask == null)
            slashMask = SimHelper.SlashForClassfulIP(dIP);
        else
            slashMask = int.Parse(SimHelper.ConvertIPToSlash(dMask));

        iniIPRoute(currentDevice, dIP, slashMask, aInt, nhIP, rType, AD, fmt, sinfo);
    }

    private void iniIPRoute(RouterConfig currentDevice, IPAddress dIP, int dSlashMask, Interface aInt, IPAddress nhIP, string rType, int AD, string fmt = "show ip route", string sinfo = null)
    {
        destinationIP = dIP;
        destinationSubnetSlash = dSlashMask;
        assocInter = aInt;
        nextHopIP = nhIP;
        routeType = rType;
        AdministrativeDistance = AD;
        format = fmt;
        specialInfo = sinfo;

        // Uptime is measured only when an interface is set. If specialInfo parses as a date,
        // uptime is Now minus that date; otherwise it is Now minus the interface's Updated time. A
        // date equal to DateTime.MinValue leaves uptime at zero.
        TimeSpan upTime = TimeSpan.Zero;
        DateTime lastUpdate = DateTime.MinValue;
        if (assocInter != null)
        {
            if (specialInfo == null
                || !DateTime.TryParse(specialInfo, out lastUpdate))
            {
                upTime = currentDevice.Now() - assocInter.Updated;
            }
            else if (lastUpdate != DateTime.MinValue)
                upTime = currentDevice.Now() - lastUpdate;
        }

        string updateString = "00:00:00";
        // For example, 1 day 5 h 30 min gives "1d5h", and 3 h 4 min 5 s gives "03:04:05".
        if (upTime.TotalDays >= 1)
        {
            updateString = upTime.Days + "d" + upTime.Hours + "h";
        }
        else
        {
            updateString = upTime.Hours.ToString().PadLeft(2, '0') + ":" + upTime.Minutes.ToString().PadLeft(2, '0') + ":" + upTime.Seconds.ToString().PadLeft(2, '0');
        }

        // IPv6 routes use fixed metrics (D 2170112, OI 2, any other type 0), print the next hop in
        // upper case, and show Null0 when there is no interface.
        if (destinationIP.AddressFamily == AddressFamily.InterNetworkV6)
        {
            int metric = 
                routeType == "D" ? 2170112 :
                routeType == "OI" ? 2 : 0;

            if (format == "show ipv6 eigrp topology")
                viaPart = " [" + AdministrativeDistance + "/" + metric + "]\n         via " + (nextHopIP == null ? "Connected" : nextHopIP.ToString().ToUpper() + " (20514560/28160)") + (assocInter != null ? ", " + assocInter.Type + assocInter.slotPortString() : ", Null0");
            else
                viaPart = " [" + AdministrativeDistance + "/" + metric + "]\n     via " + (nextHopIP == null ? "::" : nextHopIP.ToString().ToUpper()) + (assocInter != null ? ", " + assocInter.Type + assocInter.slotPortString() : ", Null0");
        }
        else if (SimulatorInfo.CurrentSimulator().isIOS)
        {
            // Any IOS combination not handled below, such as a "C" route with no interface, leaves
            // viaPart empty.
            if(routeType == "C" && assocInter != null)
            {
                if (format == "show ip route")
                    viaPart = " is directly connected, " + assocInter.Type + assocInter.slotPortString();
                else if (format == "show ip eigrp topology")
                    viaPart = "\n         via connected, " + assocInter.Type + assocInter.slotPortString();
            }
            else if(routeType == "S" && format == "show ip route")
            {
                // A static route without a next hop is shown as directly connected through its
                // interface.
                if(nextHopIP != null)
                    viaPart = " [" + AdministrativeDistance + "/0] via " + nextHopIP.ToString();
                else
                    viaPart = " is directly connected, " + assocInter.Type + assocInter.slotPortString();
            }
            else
            {
                if (format == "show ip route" && (routeType == "O" || routeType == "R" || routeType == "D"))
                {
                    int metric = routeType == "O" ? 129 : routeType == "R" ? 1 : routeType == "D" ? 156160 : 0;
                    viaPart = " [" + AdministrativeDistance + "/" + metric + "] via " + nextHopIP + (assocInter != null ? ", 00:00:03, " + assocInter.Type + assocInter.slotPortString() : string.Empty);
                    if (routeType == "D" && assocInter == null)
                    {
                        viaPart = " is a summary, 00:02:25, Null0";
                    }
                }
                else if (routeType == "D" && format == "show ip eigrp topology")
                {
                    // In the topology view, a D route with no interface is shown as the Null0
                    // summary; otherwise its next hop and interface are printed.
                    if (assocInter == null)
                    {
                        viaPart = "\n         via Summary (28160/0), Null0";
                    }
                    else if (assocInter != null)
                    {
                        viaPart = "\n         via " + nextHopIP.ToString() + " (156160/28160), " + assocInter.Type + assocInter.slotPortString();
                    }
                }
            }
        }
        else if (SimulatorInfo.CurrentSimulator().isNXOS)
        {
            // Local, connected and static routes: only L and C are marked attached. When there is
            // no next hop, the destination address is printed. The interface type is cut to its
            // first three characters, and the computed uptime is included.
            if (routeType == "L" || routeType == "C" || routeType == "S")
            {
                /*
        *via 10.10.12.1, Vlan214, [1/0], 4w0d, local
        */

                int metric = 0;
                string typ = routeType == "L" ? "local" : routeType == "C" ? "direct" : routeType == "S" ? "static" : string.Empty;

                viaPart = ", ubest/mbest: 1/0" + (routeType == "L" || routeType == "C" ? ", attached" : string.Empty) + "\n\t*via " + (nextHopIP == null ? destinationIP.ToString() : nextHopIP.ToString()) + (assocInter != null ? ", " + assocInter.Type.Substring(0, 3) + assocInter.slotPortString() : string.Empty) + ", [" + AdministrativeDistance + "/" + metric + "], " + updateString + (!string.IsNullOrEmpty(typ) ? ", " + typ : string.Empty);
            }
            else if (routeType == "O")
            {
                /*
        *via 10.101.0.1, Eth12/1, [110/4], 3w5d, ospf-65476, intra
        */
                viaPart = ", ubest/mbest: 1/0\n\t*via " + nextHopIP + ", " + assocInter.Type.Substring(0, 3) + assocInter.slotPortString() + ", [" + AdministrativeDistance + "/4], " + updateString + ", ospf-" + specialInfo + ", intra";
            }
            else if (routeType == "R")
            {
                /*
        *via 10.101.0.1, Eth12/1, [120/0], 3w6d, rip-65535, rip
        */
                viaPart = ", ubest/mbest: 1/0\n\t*via " + nextHopIP + ", " + assocInter.Type.Substring(0, 3) + assocInter.slotPortString() + ", [" + AdministrativeDistance + "/0], " + updateString + ", rip-" + specialInfo + ", rip";
            }
            else if (routeType == "D")
            {
                /*
        *via 10.10.11.1, Vlan213, [90/282880], 3w5d, eigrp-10, internal
         */
                viaPart = ", ubest/mbest: 1/0\n\t";
                // An EIGRP route with no interface is printed as reaching Null0.
                if (assocInter == null)
                {
                    viaPart += "*via Null0";
                }
                else
                {
                    viaPart += "*via " + nextHopIP.ToString() + ", " + assocInter.Type.Substring(0, 3) + assocInter.slotPortString();
                }
                viaPart += ", [" + AdministrativeDistance + "/0], " + updateString + ", eigrp-" + specialInfo + ", internal";
            }
        }
    }

    /// <summary>
    /// IPv6 destinations are returned unchanged; IPv4 ones are reduced to their classful network ID
    /// once and then served from the cache.
    /// </summary>
    public IPAddress getClassfulSubnet()
    {
        if (destinationIP.AddressFamily == AddressFamily.InterNetworkV6)
            return destinationIP;

        if (_classful == null)
            _classful = SimHelper.SubnetIDclassful(destinationIP);

        return _classful;
    }

    /// <summary>
    /// L routes keep their full address. For IPv6, the text from SubnetIDv6 is tried as it is, then
    /// with "::" and then "::0" appended, until one form parses.
    /// </summary>
    public IPAddress destinationSubnet()
    {
        if (_dSubnet != null)
            return _dSubnet;

        if (routeType == "L")
        {
            _dSubnet = destinationIP;
        }
        else if (destinationIP.AddressFamily == AddressFamily.InterNetworkV6)
        {
            IPAddress newIP;
            string address = SimHelper.SubnetIDv6(destinationIP, destinationSubnetSlash);
            if (IPAddress.TryParse(address, out newIP))
                _dSubnet = newIP;
            else if (IPAddress.TryParse(address + "::", out newIP))
                _dSubnet = newIP;
            else if (IPAddress.TryParse(address + "::0", out newIP))
                _dSubnet = newIP;
        }
        else
        {
            _dSubnet = SimHelper.SubnetIDwihSlash(destinationIP, destinationSubnetSlash);
        }
        if (SimulatorInfo.CurrentSimulator().isIOS && destinationIP.AddressFamily == AddressFamily.InterNetworkV6 && _dSubnet.ToString() == "0.0.0.0")
            _dSubnet = IPAddress.Parse("::");
        return _dSubnet;
    }

    public int subnetSlashMask()
    {
        // Local entries are host routes: /128 for IPv6 and /32 for IPv4, whatever slash was
        // stored.
        if (routeType == "L")
        {
            if (destinationIP.AddressFamily == AddressFamily.InterNetworkV6)
                return 128;
            else
                return 32;
        }

        return destinationSubnetSlash;
    }

    public bool isValidRoute()
    {
        return !string.IsNullOrEmpty(viaPart);
    }

    /// <summary>
    /// On IOS, route formats print the type code, 4 spaces (7 when superIndent is set), the subnet
    /// in upper case, an optional /mask and viaPart. Topology formats add "P " for D and C routes
    /// and a fixed FD of 28160. NX-OS omits the type code. Any other case returns empty.
    /// </summary>
    public new string ToString(bool printSlash = true, bool superIndent = false)
    {
        if (string.IsNullOrEmpty(viaPart))
            return string.Empty;
        else if (SimulatorInfo.CurrentSimulator().isIOS)
        {
            if (format == "show ip route" || format == "show ipv6 route")
            {
                return routeType + (superIndent ? "       " : "    ") + destinationSubnet().ToString().ToUpper() + (printSlash ? "/" + subnetSlashMask() : string.Empty) + viaPart;
            }
            else if (format == "show ip eigrp topology" || format == "show ipv6 eigrp topology")
            {
                return (routeType == "D" || routeType == "C" ? "P " : string.Empty) + destinationSubnet().ToString().ToUpper() + "/" + subnetSlashMask() + ", 1 successors, FD is 28160" + viaPart;
            }
        }
        else if (SimulatorInfo.CurrentSimulator().isNXOS)
        {
            return destinationSubnet().ToString().ToUpper() + (printSlash ? "/" + subnetSlashMask() : string.Empty) + viaPart;
        }

        return string.Empty;
    }

    /// <summary>
    /// Left-pads each non-empty colon group to four digits; empty groups from "::" stay empty, and
    /// text without a colon is returned unchanged. For example, "fe80::1" becomes "fe80::0001".
    /// </summary>
    public static string padIPV6Addres(string a)
    {
        if (!a.Contains(':'))
            return a;

        string[] split = a.Split(':');
        for (int i = 0; i < split.Length; i++)
        {
            string current = split[i];
            if (string.IsNullOrEmpty(current))
                continue;

            while (current.Length < 4)
            {
                current = "0" + current;
            }

            split[i] = current;
        }

        return string.Join(":", split);
    }

    public static int sortRoutes(IPRoute a, IPRoute b)
    {
        int value = 0;
        value = string.Compare(a.destinationSubnet().ToString().ToUpper(), b.destinationSubnet().ToString().ToUpper());
        if (value != 0) return value;
        value = string.Compare(a.routeType, b.routeType);
        if (value != 0) return value;
        return a.AdministrativeDistance.CompareTo(b.AdministrativeDistance);
    }

    /// <summary>
    /// Routes match only when both subnet and mask agree. With the same type, they match when
    /// uptoRouteType is set or when viaPart is equal. With different types, they match only when
    /// uptoRouteType is false and neither type is contained in "SLC". For example, O and D for one
    /// prefix count as equal, but S and O do not.
    /// </summary>
    public static bool areRoutesEqual(IPRoute a, IPRoute b, bool uptoRouteType = false)
    {
        if (a.destinationSubnet().Equals(b.destinationSubnet())
            && a.subnetSlashMask() == b.subnetSlashMask())
        {
            if (a.routeType.Equals(b.routeType))
            {
                if (uptoRouteType)
                    return true;
                else if (a.viaPart.Equals(b.viaPart))
                    return true;
            }
            else if (!uptoRouteType && (!"SLC".Contains(a.routeType) && !"SLC".Contains(b.routeType)))
                return true;
        }
        return false;
    }

    public int GetHashCode()
    {
        // Only the subnet and mask feed the hash, and every pair that areRoutesEqual accepts
        // shares both, so equal routes get equal hashes.
        int hashCode = destinationSubnet().GetHashCode() + subnetSlashMask();
        return hashCode;
    }
}

/// <summary>
/// Lets hashed collections and Distinct treat routes as duplicates under areRoutesEqual with
/// uptoRouteType false.
/// </summary>
public class IPRouteEqualityComparer : IEqualityComparer<IPRoute>
{
    public bool Equals(IPRoute a, IPRoute b)
    {
        return IPRoute.areRoutesEqual(a, b);
    }

    public int GetHashCode(IPRoute a)
    {
        return a.GetHashCode();
    }
}
