// AuxLine.cs
using ProtoBuf;

/// <summary>
/// Each line of the returned block starts with a space and ends with a newline, and only settings
/// that differ from their defaults are written; for example, Timeout 600 gives "10 0" and no
/// exec-timeout line.
/// </summary>
[ProtoContract]
public class AuxLine : Line
{
	[ProtoMember(1, IsRequired = true)]
	public bool initialized { get; set; }
		
	/// <summary>
	/// This constructor uses line number 0 and leaves NumberTrue and inUse at their type defaults.
	/// </summary>
	public AuxLine() : base(0,"aux"){}
	
	/// <summary>
	/// Aux lines always report NumberTrue 1 and start out not in use.
	/// </summary>
	public AuxLine(int number) : base(number,"aux")
	{
		this.NumberTrue = 1;
		this.inUse = false;
	}

	public string Show()
	{
		string output = "\n";
		if(getTimeoutStr != "10 0")
			output+=" exec-timeout "+getTimeoutStr+"\n";
		if(!string.IsNullOrEmpty(this.Password))
			output+=" password "+this.Password+"\n";
		if(logSync)
			output+=" logging synchronous\n";
		if(login)
			output+=" login\n";
		return output;
	}
}
