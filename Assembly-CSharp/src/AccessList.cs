/*
 * Holds a named access list whose entries are rows of tokens, serialized by protobuf, and renders
 * it as text. Entries come in as token arrays or as space-separated strings. Info prints them
 * numbered 10, 20, 30, with an optional Standard or Extended label.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;
using ProtoBuf.Meta;

using ClassExtensions;

#pragma warning disable 0169
#pragma warning disable 0649

//----------
// AccessList
//----------
#region AccessList
[ProtoContract]
public class AccessList
{
	/// <summary>
	/// The parameterless constructor used for deserialization marks the list as not existing and
	/// leaves Entries unset.
	/// </summary>
	public AccessList()
	{
		this.dne = true;
	}

	public AccessList (string name)
	{
		this.Name = name;
		this.Entries = new List<StringArray>();
		this.dne = false;
	}

	[ProtoMember(1, IsRequired = true)]
	public string Name { get; set; }

	[ProtoMember(2, IsRequired = true, OverwriteList=true)]
	public List<StringArray> Entries { get; set; }

	// Does Not Exist flag
	[ProtoMember(3, IsRequired = true)]
	public bool dne { get; set; }

	public void doAddEntry(string[] newEntry)
	{
		if (newEntry != null && newEntry.Length > 0)
		{
			this.Entries.Add(newEntry);
		}
	}

	public void AddEntry(string newEntry)
	{
		if (!String.IsNullOrEmpty(newEntry))
		{
			// Splitting on single spaces keeps an empty token for each extra space.
			this.Entries.Add(newEntry.Split(' '));
		}
	}

	public string Info()
	{
		if (dne)
		{
			return "\n";
		}

		string ret = "\n";
		int num = 1;

		/* Standard Inbound ACL check: */
		int number;
		if (SimulatorInfo.CurrentSimulator().isIOS && int.TryParse(this.Name, out number))
		{
			// On IOS 1-99 is labelled Standard, 100-199 Extended; other numbers and names get no
			// label.
			if (number > 0 && number < 100)
			{
				ret += "Standard ";
			}
			else if (number > 99 && number < 200)
			{
				ret += "Extended ";
			}
		}

		ret = ret + "IP access list " + Name + "\n";

		foreach(string[] entry in Entries)
		{
			// Each line gets an indent and a sequence number of ten times its position, so the
			// third entry prints 30.
			ret = ret + "        " + (num * 10);

			foreach (string s in entry)
			{
				if (SimHelper.WildToSlash(s) == 0)
				{
					ret = ret + " " + s;
				}
				else
				{
					// A token with a nonzero WildToSlash result is replaced by a slash and that
					// value, with no space before it.
					ret = ret + "/" + SimHelper.WildToSlash(s);
				}
			}

			ret += "\n";

			num++;
		}

		return ret.TrimEnd('\n');
	}
}
#endregion
