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
}
