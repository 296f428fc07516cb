using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using ProtoBuf;

[ProtoContract]
public class Nat
{
	[ProtoMember(1, IsRequired = true)]
	public string Name { get; set; }
	[ProtoMember(2, IsRequired = true)]
	public IPAddress Start { get; set; }
	[ProtoMember(3, IsRequired = true)]
	public IPAddress End { get; set; }
	[ProtoMember(4, IsRequired = true)]
	public IPAddress Netmask { get; set; }
	[ProtoMember(5, IsRequired = true, OverwriteList= true)]
	public List<ClassExtensions.StringArray> Translations { get; set; }
	[ProtoMember(6, IsRequired = true)]
	public string Device { get; set; }
	[ProtoMember(7, IsRequired = true)]
	public bool Overload { get; set; }
	
	// Calculated from Running Config
	public List<int> InsideSourceACL
	{
		get
		{
			List<int> temp = new List<int>();
			// The file name swaps ": " in Device for "_", so "Router: A" loads
			// "RunningConfig_Router_A.cjc". The ACL number in column 5 is collected from each
			// source list whose column 7 equals Name.
			RouterConfig dTemp = RouterConfig.Load("RunningConfig_"+Device.Replace(": ", "_")+".cjc", false);
			bool found = false;
			for(int i = 0; i < (dTemp._SourceLists.Count) && !found; i++)
			{
				if(dTemp._SourceLists[i][7] == Name)
					temp.Add(int.Parse(dTemp._SourceLists[i][5]));
			}
			return temp;
		}
	}

	/// <summary>
	/// Without arguments, Translations is still created so that later Add calls have a list.
	/// </summary>
	public Nat(){Translations = new List<ClassExtensions.StringArray>();}

	public Nat(string name, string start, string end, string netmask, string device)
	{
		this.Name = name;
		// IPAddress.Parse throws FormatException on text that is not an address.
		this.Start = IPAddress.Parse(start);
		this.End = IPAddress.Parse(end);
		this.Netmask = IPAddress.Parse(netmask);
		this.Translations = new List<ClassExtensions.StringArray>();
		this.Device = device;
	}

	public IPAddress Translate(IPAddress ip)
	{
		RouterConfig temp = RouterConfig.Load("RunningConfig_"+Device.Replace(": ", "_")+".cjc", false);
		if(this.InsideSourceACL.Count < 0)
			return ip;
		// Only three-element "permit" entries are checked: the wildcard becomes a prefix via
		// SimHelper, and ip's subnet is compared as text with entry[1].
		foreach(int source in this.InsideSourceACL)
		{
			AccessList acl = temp.getAcl(source.ToString());
			foreach(string[] entry in acl.Entries)
			{
				if(entry.Length == 3 && entry[0] == "permit")
				{
					IPAddress check = ip;
					int mask = SimHelper.WildToSlash(entry[2]);
					if(SimHelper.SubnetID(check, SimHelper.AddressFromSlash(mask.ToString())).ToString() == entry[1])
					{
						// An existing row for the same inside address is marked active again and
						// its translated address reused.
						for(int i = 0; i < Translations.Count; i++)
							if(Translations[i][0].ToString() == ip.ToString())
							{
								Translations[i][4] = "0.0.0.0";	//Activated
								return IPAddress.Parse(Translations[i][2]);
							}
						// In overload mode every new row reuses Start and adds one to the last
						// row's column 3 (the first row gets "1024", so the next gets "1025").
						// Otherwise the row takes the address after the last row's translated one.
						if(Translations.Count > 0)
						{
							if(temp.getSourceList(source)[8] == "overload")
								Translations.Add(new string[]{ip.ToString(),"1025",Start.ToString(),(int.Parse(Translations[Translations.Count-1][3])+1).ToString(),"0.0.0.0"});
							else
								Translations.Add(new string[]{ip.ToString(),"1025",SimHelper.nextIP(IPAddress.Parse(Translations[Translations.Count-1][2])).ToString(),"1025","0.0.0.0"});
						}
						else if(temp.getSourceList(source)[8] == "overload")
							Translations.Add(new string[]{ip.ToString(),"1025",Start.ToString(),"1024","0.0.0.0"});
						else
							Translations.Add(new string[]{ip.ToString(),"1025",Start.ToString(),"1025","0.0.0.0"});
						return IPAddress.Parse(Translations[Translations.Count-1][2]);
					}
				}
			}
		}
		// The address comes back unchanged when no permit entry of any listed ACL matches.
		return ip;
	}

	public bool ClearTranslations()
	{
		List<ClassExtensions.StringArray> output = new List<ClassExtensions.StringArray>();
		foreach(string[] s in Translations)
		{
			if(s[4] == "0.0.0.0")	// Activated
				output.Add(s);
		}
		Translations = output;
		return true;
	}

	public bool deactivateTranslation(string after)
	{
		// Marks the first row whose translated address equals after; returns false if none does.
		for(int i = 0; i < Translations.Count; i++)
			if(Translations[i][2].ToString() == after)
			{
				Translations[i][4] = "255.255.255.255";	// Inactivated
				return true;
			}
		return false;
	}
}
