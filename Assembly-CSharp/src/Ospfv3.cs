/*
 * Represents an OSPFv3 routing process with administrative distance 110. The constructor picks a
 * router ID from the running configuration's interfaces. The other methods read each interface's
 * two-string OSPFv3 field, where index 0 holds the instance and index 1 holds the area. From that
 * field they work out which interfaces and areas belong to this process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using ClassExtensions;

[ProtoBuf.ProtoContract]
public class Ospfv3 : Router
{
    public Ospfv3() { }

    public Ospfv3(string name): base(name)
    {
        Type = TypeString;
        AD = 110;
        IPAddress bestIp = null;
        foreach (Interface i in RouterConfig.runningConfig.Interfaces)
        {
            bool containsIP = false;
            if (!i.Shut && !i.Switchport && i.Ip != null)
            {
                foreach (Ospfv3 o in RouterConfig.runningConfig._RoutingProtocols.OfType(typeof(Ospfv3)))
                {
                    if (o.RouterId != null && i.Ip.ToString() == o.RouterId.ToString())
                        containsIP = true;
                }
                if (!containsIP)
                {
                    if (bestIp == null || SimHelper.IpGreaterThan(i.Ip, bestIp))
                        bestIp = i.Ip;
                }
            }
        }
        // If no interface qualifies, RouterId stays null and the only outcome is the console
        // warning.
        if (bestIp != null)
        {
            RouterId = bestIp;
        }
        else
        {
            Console.print("%OSPFv3-4-NORTRID: OSPFv3 process " + name + " could not pick a router-id, please configure manually\n");
        }
    }

    public static new string TypeString
    {
        get
        {
            return "ospfv3";
        }
    }
    
    [ProtoBuf.ProtoMember(1, IsRequired = true)]
    public IPAddress RouterId { get; set; }

    [ProtoBuf.ProtoMember(2, IsRequired = true)]
    public bool RouterIdStatic { get; set; }

    public bool isBroadcastingForIPAddres(RouterConfig d, IPAddress destIP)
    {
        if (destIP == null || d == null)
        {
            return false;
        }

        // An interface counts once both its instance and area fields are set.
        foreach (Interface e in d.Interfaces)
        {
            if (String.IsNullOrEmpty(e.ospfv3[0]) || String.IsNullOrEmpty(e.ospfv3[1]))
                continue;
            // The instance name is not compared with Name here, so an interface configured for any
            // OSPFv3 instance counts if destIP falls in its subnet.
            if (e.isIPAddressWithinInterfaceSubnet(destIP))
            {
                return true;
            }
        }

        return false;
    }

    public bool isSupportedOnInterface(Interface i, int area)
    {
        if (i == null)
            return false;

        //We recieved a packet on an interface, check to see if this interface supports OSPFv3
        // and if it does, is it in area 0?
        //Fail if instance or area are missing
        if (String.IsNullOrEmpty(i.ospfv3[0]) || String.IsNullOrEmpty(i.ospfv3[1]))
            return false;

        //Test the area.  Must match our current area (supplied)
        int ifaceArea = -1;
        // The area is compared as a number, so "0" and "00" both match area 0, and a non-numeric
        // area never matches. As above, the instance is not compared with Name.
        return Int32.TryParse(i.ospfv3[1], out ifaceArea) && ifaceArea == area;
    }

    public int areaForInterface(Interface i)
    {
        if (i != null)
        {
            // Returns -1 when the interface has no instance or a non-numeric area.
            if (String.IsNullOrEmpty(i.ospfv3[0]) || String.IsNullOrEmpty(i.ospfv3[1]))
                return -1;

            //Test the area.
            int ifaceArea;
            return Int32.TryParse(i.ospfv3[1], out ifaceArea) ? ifaceArea : -1;
        }

        return -1;
    }

    public List<string> areas()
    {
        // Areas keep their raw strings in first-seen order, and duplicates are removed by exact
        // text. So "0" and "00" would both be listed.
        List<string> foundAreas = new System.Collections.Generic.List<string>();
        foreach (Interface iface in RouterConfig.runningConfig.getAllInterfaces())
        {
            if (iface.OSPFv3 != null && !String.IsNullOrEmpty(iface.OSPFv3[0]) && !String.IsNullOrEmpty(iface.OSPFv3[1]))
            {
                // The instance is compared with Name using case-sensitive ==.
                if (iface.OSPFv3[0] == this.Name) //Same Instance
                {
                    if (!foundAreas.Contains(iface.OSPFv3[1])) //While new?  That's our area!
                    {
                        foundAreas.Add(iface.OSPFv3[1]);
                    }
                }
            }
        }

        return foundAreas;
    }

    public List<Interface> interfacesInArea(string area)
    {
        List<Interface> foundIfaces = new System.Collections.Generic.List<Interface>();

        // A null or empty area returns an empty list without scanning interfaces.
        if (String.IsNullOrEmpty(area))
            return foundIfaces;

        foreach (Interface iface in RouterConfig.runningConfig.getAllInterfaces())
        {
            if (iface.OSPFv3 != null && !String.IsNullOrEmpty(iface.OSPFv3[0]) && !String.IsNullOrEmpty(iface.OSPFv3[1]))
            {
                if (iface.OSPFv3[0] == this.Name) //Same Instance
                {
                    // The area is matched as exact text, unlike the numeric comparison in
                    // isSupportedOnInterface.
                    if (iface.OSPFv3[1] == area)
                    {
                        foundIfaces.Add(iface);
                    }
                }
            }
        }

        return foundIfaces;
    }
}
