/*
 * Decodes Interface records from a protobuf-net stream, and encodes and decodes the Tunnel, Serial
 * and PortChannel subrecords, by testing field numbers by hand. The Interface reader loops over
 * field headers. It stores each known field on its instance, gathers repeated fields into new
 * lists or arrays, and skips unknown numbers. Fields 600 to 604 hold a nested subtype record. For
 * these, a plain Interface is first upgraded to the matching subtype through ProtoReader.Merge.
 * The subtype reader then works inside a StartSubItem/EndSubItem window, and the loop continues
 * with the object it returns. The Tunnel, Serial and PortChannel readers create their object only
 * when needed and never return null, and their writers emit only subtype fields, using the field
 * numbers and integer widths the readers expect.
 */
using System;
using System.Collections.Generic;
using System.Net;
using ClassExtensions;
using ProtoBuf;
using ProtoBuf.Meta;
using static RouterConfig;

public sealed partial class MySerializer : TypeModel
{
    /// <summary>
    /// Reads one Interface record and returns the instance that holds its fields. The returned
    /// object can be a different, more derived object than the one passed in, so callers must use
    /// the return value. Unknown field numbers are skipped, so records with extra fields still
    /// load.
    /// </summary>
    private static Interface Read(Interface instance, global::ProtoBuf.ProtoReader source)
    {
        // This holds the mapped device type. It is only assigned to the instance after a stored
        // value of 1 to 4 has matched.
        NetworkDeviceType networkDeviceType = default(NetworkDeviceType);
        // A null instance can work only if a subtype record (fields 600 to 604) comes before any
        // base field, because the subtype reader then supplies the object. If a base field, an
        // unknown field or an empty record arrives while instance is still null,
        // ThrowCannotCreateInstance is called instead.
        if (instance != null)
        {
            // The callback runs before any field is applied, so defaults it sets can be
            // overwritten by stored values.
            instance.OnDeserializing();
        }
        int fieldNumber;
        // ReadFieldHeader yields 0 once the current record or sub-item has no more data, which
        // ends the loop. A positive value is the number of the next field, and the reader keeps
        // its wire type for the Read call that follows.
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            string str;
            // Every field uses this shape. A non-matching number falls through the empty block to
            // the next test, and a match reads one value, stores it and continues with the next
            // header. Fields can therefore arrive in any order. A scalar field sent twice ends
            // with the later value: slot 2 followed by slot 5 leaves slot at 5.
            if (fieldNumber != 2)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                // ReadString consumes a length-delimited value. Every string field below reuses
                // str, so it only ever holds the value of the branch now running.
                str = source.ReadString();
                // A null string leaves the field's current value in place instead of clearing it.
                if (str != null)
                {
                    instance.encapsulation = str;
                }
                continue;
															
            }
            int num;
            if (fieldNumber != 3)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                num = source.ReadInt32();
                instance.slot = num;
                continue;
															
            }
            if (fieldNumber != 4)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                num = source.ReadInt32();
                instance.port = num;
                continue;
															
            }
            // subPort is stored as a 64-bit value, unlike slot and port, which are read as 32-bit.
            long num2;
            if (fieldNumber != 5)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                num2 = source.ReadInt64();
                instance.subPort = num2;
                continue;
															
            }
            bool flag;
            if (fieldNumber != 6)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                // A boolean arrives as a varint. Like num and str, flag is shared by every boolean
                // branch and set right before it is stored, so no value carries over from one
                // field to another.
                flag = source.ReadBoolean();
                instance.switchPort = flag;
                continue;
															
            }
            if (fieldNumber != 7)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                flag = source.ReadBoolean();
                instance.shutdown = flag;
                continue;
															
            }
            IPAddress address;
            if (fieldNumber != 8)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                // Addresses are stored in their text form, as written by IPAddress.ToString, and
                // parsed back here.
                address = IPAddress.Parse(source.ReadString());
                // IPAddress.Parse throws FormatException on text it can't read, so a malformed
                // address ends the whole Interface read rather than leaving ip unset.
                if (address != null)
                {
                    instance.ip = address;
                }
                continue;
															
            }
            List<IPAddress> list;
            if (fieldNumber != 9)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
		List<IPAddress> list1 = null;
                // The list is always new, so any Ipv6 values held before reading are dropped once
                // field 9 appears.
                if (list1 == null)
				{
					list1 = new System.Collections.Generic.List<IPAddress>();
				}
                // The list takes consecutive entries while the next header repeats the same field
                // number. A later, separate run of field 9 builds a new list and replaces Ipv6,
                // unlike field 43, which appends.
                fieldNumber = source.FieldNumber;
                do
                {
                    // TryReadFieldHeader consumes the next header only when it repeats the same
                    // number. Otherwise it returns false and leaves that header for the outer
                    // loop. If Parse throws on a malformed entry, Ipv6 is not changed, because the
                    // list is stored only after the run ends.
                    list1.Add(IPAddress.Parse(source.ReadString()));
                }
                while (source.TryReadFieldHeader(fieldNumber));
                list = list1;
                if (list != null)
                {
                    instance.Ipv6 = list;
                }
                continue;
															
            }
            List<int> list2;
            if (fieldNumber != 10)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
		// As with field 9, a separate run of field 10 replaces Ipv6Slash rather than extending it.
		List<int> list3 = null;
                // list3 starts as null and is created here at once, so Ipv6Slash always receives a
                // new list object rather than one shared with an earlier read.
                if (list3 == null)
				{
					list3 = new System.Collections.Generic.List<int>();
				}
                // Field 10 accepts both encodings. A packed block arrives as one length-delimited
                // value holding many varints. The unpacked form arrives as repeated varint fields
                // with the same number.
                if (source.WireType != WireType.String)
				{
					// In the unpacked form, the header already read belongs to the first value.
					// The loop therefore reads a value before asking whether the next header is
					// field 10 again.
					fieldNumber = source.FieldNumber;
					do
					{
						list3.Add(source.ReadInt32());
					}
					while (source.TryReadFieldHeader(fieldNumber));
				}
				else
				{
					// StartSubItem reads the block's length and limits the reader to it, which is
					// what lets HasSubValue report the end. EndSubItem then lifts that limit for
					// the outer record. For example, a packed block of the three bytes 01 02 03
					// yields the list [1, 2, 3].
					SubItemToken subItemToken = ProtoReader.StartSubItem(source);
					// The packed block is consumed until its length runs out. An empty block
					// leaves an empty list, which still replaces Ipv6Slash.
					while (ProtoReader.HasSubValue(WireType.Variant, source))
					{
						list3.Add(source.ReadInt32());
					}
					ProtoReader.EndSubItem(subItemToken, source);
				}
                list2 = list3;
                if (list2 != null)
                {
                    instance.Ipv6Slash = list2;
                }
                continue;
															
            }
            if (fieldNumber != 13)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                address = IPAddress.Parse(source.ReadString());
                if (address != null)
                {
                    instance.ipv6LocalLink = address;
                }
                continue;
															
            }
            if (fieldNumber != 14)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                str = source.ReadString();
                if (str != null)
                {
                    instance.Mac = str;
                }
                continue;
															
            }
            if (fieldNumber != 16)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                flag = source.ReadBoolean();
                instance.ipv6AutoConfig = flag;
                continue;
															
            }
            if (fieldNumber != 17)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                address = IPAddress.Parse(source.ReadString());
                if (address != null)
                {
                    instance.Subnet = address;
                }
                continue;
															
            }
            if (fieldNumber != 18)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                str = source.ReadString();
                if (str != null)
                {
                    instance.RoutingRip = str;
                }
                continue;
															
            }
            if (fieldNumber != 19)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                str = source.ReadString();
                if (str != null)
                {
                    instance.RoutingEigrp = str;
                }
                continue;
															
            }
            if (fieldNumber != 20)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                str = source.ReadString();
                if (str != null)
                {
                    instance.RoutingOspf = str;
                }
                continue;
															
            }
            if (fieldNumber != 21)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                str = source.ReadString();
                if (str != null)
                {
                    instance.RoutingOspfArea = str;
                }
                continue;
															
            }
            DateTime time;
            if (fieldNumber != 22)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                // BclHelpers reads the DateTime in protobuf-net's own encoding, not as a plain
                // integer.
                time = BclHelpers.ReadDateTime(source);
                instance.Updated = time;
                continue;
															
            }
            if (fieldNumber != 23)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                flag = source.ReadBoolean();
                instance.isMgmtInt = flag;
                continue;
															
            }
            if (fieldNumber != 24)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                num = source.ReadInt32();
                instance.AdminDistance = num;
                continue;
															
            }
            if (fieldNumber != 25)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                str = source.ReadString();
                if (str != null)
                {
                    instance.TrunkEncap = str;
                }
                continue;
															
            }
            if (fieldNumber != 26)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                str = source.ReadString();
                if (str != null)
                {
                    instance.Encap = str;
                }
                continue;
															
            }
            if (fieldNumber != 27)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                flag = source.ReadBoolean();
                instance.PortSecurity = flag;
                continue;
															
            }
            if (fieldNumber != 28)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                num = source.ReadInt32();
                instance.PsMax = num;
                continue;
															
            }
            if (fieldNumber != 29)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                str = source.ReadString();
                if (str != null)
                {
                    instance.PsViolation = str;
                }
                continue;
															
            }
            if (fieldNumber != 30)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                flag = source.ReadBoolean();
                instance.PortFast = flag;
                continue;
															
            }
            if (fieldNumber != 31)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                flag = source.ReadBoolean();
                instance.Bpduguard = flag;
                continue;
															
            }
            if (fieldNumber != 32)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                num = source.ReadInt32();
                instance.PortGroup = num;
                continue;
															
            }
            if (fieldNumber != 33)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                str = source.ReadString();
                if (str != null)
                {
                    instance.PortGroupMode = str;
                }
                continue;
															
            }
            if (fieldNumber != 34)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                num = source.ReadInt32();
                instance.Vlan = num;
                continue;
															
            }
            if (fieldNumber != 35)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                flag = source.ReadBoolean();
                instance.SwitchPortMonitor = flag;
                continue;
															
            }
            if (fieldNumber != 36)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                str = source.ReadString();
                if (str != null)
                {
                    instance.AccessGroupIn = str;
                }
                continue;
															
            }
            if (fieldNumber != 37)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                str = source.ReadString();
                if (str != null)
                {
                    instance.AccessGroupOut = str;
                }
                continue;
															
            }
            if (fieldNumber != 38)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                flag = source.ReadBoolean();
                instance.LinkConnected = flag;
                continue;
															
            }
            if (fieldNumber != 39)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                str = source.ReadString();
                if (str != null)
                {
                    instance.Duplex = str;
                }
                continue;
															
            }
            if (fieldNumber != 40)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                str = source.ReadString();
                if (str != null)
                {
                    instance.Speed = str;
                }
                continue;
															
            }
            if (fieldNumber != 41)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                flag = source.ReadBoolean();
                instance.CdpEnable = flag;
                continue;
															
            }
            if (fieldNumber != 42)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                str = source.ReadString();
                if (str != null)
                {
                    instance.ipNat = str;
                }
                continue;
															
            }
            string[] strArray;
	    string[] strArrayRes;
            List<string> list4;
            if (fieldNumber != 43)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                // Field 43 replaces what ospfv3 already holds, so nothing is kept in front of the
                // strings read.
                strArray = null;
		list4 = null;
		if (list4 == null)
		{
			list4 = new System.Collections.Generic.List<string>();
		}
		// The run collects consecutive field-43 strings into list4 first. The array is built from
		// that list only after the run has ended.
		fieldNumber = source.FieldNumber;
		do
		{
			list4.Add(source.ReadString());
		}
		while (source.TryReadFieldHeader(fieldNumber));
		string[] strArray2 = strArray;
		int num4;
		// strArray was set to null just above, so this test takes the 0 branch here and num4 is 0.
		if (strArray == null)
		{
			num4 = 0;
		}
		else
		{
			num4 = strArray2.Length;
		}
		// fieldNumber is reused here as the copy offset, the old array length. It is safe because
		// the loop reads a fresh header on the next pass.
		fieldNumber = num4;
		// A new array is always allocated, so the old array object is never modified in place.
		strArrayRes = new string[num4 + list4.Count];
		if (fieldNumber != 0)
		{
			strArray.CopyTo(strArrayRes, 0);
		}
		// With an offset of 0, the new strings start at index 0. For example, a run of "area0" and
		// "area1" gives a two-element array in that order. A second, separate run of field 43
		// takes the same path and replaces ospfv3 again.
		list4.CopyTo(strArrayRes, fieldNumber);
		strArray = strArrayRes;
                if (strArray != null)
                {
                    instance.ospfv3 = strArray;
                }
                continue;
															
            }
            if (fieldNumber != 44)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                str = source.ReadString();
                if (str != null)
                {
                    instance.eigrpv6 = str;
                }
                continue;
															
            }
            if (fieldNumber != 45)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                str = source.ReadString();
                if (str != null)
                {
                    instance.parentDeviceName = str;
                }
                continue;
															
            }
            if (fieldNumber != 46)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                // Only the stored values 1 to 4 map to a NetworkDeviceType. Any other value,
                // including 0, makes ThrowEnumException abort the read.
                num = source.ReadInt32();
                if (num == 1)
                {
                    networkDeviceType = NetworkDeviceType.Router;
                }
                else if (num == 2)
                {
                    networkDeviceType = NetworkDeviceType.Switch;
                }
                else if (num == 3)
                {
                    networkDeviceType = NetworkDeviceType.PC;
                }
                else if (num == 4)
                {
                    networkDeviceType = NetworkDeviceType.Unknown;
                }
                else
                {
                    source.ThrowEnumException(typeof(NetworkDeviceType), num);
                }
                // The mapping is explicit, so a stored 3 becomes PC whatever numeric value PC has
                // in the enum itself. networkDeviceType is declared outside the loop, and each
                // matched field-46 value overwrites it before it is stored.
                instance.parentDeviceType = networkDeviceType;
                continue;
															
            }
            if (fieldNumber != 47)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                str = source.ReadString();
                if (str != null)
                {
                    instance.FrIntfType = str;
                }
                continue;
															
            }
            List<StringArray> list5;
            SubItemToken token;
            if (fieldNumber != 48)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                // A separate run of field 48 replaces FrRoute with a fresh list.
                list5 = null;
                if (list5 == null)
                {
                    list5 = new System.Collections.Generic.List<StringArray>();
                }
                fieldNumber = source.FieldNumber;
                do
                {
                    List<StringArray> list7 = list5;
                    // Each StringArray entry is its own length-delimited sub-record and must be
                    // bounded by StartSubItem and EndSubItem.
                    token = ProtoReader.StartSubItem(source);
                    // The StringArray reader is given null each time, so an entry never starts
                    // from the previous entry's object.
                    StringArray item = Read((StringArray) null, source);
                    ProtoReader.EndSubItem(token, source);
                    list7.Add(item);
                }
                while (source.TryReadFieldHeader(fieldNumber));
                if (list5 != null)
                {
                    // The list always holds at least one entry here, because the do loop reads
                    // once before checking for another field-48 header.
                    instance.FrRoute = list5;
                }
                continue;
															
            }
            if (fieldNumber != 49)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                num = source.ReadInt32();
                instance.intDlci = num;
                continue;
															
            }
            if (fieldNumber != 50)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                str = source.ReadString();
                if (str != null)
                {
                    instance.SwitchportMode = str;
                }
                continue;
															
            }
            if (fieldNumber != 51)
            {
							
            } else {
                if (instance == null)
                {
                    ThrowCannotCreateInstance(typeof(Interface));
                    ((Interface) null).OnDeserializing();
                    instance = null;
                }
                str = source.ReadString();
                if (str != null)
                {
                    instance.Description = str;
                }
                continue;
															
            }
            if (fieldNumber != 600)
            {
							
            } else {
                // Fields 600 to 604 carry the subtype's own record. If the base fields were
                // already read into a plain Interface, a new Ethernet is created and Merge copies
                // those base values into it. The later cast then succeeds, and nothing read so far
                // is lost.
                if ((instance != null) && !(instance is Ethernet))
                {
                    Ethernet target = new Ethernet();
                    // NoteObject registers the new object with the reader before it is filled, so
                    // later references in the stream resolve to this same object.
                    ProtoReader.NoteObject(target, source);
                    target.OnDeserializing();
                    instance = (Interface) ProtoReader.Merge(source, instance, target);
                }
                // When instance is null, this cast passes null on, and the Ethernet reader is
                // expected to create the object itself.
                Ethernet ethernet1 = (Ethernet) instance;
                // The subtype record is length-delimited. StartSubItem and EndSubItem bound the
                // nested read so that it stops at the end of that record and not at the end of the
                // outer one.
                token = ProtoReader.StartSubItem(source);
                Ethernet ethernet2 = Read(ethernet1, source);
                ProtoReader.EndSubItem(token, source);
                // Base fields that come after the subtype record are stored on this returned
                // object. They therefore land on the subtype instance, not on the plain Interface
                // that Merge copied from.
                instance = ethernet2;
                continue;
															
            }
            // Field 601 is the PortChannel record, handled the same way as Ethernet above.
            if (fieldNumber != 601)
            {
							
            } else {
                if ((instance != null) && !(instance is PortChannel))
                {
                    PortChannel target = new PortChannel();
                    ProtoReader.NoteObject(target, source);
                    target.OnDeserializing();
                    instance = (Interface) ProtoReader.Merge(source, instance, target);
                }
                PortChannel channel1 = (PortChannel) instance;
                token = ProtoReader.StartSubItem(source);
                // Read(PortChannel), shown below, fills channel1 when it is not null. It creates a
                // new PortChannel only when it is null.
                PortChannel channel2 = Read(channel1, source);
                ProtoReader.EndSubItem(token, source);
                instance = channel2;
                continue;
															
            }
            // Field 602 is the Serial record.
            if (fieldNumber != 602)
            {
							
            } else {
                if ((instance != null) && !(instance is Serial))
                {
                    Serial target = new Serial();
                    ProtoReader.NoteObject(target, source);
                    target.OnDeserializing();
                    instance = (Interface) ProtoReader.Merge(source, instance, target);
                }
                Serial serial1 = (Serial) instance;
                token = ProtoReader.StartSubItem(source);
                // The Serial reader works the same way: it fills serial1, or creates and registers
                // a fresh Serial if serial1 is null.
                Serial serial2 = Read(serial1, source);
                ProtoReader.EndSubItem(token, source);
                instance = serial2;
                continue;
															
            }
            // Field 603 is the Tunnel record.
            if (fieldNumber != 603)
            {
							
            } else {
                if ((instance != null) && !(instance is Tunnel))
                {
                    Tunnel target = new Tunnel();
                    ProtoReader.NoteObject(target, source);
                    target.OnDeserializing();
                    instance = (Interface) ProtoReader.Merge(source, instance, target);
                }
                Tunnel tunnel1 = (Tunnel) instance;
                token = ProtoReader.StartSubItem(source);
                // Read(Tunnel) runs OnDeserializing only on objects it creates itself. The
                // callback is therefore not run a second time on a Tunnel made above or passed in
                // by the caller.
                Tunnel tunnel2 = Read(tunnel1, source);
                ProtoReader.EndSubItem(token, source);
                instance = tunnel2;
                continue;
															
            }
            // Field 604 is the Vlan record.
            if (fieldNumber != 604)
            {
							
            } else {
                // A Vlan interface is upgraded the same way. On the stream it appears as base
                // fields plus a field-604 subrecord.
                if ((instance != null) && !(instance is Vlan))
                {
                    Vlan target = new Vlan();
                    ProtoReader.NoteObject(target, source);
                    target.OnDeserializing();
                    instance = (Interface) ProtoReader.Merge(source, instance, target);
                }
                Vlan vlan = (Vlan) instance;
                token = ProtoReader.StartSubItem(source);
                Vlan vlan2 = Read(vlan, source);
                ProtoReader.EndSubItem(token, source);
                instance = vlan2;
                continue;
															

            }
            // An unknown field is an error only while instance is still null. Otherwise it is
            // skipped below.
            if (instance == null)
            {
                ThrowCannotCreateInstance(typeof(Interface));
                ((Interface) null).OnDeserializing();
                instance = null;
            }
            // Field numbers with no branch above are skipped, not rejected. Older readers can
            // therefore load records that carry newer fields.
            source.SkipField();
        }
        // With a non-null instance, an empty record returns that same object. Only its two
        // callbacks have run, and no field is changed.
        if (instance == null)
        {
            ThrowCannotCreateInstance(typeof(Interface));
            ((Interface) null).OnDeserializing();
            instance = null;
        }
        // OnDeserialized runs once, after all fields and any subtype record have been read, and on
        // the final instance, which may be a subtype.
        instance.OnDeserialized();
        return instance;
    }

    /// <summary>
    /// Writes only the Tunnel-specific fields. The base Interface fields are expected to be written
    /// by the caller around this nested record.
    /// </summary>
    private static void Write(Tunnel instance, global::ProtoBuf.ProtoWriter dest)
    {
        // instance must not be null, because GetType is called on it directly and a null reference
        // throws NullReferenceException.
        Type type = instance.GetType();
        // Only the exact type Tunnel is accepted. A class derived from Tunnel would lose its own
        // fields here, so it is rejected instead.
        if (type != typeof(Tunnel))
        {
            ThrowUnexpectedSubtype(typeof(Tunnel), type);
        }
        // Tunnel uses field numbers 1, 3, 4 and 5, with no field 2. Read(Tunnel) below tests
        // exactly those numbers, so the two must change together.
        long index = instance.Index;
        // Index is always written, even when it is 0. Because of that, a read restores 0 rather
        // than keeping an earlier value.
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt64(index, dest);
        IPAddress sourceIp = instance.SourceIp;
        // Null addresses are left out entirely. On read, a missing field leaves the property
        // untouched, so null round-trips as "not set".
        if (sourceIp != null)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
            ProtoWriter.WriteString(sourceIp.ToString(), dest);
        }
        IPAddress destinationIp = instance.DestinationIp;
        if (destinationIp != null)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
            ProtoWriter.WriteString(destinationIp.ToString(), dest);
        }
        string tunnelMode = instance.TunnelMode;
        // A null TunnelMode is omitted, and the reader then leaves TunnelMode at its current
        // value.
        if (tunnelMode != null)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
            ProtoWriter.WriteString(tunnelMode, dest);
        }
    }

    /// <summary>
    /// Reads the Tunnel-specific record. The object is created only when the first field arrives,
    /// or at the end if none did. An empty record still yields a fresh Tunnel and never null.
    /// </summary>
    private static Tunnel Read(Tunnel instance, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            long num2;
            if (fieldNumber != 1)
            {
							
            } else {
                // The object is created on the first field seen, and NoteObject registers it
                // before OnDeserializing runs, the same order the Interface reader uses before
                // Merge. A caller-supplied instance is filled as it is. This reader never calls
                // OnDeserialized.
                if (instance == null)
                {
                    Tunnel target = new Tunnel();
                    ProtoReader.NoteObject(target, source);
                    target.OnDeserializing();
                    instance = target;
                }
                // Index is read as 64-bit to match Write, which stores it with WriteInt64.
                num2 = source.ReadInt64();
                instance.Index = num2;
                continue;
															
            }
            IPAddress address;
            if (fieldNumber != 3)
            {
							
            } else {
                if (instance == null)
                {
                    Tunnel target = new Tunnel();
                    ProtoReader.NoteObject(target, source);
                    target.OnDeserializing();
                    instance = target;
                }
                // If the address text is malformed, IPAddress.Parse throws, ending the nested read
                // and with it the outer Interface read.
                address = IPAddress.Parse(source.ReadString());
                if (address != null)
                {
                    instance.SourceIp = address;
                }
                continue;
															
            }
            if (fieldNumber != 4)
            {
							
            } else {
                if (instance == null)
                {
                    Tunnel target = new Tunnel();
                    ProtoReader.NoteObject(target, source);
                    target.OnDeserializing();
                    instance = target;
                }
                address = IPAddress.Parse(source.ReadString());
                if (address != null)
                {
                    instance.DestinationIp = address;
                }
                continue;
															
            }
            if (fieldNumber != 5)
            {
							
            } else {
                if (instance == null)
                {
                    Tunnel target = new Tunnel();
                    ProtoReader.NoteObject(target, source);
                    target.OnDeserializing();
                    instance = target;
                }
                // A repeated field 5 overwrites TunnelMode, so the last value in the record is
                // kept.
                string str = source.ReadString();
                if (str != null)
                {
                    instance.TunnelMode = str;
                }
                continue;
															
            }
            // Even a field that is about to be skipped creates the Tunnel, so a record holding
            // only unknown fields still yields an object.
            if (instance == null)
            {
                Tunnel target = new Tunnel();
                ProtoReader.NoteObject(target, source);
                target.OnDeserializing();
                instance = target;
            }
            // Unknown Tunnel fields are skipped, keeping older readers compatible with extra
            // fields.
            source.SkipField();
        }
        // This path runs for an empty nested record, so the caller always gets an object to merge
        // into.
        if (instance == null)
        {
            Tunnel target = new Tunnel();
            ProtoReader.NoteObject(target, source);
            target.OnDeserializing();
            instance = target;
        }
        return instance;
    }

    /// <summary>
    /// Writes only the Serial-specific fields and rejects any type derived from Serial.
    /// </summary>
    private static void Write(Serial instance, global::ProtoBuf.ProtoWriter dest)
    {
        // As with Tunnel, a null instance fails at GetType, and a subclass of Serial goes to
        // ThrowUnexpectedSubtype instead of being written.
        Type type = instance.GetType();
        if (type != typeof(Serial))
        {
            ThrowUnexpectedSubtype(typeof(Serial), type);
        }
        // A null pppAuth is omitted, while ClockRate and Bandwidth are always written, including
        // when they are 0.
        string pppAuth = instance.pppAuth;
        if (pppAuth != null)
        {
            // Field numbers 1, 2 and 3 and their wire types must match the branches in
            // Read(Serial) below.
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString(pppAuth, dest);
        }
        // ClockRate and Bandwidth are written as varints by WriteInt32. A negative value is
        // sign-extended to 64 bits and takes ten bytes, and ReadInt32 in the reader recovers it.
        int clockRate = instance.ClockRate;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteInt32(clockRate, dest);
        int bandwidth = instance.Bandwidth;
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
        ProtoWriter.WriteInt32(bandwidth, dest);
    }

    /// <summary>
    /// Reads the Serial record. It creates the object lazily, the same way the Tunnel reader does,
    /// and skips unknown fields.
    /// </summary>
    private static Serial Read(Serial instance, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            string str;
            if (fieldNumber != 1)
            {
							
            } else {
                // Like the Tunnel reader, this branch builds and registers a Serial on the first
                // field only when no instance was passed. It runs OnDeserializing only on that new
                // object.
                if (instance == null)
                {
                    Serial target = new Serial();
                    ProtoReader.NoteObject(target, source);
                    target.OnDeserializing();
                    instance = target;
                }
                str = source.ReadString();
                if (str != null)
                {
                    instance.pppAuth = str;
                }
                continue;
															
            }
            int num;
            if (fieldNumber != 2)
            {
							
            } else {
                if (instance == null)
                {
                    Serial target = new Serial();
                    ProtoReader.NoteObject(target, source);
                    target.OnDeserializing();
                    instance = target;
                }
                // A repeated field 2 overwrites ClockRate, so the last value read wins.
                num = source.ReadInt32();
                instance.ClockRate = num;
                continue;
															
            }
            if (fieldNumber != 3)
            {
							
            } else {
                if (instance == null)
                {
                    Serial target = new Serial();
                    ProtoReader.NoteObject(target, source);
                    target.OnDeserializing();
                    instance = target;
                }
                num = source.ReadInt32();
                instance.Bandwidth = num;
                continue;
															
            }
            // Unknown fields still force the Serial to be created, so a record with only unknown
            // fields returns a new object.
            if (instance == null)
            {
                Serial target = new Serial();
                ProtoReader.NoteObject(target, source);
                target.OnDeserializing();
                instance = target;
            }
            source.SkipField();
        }
        // An empty Serial record still produces a new Serial object.
        if (instance == null)
        {
            Serial target = new Serial();
            ProtoReader.NoteObject(target, source);
            target.OnDeserializing();
            instance = target;
        }
        return instance;
    }

    /// <summary>
    /// Writes the PortChannel fields. Both are always written, so a read restores Index 0 and
    /// exists false exactly.
    /// </summary>
    private static void Write(PortChannel instance, global::ProtoBuf.ProtoWriter dest)
    {
        // A null instance fails at GetType, and any subclass of PortChannel goes to
        // ThrowUnexpectedSubtype.
        Type type = instance.GetType();
        if (type != typeof(PortChannel))
        {
            ThrowUnexpectedSubtype(typeof(PortChannel), type);
        }
        // PortChannel Index is 32-bit, unlike the 64-bit Tunnel Index, so the two must not share a
        // reader.
        int index = instance.Index;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32(index, dest);
        bool exists = instance.exists;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        // WriteBoolean emits exists as the varint 0 or 1 under field 2, matching the ReadBoolean
        // branch in the reader.
        ProtoWriter.WriteBoolean(exists, dest);
    }

    /// <summary>
    /// Reads the PortChannel record with the same lazy creation, and returns a new object when the
    /// record is empty.
    /// </summary>
    private static PortChannel Read(PortChannel instance, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            if (fieldNumber != 1)
            {
							
            } else {
                if (instance == null)
                {
                    PortChannel target = new PortChannel();
                    ProtoReader.NoteObject(target, source);
                    target.OnDeserializing();
                    instance = target;
                }
                // Index is read as a 32-bit value to match WriteInt32 in Write(PortChannel). This
                // is unlike the 64-bit read used for the Tunnel Index.
                int num2 = source.ReadInt32();
                instance.Index = num2;
                continue;
															
            }
            if (fieldNumber != 2)
            {
							
            } else {
                if (instance == null)
                {
                    PortChannel target = new PortChannel();
                    ProtoReader.NoteObject(target, source);
                    target.OnDeserializing();
                    instance = target;
                }
                bool flag = source.ReadBoolean();
                instance.exists = flag;
                continue;
															
            }
            // An unknown field also triggers creation, so an object is returned even when only
            // skipped fields were present.
            if (instance == null)
            {
                PortChannel target = new PortChannel();
                ProtoReader.NoteObject(target, source);
                target.OnDeserializing();
                instance = target;
            }
            // Fields other than 1 and 2 are skipped.
            source.SkipField();
        }
        // An empty PortChannel record returns a new object whose Index and exists hold whatever
        // the constructor and OnDeserializing set.
        if (instance == null)
        {
            PortChannel target = new PortChannel();
            ProtoReader.NoteObject(target, source);
            target.OnDeserializing();
            instance = target;
        }
        return instance;
    }
}
