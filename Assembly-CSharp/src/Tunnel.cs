using System;
using System.Net;
using ProtoBuf;

/// <summary>
/// A tunnel interface, entered with "interface tunnel N". Tunnels are kept in
/// RouterConfig._Tunnels and looked up by Index; the port number follows the index so the
/// interface lists sort them the same way.
/// </summary>
[ProtoBuf.ProtoContract]
public class Tunnel : Interface
{
    public Tunnel()
    {
    }

    public Tunnel(long index)
    {
        Index = index;
        port = (int)index;
        if (RouterConfig.hasContructedConfig())
            parentDeviceName = RouterConfig.runningConfig._DeviceName;
    }

    [ProtoMember(1, IsRequired = true)]
    public long Index { get; set; }
    [ProtoMember(3, IsRequired = true)]
    public IPAddress SourceIp { get; set; }
    [ProtoMember(4, IsRequired = true)]
    public IPAddress DestinationIp { get; set; }
    [ProtoMember(5, IsRequired = true)]
    public string TunnelMode { get; set; }

    public override string Type
    {
        get { return "Tunnel"; }
    }

    public override string slotPortString(bool includeSubPort = false)
    {
        return Index.ToString();
    }

    /// <summary>
    /// A tunnel has no link of its own: it is up once not shut with its source and destination set.
    /// </summary>
    public override bool Up
    {
        get { return !shutdown && SourceIp != null && DestinationIp != null; }
    }

    public override string ToString()
    {
        string text = "interface Tunnel" + Index + "\n";
        if (!string.IsNullOrEmpty(Description))
        {
            text += " description " + Description + "\n";
        }
        text += ip != null ? " ip address " + Ip + " " + Subnet + "\n" : " no ip address\n";
        for (int i = 0; i < Ipv6.Count; i++)
        {
            text += " ipv6 address " + Ipv6[i].ToString().ToUpper() + "/" + Ipv6Slash[i] + "\n";
        }
        if (shutdown)
        {
            text += " shutdown\n";
        }
        if (SourceIp != null)
        {
            text += " tunnel source " + SourceIp + "\n";
        }
        if (DestinationIp != null)
        {
            text += " tunnel destination " + DestinationIp + "\n";
        }
        if (!string.IsNullOrEmpty(TunnelMode))
        {
            text += " tunnel mode " + TunnelMode + "\n";
        }
        return text + "!\n";
    }
}
