/*
 * Wraps a string array in a protobuf message so that lists of string arrays can be serialized, and
 * converts to and from plain string arrays implicitly.
 */
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;
using ProtoBuf.Meta;

namespace ClassExtensions
{
	[ProtoContract]
	public class StringArray
	{
		public StringArray()
		{
		}

		public StringArray(string[] c)
		{
			this.items = c;
		}

		[ProtoMember(1, IsRequired = true)]
		public string[] items { get; set; }
		
		public static string[][] ConvertToStringDoubleArray(List<StringArray> a)
		{
			List<string[]> ret = new List<string[]>();

			foreach (StringArray strArray in a)
			{
				// The inner arrays are shared, not copied, so edits through the result change the
				// wrapped items.
				ret.Add(strArray.items);
			}

			return ret.ToArray();
		}

		public string this[int i]
		{
			get { return items[i]; }
			set { items[i] = value; }
		}

		#region implicits

		/* Implicit conversions */

		public static implicit operator StringArray(string[] a)
		{
			return new StringArray(a);
		}

		public static implicit operator string[](StringArray a)
		{
			return a.items;
		}

		#endregion
	}
}
