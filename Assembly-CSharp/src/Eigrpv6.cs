using System;
using System.Linq;
using System.Net;
using ClassExtensions;

/// <summary>
/// EIGRPv6 process; it starts shut down and gets a router ID only when it is brought up.
/// </summary>
[ProtoBuf.ProtoContract]
public class Eigrpv6 : Router
{
    public Eigrpv6() { }

    public Eigrpv6(string name): base(name)
    {
        this.Type = TypeString;
        this.AD = 90;
    }

    public static new string TypeString
    {
        get
        {
            return "eigrpv6";
        }
    }

    /// <summary>
    /// Field is serialized directly, so restoring it does not run the Shutdown setter and no router
    /// ID is picked.
    /// </summary>
    [ProtoBuf.ProtoMember(1, IsRequired = true)]
    public bool shutdown = true;

    [ProtoBuf.ProtoMember(2, IsRequired = true)]
    public IPAddress RouterId { get; set; } //The 32 bit value sent from eigrpv6 ie 192.168.1.1
    public bool isRouterIdValid()
    {
        return RouterId != null;
    }

    [ProtoBuf.ProtoMember(3, IsRequired = true)]
    public bool RouterIdStatic { get; set; }

    public bool Shutdown
    {
        get
        {
            return shutdown;
        }
        set
        {
            // The flag is set first, because automaticallySetRouterID picks an ID only for a
            // process that is not shut down.
            this.shutdown = value;
            if(!value && RouterId == null)
            {
                this.automaticallySetRouterID();
            }
        }
    }

    private bool automaticallySetRouterID()
    {
        IPAddress bestIp = null;
        // Same highest-address rule as OSPFv3, skipping addresses already used as an EIGRPv6
        // router ID.
        foreach (Interface i in RouterConfig.runningConfig.Interfaces)
        {
            bool containsIP = false;
            if (!i.Shut && !i.Switchport && i.Ip != null)
            {
                foreach (Eigrpv6 o in RouterConfig.runningConfig._RoutingProtocols.OfType(typeof(Eigrpv6)))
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
        if (bestIp != null && !this.shutdown)
        {
            RouterId = bestIp;
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool isBroadcastingForIPAddres(RouterConfig run, IPAddress destIP)
    {
        if (destIP == null || run == null) { return false; }

        foreach (Interface i in run.Interfaces)
        {
            // Only interfaces that name this process count.
            if (!isSupportedOnInterface(i))
                continue;
            if (i.isIPAddressWithinInterfaceSubnet(destIP))
            {
                return true;
            }
        }

        return false;
    }

    public bool isSupportedOnInterface(Interface _i)
    {
        if (_i == null)
            return false;

        //We recieved a packet on an interface, check to see if this interface supports EIGRPv6
        // and if it does, is it in the correct process, ie our interface

        if (String.IsNullOrEmpty(_i.eigrpv6))
            return false;

        // Process names match without regard to case, so "Test" and "test" are the same process.
        return (String.Compare(Name, _i.eigrpv6, System.StringComparison.OrdinalIgnoreCase) == 0);
    }
}
