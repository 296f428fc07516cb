using System;
using System.Collections.Generic;
using System.Net;
using ProtoBuf;

/// <summary>
/// A lab PC: one Ethernet port with the address it is given. When it acts as a TFTP server it
/// keeps the files and running configs copied to it.
/// </summary>
[ProtoBuf.ProtoContract]
public class PC : RouterConfig
{
	[ProtoMember(1, IsRequired = true)] public IPAddress pcIP;
	[ProtoMember(2, IsRequired = true)] public string pcIPv6;
	[ProtoMember(3, IsRequired = true)] public IPAddress pcSub;
	[ProtoMember(4, IsRequired = true)] public bool tftp;
	[ProtoMember(5, IsRequired = true, OverwriteList = true)] public List<string> flashTftpFiles = new List<string>();
	[ProtoMember(6, IsRequired = true, OverwriteList = true)] public List<RouterConfig> savedRunningConfigs = new List<RouterConfig>();
	[ProtoMember(7, IsRequired = true)] public Ethernet _e;
	[ProtoMember(8, IsRequired = true)] public Serial _s;

	public PC()
	{
	}

	public PC(string ip, string subnetMask, string deviceName, bool isTftpServer, string ipv6 = null) : base(deviceName, NetworkDeviceType.PC)
	{
		pcIP = IPAddress.Parse(ip);
		pcSub = IPAddress.Parse(subnetMask);
		pcIPv6 = ipv6;
		tftp = isTftpServer;
		_e = new Ethernet(0, 0, true, pcIP, false, deviceName, NetworkDeviceType.PC);
		_e.Subnet = pcSub;
	}

	// The PC's only port answers for every port number the topology names.
	public override List<Ethernet> E
	{
		get { return new List<Ethernet> { _e }; }
	}

	public override Ethernet getE(int port)
	{
		return _e;
	}

	public override Ethernet getGE(int port)
	{
		return _e;
	}

	public override Serial getS(string interfaceNumber)
	{
		return _s;
	}
}
