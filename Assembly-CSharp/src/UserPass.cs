using System;
using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// A local user account ("username NAME password PW role ROLE"). A user holds one or more roles.
/// </summary>
[ProtoBuf.ProtoContract]
public class UserPass
{
	public UserPass()
	{
	}

	public UserPass(string username, string password, string role)
	{
		Username = username;
		Password = password;
		Role = new List<string> { role };
	}

	[ProtoMember(1, IsRequired = true)] public string Username { get; set; }
	[ProtoMember(2, IsRequired = true)] public string Password { get; set; }
	[ProtoMember(3, IsRequired = true, OverwriteList = true)] public List<string> Role { get; set; }
}
