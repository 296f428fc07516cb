using System;
using ProtoBuf;

/// <summary>
/// A user connected to a line of the device, as "show users" lists it. Location is the client's
/// address (the translated one when NAT applied); NatDevice and NatPool name the translation to
/// release when the session closes.
/// </summary>
[ProtoBuf.ProtoContract]
public class User
{
	public User()
	{
	}

	public User(Line lin, string location, string device)
	{
		Lin = lin;
		Username = string.Empty;
		Host = "idle";
		LastUsed = DateTime.Now;
		Location = location;
		Device = device;
	}

	public User(Line lin, string location, string device, string natDevice, string natPool) : this(lin, location, device)
	{
		NatDevice = natDevice;
		NatPool = natPool;
	}

	[ProtoMember(1, IsRequired = true)] public Line Lin { get; set; }
	[ProtoMember(2, IsRequired = true)] public string Username { get; set; }
	[ProtoMember(3, IsRequired = true)] public string Host { get; set; }
	[ProtoMember(4, IsRequired = true)] public DateTime LastUsed { get; set; }
	[ProtoMember(5, IsRequired = true)] public string Location { get; set; }
	[ProtoMember(6, IsRequired = true)] public string Device { get; set; }
	[ProtoMember(7, IsRequired = true)] public string NatDevice { get; set; }
	[ProtoMember(8, IsRequired = true)] public string NatPool { get; set; }

	/// <summary>
	/// Time since the user was last active, as hh:mm:ss.
	/// </summary>
	public string IdleStr()
	{
		return (DateTime.Now - LastUsed).ToString(@"hh\:mm\:ss");
	}
}
