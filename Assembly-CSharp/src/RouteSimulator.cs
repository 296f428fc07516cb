using UnityEngine;
using System;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using ClassExtensions;
/// <summary>
/// Every member is static, so the class keeps no per-object state; the two fields below are the
/// mutable state shared by all calls.
/// </summary>
public class RouteSimulator 
{
    /// <summary>
    /// Protocol name of the trace in progress, compared without regard to case with the protocol
    /// column of extended access-list entries, so that for example a "deny icmp" entry applies to a
    /// ping. doRouteTraffic overwrites it at the start of each trace; before the first trace it
    /// holds "icmp".
    /// </summary>
    static string aclRelatedProtocol = "icmp";
    /// <summary>
    /// Packet type of the trace in progress ("ping", "telnet" or "tftp"), compared with the value
    /// after "eq" or "neq" in extended entries whose source and destination are both "host"; an
    /// entry ending "eq telnet" matches a telnet trace.
    /// </summary>
    static string aclPacketType = string.Empty;
    /// <summary>
    /// Traces ICMP traffic labelled "ping" from the console's device; the response carries the
    /// resolved destination, or is UnknownHost when the name can't be resolved.
    /// </summary>
    public static RouteSimulatorResponse ping(string ipOrHostname) 
    {
        return doRouteTraffic(ipOrHostname, "icmp","ping");
    }
    /// <summary>
    /// Same trace labelled tcp and telnet, so extended entries naming tcp and "eq telnet" entries
    /// take part in the access-list decisions.
    /// </summary>
    public static RouteSimulatorResponse telnet(string ipOrHostname) 
    {
        return doRouteTraffic(ipOrHostname, "tcp", "telnet");
    }
    /// <summary>
    /// Same trace labelled udp and tftp, so extended entries naming udp and tftp port values take
    /// part in the access-list decisions.
    /// </summary>
    public static RouteSimulatorResponse tftp(string ipOrHostname)
    {
        return doRouteTraffic(ipOrHostname, "udp", "tftp");
    }
    /// <summary>
    /// Resolves the text to an address and runs the trace from the console's device. Literal IPv4
    /// or IPv6 text is used as is; anything else goes through the running configuration's hostname
    /// lookup, and a name it can't map gives UnknownHost without any trace. Every traced response,
    /// successful or not, gets destinationIPAddress set before it is returned, so callers can print
    /// the resolved address.
    /// </summary>
    private static RouteSimulatorResponse doRouteTraffic(string ipOrHostname, string rProtocol, string packetType)
    {
        // These assignments must come before interalPing: the access-list check deep inside the
        // recursion reads both fields instead of receiving them as arguments.
        aclRelatedProtocol = rProtocol;
        aclPacketType = packetType;
        IPAddress destinationIPAddress = null;
        // TryParse accepts both IPv4 and IPv6 text; the null test guards the out value as well as
        // the result.
        if (IPAddress.TryParse(ipOrHostname, out destinationIPAddress) && destinationIPAddress != null)
        {
            RouteSimulatorResponse attemptResponse = interalPing(destinationIPAddress);
            attemptResponse.destinationIPAddress = destinationIPAddress;
            return attemptResponse;
        }
        else
        {
            // A null result means the hostname is unknown to the running configuration and is
            // reported as UnknownHost.
            destinationIPAddress = RouterConfig.runningConfig.HostnameToIp(ipOrHostname);
            if (destinationIPAddress != null)
            {
                RouteSimulatorResponse attemptResponse = interalPing(destinationIPAddress);
                attemptResponse.destinationIPAddress = destinationIPAddress;
                return attemptResponse;
            }
            else
            {
                return RouteSimulatorResponse.UnknownHost;
            }
        }
    }
    /// <summary>
    /// Tries each way of reaching destIP from one device in a fixed order and returns the first
    /// Successful response, or TimeOut. Strategies recurse back into this method with the next
    /// device and an extended SourceInfo, so it is both the entry point of a trace and the step
    /// taken at each hop. Failure results, whether UnknownHost or TimeOut, only move on to the next
    /// strategy, so a direct or static path is found before any routing protocol is consulted.
    /// </summary>
    static RouteSimulatorResponse interalPing(IPAddress destIP, RouterConfig currentDevice = null, string deviceConName = null , Dictionary<string, RouterConfig> topologyDevices = null, SourceInfo srcInfo = null)
    {
        // Only a call with both device and name missing starts at the console's device
        // (RouterConfig.runningConfig and Console.deviceCon); if exactly one is given, or the
        // console has no device, the next check answers UnknownHost.
        if (currentDevice == null && deviceConName == null)
        {
            currentDevice = RouterConfig.runningConfig;
            deviceConName = Console.deviceCon;
        }
        if (currentDevice == null || deviceConName == null)
            return RouteSimulatorResponse.UnknownHost;

        // The topology map is fetched once, on the first call, and passed down, so every hop of
        // one trace looks devices up in the same dictionary.
        if (topologyDevices == null)
        {
            topologyDevices = Topology.getCurrentTopologyDevicesRunningConfigs();
        }

        // The loopback test can only succeed on the first hop, since it requires srcInfo to be
        // null.
        RouteSimulatorResponse attemptResponse = isIPAddressPingableViaLoopbackInterface(destIP, currentDevice, deviceConName, topologyDevices, srcInfo);
        // A response counts only when its state is Successful; the same test follows each strategy
        // below, and a null or failed response moves on.
        if (attemptResponse != null && attemptResponse.state.Equals(RouteSimulatorResponse.ResponseState.Successful))
        {
            return attemptResponse;
        }

        // Direct connection also covers switch VLAN interfaces and forwarding across switch access
        // ports, so it runs before any routed strategy.
        attemptResponse = isIPAddressPingableViaDirectConnection(destIP, currentDevice, deviceConName, topologyDevices, srcInfo);
        if (attemptResponse != null && attemptResponse.state.Equals(RouteSimulatorResponse.ResponseState.Successful))
        {
            return attemptResponse;
        }

        //crossed a router and this routing protocol not enabled , but device has a pc
        attemptResponse = isIPAddressPingableFromPC(destIP, currentDevice, deviceConName, topologyDevices, srcInfo);
        // The PC strategy called just above answers UnknownHost on devices that aren't PCs; on a
        // PC it hands the trace to the device at the far end of each cabled port, which is how a
        // trace started on a PC leaves it.
        if (attemptResponse != null && attemptResponse.state.Equals(RouteSimulatorResponse.ResponseState.Successful))
        {
            return attemptResponse;
        }

        //attempt static route
        attemptResponse = isIPAddressPingableViaStaticRoute(destIP , deviceConName, topologyDevices, srcInfo);
        // The static-route strategy called above is given only the device name and takes the
        // device from topologyDevices by that name, not from the currentDevice argument.
        if (attemptResponse != null && attemptResponse.state.Equals(RouteSimulatorResponse.ResponseState.Successful))
        {
            return attemptResponse;
        }

        //attempt eigrp
        attemptResponse = isIPAddressPingableViaRoutingProtocol<Eigrp>(destIP, deviceConName, topologyDevices, Eigrp.initialHopping, srcInfo, Eigrp.initialHopping, Router.maxHopping, Eigrp.TypeString);
        // For EIGRP, Eigrp.initialHopping is passed both as the starting hop value and as the
        // threshold, so the first device never answers by direct connection and the walk must
        // leave it; Router.maxHopping bounds the depth. OSPF below is set up the same way.
        if (attemptResponse!=null && attemptResponse.state.Equals(RouteSimulatorResponse.ResponseState.Successful))
        {
            return attemptResponse;
        }

        //attempt eigrp version 6
        attemptResponse = isIPAddressPingableViaEIGRPVersion6(destIP, deviceConName, topologyDevices, 0, srcInfo);
        // EIGRPv6 starts with hop count 0, which likewise skips the direct-connection test on the
        // first device.
        if (attemptResponse != null && attemptResponse.state.Equals(RouteSimulatorResponse.ResponseState.Successful))
        {
            return attemptResponse;
        }

        //attempt ospf
        attemptResponse = isIPAddressPingableViaRoutingProtocol<Ospf>(destIP, deviceConName, topologyDevices, Ospf.initialHopping, srcInfo, Ospf.initialHopping, Router.maxHopping, Ospf.TypeString);
        if (attemptResponse != null && attemptResponse.state.Equals(RouteSimulatorResponse.ResponseState.Successful))
        {
            return attemptResponse;
        }

        //attempt ospf version 3
        attemptResponse = isIPAddressPingableViaOSPFVersion3(destIP, deviceConName, topologyDevices, -1, srcInfo);
        // OSPFv3 starts with area -1, the marker that the walker is on the device the trace
        // started from.
        if (attemptResponse != null && attemptResponse.state.Equals(RouteSimulatorResponse.ResponseState.Successful))
        {
            return attemptResponse;
        }

        //attempt rip
        attemptResponse = isIPAddressPingableViaRoutingProtocol<Rip>(destIP, deviceConName, topologyDevices, Rip.initialHopping, srcInfo, Rip.initialHopping, Rip.maxHopping, Rip.TypeString);
        // RIP is tried last, and Rip.maxHopping replaces Router.maxHopping as its depth limit.
        if (attemptResponse != null && attemptResponse.state.Equals(RouteSimulatorResponse.ResponseState.Successful))
        {
            return attemptResponse;
        }

        // Reached when no strategy succeeded, including the case where every one answered
        // UnknownHost.
        return RouteSimulatorResponse.TimeOut;
    }

    /// <summary>
    /// Follows OSPFv3 adjacencies hop by hop toward destIP. area is -1 on the device the trace
    /// starts from and otherwise the OSPFv3 area of the link the trace arrived over. A device takes
    /// part only with an Ospfv3 process that has a router ID, and on NX-OS only with the "ospf,"
    /// feature; a later device may answer by direct connection when its process is broadcasting for
    /// destIP. Otherwise each link to a neighbor with its own OSPFv3 process is tried in turn, and
    /// the first Successful recursive result is returned.
    /// </summary>
    static RouteSimulatorResponse isIPAddressPingableViaOSPFVersion3(IPAddress destIP, string deviceConName, Dictionary<string, RouterConfig> topologyDevices, int area, SourceInfo srcInfo = null)
    {
        if (topologyDevices.ContainsKey(deviceConName) == false)
            return RouteSimulatorResponse.UnknownHost;

        RouterConfig currentDevice = topologyDevices[deviceConName];
        if (currentDevice == null)
            return RouteSimulatorResponse.UnknownHost;

        // On NX-OS the enabled-feature string, a comma-terminated list, must contain "ospf," for
        // OSPFv3 as well; without it the device answers TimeOut.
        if (SimulatorInfo.CurrentSimulator().isNXOS && !(currentDevice.getEnabledFeatureString().Contains("ospf,")))
            return RouteSimulatorResponse.TimeOut;

        Ospfv3 curOSPFv3 = (Ospfv3)currentDevice.getRPByType("ospfv3");
        // Without a process or router ID the device is reported as UnknownHost, which interalPing
        // treats like any other failure.
        if (curOSPFv3 == null || curOSPFv3.RouterId == null)
            return RouteSimulatorResponse.UnknownHost;

        //first, attempt direct connection on the device 
        if (area != -1)
        {
            // Only reached when area is not -1, that is on a device entered over an OSPFv3 link;
            // the origin device never takes this shortcut.
            if (curOSPFv3.isBroadcastingForIPAddres(currentDevice, destIP) == true)
            {
                RouteSimulatorResponse attemptResponse = isIPAddressPingableViaDirectConnection(destIP, currentDevice, deviceConName, topologyDevices, srcInfo);
                if (attemptResponse != null && attemptResponse.state.Equals(RouteSimulatorResponse.ResponseState.Successful))
                {
                    return attemptResponse;
                }
            }
        }

        //continue with hopping 
        //find connections to devices with ospfv3 enabled
        List<StringArray> curConns = Topology.ConnectionsOfTypeToDevice(Topology.ConnectionTypeAny, deviceConName);
        // Each connection holds the link type in [0], one end's device and port in [1] and [2],
        // and the other end's device and port in [3] and [4]; the ternaries below pick by whether
        // this device is in [1]. Example: conn = [type, "R1", "a", "R2", "b"] seen from R1 gives
        // nextHopDeviceName "R2", nextHopInterfaceString "a" and curInterfaceString "b".
        foreach (StringArray conn in curConns)
        {
            string nextHopDeviceName = (deviceConName == conn[1]) ? conn[3] : conn[1];
            string nextHopInterfaceString = (deviceConName == conn[1]) ? conn[2] : conn[4];
            string curInterfaceString = (deviceConName == conn[1]) ? conn[4] : conn[2];

            if (topologyDevices.ContainsKey(nextHopDeviceName) == false)
                continue;

            RouterConfig nextHopDevice = topologyDevices[nextHopDeviceName];
            if (nextHopDevice == null)
                continue;

            Ospfv3 nextHopOSPFv3 = (Ospfv3)nextHopDevice.getRPByType("ospfv3");
            if (nextHopOSPFv3 == null || nextHopOSPFv3.RouterId == null)
                continue;

            // nextHopInterface is resolved on currentDevice from this device's port string ("a" in
            // the example), so its area under this device's process, read next, is the area the
            // neighbor will be entered with.
            Interface nextHopInterface = getInterfaceFromDeviceWithString(conn[0], currentDevice, nextHopInterfaceString, destIP, srcInfo);
            if (nextHopInterface == null)
                continue;

            // A link whose local interface has no OSPFv3 area is skipped.
            int nextHopArea = curOSPFv3.areaForInterface(nextHopInterface);
            if (nextHopArea == -1)
                continue;

            // curInterface is resolved on nextHopDevice from the neighbor's port string ("b" in
            // the example), and the neighbor's process must support the same area on it.
            Interface curInterface = getInterfaceFromDeviceWithString(conn[0], nextHopDevice, curInterfaceString, destIP, srcInfo);
            if (curInterface == null)
                continue;

            if (nextHopOSPFv3.isSupportedOnInterface(curInterface, nextHopArea) == false)
                continue;

            // Compatibility in routing-protocol mode (last argument true) skips the switchport
            // VLAN rules; it still requires both ports up and addressed, distinct addresses, and a
            // neighbor port not already recorded on the trace's path.
            if (areInterfacesCompatible(currentDevice, nextHopDevice, nextHopInterface, curInterface, srcInfo, true)==false)
                continue;

            // The access lists are checked with route type "ospfv3", so extended entries naming
            // that protocol also decide this hop.
            if (doesInterfaceAccessListAllowIPAddress(currentDevice, nextHopDevice, nextHopInterface, curInterface, srcInfo,destIP, "ospfv3") == false)
                continue;
            // The SourceInfo gains this device's port, then takes its VLAN from the neighbor's
            // port before the recursive call.
            SourceInfo nextSrcInfo = SourceInfo.updateSourceInfoORNew(nextHopInterface, currentDevice, srcInfo);
            if (nextSrcInfo != null) nextSrcInfo.updateVLANWihtInterface(curInterface);
            // The neighbor is entered with nextHopArea, which is never -1 here, so it may answer
            // by direct connection.
            RouteSimulatorResponse nextAttemptResponse = isIPAddressPingableViaOSPFVersion3(destIP, nextHopDeviceName, topologyDevices, nextHopArea, nextSrcInfo);
            if (nextAttemptResponse != null && nextAttemptResponse.state.Equals(RouteSimulatorResponse.ResponseState.Successful))
            {
                return nextAttemptResponse;
            }
        }
        // No link led to a Successful result from this device.
        return RouteSimulatorResponse.TimeOut;
    }

    static RouteSimulatorResponse isIPAddressPingableViaLoopbackInterface(IPAddress destIP, RouterConfig currentDevice, string deviceConName, Dictionary<string, RouterConfig> topologyDevices, SourceInfo srcInfo = null)
    {
        if (srcInfo == null)
        {
            if ((destIP.ToString().Equals("127.0.0.1") == true) || (destIP.ToString().Equals("::1") == true))
            {
                if (currentDevice.getNetworkDeviceType().Equals(RouterConfig.NetworkDeviceType.PC))
                    return new RouteSimulatorResponse(RouteSimulatorResponse.ResponseState.Successful, null, destIP, deviceConName);
            }
        }
        return RouteSimulatorResponse.TimeOut;
    }

    /// <summary>
    /// Tries the device's static routes that cover destIP, in configuration order, and returns the
    /// first that leads to Successful. IPv4 routes come from _Routes, whose entries hold the
    /// destination in [0] ("address/prefix" or "address mask"), an exit interface in [1] and a
    /// next-hop address in [2]; IPv6 routes come from _Routes6 with prefix in [0], interface type
    /// in [1] and slot/port in [2]. A route whose fields don't parse or whose destination doesn't
    /// cover destIP is skipped.
    /// </summary>
    static RouteSimulatorResponse isIPAddressPingableViaStaticRoute(IPAddress destIP, string deviceConName, Dictionary<string, RouterConfig> topologyDevices, SourceInfo srcInfo = null)
    {
        if (destIP == null) return RouteSimulatorResponse.UnknownHost;
        if (topologyDevices.ContainsKey(deviceConName) == false)
            return RouteSimulatorResponse.UnknownHost;
        RouterConfig currentDevice = topologyDevices[deviceConName];
        if (currentDevice == null)
            return RouteSimulatorResponse.UnknownHost;
        if (destIP.AddressFamily == AddressFamily.InterNetwork)
        {
            foreach (string[] route in currentDevice._Routes)
            {
                string subnet = route[0];
                if (string.IsNullOrEmpty(subnet))
                    continue;
                IPAddress subnetIpAddr = null;
                int slash = 0;
                IPAddress nextHopIP = null;
                string nextHopInterface = null;

                if (subnet.Contains("/"))//route bisa 1.1.0.0/16 / bisa 1.1.0.0 255.255.0.0
                {
                    string[] subnetSlashWCBits = subnet.Split('/');
                    if (subnetSlashWCBits.Length >= 2 && !string.IsNullOrEmpty(subnetSlashWCBits[0]) && !string.IsNullOrEmpty(subnetSlashWCBits[1]))
                    {
                        int tmpSlash = -1;
                        if (IPAddress.TryParse(subnetSlashWCBits[0], out subnetIpAddr) && int.TryParse(subnetSlashWCBits[1], out tmpSlash))
                        {
                            // A negative prefix is not taken, and slash stays 0.
                            if (tmpSlash >= 0)
                            {
                                slash = tmpSlash;
                            }
                        }
                    }
                }
                else
                {
                    string[] subNetWithSubnetMask = subnet.Split(' ');
                    if (subNetWithSubnetMask.Length >= 2 && !string.IsNullOrEmpty(subNetWithSubnetMask[0]) && !string.IsNullOrEmpty(subNetWithSubnetMask[1]) && IPAddress.TryParse(subNetWithSubnetMask[0], out subnetIpAddr))
                    {
                        slash = Commands.SubToSlash(subNetWithSubnetMask[1]);
                    }
                }

                // No parsable destination address means the route can't be matched.
                if (subnetIpAddr == null)
                    continue;

                if (Interface.isIPAddressWithinSubnet(destIP, subnetIpAddr, slash) == false)
                    continue;

                // The exit interface and next hop are each optional, but at least one must be
                // present for the route to be tried.
                if (string.IsNullOrEmpty(route[2]) == false)
                    IPAddress.TryParse(route[2], out nextHopIP);
                if (string.IsNullOrEmpty(route[1]) == false)
                    nextHopInterface = route[1];

                if (nextHopIP == null && nextHopInterface == null)
                    continue;
                
                // An IPv4 route passes "Serial" as the interface type and its interface text as
                // slot/port, so an interface-only route can match only on a link whose type equals
                // "Serial", ignoring case, and whose local port string equals that text.
                RouteSimulatorResponse attemptResponse = attemptStaticRoute(nextHopIP, "Serial", nextHopInterface, currentDevice, destIP, deviceConName, topologyDevices, srcInfo);
                if (attemptResponse != null && attemptResponse.state.Equals(RouteSimulatorResponse.ResponseState.Successful))
                {
                    return attemptResponse;
                }
            }
        }
        else if (destIP.AddressFamily == AddressFamily.InterNetworkV6)
        {
            foreach (string[] route6 in currentDevice._Routes6)
            {
                string subnetIPAddr = route6[0];
                string nextHopInterface = route6[1];
                string nextHopSlotPort = route6[2];
                // All three IPv6 fields are required; a route missing any of them is skipped.
                if ((string.IsNullOrEmpty(subnetIPAddr) || string.IsNullOrEmpty(nextHopInterface) || string.IsNullOrEmpty(nextHopSlotPort)))
                {
                    continue;
                }
                else if (Interface.isIPAddressWithinSubnet(destIP, subnetIPAddr))
                {
                    // IPv6 routes carry no next-hop address here, so only the interface-and-port
                    // match in attemptStaticRoute can apply; the prefix text was matched by the
                    // string overload of isIPAddressWithinSubnet just above.
                    RouteSimulatorResponse attemptResponse = attemptStaticRoute(null, nextHopInterface, nextHopSlotPort, currentDevice, destIP, deviceConName, topologyDevices, srcInfo);
                    if (attemptResponse != null && attemptResponse.state.Equals(RouteSimulatorResponse.ResponseState.Successful))
                    {
                        return attemptResponse;
                    }
                }
            }
        }
        return RouteSimulatorResponse.TimeOut;
    }
    /// <summary>
    /// Applies one static route from currentDevice. For each cabled link with an up local port, the
    /// far device and port are resolved; the far port must be up, compatible in routing-protocol
    /// mode and pass both access lists with route type "static". The route fits the link when its
    /// next-hop address lies in the far port's subnet, or when its interface type equals the link
    /// type and its slot/port equals the local port string. The trace then continues from the far
    /// device through interalPing, and a success is kept only once a return path is confirmed.
    /// </summary>
    static RouteSimulatorResponse attemptStaticRoute(IPAddress nextHopIP , string nextHopInterface, string nextHopSlotPort, RouterConfig currentDevice, IPAddress destIP, string deviceConName, Dictionary<string, RouterConfig> topologyDevices, SourceInfo srcInfo = null)
    {
        List<StringArray> curConns = Topology.ConnectionsOfTypeToDevice(Topology.ConnectionTypeAny, deviceConName);
        foreach (StringArray conn in curConns)
        {
            // Local port string for this end, using the connection layout described in the OSPFv3
            // walker.
            string curInterfaceString = (deviceConName == conn[1]) ? conn[2] : conn[4];
            Interface curInterface = getInterfaceFromDeviceWithString(conn[0], currentDevice, curInterfaceString, destIP, srcInfo);
            if (curInterface == null || curInterface.Shut)
                    continue;
            string nextHopDeviceName = (deviceConName == conn[1]) ? conn[3] : conn[1];
            if (topologyDevices.ContainsKey(nextHopDeviceName) == false)
                continue;
            RouterConfig nextHopDevice = topologyDevices[nextHopDeviceName];
            if (nextHopDevice == null)
                continue;
            string nextHopInterfaceString = (deviceConName == conn[1]) ? conn[4] : conn[2];
            // The far port is chosen with destIP, so a sub-interface whose subnet contains the
            // destination is preferred over the main interface.
            Interface nextHopDeviceInterface = getInterfaceFromDeviceWithString(conn[0], nextHopDevice, nextHopInterfaceString, destIP, srcInfo);
            if (nextHopDeviceInterface == null)
                continue;
            if (nextHopDeviceInterface.Shut == false && areInterfacesCompatible(currentDevice, nextHopDevice, curInterface, nextHopDeviceInterface, srcInfo, true) 
                && (doesInterfaceAccessListAllowIPAddress(currentDevice, nextHopDevice, curInterface, nextHopDeviceInterface, srcInfo, destIP, "static") == true))
            {
                //std case (1 /2)
                //Router1
                //int f0/0
                // ip add 1.1.0.2 ...
                //ip route 2.2.0.0 255.255.0.0 1.1.0.1
                //Router2
                //int f0/0
                // ip add 1.1.0.1 ...
                //it works EVEN IF destIP=2.2.0.1 -> which will return false from static route ... (this is how packet's trying to go out)
                if ((nextHopIP != null && nextHopDeviceInterface.isIPAddressWithinInterfaceSubnet(nextHopIP)) 
                    || (nextHopInterface != null && string.Compare(nextHopInterface, conn[0], StringComparison.OrdinalIgnoreCase)==0 && curInterfaceString != null && curInterfaceString == nextHopSlotPort))
                {
                    // The SourceInfo gains the local port before the trace moves to the far
                    // device.
                    SourceInfo nextSrcInfo = SourceInfo.updateSourceInfoORNew(curInterface, currentDevice, srcInfo);
                    RouteSimulatorResponse nextAttemptResponse = interalPing(destIP, nextHopDevice, nextHopDeviceName, topologyDevices, nextSrcInfo);
                    //std case (2 / 2)
                    if (nextAttemptResponse != null && nextAttemptResponse.state.Equals(RouteSimulatorResponse.ResponseState.Successful))
                    {
                        // When destIP is one of the trace's own source addresses, the reply needs
                        // no separate return path.
                        if (nextSrcInfo.equalsSourceIP(destIP))
                            return nextAttemptResponse;

                        // Otherwise each source address is pinged back from the far device using a
                        // copy whose router path is cleared, so interfaces used on the way out can
                        // be used again on the way back. The first success returns the forward
                        // response; if none succeeds, this link is abandoned and the next one is
                        // tried.
                        SourceInfo newSource = new SourceInfo(nextSrcInfo);
                        newSource.clearRouterPath();
                        foreach (IPAddress srcIP in newSource.allIPs)
                        {
                            RouteSimulatorResponse testAttemptResponse = interalPing(srcIP, nextHopDevice, nextHopDeviceName, topologyDevices, newSource);
                            if (testAttemptResponse != null && testAttemptResponse.state.Equals(RouteSimulatorResponse.ResponseState.Successful))
                                return nextAttemptResponse;
                        }
                    }
                }
            }
        }
        // No link both fit the route and produced a confirmed round trip.
        return RouteSimulatorResponse.TimeOut;
    }

    #region Routing Protocols
    /// <summary>
    /// Walks EIGRPv6 neighbors toward destIP. hopCount is 0 on the device the trace starts from and
    /// grows by one per link; only later devices may answer by direct connection, when an up,
    /// addressed interface in the process has a subnet containing destIP. Links are followed to
    /// neighbors that also run EIGRPv6, and no hop limit is applied in this method. A device
    /// without an Eigrpv6 process answers UnknownHost, and on NX-OS one without the "eigrp,"
    /// feature answers TimeOut.
    /// </summary>
    static RouteSimulatorResponse isIPAddressPingableViaEIGRPVersion6(IPAddress destIP, string deviceConName, Dictionary<string, RouterConfig> topologyDevices, int hopCount, SourceInfo srcInfo = null)
    {
        if (topologyDevices.ContainsKey(deviceConName) == false)
            return RouteSimulatorResponse.UnknownHost;

        RouterConfig currentDevice = topologyDevices[deviceConName];
        if (currentDevice == null)
            return RouteSimulatorResponse.UnknownHost;

        if (SimulatorInfo.CurrentSimulator().isNXOS && !(currentDevice.getEnabledFeatureString().Contains("eigrp,")))
            return RouteSimulatorResponse.TimeOut;

        Eigrpv6 curEigrpv6 = (Eigrpv6)currentDevice.getRPByType("eigrpv6");
        if (curEigrpv6 == null)
            return RouteSimulatorResponse.UnknownHost;

        //first, attempt direct connection on the device 
        if (hopCount > 0)
        {
            // Each up interface that carries Ip and Subnet and runs the process is compared with
            // destIP; the first whose direct-connection attempt succeeds wins.
            foreach (Interface curInterface in currentDevice.getAllInterfaces())
            {
                if (curInterface != null && curInterface.Subnet != null && curInterface.Ip != null && !curInterface.Shut && curEigrpv6.isSupportedOnInterface(curInterface))
                {
                    if (curInterface.isIPAddressWithinInterfaceSubnet(destIP))
                    {
                        RouteSimulatorResponse attemptResponse = isIPAddressPingableViaDirectConnection(destIP, currentDevice, deviceConName, topologyDevices, srcInfo);
                        if (attemptResponse != null && attemptResponse.state.Equals(RouteSimulatorResponse.ResponseState.Successful))
                        {
                            return attemptResponse;
                        }
                    }
                }
            }
        }
        //continue with hopping 
        //find connections to devices with eigrp enabled
        List<StringArray> curConns = Topology.ConnectionsOfTypeToDevice(Topology.ConnectionTypeAny, deviceConName);
        foreach (StringArray conn in curConns)
        {
            // Same link layout as in the OSPFv3 walker: nextHopInterfaceString is this device's
            // port and curInterfaceString the neighbor's.
            string nextHopDeviceName = (deviceConName == conn[1]) ? conn[3] : conn[1];
            string nextHopInterfaceString = (deviceConName == conn[1]) ? conn[2] : conn[4];
            string curInterfaceString = (deviceConName == conn[1]) ? conn[4] : conn[2];

            if (topologyDevices.ContainsKey(nextHopDeviceName) == false)
                continue;

            RouterConfig nextHopDevice = topologyDevices[nextHopDeviceName];
            if (nextHopDevice == null)
                continue;

            Eigrpv6 nextHopEigrpv6 = (Eigrpv6)nextHopDevice.getRPByType("eigrpv6");
            if (nextHopEigrpv6 == null)
                continue;

            string type = conn[0] == Topology.ConnectionTypeFastEthernet ? "e" : "s";

            // nextHopInterface is resolved on currentDevice, so it is this device's outgoing port;
            // it must carry an address and be up.
            Interface nextHopInterface = getInterfaceFromDeviceWithString(conn[0], currentDevice, nextHopInterfaceString, destIP, srcInfo);
            if (nextHopInterface == null || nextHopInterface.Ip == null || nextHopInterface.Shut)
                continue;

            // On the origin device (hopCount 0) the outgoing port need not run EIGRPv6, so the
            // trace can leave through any addressed port; on later devices it must be in the
            // process.
            if ((hopCount > 0) && (curEigrpv6.isSupportedOnInterface(nextHopInterface) == false))
                continue;

            Interface curInterface = getInterfaceFromDeviceWithString(conn[0], nextHopDevice, curInterfaceString, destIP, srcInfo);

            // The neighbor's port must run the neighbor's process and be up with an address and
            // mask.
            if (nextHopEigrpv6.isSupportedOnInterface(curInterface))
            {
                if (curInterface == null || curInterface.Ip == null || curInterface.Subnet == null || curInterface.Shut)
                    continue;

                // The access-list check returns true at once for IPv6 destinations, so for IPv6
                // traffic only interface compatibility decides this hop.
                if (areInterfacesCompatible(currentDevice, nextHopDevice, nextHopInterface, curInterface, srcInfo, true)
                    && (doesInterfaceAccessListAllowIPAddress(currentDevice, nextHopDevice, nextHopInterface, curInterface, srcInfo, destIP, "eigrp") == true))
                {
                    SourceInfo nextSrcInfo = SourceInfo.updateSourceInfoORNew(nextHopInterface, currentDevice, srcInfo);
                    // The neighbor is entered with hopCount + 1, which enables its
                    // direct-connection test.
                    RouteSimulatorResponse nextAttemptResponse = isIPAddressPingableViaEIGRPVersion6(destIP, nextHopDeviceName, topologyDevices, hopCount + 1, nextSrcInfo);
                    if (nextAttemptResponse != null && nextAttemptResponse.state.Equals(RouteSimulatorResponse.ResponseState.Successful))
                    {
                        return nextAttemptResponse;
                    }
                }
            }
        }

        return RouteSimulatorResponse.TimeOut;
    }

    /// <summary>
    /// Generic walker for one routing protocol type T, used for EIGRP, OSPF and RIP.
    /// hoppingVariable starts at rpInitialHopping and each hop's new value comes from the current
    /// process's alterHoppingVariable; a value above rpMaxHopping ends the branch. For each process
    /// of type T on the device, it tries a direct connection once past the first device, then
    /// follows each interface the process runs on, over the link cabled to that interface, to
    /// neighbors with a T process compatible across the link. The first Successful recursive result
    /// is returned.
    /// </summary>
    public static RouteSimulatorResponse isIPAddressPingableViaRoutingProtocol<T>(IPAddress destIP, string deviceConName, Dictionary<string, RouterConfig> topologyDevices, int hoppingVariable, SourceInfo srcInfo, int rpInitialHopping , int rpMaxHopping , string rpTypString) where T : Router
    {
        // Depth bound: for instance with rpMaxHopping 15, a call arriving with 16 ends here with
        // TimeOut.
        if (hoppingVariable > rpMaxHopping)
            return RouteSimulatorResponse.TimeOut;

        if (topologyDevices.ContainsKey(deviceConName) == false)
            return RouteSimulatorResponse.UnknownHost;

        RouterConfig currentDevice = topologyDevices[deviceConName];
        if (currentDevice == null)
            return RouteSimulatorResponse.UnknownHost;

        // rpTypString plus a comma is looked up in the NX-OS enabled-feature list, e.g. "ospf,"
        // for OSPF.
        if (SimulatorInfo.CurrentSimulator().isNXOS && !(currentDevice.getEnabledFeatureString().Contains(rpTypString + ",")))
            return RouteSimulatorResponse.TimeOut;

        // Only processes of type T are considered; a device with none falls through to TimeOut.
        IEnumerable<Router> currentRoutingProtocols = MyExtensions.OfType(currentDevice._RoutingProtocols, typeof(T));
        foreach (Router currentRoutingProtocol in currentRoutingProtocols)
        {
            // Once hoppingVariable exceeds rpInitialHopping, destIP inside one of the process's
            // network statements triggers a direct-connection attempt.
            if (hoppingVariable > rpInitialHopping && currentRoutingProtocol.doesNetworksContainIP(destIP))
            {
                RouteSimulatorResponse attemptResponse = isIPAddressPingableViaDirectConnection(destIP, currentDevice, deviceConName, topologyDevices, srcInfo);
                if (attemptResponse != null && attemptResponse.state.Equals(RouteSimulatorResponse.ResponseState.Successful))
                {
                    return attemptResponse;
                }
            }
            //continue with hopping 
            //find interfaces with the routing protocol enabled
            List<Interface> connectedInterfaces = currentDevice.getAllInterfaces().FindAll(obj => { return currentRoutingProtocol.isCompatiableWithProtocol(obj); });
            // Interfaces are those the process accepts; each is an exit the trace may take.
            foreach (Interface curInterface in connectedInterfaces)
            {
                // When the trace arrived over a routing protocol, the exit must also be compatible
                // with the previous hop's protocol and interface recorded in srcInfo; on the first
                // device these are absent and no filter applies.
                if (srcInfo != null && srcInfo.lastInterface != null && srcInfo.lastProtocol != null)
                {
                    if (!currentRoutingProtocol.isCompatiableWithProtocol(curInterface, srcInfo.lastProtocol, srcInfo.lastInterface))
                        continue;
                }
                //first, attempt direct connection on the device 
                if (hoppingVariable > rpInitialHopping && curInterface.isIPAddressWithinInterfaceSubnet(destIP))
                {
                    // The same direct-connection test, triggered by an exit interface whose subnet
                    // contains destIP.
                    RouteSimulatorResponse attemptResponse = isIPAddressPingableViaDirectConnection(destIP, currentDevice, deviceConName, topologyDevices, srcInfo);
                    if (attemptResponse != null && attemptResponse.state.Equals(RouteSimulatorResponse.ResponseState.Successful))
                    {
                        return attemptResponse;
                    }
                }
                //continue with hopping 
                //find connections to devices with the routing protocol enabled
                List<StringArray> curConns = Topology.ConnectionsOfTypeToDevice(Topology.ConnectionTypeAny, deviceConName);
                // The device's connections are listed again for each exit interface and narrowed
                // below to those whose link type and local port string equal this interface's
                // exactly, case included.
                foreach (StringArray conn in curConns)
                {
                    // Here curInterfaceString is this device's own port and nextHopInterfaceString
                    // the neighbor's, the reverse of the naming in the OSPFv3 and EIGRPv6 walkers.
                    string nextHopDeviceName = (deviceConName == conn[1]) ? conn[3] : conn[1];
                    string curInterfaceString = (deviceConName == conn[1]) ? conn[2] : conn[4];
                    string nextHopInterfaceString = (deviceConName == conn[1]) ? conn[4] : conn[2];

                    if (string.Compare(curInterface.Type, conn[0]) != 0)
                        continue;
                    if (string.Compare(curInterface.slotPortString(), curInterfaceString) != 0)
                        continue;

                    if (topologyDevices.ContainsKey(nextHopDeviceName) == false)
                        continue;
                    RouterConfig nextHopDevice = topologyDevices[nextHopDeviceName];
                    if (nextHopDevice == null)
                        continue;

                    // The neighbor must run at least one process of type T; each is tried against
                    // this device's process across the link.
                    List<Router> nextHopRoutingProtocols = MyExtensions.OfType(nextHopDevice._RoutingProtocols, typeof(T));
                    if (nextHopRoutingProtocols == null || nextHopRoutingProtocols.Count == 0)
                        continue;
                    Interface nextHopInterface = getInterfaceFromDeviceWithString(conn[0], nextHopDevice, nextHopInterfaceString, destIP, srcInfo);

                    foreach (Router nextHopRoutingProtocol in nextHopRoutingProtocols)
                    {
                        if (!currentRoutingProtocol.isCompatiableWithProtocol(curInterface, nextHopRoutingProtocol, nextHopInterface))
                            continue;

                        // Compatibility in routing-protocol mode and the access lists, checked
                        // with the protocol's type string as route type.
                        if (areInterfacesCompatible(currentDevice, nextHopDevice, curInterface, nextHopInterface, srcInfo, true)
                            && (doesInterfaceAccessListAllowIPAddress(currentDevice, nextHopDevice, curInterface, nextHopInterface, srcInfo, destIP, rpTypString) == true))
                        {
                            // lastProtocol records the current process so that the neighbor's exit
                            // filter can test its interfaces against it.
                            SourceInfo nextSrcInfo = SourceInfo.updateSourceInfoORNew(curInterface, currentDevice, srcInfo);
                            nextSrcInfo.lastProtocol = currentRoutingProtocol;
                            // The neighbor is entered with the value returned by this process's
                            // alterHoppingVariable, so each protocol type decides how the depth
                            // count moves.
                            RouteSimulatorResponse attemptResponse = isIPAddressPingableViaRoutingProtocol<T>(destIP, nextHopDeviceName, topologyDevices, currentRoutingProtocol.alterHoppingVariable(hoppingVariable), nextSrcInfo,rpInitialHopping,  rpMaxHopping ,rpTypString);
                            if (attemptResponse != null && attemptResponse.state.Equals(RouteSimulatorResponse.ResponseState.Successful))
                            {
                                return attemptResponse;
                            }
                        }
                    }
                }
            }
        }
        return RouteSimulatorResponse.TimeOut;
    }
    #endregion Routing Protocols

    /// <summary>
    /// Forwards a trace out of a PC. Only PC devices take part; each cabled port that is up is
    /// paired with the port at the far end, and if they are compatible and the access lists allow
    /// it, the trace continues from the far device through interalPing. The first Successful result
    /// is returned, else TimeOut.
    /// </summary>
    static RouteSimulatorResponse isIPAddressPingableFromPC(IPAddress destIP, RouterConfig currentDevice, string deviceConName, Dictionary<string, RouterConfig> topologyDevices, SourceInfo srcInfo = null)
    {
        if (destIP == null || currentDevice == null || topologyDevices == null || deviceConName == null)
            return RouteSimulatorResponse.UnknownHost;
        if (currentDevice.getNetworkDeviceType() != RouterConfig.NetworkDeviceType.PC)
            return RouteSimulatorResponse.UnknownHost;

        List<StringArray> curConns = Topology.ConnectionsOfTypeToDevice(Topology.ConnectionTypeAny, deviceConName);
        foreach (StringArray conn in curConns)
        {
            string curInterfaceString = (deviceConName == conn[1]) ? conn[2] : conn[4];
            Interface curInterface = getInterfaceFromDeviceWithString(conn[0], currentDevice, curInterfaceString, destIP, srcInfo);
            // A missing or shut local port rules the link out.
            if (curInterface == null || curInterface.Shut)
                continue;
            string nextHopDeviceName = (deviceConName == conn[1]) ? conn[3] : conn[1];
            if (topologyDevices.ContainsKey(nextHopDeviceName) == false)
                continue;
            RouterConfig nextHopDevice = topologyDevices[nextHopDeviceName];
            if (nextHopDevice == null)
                continue;
            string nextHopInterfaceString = (deviceConName == conn[1]) ? conn[4] : conn[2];
            Interface nextHopInterface = getInterfaceFromDeviceWithString(conn[0], nextHopDevice, nextHopInterfaceString, destIP, srcInfo);
            if (nextHopInterface == null)
                continue;

            bool isNextHopDeviceASwitch = nextHopDevice.getNetworkDeviceType().Equals(RouterConfig.NetworkDeviceType.Switch);
            // Compatibility is checked without routing-protocol mode, so access-port VLAN rules
            // apply between the PC and a switch; the access lists are checked with no route type.
            if ((areInterfacesCompatible(currentDevice, nextHopDevice, curInterface, nextHopInterface, srcInfo)) 
                && (doesInterfaceAccessListAllowIPAddress(currentDevice, nextHopDevice, curInterface, nextHopInterface, srcInfo,destIP, null) == true))
            {
                // Both updates pass the PC as the device, first with its own port and then with
                // the neighbor's port; the VLAN then comes from the neighbor's port, e.g. a switch
                // access port's VLAN, before the trace continues from the neighbor.
                SourceInfo nextSrcInfo = SourceInfo.updateSourceInfoORNew(curInterface, currentDevice, srcInfo, false); 
                if (nextSrcInfo != null) { nextSrcInfo = SourceInfo.updateSourceInfoORNew(nextHopInterface, currentDevice, nextSrcInfo, false); }
                nextSrcInfo.updateVLANWihtInterface(nextHopInterface);
                RouteSimulatorResponse attemptResponse = interalPing(destIP, nextHopDevice, nextHopDeviceName, topologyDevices, nextSrcInfo);
                if (attemptResponse != null && attemptResponse.state.Equals(RouteSimulatorResponse.ResponseState.Successful))
                { 
                    return attemptResponse;
                }
            }
        }
        return RouteSimulatorResponse.TimeOut;
    }

    /// <summary>
    /// Decides whether destIP is reached without a routing protocol from this device: on a switch's
    /// own VLAN interfaces, on a local port that owns the address, or on the neighbor across a
    /// cabled link. Switch ports with switchport set pass the trace on to the switch, and a reply
    /// found on a neighbor is confirmed by a return trip unless the destination is one of the
    /// trace's own source addresses. Any Successful response returns at once; otherwise TimeOut.
    /// </summary>
    static RouteSimulatorResponse isIPAddressPingableViaDirectConnection(IPAddress destIP, RouterConfig currentDevice, string deviceConName, Dictionary<string, RouterConfig> topologyDevices , SourceInfo srcInfo = null)
    {
        //first, attempt direct connection on the device 
        if (destIP == null || currentDevice == null || topologyDevices == null || deviceConName == null)
            return RouteSimulatorResponse.UnknownHost;

        #region SWITCH SPECIAL CASE (ROUTING PACKET OVER SVI)
        // A switch with IP routing enabled can answer through its VLAN interfaces before any
        // cabled link is examined.
        if (currentDevice.getNetworkDeviceType() == RouterConfig.NetworkDeviceType.Switch)
        {
            if (currentDevice.isIpRoutingEnabled())
            {
                foreach (Vlan curVlan in currentDevice._Vlans)
                {
                    if (curVlan != null && curVlan.Ip != null && curVlan.Subnet != null)
                    {
                        // A VLAN interface already on the trace's path is skipped.
                        if (srcInfo == null || srcInfo.doesRoutePathContainInterface(curVlan) == false)
                        {
                            // destIP is the switch's own VLAN address: each source address of the
                            // trace is pinged back from the switch with a cleared path, and the
                            // first success returns a response naming that source address.
                            if (curVlan.ipAddressExistsOnInterface(destIP))
                            {
                                SourceInfo tmpInfo = new SourceInfo(srcInfo);
                                tmpInfo.clearRouterPath();
                                foreach(IPAddress ip in tmpInfo.allIPs)
                                {
                                    RouteSimulatorResponse tmpReponse = interalPing(ip, currentDevice, deviceConName, topologyDevices, tmpInfo);
                                    if (tmpReponse != null && tmpReponse.state == RouteSimulatorResponse.ResponseState.Successful)
                                    {
                                        tmpReponse = new RouteSimulatorResponse(RouteSimulatorResponse.ResponseState.Successful, tmpInfo, destIP, deviceConName);
                                        tmpReponse.sourceIPAddress = ip;
                                        return tmpReponse;
                                    }else
                                    {
                                        continue;
                                    }
                                }
                            }
                            else if (curVlan.isIPAddressWithinInterfaceSubnet(destIP))
                            {
                                // The VLAN is stamped with its owning device before it is added to
                                // the SourceInfo path.
                                curVlan.parentDeviceName = currentDevice._DeviceName;
                                SourceInfo tmpInfo = SourceInfo.updateSourceInfoORNew(curVlan, currentDevice, srcInfo);
                                // destIP lies in the VLAN's subnet: the trace restarts on the same
                                // switch with the VLAN recorded, so its ports can be tried from
                                // the VLAN's side.
                                RouteSimulatorResponse tmpResponse = interalPing(destIP, currentDevice, deviceConName, topologyDevices, tmpInfo);
                                if (tmpResponse != null && tmpResponse.state.Equals(RouteSimulatorResponse.ResponseState.Successful))
                                {
                                    return tmpResponse;
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        //second , attempt to contact with devices that the currentDevice is connected to 
        List<StringArray> curConns = Topology.ConnectionsOfTypeToDevice(Topology.ConnectionTypeAny, deviceConName);
        foreach (StringArray conn in curConns)
        {
            // Local port string for this end, using the connection layout described in the OSPFv3
            // walker.
            string curInterfaceString = (deviceConName == conn[1]) ? conn[2] : conn[4];
            Interface curInterface = getInterfaceFromDeviceWithString(conn[0], currentDevice, curInterfaceString, destIP, srcInfo);
            if (curInterface == null || curInterface.Shut)
                continue;

            string nextHopDeviceName = (deviceConName == conn[1]) ? conn[3] : conn[1];
            if (topologyDevices.ContainsKey(nextHopDeviceName) == false)
                continue;
            RouterConfig nextHopDevice = topologyDevices[nextHopDeviceName];
            if (nextHopDevice == null)
                continue;
            string nextHopInterfaceString = (deviceConName == conn[1]) ? conn[4] : conn[2];
            Interface nextHopInterface = getInterfaceFromDeviceWithString(conn[0], nextHopDevice, nextHopInterfaceString, destIP, srcInfo);
            // sourceAddressInterface is the local port when it has an address, else the previous
            // hop's last interface, so a switch port without an address passes on the addressed
            // interface that fed it. nextHopInterfaceBySource then resolves the far port by that
            // interface's address instead of destIP, which can pick a different sub-interface or
            // VLAN than the destination-based lookup.
            Interface sourceAddressInterface = curInterface != null && curInterface.hasIPAddress() ? curInterface : srcInfo != null ? srcInfo.lastInterface : null;
            Interface nextHopInterfaceBySource = sourceAddressInterface != null ? getInterfaceFromDeviceWithString(conn[0], nextHopDevice, nextHopInterfaceString, sourceAddressInterface.Ip, srcInfo) : null;

            // The far port is checked only after both lookups; without it the link is skipped.
            if (nextHopInterface == null)
                continue;
            // This SourceInfo is used only for the local-address case right below.
            SourceInfo nextSrcInfo = SourceInfo.updateSourceInfoORNew(curInterface, currentDevice, srcInfo, false);
            // The local port owns destIP: success needs a compatible far port in routing-protocol
            // mode and this port's outbound access list, since the neighbor side is passed as
            // null.
            if (curInterface.ipAddressExistsOnInterface(destIP))
            {
                if ((areInterfacesCompatible(currentDevice, nextHopDevice, curInterface, nextHopInterface, nextSrcInfo, true))
                    && (doesInterfaceAccessListAllowIPAddress(currentDevice, null, curInterface, null, nextSrcInfo, destIP, null) == true))
                {
                    return new RouteSimulatorResponse(RouteSimulatorResponse.ResponseState.Successful, nextSrcInfo, destIP, currentDevice._DeviceName);
                }
            }

            // A VLAN is taken from the switch port only when a PC is forwarding.
            bool isCurrentDeviceAPC = currentDevice.getNetworkDeviceType().Equals(RouterConfig.NetworkDeviceType.PC);
            // Forwarding requires compatibility without routing-protocol mode, so the VLAN rules
            // apply, plus both access lists.
            bool isNextHopDeviceASwitch = nextHopDevice.getNetworkDeviceType().Equals(RouterConfig.NetworkDeviceType.Switch);
            if ((areInterfacesCompatible(currentDevice, nextHopDevice, curInterface, nextHopInterface, srcInfo, false) && doesInterfaceAccessListAllowIPAddress(currentDevice, nextHopDevice, curInterface, nextHopInterface, srcInfo, destIP, null) == true))
            {
                // The far end is a switchport on a switch: both ports are recorded and the trace
                // continues from the switch.
                if (isNextHopDeviceASwitch && nextHopInterface.Switchport)
                {
                    SourceInfo tmpInfo = SourceInfo.updateSourceInfoORNew(curInterface, currentDevice, srcInfo, false);

                    if (tmpInfo != null)
                    {
                        tmpInfo = SourceInfo.updateSourceInfoORNew(nextHopInterface, currentDevice, tmpInfo, false);
                    }
                    if (isCurrentDeviceAPC)
                        tmpInfo.updateVLANWihtInterface(nextHopInterface);

                    RouteSimulatorResponse tmpResponse = interalPing(destIP, nextHopDevice, nextHopDeviceName, topologyDevices, tmpInfo);
                    if (tmpResponse != null && tmpResponse.state.Equals(RouteSimulatorResponse.ResponseState.Successful))
                    {
                        return tmpResponse;
                    }
                }
                else
                {
                    // Same choice as sourceAddressInterface: the addressed local port, or the
                    // previous hop's last interface.
                    Interface nextHopInterfaceToUse = (curInterface != null && curInterface.hasIPAddress()) ? curInterface : (srcInfo != null ? srcInfo.lastInterface : null);
                    //Custom Hook to keep the sourceip
                    if ((nextHopInterfaceToUse != null && nextHopInterface.ipAddressExistsOnInterface(destIP) && nextHopInterfaceToUse.isInterfaceOnSameSubnet(nextHopInterface)))
                    {
                        // On the first hop the SourceInfo is built from the local port. When
                        // destIP isn't one of its source addresses, each source address is pinged
                        // back from the neighbor with a cleared path, and the first success
                        // returns a response naming the neighbor and that source address.
                        if (srcInfo == null) { srcInfo = new SourceInfo(curInterface, currentDevice); }
                        if (!srcInfo.equalsSourceIP(destIP))
                        {
                            SourceInfo newSource = new SourceInfo(srcInfo);
                            newSource.clearRouterPath();
                            foreach (IPAddress srcIP in newSource.allIPs)
                            {
                                RouteSimulatorResponse testAttemptResponse = interalPing(srcIP, nextHopDevice, nextHopDeviceName, topologyDevices, newSource);
                                if (testAttemptResponse != null && testAttemptResponse.state.Equals(RouteSimulatorResponse.ResponseState.Successful))
                                {
                                    testAttemptResponse = new RouteSimulatorResponse(RouteSimulatorResponse.ResponseState.Successful, newSource, destIP, nextHopDevice._DeviceName);
                                    testAttemptResponse.sourceIPAddress = srcIP;
                                    return testAttemptResponse;
                                }
                            }
                        }
                        else
                        {
                            // destIP is one of the trace's own source addresses, so no return trip
                            // is needed.
                            return new RouteSimulatorResponse(RouteSimulatorResponse.ResponseState.Successful, srcInfo, destIP, nextHopDevice._DeviceName);
                        }
                    }
                    #region Add the custom code
                    else
                    {
                        // The neighbor port chosen by source address differs from the one chosen
                        // by destination, e.g. two sub-interfaces of one link: the neighbor's port
                        // is recorded and the trace continues from the neighbor.
                        if (nextHopInterfaceBySource != null && nextHopInterfaceBySource != nextHopInterface && nextHopInterface.parentDeviceName == nextHopInterface.parentDeviceName)
                        {
                            SourceInfo tmpInfo = SourceInfo.updateSourceInfoORNew(nextHopInterface, currentDevice, srcInfo, true);
                            RouteSimulatorResponse tmpResponse = interalPing(destIP, nextHopDevice, nextHopDeviceName, topologyDevices, tmpInfo);
                            if (tmpResponse != null && tmpResponse.state.Equals(RouteSimulatorResponse.ResponseState.Successful))
                            {
                                return tmpResponse;
                            }
                        }
                    }
                    #endregion
                }
            }
        }
        return RouteSimulatorResponse.TimeOut;
    }
    #region Get INterface From device With String
    /// <summary>
    /// Resolves one end of a connection to an Interface on device r. On a switch, for any link type
    /// other than serial, the first VLAN interface with an address whose subnet contains destIP is
    /// returned regardless of slotPort. Otherwise the link type selects the FastEthernet,
    /// GigabitEthernet or serial lookup, any other type going to serial, and the found interface is
    /// stamped with its device name.
    /// </summary>
    static Interface getInterfaceFromDeviceWithString(string type, RouterConfig r, string slotPort, IPAddress destIP, SourceInfo srcInfo)
    {
        if (r == null || string.IsNullOrEmpty(slotPort))
            return null;

        Interface result = null;
        if (r.getNetworkDeviceType() == RouterConfig.NetworkDeviceType.Switch &&type != Topology.ConnectionTypeSerial)
        {
            foreach (var oneVlan in r._Vlans)
            {
                if(oneVlan.Ip!=null && oneVlan.isIPAddressWithinInterfaceSubnet(destIP))
                {
                    return oneVlan;
                }
            }
        }
        if (type == Topology.ConnectionTypeFastEthernet)
        {
            result = getFastEthernetInterfaceFromRouterWithString(r, slotPort, destIP, srcInfo);
        }else if (type == Topology.ConnectionTypeGigEthernet)
        {
            result =getGigabitEthernetInterfaceFromRouterWithString(r,slotPort, destIP, srcInfo);
        }else
        {
            result = getSerialInterfaceFromRouterWithString(r, slotPort, destIP, srcInfo);
        }
        if (result != null)
        {
            result.parentDeviceName = r._DeviceName;
        }

        return result;
    }
    /// <summary>
    /// Takes the first match of Rex.IntPort in slotPort as the port number and reads the
    /// FastEthernet port with getE; an empty match gives null. The sub-interfaces under the same
    /// slotPort are then offered to bestMatchedInterface, which may return one of them instead of
    /// the main port.
    /// </summary>
    static Ethernet getFastEthernetInterfaceFromRouterWithString(RouterConfig r, string slotPort, IPAddress destIP, SourceInfo srcInfo)
    {
        if (r == null || string.IsNullOrEmpty(slotPort))
            return null;
        Ethernet result = null;
        string portNum = Regex.Match(slotPort, Rex.IntPort).ToString();
        if (string.IsNullOrEmpty(portNum))
            return null;

        result = r.getE(int.Parse(portNum));
        List<Interface> interfaceList = new List<Interface>();
        foreach (Ethernet e in r.getAllSubEthernetInterfaces(slotPort))
            interfaceList.Add(e);

        result = (Ethernet)bestMatchedInterface(result, interfaceList, srcInfo, destIP);
        return result;
    }
    /// <summary>
    /// Same as the FastEthernet lookup, but the main port comes from getGE.
    /// </summary>
    static Ethernet getGigabitEthernetInterfaceFromRouterWithString(RouterConfig r, string slotPort, IPAddress destIP, SourceInfo srcInfo)
    {
        if (r == null || string.IsNullOrEmpty(slotPort))
            return null;
        Ethernet result = null;
        string portNum = Regex.Match(slotPort, Rex.IntPort).ToString();
        if (string.IsNullOrEmpty(portNum))
            return null;

        result = r.getGE(int.Parse(portNum));
        List<Interface> interfaceList = new List<Interface>();
        foreach (Ethernet e in r.getAllSubEthernetInterfaces(slotPort))
            interfaceList.Add(e);

        result = (Ethernet)bestMatchedInterface(result, interfaceList, srcInfo, destIP);
        return result;
    }
    /// <summary>
    /// Serial ports are looked up with the whole slotPort string, with no port-number extraction,
    /// and then matched against their sub-interfaces.
    /// </summary>
    static Serial getSerialInterfaceFromRouterWithString(RouterConfig r, string slotPort, IPAddress destIP, SourceInfo srcInfo)
    {
        if (r == null || string.IsNullOrEmpty(slotPort))
            return null;
        Serial result = null;

        result = r.getS(slotPort);
        List<Interface> interfaceList = new List<Interface>();
        foreach (Serial s in r.getAllSubSerialInterfaces(slotPort))
            interfaceList.Add(s);

        result = (Serial)bestMatchedInterface(result, interfaceList, srcInfo, destIP);
        return result;
    }
    static Interface bestMatchedInterface(Interface mainInterface, List<Interface> subInterfaces, SourceInfo srcInfo, IPAddress destinationIP)
    {
        if (subInterfaces == null || subInterfaces.Count == 0)
        {
            return mainInterface;
        }
        if (destinationIP == null) { return mainInterface; }
        foreach (Interface oneSubInterface in subInterfaces)
        {
            if (srcInfo != null && oneSubInterface.parentDeviceType != RouterConfig.NetworkDeviceType.Router && srcInfo._Vlan != oneSubInterface.Vlan ) { continue; }
            if (destinationIP!=null && oneSubInterface.isIPAddressWithinInterfaceSubnet(destinationIP))
            {
                
                return oneSubInterface;
            }
        }

        return mainInterface;
    }

    #endregion Get INterface From device With String

    /// <summary>
    /// Decides whether traffic can pass between port i1 on d1 and port i2 on d2. Both ports must
    /// exist and be up, and any side that isn't a switch must have an address. The two ports may
    /// not share an IPv4 address or IPv6 addresses, and i2 may not already be on the trace's path.
    /// Outside routing-protocol mode, Ethernet-to-Ethernet links also obey VLAN rules.
    /// </summary>
    static bool areInterfacesCompatible(RouterConfig d1,RouterConfig d2 ,Interface i1 , Interface i2, SourceInfo srcInfo , bool isFromRoutingProtocol = false)
    {
        if (d1 == null || d2 == null) return false;
        if (i1 == null || i2 == null) return false;
        if (i1.Shut || i2.Shut) return false;

        if (d1.getNetworkDeviceType() != RouterConfig.NetworkDeviceType.Switch && !i1.hasIPAddress())
            return false;
        if (d2.getNetworkDeviceType() != RouterConfig.NetworkDeviceType.Switch && !i2.hasIPAddress())
            return false;

        if (i1.Ip != null && i2.Ip != null && i1.Ip.Equals(i2.Ip))
            return false;
        if (i1.IPV6AddressListContains(i2.Ipv6AddressList) == true)
            return false;

        if (srcInfo != null && srcInfo.doesRoutePathContainInterface(i2))
            return false;

        // The type test is exact, so only instances of Ethernet itself, not of derived types,
        // enter the VLAN rules.
        if (!isFromRoutingProtocol && i1.GetType() == typeof(Ethernet) && i2.GetType() == typeof(Ethernet))//Switch Special Case
        {
            Ethernet i1E = (Ethernet)i1;
            Ethernet i2E = (Ethernet)i2;
            // The VLAN rules apply when either end is an access port or both are "dynamic auto"; a
            // link of other modes, such as two trunk ports, skips them.
            if (i1E.SwitchportMode == "access" || i2E.SwitchportMode == "access" || (i1E.SwitchportMode == "dynamic auto" && i2E.SwitchportMode == "dynamic auto"))
            {
                // Two switches joined this way must put both ports in the same VLAN.
                if (d1.getNetworkDeviceType() == RouterConfig.NetworkDeviceType.Switch && d2.getNetworkDeviceType() == RouterConfig.NetworkDeviceType.Switch)
                {
                    if (i1E.Vlan != i2E.Vlan)
                    {
                        return false;
                    }
                }

                // With a trace in progress, the switch's port must carry the trace's VLAN, and d1
                // is checked first when both are switches. Example: a PC (d1) reaching a switch
                // access port in VLAN 10 while the trace carries VLAN 20 is rejected.
                if (srcInfo != null)
                {
                    if (d1.getNetworkDeviceType() == RouterConfig.NetworkDeviceType.Switch)
                    {
                        if (srcInfo._Vlan != i1E.Vlan)
                        {
                            return false;
                        }
                    }
                    else if(d2.getNetworkDeviceType() == RouterConfig.NetworkDeviceType.Switch)
                    {
                        if (srcInfo._Vlan != i2E.Vlan)
                        {
                            return false;
                        }
                    }
                }
            }
        }
        

        return true;
    }
    #region Access Group
    /// <summary>
    /// Checks both ends of a hop against their access lists: i1's outbound group on r1 and i2's
    /// inbound group on r2, a null device or interface skipping that side. IPv6 destinations pass
    /// at once. The source addresses are the trace's, or, on the first hop, i1's IPv4 and IPv6
    /// addresses. Only IPv4 sources are tested; the hop passes if any one of them clears both
    /// sides, and a list with no IPv4 source fails.
    /// </summary>
    static bool doesInterfaceAccessListAllowIPAddress(RouterConfig r1, RouterConfig r2, Interface i1, Interface i2, SourceInfo srcInfo , IPAddress destIP, string routeType)
    {
        if (destIP.AddressFamily == AddressFamily.InterNetworkV6)
            return true;
        List<IPAddress> ipAddressesToUse = null;
        if (srcInfo == null)
        {
            if(i1 != null)
            {
                ipAddressesToUse = new List<IPAddress>();
                if (i1.Ip != null)                
                    ipAddressesToUse.Add(i1.Ip);   
                
                if(i1.Ipv6AddressList!=null)
                    ipAddressesToUse.AddRange(i1.Ipv6AddressList);
            }
        }else
        {
            ipAddressesToUse = srcInfo.allIPs;
        }

        foreach (var oneSrc in ipAddressesToUse)
        {
            if (oneSrc.AddressFamily == AddressFamily.InterNetworkV6)
                continue; //not applicable for ipv6 address
            if (r1 == null || i1 == null || doesInterfaceAccessListAllowIPAddress(r1, i1, oneSrc, destIP, routeType, false)==true)
            {
                if (r2 == null || i2 == null || doesInterfaceAccessListAllowIPAddress(r2, i2, oneSrc, destIP, routeType, true) == true)
                {
                    return true;
                }
            }
            
        }
        return false;
    }
    /// <summary>
    /// Evaluates one interface's access group for one source and destination. The outbound group is
    /// used unless interFaceDirectionIsIN is set. An interface without a group passes; with a
    /// group, entries are scanned in order and the first that matches returns its permit or deny.
    /// No match, a group whose list isn't found, or a list with no entries ends in the implicit
    /// deny.
    /// </summary>
    static bool doesInterfaceAccessListAllowIPAddress(RouterConfig currentDevice, Interface currentInt, IPAddress sourceIP, IPAddress destIP, string routeType, bool interFaceDirectionIsIN)
    {
        if (currentDevice == null || currentInt == null)
            return true;
        string interfaceAccessGroup = currentInt.AccessGroupOut;
        IPAddress ipAddressWithWildCard = sourceIP;
        if (interFaceDirectionIsIN == true)
        {
            interfaceAccessGroup = currentInt.AccessGroupIn;
        }
        // A null source address can't be matched and passes.
        if (ipAddressWithWildCard == null)
            return true;

        if (!string.IsNullOrEmpty(interfaceAccessGroup))
        {
            AccessList curAcc = currentDevice.getAcl(interfaceAccessGroup);
            // A group whose list does not exist filters nothing, as on IOS.
            if (curAcc != null && curAcc.dne)
                return true;
            // Entries are arrays of words: [0] holds permit or deny and the rest depend on the
            // list kind.
            if (curAcc != null && curAcc.Entries.Count > 0)
            {
                // Group numbers 100 and above are extended lists; an entry of a named list is
                // extended when its second word is a protocol rather than a source.
                int aclNumber;
                bool isNumbered = int.TryParse(interfaceAccessGroup, out aclNumber);
                foreach (string[] aclLine in curAcc.Entries)
                {
                    if (aclLine == null || aclLine.Length == 0)
                        continue;
                    IPAddress aclAddress;
                    bool isExtended = isNumbered ? aclNumber >= 100 : aclLine.Length > 1 && aclLine[1] != "any" && aclLine[1] != "host" && !IPAddress.TryParse(aclLine[1], out aclAddress);
                    if (isExtended)
                    {
                        //minimum for strandard acl is 
                        //2 coloums -- access-list 1 permit 1.1.1.1 
                        //4 coloums -- access-list 108 permit ip 1.1.1.1 0.0.0.255 2.2.2.2 0.0.0.255
                        if (aclLine.Length < 4)
                            continue;
                       // 1st = access list type(permit /deny)
                        if (string.IsNullOrEmpty(aclLine[0]))
                            continue;
                        // Any word other than "permit", ignoring case, makes the entry a deny.
                        bool isPermit =( string.Compare("permit",aclLine[0],StringComparison.OrdinalIgnoreCase)==0);

                        //2nd = rp type (ip/ospf/rip/eigrp)
                        string aclProto = aclLine.Length > 1 ? aclLine[1] : null;
                        // 3rd = sourceip
                        string aclSourceIP = aclLine.Length > 2 ? aclLine[2] : null;
                        // 4th = sourcewc
                        string aclSourceIPWC = aclLine.Length > 3 ? aclLine[3] : null;
                        // 5th = destination
                        string aclDestinationIP = aclLine.Length > 4 ? aclLine[4] : null;
                        // 6th = destinationwc
                        string aclDestinationIPWC = aclLine.Length > 5 ? aclLine[5] : null;

                        //7th = fragments,eq,gt,lt,neq,precedence,tos,range
                        //comparison of usagge(proto,port-type,port)
                        string aclPortOperator = aclLine.Length > 6 ? aclLine[6] : null;
                        //comparison values  0-65535
                        string aclPortValue = aclLine.Length > 7 ? aclLine[7] : null;
                        //8th and maybe 9th = udp related
                        //08th = --portRange:1100-110    |eq-a b c
                        string aclPortRange = aclLine.Length > 8 ? aclLine[8] : null;
                        // Protocol, first address and first wildcard must be present before any
                        // address form is examined.
                        if (string.IsNullOrEmpty(aclProto) || string.IsNullOrEmpty(aclSourceIP) || string.IsNullOrEmpty(aclSourceIPWC))
                            continue;
                        // The entry applies when its protocol equals the route type, or is "ip",
                        // or equals the trace's protocol in aclRelatedProtocol. Example: a ping
                        // sets "icmp", so "deny icmp ..." applies to it while "deny tcp ..." does
                        // not; an entry whose protocol doesn't apply is passed over.
                        if (!string.IsNullOrEmpty(routeType) && string.Compare(routeType, aclProto, StringComparison.OrdinalIgnoreCase) == 0 || string.Compare("ip", aclProto, StringComparison.OrdinalIgnoreCase)==0 || string.Compare(aclRelatedProtocol, aclProto, StringComparison.OrdinalIgnoreCase) == 0  )
                        {
                            // "host" and an address stand for that one address.
                            bool sourceIsHost = string.Compare(aclSourceIP, "host", StringComparison.OrdinalIgnoreCase) == 0;
                            // Both "host" flags are taken from the column where a normal entry has
                            // its address, and decide which column then holds the address itself.
                            bool destinationIsHost = string.Compare(aclDestinationIP, "host", StringComparison.OrdinalIgnoreCase) == 0;
                            // "any any" matches every address pair and decides at once.
                            if (string.Compare(aclSourceIP, "any", StringComparison.OrdinalIgnoreCase) == 0 && string.Compare(aclSourceIPWC, "any", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                return isPermit;
                            }else if(string.Compare(aclSourceIP, "any", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                // With "any" as source, the columns shift left: column 3 then
                                // holds the destination address and column 4 its wildcard, so the
                                // destination, not the source, is tested against them; after
                                // "host" in column 3, column 4 holds the one address.
                                ipAddressWithWildCard = destIP;
                                IPAddress wcIP = null;
                                bool shiftedDestinationIsHost = string.Compare(aclSourceIPWC, "host", StringComparison.OrdinalIgnoreCase) == 0;
                                if (IPAddress.TryParse(shiftedDestinationIsHost ? aclDestinationIP : aclSourceIPWC , out wcIP) && !string.IsNullOrEmpty(aclDestinationIP) && Interface.isIPAddressWithinSubnet(ipAddressWithWildCard, wcIP, shiftedDestinationIsHost ? 32 : SimHelper.WildcardToSlash(aclDestinationIP)))
                                {
                                    return isPermit;
                                }
                            }else if(string.Compare(aclDestinationIP, "any", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                ipAddressWithWildCard = sourceIP;
                                IPAddress wcIP = null;
                                if (IPAddress.TryParse(sourceIsHost ? aclSourceIPWC : aclSourceIP , out wcIP) && !string.IsNullOrEmpty(aclSourceIPWC) && Interface.isIPAddressWithinSubnet(ipAddressWithWildCard, wcIP, sourceIsHost ? 32 : SimHelper.WildcardToSlash(aclSourceIPWC)))
                                {
                                    return isPermit;
                                }
                            }else if(!sourceIsHost || !destinationIsHost)
                            {
                                // Source and destination each with their own wildcard, or one of
                                // them "host" and its address.
                                IPAddress wcIP = null;
                                IPAddress destinationWcIP = null;
                                if (IPAddress.TryParse(sourceIsHost ? aclSourceIPWC : aclSourceIP, out wcIP) && IPAddress.TryParse(destinationIsHost ? aclDestinationIPWC : aclDestinationIP, out destinationWcIP) && !string.IsNullOrEmpty(aclDestinationIPWC)
                                    && Interface.isIPAddressWithinSubnet(sourceIP, wcIP, sourceIsHost ? 32 : SimHelper.WildcardToSlash(aclSourceIPWC)) && Interface.isIPAddressWithinSubnet(destIP, destinationWcIP, destinationIsHost ? 32 : SimHelper.WildcardToSlash(aclDestinationIPWC)))
                                {
                                    return isPermit;
                                }
                            }
                            
                            // An entry whose source and destination are both "host" compares exact
                            // addresses taken from columns 4 and 6, then decides by the keyword in
                            // column 7; when the keyword settles nothing, the entry still applies
                            // through the fall-through return.
                            if (string.Compare(aclSourceIP, "host", StringComparison.OrdinalIgnoreCase) == 0 && string.Compare(aclDestinationIP, "host", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                // Both addresses must parse and equal the trace's source and
                                // destination exactly before the keyword in column 6 is read.
                                IPAddress aclSoureIpIp = null;
                                IPAddress aclDestinationIPIP = null;
                                if (IPAddress.TryParse(aclSourceIPWC, out aclSoureIpIp) && IPAddress.TryParse(aclDestinationIPWC, out aclDestinationIPIP) && sourceIP.Equals(aclSoureIpIp) && destIP.Equals(aclDestinationIPIP))
                                {
                                    switch (aclPortOperator)
                                    {
                                        case "ack":
                                            return isPermit;
                                        case "eq":
                                            if (string.Compare(aclPortValue, aclPacketType, StringComparison.OrdinalIgnoreCase) == 0)
                                                return isPermit;
                                            break;
                                        case "established":
                                            break;
                                        case "fin":
                                            return isPermit;
                                        case "fragments":
                                            //ignore , this -> ip access-list extended TestAcc -> permit ip any any  fragments
                                            break;
                                        case "gt":
                                            break;
                                        case "log":
                                            break;
                                        case "log-input":
                                            break;
                                        case "lt":
                                            break;
                                        case "neq":
                                            // "neq" returns the entry's result when the port value
                                            // differs from the trace's label.
                                            if (string.Compare(aclPortValue, aclPacketType, StringComparison.OrdinalIgnoreCase) != 0)
                                                return isPermit;
                                            break;
                                        case "precedence":
                                            break;
                                        case "psh":
                                            break;
                                        case "range":
                                            break;
                                        case "rst":
                                            break;
                                        case "syn":
                                            break;
                                        case "tos":
                                            break;
                                        case "urg":
                                            break;
                                        default:
                                            break;
                                    }
                                    return isPermit;
                                }

                            }

                            // The entry's protocol applied but no address form matched; the next
                            // entry is examined.
                            continue;
                        }
                    }else
                    {
                        //no wildcard
                        //regular acl , access-list x premit/deny y.y.y.y
                        //minimum for strandard acl is 
                        //2 coloums -- access-list 1 permit 1.1.1.1 
                        if (aclLine.Length < 2)
                            continue;
                        //1st = accessLIst permit/deny
                        if (string.IsNullOrEmpty(aclLine[0]))
                            continue;
                        // Standard entries test a single address: one with a wildcard matches its
                        // range, "host" and an address or an address alone match it with prefix
                        // 32.
                        bool isPermit = (string.Compare("permit", aclLine[0], StringComparison.OrdinalIgnoreCase) == 0);
                        // 2nd = sourceip
                        string aclSourceIP = aclLine[1];
                        if (string.IsNullOrEmpty(aclSourceIP))
                            continue;
                        // A standard "any" entry decides at once.
                        if(string.Compare(aclSourceIP, "any", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            return isPermit;
                        }
                        IPAddress sourceIPIP = null;
                        // An address with a wildcard matches its range; "host" and an address
                        // alone match that one address.
                        bool isHost = string.Compare(aclSourceIP, "host", StringComparison.OrdinalIgnoreCase) == 0 && aclLine.Length > 2;
                        // After "host" the address is in column 2; otherwise column 1 holds it,
                        // and column 2, if present, holds its wildcard.
                        if (IPAddress.TryParse(isHost ? aclLine[2] : aclLine[1], out sourceIPIP))
                        {
                            if (Interface.isIPAddressWithinSubnet(ipAddressWithWildCard, sourceIPIP, !isHost && aclLine.Length > 2 && !string.IsNullOrEmpty(aclLine[2]) ? SimHelper.WildcardToSlash(aclLine[2]) : 32))
                            {
                                return isPermit;
                            }
                        }
                    }
                }
            }
            //acl exists but no entry matched , implicit deny all
            return false;
        }
        //no access-group -- permit all
        return true;
    }
    #endregion Access Group
    #region static IPRoute gerneators
    /// <summary>
    /// Full IPv4 table for display: connected and static routes, every protocol, the current
    /// topology and the "show ip route" format.
    /// </summary>
    public static List<IPRoute> getRoutingTable(RouterConfig currentDevice)
    {
        return getRoutingTable(currentDevice, true, true, "ALL", null, null, null, null,"show ip route");
    }
    /// <summary>
    /// Same builder with the "show ip route" format and no summary context; the caller chooses
    /// which route kinds to include and where the walk starts.
    /// </summary>
    public static List<IPRoute> getRoutingTable(RouterConfig currentDevice, bool includeConnectedRTS, bool includeStaticRTS, string supportedProtocols, Dictionary<string, RouterConfig> topologyDevices, SourceInfo srcInfo, IPAddress incomingNextHOP, Interface sourceInterface)
    {
        return getRoutingTable(currentDevice, includeConnectedRTS, includeStaticRTS, supportedProtocols, topologyDevices, srcInfo, incomingNextHOP, sourceInterface, "show ip route");
    }
    
     /// <summary>
     /// True when some entry has the given route code and a destination subnet that lies within
     /// broadCastSubnet; the EIGRP auto-summary logic uses it to find summarised networks.
     /// </summary>
     static bool doesNetworkWithCodeExistContainedWithinSubnet(List<IPRoute> entries, string code, IPAddress broadCastSubnet)
    {
        foreach (var e in entries)
        {
            if (e.routeType == code && Interface.isIPAddressWithinSubnet(e.destinationSubnet(), broadCastSubnet))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Builds a routing table from currentDevice. On the root call, with no incoming next hop and
    /// no source interface, it adds connected and static routes and then recurses into each
    /// compatible neighbor with those kinds turned off. Each neighbor contributes its
    /// protocol-enabled networks as O, R or D routes pointing at the first neighbor's address out
    /// of the root's exit port, and recurses further. sourceDeviceInfo and sourceRoutingTable carry
    /// the root's EIGRP auto-summary flag and its own result list down the recursion.
    /// </summary>
    public static List<IPRoute> getRoutingTable(RouterConfig currentDevice, bool includeConnectedRTS, bool includeStaticRTS, string supportedProtocols, Dictionary<string, RouterConfig> topologyDevices, SourceInfo srcInfo, IPAddress incomingNextHOP, Interface sourceInterface,string format ,string sourceDeviceInfo=null,List<IPRoute> sourceRoutingTable=null)
    {
        string deviceInfo = string.Empty;
        if (currentDevice == null)
            return null;
        // The topology map is fetched once and passed to every recursive call.
        if (topologyDevices == null)
        {
            topologyDevices = Topology.getCurrentTopologyDevicesRunningConfigs();
        }
        List<IPRoute> result = new List<IPRoute>();
        if (includeConnectedRTS)
        {
            foreach (Interface curInt in currentDevice.getAllInterfaces())
            {
                // Routed interfaces only: serial, or not a switchport, up and with an IPv4 address
                // and mask. Each gives a local L route and a connected C route, both with distance
                // 0.
                if (curInt.Shut == false && (curInt.Type == "Serial" || curInt.Switchport == false) && curInt.Ip != null && curInt.Subnet != null)
                {
                    result.Add(new IPRoute(currentDevice, curInt.Ip, curInt.Subnet, curInt, null, "L", 0, format));
                    result.Add(new IPRoute(currentDevice, curInt.Ip, curInt.Subnet, curInt, null, "C", 0, format));
                }
            }
        }
        if (includeStaticRTS)
        {
            foreach (string[] r in currentDevice._Routes)
            {
                string dest = r[0];
                bool hasSlash = dest.Contains("/");
                string[] ss = hasSlash ? dest.Split('/') : dest.Split(' ');
                if (ss != null && ss.Length == 2)
                {
                    IPAddress subnetIP = null;
                    IPAddress subnetMask = null;
                    IPAddress nexthopIP = null;
                    if (hasSlash)
                    {
                        ss[1] = SimHelper.ConvertSlashToSubnet(ss[1]);//ip route 9.9.9.0/24 1.1.1.1
                    }
                    if (IPAddress.TryParse(ss[0], out subnetIP) && IPAddress.TryParse(ss[1], out subnetMask))
                    {
                        if (!string.IsNullOrEmpty(r[2]))
                            IPAddress.TryParse(r[2], out nexthopIP);
                        Interface inter = null;
                        if (!string.IsNullOrEmpty(r[1]))
                        {
                            // A named exit interface is looked up as FastEthernet on NX-OS and as
                            // serial otherwise; without a name, the interface is found from the
                            // next-hop address.
                            inter = currentDevice.getInterface(r[1], SimulatorInfo.CurrentSimulator().isNXOS ? Topology.ConnectionTypeFastEthernet : Topology.ConnectionTypeSerial);
                        }
                        else if (nexthopIP != null)
                        {
                            inter = currentDevice.getInterfaceFromIP(nexthopIP, true);
                        }
                        if (inter != null && inter.Shut == false)
                        {
                            // A next hop outside the exit interface's subnet drops the route, as
                            // does a missing or shut interface.
                            if (nexthopIP != null && inter.isIPAddressWithinInterfaceSubnet(nexthopIP) == false)
                                continue;

                            // Static routes get distance 1; the interface is attached only when
                            // the route named one, and a fourth field, if present, is passed
                            // along.
                            result.Add(new IPRoute(currentDevice, subnetIP, subnetMask, string.IsNullOrEmpty(r[1]) ? null : inter, nexthopIP, "S", 1, format , r.Length >= 4 ? r[3] : null));
                        }
                    }
                }
            }
        }


        if (string.IsNullOrEmpty(supportedProtocols) == false 
            && currentDevice._RoutingProtocols != null && currentDevice._RoutingProtocols.Count > 0)
        {
            string curSupportedProtocols = string.Empty;
            // "ALL" or a comma-terminated name selects a protocol; it also has to exist in the
            // console's running configuration, and on NX-OS this device must have the feature.
            if(supportedProtocols == "ALL" || supportedProtocols.Contains("ospf,"))
            {
                if (RouterConfig.runningConfig.RPofTypeExists("ospf"))
                {
                    if (!SimulatorInfo.CurrentSimulator().isNXOS || currentDevice.getEnabledFeatureString().Contains("ospf,"))
                        curSupportedProtocols += "ospf,";
                }
            }
            if (supportedProtocols == "ALL" || supportedProtocols.Contains("rip,"))
            {
                if (RouterConfig.runningConfig.RPofTypeExists("rip"))
                {
                    if (!SimulatorInfo.CurrentSimulator().isNXOS || currentDevice.getEnabledFeatureString().Contains("rip,"))
                        curSupportedProtocols += "rip,";
                }
            }
            if (supportedProtocols == "ALL" || supportedProtocols.Contains("eigrp,"))
            {
                if (RouterConfig.runningConfig.RPofTypeExists("eigrp"))
                {
                    if (!SimulatorInfo.CurrentSimulator().isNXOS || currentDevice.getEnabledFeatureString().Contains("eigrp,"))
                        curSupportedProtocols += "eigrp,";
                }
            }

            // noHopping is true only on the root call; protocol routes are added only on devices
            // reached through a neighbor.
            bool noHopping = incomingNextHOP == null && sourceInterface == null;

            // OSPF and RIP routes are listed only for the "show ip route" format, while EIGRP
            // below is listed for any format.
            if (noHopping == false && curSupportedProtocols.Contains("ospf,") && format == "show ip route")
            {
                foreach (Ospf rp in MyExtensions.OfType(currentDevice._RoutingProtocols, typeof(Ospf)))
                {
                    var interfaces = currentDevice.getAllInterfaces().FindAll(obj => { return rp.isCompatiableWithProtocol(obj); });
                    foreach (var oneInterface in interfaces)
                    {
                        if (oneInterface.isIPAddressWithinInterfaceSubnet(incomingNextHOP))
                        {
                            continue;
                        }
                        result.Add(new IPRoute(currentDevice, oneInterface.Ip, oneInterface.Subnet, sourceInterface, incomingNextHOP, "O", rp.AD, format , rp.Name));                        
                    }
                }
            }
            if (noHopping == false && curSupportedProtocols.Contains("rip,") && format == "show ip route")
            {
                foreach (Rip rp in MyExtensions.OfType(currentDevice._RoutingProtocols, typeof(Rip)))
                {
                    var interfaces = currentDevice.getAllInterfaces().FindAll(obj => { return rp.isCompatiableWithProtocol(obj); });
                    foreach (var oneInterface in interfaces)
                    {
                        if (oneInterface.isIPAddressWithinInterfaceSubnet(incomingNextHOP))
                        {
                            continue;
                        }
                        result.Add(new IPRoute(currentDevice, oneInterface.Ip, oneInterface.Subnet, sourceInterface, incomingNextHOP, "R", rp.AD, format , rp.Name));                        
                    }
                }
            }
            if (curSupportedProtocols.Contains("eigrp,"))
            {
                foreach (Eigrp rp in MyExtensions.OfType(currentDevice._RoutingProtocols, typeof(Eigrp)))
                {
                    // The EIGRP auto-summary flag is recorded in deviceInfo; only the root's
                    // string is passed down, so deeper devices see the root's setting.
                    string autoSummaryInfo = "Eigrp-AutoSummary=" + (rp.AutoSummary ? "true" : "false") + "|";
                    deviceInfo += autoSummaryInfo;
                    if (noHopping == false)
                    {
                        bool srcInfoHasAutoSummary = (sourceDeviceInfo != null && sourceDeviceInfo.Contains("Eigrp-AutoSummary=true|"));
                        foreach (var net in rp.Networks)
                        {
                            // Each network statement is skipped when its classful range, by
                            // SlashForClassfulIP, contains the incoming next hop.
                            int autoSummarySlash = SimHelper.SlashForClassfulIP(net);
                            if (Interface.isIPAddressWithinSubnet(incomingNextHOP, net, autoSummarySlash))
                            {
                                continue;
                            }
                            bool matchingBroadCastAutoSummaryExist = false;
                            // When the root auto-summarises and its own table has a connected
                            // route inside the network's classful subnet, a summary entry is
                            // listed without an interface.
                            if (srcInfoHasAutoSummary && sourceRoutingTable != null)
                            {
                                var srcSubnetBC = SimHelper.SubnetIDwihSlash(net, autoSummarySlash);//201.201.201
                                if(doesNetworkWithCodeExistContainedWithinSubnet(sourceRoutingTable, "C", srcSubnetBC))
                                {
                                    matchingBroadCastAutoSummaryExist = true;
                                }
                            }
                            // Network-statement D routes, with a null mask, are listed only when
                            // this device or the root auto-summarises.
                            if (rp.AutoSummary || matchingBroadCastAutoSummaryExist)
                                result.Add(new IPRoute(currentDevice, net, null, matchingBroadCastAutoSummaryExist ? null : sourceInterface, incomingNextHOP, "D", rp.AD, format , rp.Name));
                        }

                        var interfaces = currentDevice.getAllInterfaces().FindAll(obj => { return rp.isCompatiableWithProtocol(obj); });
                        foreach (var oneInterface in interfaces)
                        {
                            if (oneInterface.isIPAddressWithinInterfaceSubnet(incomingNextHOP))
                            {
                                continue;
                            }
                            // With auto-summary on, an interface whose classful network already
                            // has a D entry in this result is not listed separately.
                            if(rp.AutoSummary && result != null && result.Count > 0)
                            {
                                int autoSummarySlash = SimHelper.SlashForClassfulIP(oneInterface.Ip);
                                var synSubnetBC = SimHelper.SubnetIDwihSlash(oneInterface.Ip, autoSummarySlash);
                                if (doesNetworkWithCodeExistContainedWithinSubnet(result, "D", synSubnetBC))
                                {
                                    continue;
                                }
                            }
                            result.Add(new IPRoute(currentDevice, oneInterface.Ip, oneInterface.Subnet, sourceInterface, incomingNextHOP, "D", rp.AD, format , rp.Name));
                        }
                    }
                }
            }

            //Continue Hops , get routes of extra connected devices
            #region Continue Hopping
            //find connections to devices with routing protocols enabled
            List<StringArray> curConns = Topology.ConnectionsOfTypeToDevice(Topology.ConnectionTypeAny, currentDevice._DeviceName);
            // Each neighbor link is followed; names starting with "PC" or ".PC" are never entered.
            foreach (StringArray conn in curConns)
            {
                string nextHopDeviceName = (currentDevice._DeviceName == conn[1]) ? conn[3] : conn[1];
                if (nextHopDeviceName.StartsWith("PC") || nextHopDeviceName.StartsWith(".PC"))
                    continue;
                string curInterfaceString = (currentDevice._DeviceName == conn[1]) ? conn[2] : conn[4];
                string nextHopInterfaceString = (currentDevice._DeviceName == conn[1]) ? conn[4] : conn[2];
                //sample [0] - [3ptpt / PC1] - [2: f1/0] -- [4:f2./0 / PC2]
                //now foreach
                //sample [0] - [3ptpt / PC1] - [2: f0/0] -- [4:f0/1 / PC2]
                if (topologyDevices.ContainsKey(nextHopDeviceName) == false)
                    continue;

                //(1) check nexthop router , this router's interface array filter by routing protocol+compatilble device
                RouterConfig nextHopDevice = topologyDevices[nextHopDeviceName];
                if (nextHopDevice == null)
                    continue;

                // No destination address is given, so the main interface rather than a
                // sub-interface selected by destination is used; the local port must be up and
                // addressed.
                Interface curInterface = getInterfaceFromDeviceWithString(conn[0], currentDevice, curInterfaceString,null, srcInfo);
                if (curInterface == null || curInterface.Shut || !curInterface.hasIPAddress())
                    continue;

                // Routes are learned over IPv4, so a link whose far interface has no IPv4 address
                // is not followed.
                Interface nextHopInterface = getInterfaceFromDeviceWithString(conn[0],nextHopDevice, nextHopInterfaceString , null, srcInfo);
                if (nextHopInterface == null || nextHopInterface.Shut || nextHopInterface.Ip == null)
                    continue;

                //(3) continue looping with super ping command 
                if (areInterfacesCompatible(currentDevice, nextHopDevice, curInterface, nextHopInterface, srcInfo, true))
                {

                    // The first neighbor's address and the root's exit port are kept for every
                    // deeper hop, so each learned route points out of the root.
                    IPAddress actualIncomingNextHop= incomingNextHOP != null ? incomingNextHOP : nextHopInterface.Ip;
                    Interface actualIncomingSourceInterface = sourceInterface != null ? sourceInterface : curInterface;
                    // Only the protocols that passed the checks here are passed on, so deeper
                    // devices can't add protocols; the root's result list itself is handed down as
                    // sourceRoutingTable.
                    result.AddRange(getRoutingTable(nextHopDevice , false , false, curSupportedProtocols , topologyDevices , SourceInfo.updateSourceInfoORNew(curInterface , currentDevice , srcInfo) , actualIncomingNextHop , actualIncomingSourceInterface,format , sourceDeviceInfo==null?deviceInfo:sourceDeviceInfo , sourceRoutingTable==null ? result : sourceRoutingTable)); 
                }
            }
            #endregion Continue Hopping
        }
        // Tunnels come from the console's running config; they are connected routes of the first
        // device, so only the call that adds connected routes adds them.
        foreach (var oneTunnel in RouterConfig.runningConfig._Tunnels)
        {
            // A tunnel is listed as a C route only when up, administratively up, and addressed
            // with a mask.
            if (includeConnectedRTS && oneTunnel.Up && oneTunnel.StateUpAdmin().ToLower() == "up" && oneTunnel.Ip != null && oneTunnel.Subnet != null)
            {
                result.Add(new IPRoute(currentDevice, oneTunnel.Ip, oneTunnel.Subnet, oneTunnel, null, "C", 0, format));
            }
        }
        return result;
    }
    #endregion static IPRoute gerneators

    #region IPV6 IPRoute Generators
    /// <summary>
    /// Full IPv6 table for display: connected and static routes, every protocol, the current
    /// topology and the "show ipv6 route" format.
    /// </summary>
    public static List<IPRoute> getIPV6RoutingTable(RouterConfig currentDevice)
    {
        return getIPV6RoutingTable(currentDevice, true, true, "ALL", null, null, null, null, "show ipv6 route");
    }
    /// <summary>
    /// Same builder with the "show ipv6 route" format and no summary context.
    /// </summary>
    public static List<IPRoute> getIPV6RoutingTable(RouterConfig currentDevice, bool includeConnectedRTS, bool includeStaticRTS, string supportedProtocols, Dictionary<string, RouterConfig> topologyDevices, SourceInfo srcInfo, IPAddress incomingNextHOP, Interface sourceInterface)
    {
        return getIPV6RoutingTable(currentDevice, includeConnectedRTS, includeStaticRTS, supportedProtocols, topologyDevices, srcInfo, incomingNextHOP, sourceInterface, "show ipv6 route");
    }
    static bool doesIPV6NetworkWithCodeExistContainedWithinSubnet(List<StringArray> entries, string code, IPAddress broadCastSubnet)
    {
        string toCompare = broadCastSubnet.ToString().TrimEnd(".0".ToCharArray());
        foreach (var e in entries)
        {
            if (e[3] == code && e[0].ToString().StartsWith(toCompare))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// IPv6 counterpart of the IPv4 builder: connected and static routes on the root call, then
    /// recursion into compatible neighbors that list OSPFv3 and EIGRPv6 routes pointing out of the
    /// root's exit port. The incoming next hop is the first neighbor's link-local address.
    /// </summary>
    public static List<IPRoute> getIPV6RoutingTable(RouterConfig currentDevice, bool includeConnectedRTS, bool includeStaticRTS, string supportedProtocols, Dictionary<string, RouterConfig> topologyDevices, SourceInfo srcInfo, IPAddress incomingNextHOP, Interface sourceInterface, string format, string sourceDeviceInfo = null, List<IPRoute> sourceRoutingTable = null)
    {
        string deviceInfo = string.Empty;
        if (currentDevice == null)
            return null;
        if (topologyDevices == null)
        {
            topologyDevices = Topology.getCurrentTopologyDevicesRunningConfigs();
        }
        List<IPRoute> result = new List<IPRoute>();
        if (includeConnectedRTS)
        {
            foreach (Interface curInt in currentDevice.getAllInterfaces())
            {
                // Each up interface with IPv6 addresses contributes routes; Ipv6 and Ipv6Slash are
                // parallel lists indexed together.
                if (curInt.Shut == false && curInt.Ipv6 != null&& curInt.Ipv6.Count>0)
                {
                    for(int i = 0 ; i < curInt.Ipv6.Count ; i++)
                    {
                        IPAddress network = null;
                        // For each IPv6 address the network prefix is turned into a C route with
                        // its length and the address into an L route of length 128; L is left out
                        // for the EIGRP topology format.
                        if (IPAddress.TryParse(SimHelper.SubnetIDv6(curInt.Ipv6[i], curInt.Ipv6Slash[i]) + "::", out network))
                        {
                            result.Add(new IPRoute(currentDevice, network, curInt.Ipv6Slash[i], curInt, null, "C", 0, format));
                            if(format!= "show ipv6 eigrp topology")
                                result.Add(new IPRoute(currentDevice, curInt.Ipv6[i], 128, curInt, null, "L", 0, format));
                        }
                    }
                    if (curInt.Ipv6LocalLink != null)
                    {
                        if(format!= "show ipv6 eigrp topology") { 
                        // The link-local address is cut with prefix length 8 by SubnetIDv6; three
                        // parse attempts accept the result with nothing, "::" or "::0" appended,
                        // and the L route has no interface.
                        string fe80Net = SimHelper.SubnetIDv6(curInt.Ipv6LocalLink, 8);
                            IPAddress network = null;//fe80:: 8
                            if (IPAddress.TryParse(fe80Net, out network) || IPAddress.TryParse(fe80Net + "::", out network) || IPAddress.TryParse(fe80Net + "::0", out network))
                            {
                                result.Add(new IPRoute(currentDevice, network, 8, null, null, "L", 0, format));
                            }
                        }
                    }
                }
            }
        }
        if (includeStaticRTS)
        {
            foreach (string[] r in currentDevice._Routes6)
            {
                string dest = r[0];
                // Only "prefix/length" destinations are used; others are ignored.
                if (dest.Contains("/") == true)
                {
                    string[] ss = dest.Split('/');
                    if (ss != null && ss.Length == 2)
                    {
                        IPAddress actualDest = null;
                        if (IPAddress.TryParse(ss[0], out actualDest))
                        {
                            // The exit interface comes from slot/port in [2] and type in [1], the
                            // same layout the IPv6 static trace reads.
                            Interface inter = currentDevice.getInterface(r[2], r[1]);
                            if (inter != null && inter.Shut == false)
                            {
                                result.Add(new IPRoute(currentDevice, actualDest, int.Parse(ss[1]), inter, null, "S", 1, format));
                            }

                        }
                    }
                }
            }
        }

        if (string.IsNullOrEmpty(supportedProtocols) == false
           && currentDevice._RoutingProtocols != null && currentDevice._RoutingProtocols.Count > 0)
        {
            string curSupportedProtocols = string.Empty;
            // Either "all" anywhere in the text or exactly "ALL" selects every protocol.
            bool supportAll = supportedProtocols.Contains("all") || supportedProtocols == "ALL";
            if(supportAll || supportedProtocols.Contains("ospfv3," ))
            {
                if (RouterConfig.runningConfig.RPofTypeExists("ospfv3"))
                {
                    if (!SimulatorInfo.CurrentSimulator().isNXOS || currentDevice.getEnabledFeatureString().Contains("ospf,"))
                        curSupportedProtocols += "ospfv3,";
                }
            }
            // An EIGRPv6 process that is not shut down and has a valid router ID must exist on
            // this device for EIGRPv6 routes to be listed.
            Eigrpv6 eigrpv6IntList = MyExtensions.Any(MyExtensions.OfType(currentDevice._RoutingProtocols, typeof(Eigrpv6)), new Predicate<Eigrpv6>(arg => !arg.Shutdown && arg.isRouterIdValid()));

                    if(supportAll || supportedProtocols.Contains("eigrpv6,"))
                    {
                        if (eigrpv6IntList != null)
                        {
                            if (!SimulatorInfo.CurrentSimulator().isNXOS || currentDevice.getEnabledFeatureString().Contains("eigrp,"))
                                curSupportedProtocols += "eigrpv6,";
                        }
                    }
            bool noHopping = incomingNextHOP == null && sourceInterface == null;
            // OSPFv3 routes are listed only when the root's exit port carries OSPFv3 settings;
            // interfaces here match when their first two OSPFv3 fields equal that port's.
            if (noHopping == false && curSupportedProtocols.Contains("ospfv3,") && sourceInterface != null && sourceInterface.OSPFv3 != null)
            {
                var ospfv6Interfaces = sourceInterface.OSPFv3;//1234 1 0.0.0.7
                var curIntList = currentDevice.getAllInterfaces().FindAll(obj => {
                    return (obj.Shut == false && obj.OSPFv3 != null 
                    && !string.IsNullOrEmpty(obj.OSPFv3[0]) && !string.IsNullOrEmpty(ospfv6Interfaces[0])
                    && (ospfv6Interfaces[0] == obj.OSPFv3[0] && ospfv6Interfaces[1] == obj.OSPFv3[1]));
                });

                foreach (var oneInt in curIntList)
                {
                    int ipv6Index = 0;
                    foreach(var oneIP in oneInt.Ipv6)
                    {
                        // Each IPv6 address of a matching interface becomes an "OI" route with its
                        // prefix length and a fixed distance of 120.
                        result.Add(new IPRoute(currentDevice, oneIP, oneInt.Ipv6Slash[ipv6Index], sourceInterface, incomingNextHOP, "OI", 120, format));
                            ipv6Index++;
                    }
                    
                }
            }
            if (noHopping == false && curSupportedProtocols.Contains("eigrpv6,") && sourceInterface != null)
            {
                // EIGRPv6 interfaces here must be up, addressed, and tagged with the same EIGRPv6
                // value as the root's exit port.
                string srcEIGRPpid = sourceInterface != null ? sourceInterface.eigrpv6 : null;
                List<Interface> interfaces = currentDevice.getAllInterfaces().FindAll(obj =>(!obj.Shut && obj.Ipv6AddressList.Count > 0 && obj.Ipv6SlashList.Count > 0 && !string.IsNullOrEmpty(srcEIGRPpid) && !string.IsNullOrEmpty(obj.eigrpv6) && srcEIGRPpid == obj.eigrpv6));

                foreach (var oneInterface in interfaces)
                {
                    // An interface on the same subnet as the root's exit port is skipped, since
                    // that network is already connected at the root.
                    if (sourceInterface.isInterfaceOnSameSubnet(oneInterface,true))
                    {
                        continue;
                    }

                    int itor = 0;
                    foreach (var oneIP in oneInterface.Ipv6)
                    {
                        // Each address becomes a D route with its prefix length and a fixed
                        // distance of 90.
                        result.Add(new IPRoute(currentDevice, oneIP, oneInterface.Ipv6Slash[itor] , sourceInterface, incomingNextHOP, "D", 90, format));
                        itor++;
                    }
                }
            }

            //Continue Hops , get routes of extra connected devices
            #region Continue Hopping
            //find connections to devices with routing protocols enabled
            List<StringArray> curConns = Topology.ConnectionsOfTypeToDevice(Topology.ConnectionTypeAny, currentDevice._DeviceName);
            foreach (StringArray conn in curConns)
            {
                string nextHopDeviceName = (currentDevice._DeviceName == conn[1]) ? conn[3] : conn[1];
                if (nextHopDeviceName.StartsWith("PC") || nextHopDeviceName.StartsWith(".PC"))
                    continue;
                string curInterfaceString = (currentDevice._DeviceName == conn[1]) ? conn[2] : conn[4];
                string nextHopInterfaceString = (currentDevice._DeviceName == conn[1]) ? conn[4] : conn[2];
                //sample [0] - [3ptpt / PC1] - [2: f1/0] -- [4:f2./0 / PC2]
                //now foreach
                //sample [0] - [3ptpt / PC1] - [2: f0/0] -- [4:f0/1 / PC2]
                if (topologyDevices.ContainsKey(nextHopDeviceName) == false)
                    continue;

                //(1) check nexthop router , this router's interface array filter by routing protocol+compatilble device
                RouterConfig nextHopDevice = topologyDevices[nextHopDeviceName];
                if (nextHopDevice == null)
                    continue;

                Interface curInterface = getInterfaceFromDeviceWithString(conn[0], currentDevice, curInterfaceString, null, srcInfo);
                // Unlike the IPv4 walk, the far port needs only some address, not an IPv4 one,
                // checked below.
                if (curInterface == null || curInterface.Shut || !curInterface.hasIPAddress())
                    continue;

                Interface nextHopInterface = getInterfaceFromDeviceWithString(conn[0], nextHopDevice, nextHopInterfaceString, null, srcInfo);
                if (nextHopInterface == null || nextHopInterface.Shut || !nextHopInterface.hasIPAddress())
                    continue;

                //(3) continue looping with super ping command 
                if (areInterfacesCompatible(currentDevice, nextHopDevice, curInterface, nextHopInterface, srcInfo, true))
                {

                    // The next hop recorded for learned routes is the first neighbor's link-local
                    // address, kept unchanged for deeper hops.
                    IPAddress actualIncomingNextHop = incomingNextHOP != null ? incomingNextHOP : nextHopInterface.Ipv6LocalLink;
                    Interface actualIncomingSourceInterface = sourceInterface != null ? sourceInterface : curInterface;
                    // As in the IPv4 builder, only the protocols accepted here are passed on, and
                    // the root's result list is handed down as sourceRoutingTable.
                    result.AddRange(getIPV6RoutingTable(nextHopDevice, false, false, curSupportedProtocols, topologyDevices, SourceInfo.updateSourceInfoORNew(curInterface, currentDevice, srcInfo), actualIncomingNextHop, actualIncomingSourceInterface, format, sourceDeviceInfo == null ? deviceInfo : sourceDeviceInfo, sourceRoutingTable == null ? result : sourceRoutingTable));
                }
            }
            #endregion Continue Hopping
        }
        return result;
    }
    #endregion IPV6 IPRoute Generators
}
