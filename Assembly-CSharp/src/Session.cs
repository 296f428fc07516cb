/*
 * Holds one open session entry from the current console, with protobuf tags 1 to 13 on its
 * properties. The full constructor picks an unused index, stamps the current simulated time and
 * makes the new session the default. Info prints one table row with the idle time worked out from
 * LastUsed.
 */
using System;
using System.Net;
using ProtoBuf; 


/// <summary>
/// This class is for using the protobuf serialization engine, do not remove attributes or change this file without
/// modifying the precompiled serializer, MySerializer (SolridexSimSerializer/src)
/// </summary>
[ProtoBuf.ProtoContract]
public class Session
{
	/// <summary>
	/// Leaves every property at its default and touches neither ConsoleCurrent nor RouterConfig.
	/// </summary>
	public Session()
    {
	}

	/// <summary>
	/// Picks the lowest Index from 1 upward that no session in runningConsole._sessions uses,
	/// rescanning the whole list after each increment. With indexes 1, 2 and 4 in use, it returns
	/// 3. The constructor does not add itself to that list.
	/// </summary>
	public Session(IPAddress address, string hostname, string device, int line, string lType, string portIn, string portOut, string mode)
    {
		Index = 1;
        if (ConsoleCurrent.runningConsole._sessions.Count > 0)
        {
            bool looking = true;
            while(looking)
            {
                looking = false;
                foreach (Session sess in ConsoleCurrent.runningConsole._sessions)
                {
                    if (sess.Index == Index)
                    {
                        looking = true;
                        break;
                    }
                }
                if(looking)
                    Index++;
            }
        }
		Host = hostname;
		Address = address;
		Byte = 0;
		Name = hostname;
		Device = device;
		Line = line;
		LineType = lType;
		PortIn = portIn;
		PortOut = portOut;
		Mode = mode;
		LastUsed = RouterConfig.runningConfig.Now();
		// Clears Default on every existing session before setting this one, so at most this new
		// session is marked default among them.
		foreach(Session session in ConsoleCurrent.runningConsole._sessions)
            session.Default = false;
        Default = true;
	}

    [ProtoMember(1, IsRequired = true)]
	public int Index { get; set; }
    [ProtoMember(2, IsRequired = true)]
	public string Host { get; set; }
    [ProtoMember(3, IsRequired = true)]
	public IPAddress Address { get; set; }
    [ProtoMember(4, IsRequired = true)]
	public int Byte { get; set; }
    [ProtoMember(5, IsRequired = true)]
	public DateTime LastUsed { get; set; }
    [ProtoMember(6, IsRequired = true)]
	public string Name { get; set; }
    [ProtoMember(7, IsRequired = true)]
	public bool Default { get; set; }
    [ProtoMember(8, IsRequired = true)]
	public string Device { get; set; }
    [ProtoMember(9, IsRequired = true)]
	public int Line { get; set; }
    [ProtoMember(10, IsRequired = true)]
	public string LineType { get; set; }
    [ProtoMember(11, IsRequired = true)]
	public string PortIn { get; set; }
    [ProtoMember(12, IsRequired = true)]
	public string PortOut { get; set; }
    [ProtoMember(13, IsRequired = true)]
	public string Mode { get; set; }

	/// <summary>
	/// Minutes since LastUsed on the simulated clock, truncated toward zero by the cast, so 2.9
	/// minutes gives 2.
	/// </summary>
	public int Idle()
	{
		return (int)(RouterConfig.runningConfig.Now() - LastUsed).TotalMinutes;
	}

	/// <summary>
	/// Builds one fixed-width row: "*" marks the default session, Index is padded to 3, Host and
	/// Address are padded to 19, and Byte and idle minutes are padded to 4. Host and Address must
	/// be non-null.
	/// </summary>
	public string Info()
	{
		return (Default ? "*" : " ") + Index.ToString().PadLeft(3, ' ') + " " + Host.PadRight(19, ' ') + " " + Address.ToString().PadRight(19, ' ') + " " + Byte.ToString().PadLeft(4, ' ') + "  " + Idle().ToString().PadLeft(4, ' ') + " " + Name + "\n";
	}
}
