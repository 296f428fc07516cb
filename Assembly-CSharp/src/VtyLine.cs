// VtyLine.cs
using ProtoBuf;

/// <summary>
/// Vty lines get login on by default, so Show prints the off case explicitly.
/// </summary>
[ProtoContract]
public class VtyLine : Line
{
	public VtyLine()
	{
	}

	/// <summary>
	/// NumberTrue is offset by 65 from the vty number, so vty 0 reports 65.
	/// </summary>
	public VtyLine(int number) : base(number,"vty")
	{
		this.NumberTrue = number+65;
		this.inUse = false;
		this.login = true;
	}

	/// <summary>
	/// Unlike the console and aux versions, this always writes a login line: "login" or "no login".
	/// </summary>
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
		else
			output+=" no login\n";
		return output;
	}
}
