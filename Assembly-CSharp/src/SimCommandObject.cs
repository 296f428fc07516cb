/*
 * Defines a command record that ProtoBuf serializes by member tags 1 to 8 and SimpleSQL stores as
 * a table keyed by an auto-incremented id; new instances start with version "100".
 */
using System.Xml.Serialization;

using UnityEngine;

using SimpleSQL;
using ProtoBuf;

using ClassExtensions;

/// <summary>
/// Tag 514 lets ProtoBuf carry SimCommandObjectDerived instances through this base type.
/// </summary>
[ProtoContract]
[ProtoInclude(514, typeof(SimCommandObjectDerived))]
public class SimCommandObject
{
	public SimCommandObject()
	{
		version = "100";
	}

	[ProtoMember(1,IsRequired=true)]
	[PrimaryKey, AutoIncrement]
	public int id {
		get;
		set;
	}
	
	[ProtoMember(2,IsRequired=true)]
	public string version {
		get;
		set;
	}
	
	[ProtoMember(3,IsRequired=true)]
	public string valid_modes {
		get;
		set;
	}
	
	[ProtoMember(4,IsRequired=true)]
	public string command {
		get;
		set;
	}
	
	[ProtoMember(5,IsRequired=true)]
	public string linkedCommandTrails {
		get;
		set;
	}
	
	[ProtoMember(6,IsRequired=true)]
	public bool isFeature {
		get;
		set;
	}

    [ProtoMember(7, IsRequired = true)]
    public bool isExpression
    {
        get;
        set;
    }

	[ProtoMember(8,IsRequired=true)]
	public string extra {
		get;
		set;
	}
}
