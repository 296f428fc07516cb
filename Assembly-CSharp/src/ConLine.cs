// ConLine.cs
using ProtoBuf;

/// <summary>
/// A console line keeps the base Number and its own NumberTrue of 0.
/// </summary>
[ProtoContract]
public class ConLine : Line
{
	public ConLine() : base(0,"con"){}
	
	public ConLine(int number) : base(number,"con")
	{
		this.NumberTrue = 0;
		// Console lines start in use, while aux and vty lines start unused.
		this.inUse = true;
	}

	/// <summary>
	/// When login is off, nothing is printed for it, so an unset login and "login" read differently
	/// from VtyLine output.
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
		return output;
	}
}
