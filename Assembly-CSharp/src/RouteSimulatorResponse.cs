/*
 * Tracks a simulated packet hop by hop and reports the outcome. SourceInfo is built at the first
 * interface from its addresses, VLAN and device, then updateSourceInfoORNew keeps mutating that
 * one object as hops are added. It appends each hop to a text route path that
 * doesDoesRoutePathContainInterface can search for revisits, and it moves lastInterface only to
 * addressed interfaces. RouteSimulatorResponse records a result state together with the source's
 * first address and device name and the destination.
 */
using System;
using System.Collections.Generic;
using System.Net;
using ClassExtensions;

public class SourceInfo
{
    public Router lastProtocol;
    public List<IPAddress> allIPs;
    public IPAddress subnetMask;
    public string sourecDeviceName;
    public Interface lastInterface;
    public int _Vlan;
    public string switchportMode;
    public string routePath;
    public List<IPAddress> sourceDeviceConnectedNetworks;

	// Copy constructor
    public SourceInfo(SourceInfo srcInfo) {
        lastProtocol = srcInfo.lastProtocol;
        sourecDeviceName = srcInfo.sourecDeviceName;
        allIPs = srcInfo.allIPs;
        subnetMask = srcInfo.subnetMask;
        lastInterface = srcInfo.lastInterface;
        _Vlan = srcInfo._Vlan;
        switchportMode = srcInfo.switchportMode;
        routePath = srcInfo.routePath;
        sourceDeviceConnectedNetworks = srcInfo.sourceDeviceConnectedNetworks;
    }

    public SourceInfo(Interface srcInterface, RouterConfig sourceDevice) {
        // The IPv4 address is added before any IPv6 addresses, so allIPs[0] is the IPv4 one
        // whenever the interface has one.
        allIPs = new List<IPAddress>();
        if (srcInterface.Ip != null) {
            allIPs.Add(srcInterface.Ip);
        }
        if (srcInterface.Ipv6AddressList != null && srcInterface.Ipv6AddressList.Count > 0) {
            allIPs.AddRange(srcInterface.Ipv6AddressList);
        }
        
        if (sourceDevice != null) {
            // Collects the IPv4 addresses of every non-null, unshut interface that has both
            // address and mask. The field stays null when no device is given.
            sourceDeviceConnectedNetworks = sourceDevice.getAllInterfaces().
                                            FindAll(obj => obj != null && !obj.Shut && obj.Ip != null && obj.Subnet != null).
                                        		ConvertAll(input => input.Ip);
        }
            
        sourecDeviceName = srcInterface.parentDeviceName;
        subnetMask = srcInterface.Subnet;
        lastInterface = srcInterface;
        routePath = srcInterface.PingIdentifier();
        // These are exact type tests: an Ethernet port gives its Vlan, a Vlan interface its Index,
        // and any other type gives VLAN 1.
        if (srcInterface.GetType() == typeof(Ethernet)) {
			_Vlan = ((Ethernet)srcInterface).Vlan;
            switchportMode = ((Ethernet)srcInterface).SwitchportMode;
		}
        else if (srcInterface.GetType() == typeof(Vlan)) {
			_Vlan = ((Vlan)srcInterface).Index;
		}
        else {
			_Vlan = 1;
		} 
    }
    
    public bool equalsSourceIP(string ip) {
        IPAddress _ip = null;
        // Text that does not parse as an address yields false instead of throwing.
        if (IPAddress.TryParse(ip, out _ip)) {
            if (equalsSourceIP(_ip)) {
                return true;
            }
        }
        return false;
    }
    
    public bool equalsSourceIP(IPAddress ip) {
        if (allIPs == null || allIPs.Count == 0 || ip == null) {
            return false;
        }
		return allIPs.Contains(ip);
	}

    /// <summary>
    /// Interfaces of other types leave _Vlan unchanged.
    /// </summary>
    public void updateVLANWihtInterface(Interface i) {
        if (i.GetType() == typeof(Ethernet)) {
            _Vlan = ((Ethernet)i).Vlan;
        } else if (i.GetType() == typeof(Vlan)) {
            _Vlan = ((Vlan)i).Index;
        }
    }
    
    /// <summary>
    /// The first hop builds a new SourceInfo; later hops mutate and return the same object, so path
    /// 'A' becomes 'A -&gt; B'. lastInterface moves only to interfaces with an address, and the
    /// VLAN changes only when changeVLAN is set.
    /// </summary>
    public static SourceInfo updateSourceInfoORNew(Interface i, RouterConfig sourceDevice, SourceInfo old, bool changeVLAN = false) {
		if (old == null) {
            return new SourceInfo(i, sourceDevice);
        }
		old.routePath = old.routePath + " -> " + i.PingIdentifier();
        if (i.hasIPAddress()) { old.lastInterface = i; }
        if (changeVLAN) { old.updateVLANWihtInterface(i); }
		return old;
	}

    public bool doesRoutePathContainInterface(Interface i) {
        // This is a plain substring test on the path text.
        return routePath.Contains(i.PingIdentifier());
    }

    public void clearRouterPath() {
        routePath = string.Empty;
    }
}

public class RouteSimulatorResponse {
    public enum ResponseState {
        Successful = 1,
        TimeOut = 2,
        UnknownHost = 3
    };
    
    public ResponseState state;
    public IPAddress sourceIPAddress;
    public IPAddress destinationIPAddress;
    public string sourceDeviceName;
    public string destinationDeviceName;
    
    public RouteSimulatorResponse(ResponseState s) {
        initRouteSimulatorResponse(s);
    }
    
    public RouteSimulatorResponse(ResponseState s, SourceInfo scrInfo, IPAddress dstIP, string dstDeviceName) {
        // The reported source address is the first in allIPs, or null when there is no source info
        // or no addresses.
        IPAddress srcIP = scrInfo != null && scrInfo.allIPs != null && scrInfo.allIPs.Count > 0 ? scrInfo.allIPs[0] : null;
        string srcDeviceName = scrInfo != null ? scrInfo.sourecDeviceName : null;
        initRouteSimulatorResponse(s, srcIP, dstIP, srcDeviceName, dstDeviceName);
    }
    
    private void initRouteSimulatorResponse(ResponseState s, IPAddress srcIP = null, IPAddress dstIP = null, String srcDeviceName = null,
                                            String dstDeviceName = null) {
        state = s;
        sourceIPAddress = srcIP;
        destinationIPAddress = dstIP;
        sourceDeviceName = srcDeviceName;
        destinationDeviceName = dstDeviceName;
    }

    /// <summary>
    /// Each read builds a fresh response with no addresses or device names.
    /// </summary>
    public static RouteSimulatorResponse UnknownHost{
        get { return new RouteSimulatorResponse(ResponseState.UnknownHost); }
    }
    
    public static RouteSimulatorResponse TimeOut {
        get { return new RouteSimulatorResponse(ResponseState.TimeOut); }
    }
    
    public bool wasSuccesfull {
        get { return state == ResponseState.Successful; }
    }
}
