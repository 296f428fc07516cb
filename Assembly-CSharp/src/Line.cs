/*
 * Holds one terminal line's settings (console, aux or vty), which protobuf serializes with the
 * subtype chosen by the ProtoInclude tags. Timeout is kept in seconds: setTimeout turns minutes
 * and seconds into that value, and getTimeoutStr splits it back into "minutes seconds" text that
 * the subclasses' Show methods compare against "10 0". The On setter works on every vty line in
 * the running config, not just this one. VtyLinesShow rebuilds "line vty" sections by merging runs
 * of neighbouring vty lines whose Show output is the same.
 */
using System;
using ProtoBuf;

[ProtoContract]
[ProtoInclude(505, typeof(ConLine))]
[ProtoInclude(506, typeof(VtyLine))]
[ProtoInclude(507, typeof(AuxLine))]
public class Line
{
	[ProtoMember(1, IsRequired = true)]
	public int Number
	{
		get;
		set;
	}
	
	[ProtoMember(2, IsRequired = true)]
	public int NumberTrue
	{
		get;
		set;
	}
	
	[ProtoMember(3, IsRequired = true)]
	public string Type
	{
		get;
		set;
	}
	
	[ProtoMember(4, IsRequired = true)]
	public string Password
	{
		get;
		set;
	}
	
	[ProtoMember(5, IsRequired = true)]
	public bool logSync
	{
		get;
		set;
	}
	
	/// <summary>
	/// The value is in seconds, so 600 is ten minutes, which prints as "10 0", the text the Show
	/// methods leave out.
	/// </summary>
	[ProtoMember(6, IsRequired = true)]
	public long Timeout = 600;
	
	[ProtoMember(7, IsRequired = true)]
	public bool login;
	
	[ProtoMember(8, IsRequired = true)]
	public bool inUse
	{
		get;
		set;
	}

	/// <summary>
	/// Serialized raw flag; On reads it directly, but its setter changes other lines' flags instead
	/// of this one.
	/// </summary>
	[ProtoMember(9, IsRequired = true)]
	public bool on
	{
		get;
		set;
	}
	
	/// <summary>
	/// For any Type other than "vty" the setter does nothing.
	/// </summary>
	public bool On
	{
		get { return on;}
		set
		{
			if(this.Type == "vty")
			{
				// Scans vty indices 0 to 181 of the running config. Switching on turns on every
				// line from 5 up to this.Number; switching off resets every line from this.Number
				// upward (never below 5) to no password, no logging sync, 10-minute timeout, no
				// login and not in use. For example, Number 8 with true turns on 5 through 8.
				for(int x = 0; x < 182; x++)
				{
					VtyLine temp = (VtyLine)RouterConfig.runningConfig.getLine(x,"vty");
					if(temp.Type == "vty" && value == true && temp.Number > 4 && (temp.Number <= this.Number))
					{
						temp.on = true;
					}
					if(temp.Type == "vty" && value == false && temp.Number > 4 && (temp.Number >= this.Number))
					{
						temp.on = false;
						temp.Password = string.Empty;
						temp.logSync = false;
						temp.setTimeout(10,0);
						temp.login = false;
						temp.inUse = false;
					}
				}
			}
		}
	}
	
	public bool Login
	{
		get {return login;}
		set
		{
			login = value;
			// Login is still stored when no password exists; only the warning is printed.
			if(value == true && string.IsNullOrEmpty(this.Password))
				Console.print("% Login disabled on line " + NumberTrue + ", until 'password' is set\n");
		}
	}
	public string getTimeoutStr
	{
		get 
		{
			// Integer division and remainder: a Timeout of 605 gives "10 5".
			return (Timeout/60)+" "+(Timeout%(60));
		}
	}
	
	public void setTimeout(int minutes, int seconds)
	{
		// For example, setTimeout(10, 0) stores 600.
		Timeout = (minutes*60)+seconds;
	}
	
	public static void setLast(int last)
	{
		// lastVty only ever grows here; a smaller value is ignored.
		if(last > RouterConfig.runningConfig.lastVty)
		{
			RouterConfig.runningConfig.lastVty = last;
		}
	}
	
	public Line(){}
	
	public Line(int number, string type)
	{
		this.Number = number;
		this.Type = type;
	}
	
	/// <summary>
	/// This is an overload that takes an int and compares Number only; it does not override
	/// object.Equals.
	/// </summary>
	public bool Equals(int number)
	{
		return number == this.Number;
	}

	public static string VtyLinesShow()
	{
		return VtyLinesShow("running-config");
	}

	/// <summary>
	/// config must be "running-config" or "startup-config" so that temp is set before getLine is
	/// called.
	/// </summary>
	public static string VtyLinesShow(string config)
	{
		RouterConfig temp = null;
		if(config == "running-config")
			temp = RouterConfig.runningConfig;
		if(config == "startup-config")
			temp = RouterConfig.startupConfig;
		string output = string.Empty;
		VtyLine show = (VtyLine)temp.getLine(0,"vty");
		int start = 0;
		int end = 0;
		foreach(Line l in temp._Lines)
		{
			if(l.Type == "vty")
			{
				VtyLine v = (VtyLine)l;
				if(v.Number > 4)
					break;
				if(v.Show() == show.Show())
				{
					end = v.Number;
				}
				else
				{
					output+="line vty "+start+((start != end)?(" "+end):string.Empty) + show.Show();
					start = end = v.Number;
					show = v;
				}
			}
		}
		output+="line vty "+start+((start != end)?(" "+end):string.Empty) + show.Show();
		show = (VtyLine)temp.getLine(5,"vty");
		start = 5;
		end = 5;
		if(temp.lastVty > 4)
		{
			for(int i = 5; i <= temp.lastVty; i++)
			{
				VtyLine v = (VtyLine)temp.getLine(i,"vty");
				if(v.Show() == show.Show())
				{
					end = v.Number;
				}
				else
				{
					output+="line vty "+start+((start != end)?(" "+end):string.Empty) + show.Show();
					start = end = v.Number;
					show = v;
				}
			}
			output+="line vty "+start+((start != end)?(" "+end):string.Empty) + show.Show();
		}
		return output;
	}
}
