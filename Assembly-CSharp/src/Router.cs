/*
 * Base class for routing protocol entries, serialized with protobuf-net alongside registered
 * subtypes. Two entries are compatible when their Type strings match and each side's interface
 * passes its own virtual check. Other virtual members return placeholder results for subtypes to
 * override.
 */
using System;
using System.Net;
using ProtoBuf;

/// <summary>
/// Tags 508–512 let protobuf-net rebuild the right subtype through a Router reference, so they must
/// stay unique and unchanged.
/// </summary>
[ProtoContract]
[ProtoInclude (508, typeof (Rip))]
[ProtoInclude (509, typeof (Eigrp))]
[ProtoInclude (510, typeof (Eigrpv6))]
[ProtoInclude (511, typeof (Ospf))]
[ProtoInclude (512, typeof (Ospfv3))]
public class Router {
	public Router() {
	}

	public Router(string name) {
		Name = name;
	}

	public Router(string name, string type) {
		Name = name;
		Type = type;
	}

	public static int initialHopping { get { return System.Int32.MinValue; } }

    public static int maxHopping { get { return System.Int32.MaxValue; } }

    public static string TypeString { get { return "router"; } }

	[ProtoMember (1, IsRequired = true)]	public string Name { get; set; }
	[ProtoMember (2, IsRequired = true)]	public string Type { get; set; }
	[ProtoMember (3, IsRequired = true)]	public int AD { get; set; }

	public virtual bool isCompatiableWithProtocol(Interface myInt) {
		// An interface qualifies only if it exists, has both Ip and Subnet, and is not shut.
		if((myInt == null) || (myInt.Ip == null) || (myInt.Subnet == null) || myInt.Shut) {
			return false;
		}
		return true;
	}

	public virtual bool isCompatiableWithProtocol(Interface myInt, Router otherProtocol, Interface otherInt) {
		if(otherProtocol == null) {
			return false;
		} if(String.Compare(otherProtocol.Type, Type) != 0) {
			return false;
		} if(!isCompatiableWithProtocol(myInt) || !otherProtocol.isCompatiableWithProtocol(otherInt)) {
			return false;
		}
		return true;
	}

	public virtual string getProtocolInformation(Interface rInt) {
		return "n/a";
	}

	public virtual bool doesNetworksContainIP(IPAddress destIP) {
		return false;
	}

	/// <summary>
	/// Adds one per hop by default; subtypes may override.
	/// </summary>
	public virtual int alterHoppingVariable(int hop) {
		return (hop=hop+1);
	}

	/// <summary>
	/// Both fields ignore case, so name "A" matches "a".
	/// </summary>
	public bool Equals(string name, string type) {
		return (String.Compare(name,this.Name, StringComparison.OrdinalIgnoreCase) == 0
		&&  String.Compare(type,this.Type, StringComparison.OrdinalIgnoreCase) == 0);
	}

	public bool Equals(string type) {
		return (String.Compare(type,this.Type, StringComparison.OrdinalIgnoreCase) == 0);
	}

	public virtual string Info(string type) { return "ERROR"; }

	public virtual string RouteInfo() { return "ERROR"; }
}
