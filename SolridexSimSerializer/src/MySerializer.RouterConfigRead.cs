/*
 * Reads a RouterConfig from a protobuf-net ProtoReader by looping over field headers and sending
 * each field number to the member it fills. The caller may pass an existing object to merge into,
 * or null. In that case the object is created on the first field and registered with NoteObject
 * before any value is stored on it. Scalars, strings, TimeSpan and DateTime values are read
 * directly. Nested messages are framed with StartSubItem/EndSubItem and handed to the other
 * MySerializer.Read overloads, and runs of a repeated field are gathered into fresh lists. Field
 * 513 turns the object into a PC, carrying over whatever was already read, and the method never
 * returns null.
 */
using System;
using System.Collections.Generic;
using System.Net;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class MySerializer : TypeModel {
/// <summary>
/// Merges into config when it is non-null; otherwise the result is a newly created object. Callers
/// must use the returned reference, because field 513 can swap the instance for a PC, leaving the
/// object they passed in no longer the one being filled.
/// </summary>
private static RouterConfig Read(RouterConfig config, global::ProtoBuf.ProtoReader reader)
		{
			// Declared outside the loop and starting at the enum's default; only field 59 writes
			// it, after mapping the wire number.
			RouterConfig.NetworkDeviceType deviceType = default(RouterConfig.NetworkDeviceType);
			int field;
			// ReadFieldHeader returns zero at the end of the current message or sub-item, which
			// ends the loop. Each pass consumes one field's value, or one unbroken run of a
			// repeated field, before the next header is asked for.
			while ((field = reader.ReadFieldHeader()) > 0)
			{
				// Scratch holder reused by every boolean field; it carries no meaning from one
				// field to the next.
				bool flag = false;
				if (field == 1)
				{
					// The same lazy creation opens every branch so the object exists before a
					// member is set. NoteObject registers the new instance with the reader so
					// reference-tracked data later in the stream can point back to it.
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					// A repeated occurrence of field 1 simply overwrites the earlier value; the
					// last one in the stream wins.
					flag = reader.ReadBoolean();
					config._runningConfigMayHaveChanged = flag;
				}
				else if (field == 2)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					// ReadString reads a length-prefixed UTF-8 value.
					string str = reader.ReadString();
					// A null result leaves the current value in place, so merging into an existing
					// config keeps its earlier text; every string field below follows this same
					// rule.
					if (str != null)
					{
						config._simulatorVersion = str;
					}
				}
				else if (field == 3)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					string str1 = reader.ReadString();
					if (str1 != null)
					{
						config._DeviceName = str1;
					}
				}
				else if (field == 4)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					string str2 = reader.ReadString();
					if (str2 != null)
					{
						config._Motd = str2;
					}
				}
				else if (field == 5)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					string str3 = reader.ReadString();
					if (str3 != null)
					{
						config._LoginBanner = str3;
					}
				}
				else if (field == 6)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					string str11 = reader.ReadString();
					if (str11 != null)
					{
						config._Switchname = str11;
					}
				}
				else if (field == 7)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					// A new list is built for each run. The do-while reads the item for the header
					// already consumed, then TryReadFieldHeader consumes the next header only if
					// it carries the same field number. Example: headers 7, 7, 7, 8 give three
					// UserPass items and leave 8 for the outer loop.
					List<UserPass> userPasses = new List<UserPass>();
					// FieldNumber still holds the number of the header just read, captured so the
					// run continues only on matching headers.
					int fieldNumber = reader.FieldNumber;
					do
					{
						// StartSubItem reads the item's length prefix and limits the reader to it;
						// EndSubItem with the same token restores the outer limit. The two must
						// stay paired in this order or the outer loop reads from the wrong
						// position.
						SubItemToken subItemToken = ProtoReader.StartSubItem(reader);
						// Passing null asks the UserPass reader for a new item each time, so items
						// never merge into one another.
						UserPass userPass = MySerializer.Read((UserPass)null, reader);
						ProtoReader.EndSubItem(subItemToken, reader);
						userPasses.Add(userPass);
					}
					while (reader.TryReadFieldHeader(fieldNumber));
					// The list replaces _Users outright rather than appending, so if field 7 shows
					// up again after some other field, only the items of that last run remain.
					// Every list field below behaves the same way.
					config._Users = userPasses;
				}
				else if (field == 8)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					string str4 = reader.ReadString();
					if (str4 != null)
					{
						config._EnableSecret = str4;
					}
				}
				else if (field == 9)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					string str5 = reader.ReadString();
					if (str5 != null)
					{
						config._EnablePassword = str5;
					}
				}
				else if (field == 10)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					flag = reader.ReadBoolean();
					// Booleans arrive as varints, and ReadBoolean turns any non-zero value into
					// true.
					config._SecurePass = flag;
				}
				else if (field == 11)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					string str6 = reader.ReadString();
					if (str6 != null)
					{
						config._SnmpR = str6;
					}
				}
				else if (field == 12)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					string str7 = reader.ReadString();
					if (str7 != null)
					{
						config._SnmpRW = str7;
					}
				}
				else if (field == 13)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					flag = reader.ReadBoolean();
					config._Vrf = flag;
				}
				else if (field == 14)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					// IPAddress.Parse throws ArgumentNullException for null and FormatException
					// for text that is neither an IPv4 nor an IPv6 address. A malformed gateway
					// therefore aborts the whole read instead of being skipped.
					IPAddress defaultGateway = IPAddress.Parse(reader.ReadString());
					if (defaultGateway != null)
					{
						config._DefaultGateway = defaultGateway;
					}
				}
				else if (field == 15)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					// Parsed exactly like the default gateway, with the same exception on bad
					// text.
					IPAddress defaultNetwork = IPAddress.Parse(reader.ReadString());
					if (defaultNetwork != null)
					{
						config._DefaultNetwork = defaultNetwork;
					}
				}
				else if (field == 16)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					flag = reader.ReadBoolean();
					config._Telnet = flag;
				}
				else if (field == 17)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					flag = reader.ReadBoolean();
					config._Ssh = flag;
				}
				else if (field == 18)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					flag = reader.ReadBoolean();
					config._SshDsa = flag;
				}
				else if (field == 19)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					flag = reader.ReadBoolean();
					config._SshRsa = flag;
				}
				else if (field == 20)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					int num4 = reader.ReadInt32();
					// Stored as read, with no range check on the bit count at this point.
					config._SshRsaBits = num4;
				}
				else if (field == 21)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					string str8 = reader.ReadString();
					if (str8 != null)
					{
						config._Copp = str8;
					}
				}
				else if (field == 22)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					// Same parsing rules as the other address fields; an empty or malformed value
					// throws instead of leaving _NtpIp unchanged.
					IPAddress ntpIp = IPAddress.Parse(reader.ReadString());
					if (ntpIp != null)
					{
						config._NtpIp = ntpIp;
					}
				}
				else if (field == 23)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					flag = reader.ReadBoolean();
					config._FCSwitch = flag;
				}
				else if (field == 24)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					int num5 = reader.ReadInt32();
					// A plain 32-bit integer with no validation, like the other numeric fields.
					config._FCTrunk = num5;
				}
				else if (field == 25)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					flag = reader.ReadBoolean();
					config._ZonePolicy = flag;
				}
				else if (field == 26)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					flag = reader.ReadBoolean();
					config._FullZone = flag;
				}
				else if (field == 27)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					// BclHelpers.ReadTimeSpan decodes protobuf-net's own TimeSpan encoding, so the
					// writer must have used the matching BclHelpers format.
					TimeSpan timeSpan = BclHelpers.ReadTimeSpan(reader);
					config._timeOffset = timeSpan;
				}
				else if (field == 28)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					// Decoded with protobuf-net's DateTime encoding, the counterpart of the
					// BclHelpers writer.
					DateTime dateTime = BclHelpers.ReadDateTime(reader);
					config._saveTime = dateTime;
				}
				else if (field == 29)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					// Fields 29, 30, 31, 46 and 53 all hold StringArray lists and share this
					// run-reading pattern. Each one fills a different member, so their numbers
					// must stay distinct.
					List<ClassExtensions.StringArray> stringArrays = new List<ClassExtensions.StringArray>();
					int fieldNumber1 = reader.FieldNumber;
					do
					{
						SubItemToken subItemToken1 = ProtoReader.StartSubItem(reader);
						ClassExtensions.StringArray stringArray = MySerializer.Read((ClassExtensions.StringArray)null, reader);
						ProtoReader.EndSubItem(subItemToken1, reader);
						stringArrays.Add(stringArray);
					}
					while (reader.TryReadFieldHeader(fieldNumber1));
					config._Routes = stringArrays;
				}
				else if (field == 30)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					List<ClassExtensions.StringArray> stringArrays1 = new List<ClassExtensions.StringArray>();
					int fieldNumber2 = reader.FieldNumber;
					do
					{
						SubItemToken subItemToken2 = ProtoReader.StartSubItem(reader);
						ClassExtensions.StringArray stringArray1 = MySerializer.Read((ClassExtensions.StringArray)null, reader);
						ProtoReader.EndSubItem(subItemToken2, reader);
						stringArrays1.Add(stringArray1);
					}
					while (reader.TryReadFieldHeader(fieldNumber2));
					config._Routes6 = stringArrays1;
				}
				else if (field == 31)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					List<ClassExtensions.StringArray> stringArrays2 = new List<ClassExtensions.StringArray>();
					int fieldNumber3 = reader.FieldNumber;
					do
					{
						SubItemToken subItemToken3 = ProtoReader.StartSubItem(reader);
						ClassExtensions.StringArray stringArray2 = MySerializer.Read((ClassExtensions.StringArray)null, reader);
						ProtoReader.EndSubItem(subItemToken3, reader);
						stringArrays2.Add(stringArray2);
					}
					while (reader.TryReadFieldHeader(fieldNumber3));
					config._Alias = stringArrays2;
				}
				else if (field == 32)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					List<Ethernet> ethernets = new List<Ethernet>();
					int fieldNumber4 = reader.FieldNumber;
					do
					{
						SubItemToken subItemToken4 = ProtoReader.StartSubItem(reader);
						// Interfaces go through the shared Interface reader, which returns the
						// base type. The cast to Ethernet throws InvalidCastException if the
						// stream holds another Interface subtype at this position.
						Ethernet ethernetItem = (Ethernet)MySerializer.Read((Interface)null, reader);
						ProtoReader.EndSubItem(subItemToken4, reader);
						ethernets.Add(ethernetItem);
					}
					while (reader.TryReadFieldHeader(fieldNumber4));
					config._E = ethernets;
				}
				else if (field == 33)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					List<Ethernet> ethernets1 = new List<Ethernet>();
					int fieldNumber5 = reader.FieldNumber;
					do
					{
						SubItemToken subItemToken5 = ProtoReader.StartSubItem(reader);
						// Same pattern as field 32, filling a separate Ethernet list.
						Ethernet ethernetItem1 = (Ethernet)MySerializer.Read((Interface)null, reader);
						ProtoReader.EndSubItem(subItemToken5, reader);
						ethernets1.Add(ethernetItem1);
					}
					while (reader.TryReadFieldHeader(fieldNumber5));
					config._SubE = ethernets1;
				}
				else if (field == 34)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					List<Ethernet> ethernets2 = new List<Ethernet>();
					int fieldNumber6 = reader.FieldNumber;
					do
					{
						SubItemToken subItemToken6 = ProtoReader.StartSubItem(reader);
						// A third Ethernet list, read and cast the same way.
						Ethernet ethernetItem2 = (Ethernet)MySerializer.Read((Interface)null, reader);
						ProtoReader.EndSubItem(subItemToken6, reader);
						ethernets2.Add(ethernetItem2);
					}
					while (reader.TryReadFieldHeader(fieldNumber6));
					config._GE = ethernets2;
				}
				else if (field == 35)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					List<Serial> serials = new List<Serial>();
					int fieldNumber7 = reader.FieldNumber;
					do
					{
						SubItemToken subItemToken7 = ProtoReader.StartSubItem(reader);
						// Also read through the Interface reader and cast, here to Serial, with
						// the same cast failure if the subtype differs.
						Serial serial = (Serial)MySerializer.Read((Interface)null, reader);
						ProtoReader.EndSubItem(subItemToken7, reader);
						serials.Add(serial);
					}
					while (reader.TryReadFieldHeader(fieldNumber7));
					config._SerialInterfaces = serials;
				}
				else if (field == 36)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					List<Serial> serials1 = new List<Serial>();
					int fieldNumber8 = reader.FieldNumber;
					do
					{
						SubItemToken subItemToken8 = ProtoReader.StartSubItem(reader);
						Serial serial1 = (Serial)MySerializer.Read((Interface)null, reader);
						ProtoReader.EndSubItem(subItemToken8, reader);
						serials1.Add(serial1);
					}
					while (reader.TryReadFieldHeader(fieldNumber8));
					config._SubS = serials1;
				}
				else if (field == 37)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					List<Line> lines = new List<Line>();
					int fieldNumber9 = reader.FieldNumber;
					do
					{
						SubItemToken subItemToken9 = ProtoReader.StartSubItem(reader);
						// Lines have their own reader, so no cast is needed.
						Line line = MySerializer.Read((Line)null, reader);
						ProtoReader.EndSubItem(subItemToken9, reader);
						lines.Add(line);
					}
					while (reader.TryReadFieldHeader(fieldNumber9));
					config._Lines = lines;
				}
				else if (field == 38)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					List<Router> routers = new List<Router>();
					int fieldNumber10 = reader.FieldNumber;
					do
					{
						SubItemToken subItemToken10 = ProtoReader.StartSubItem(reader);
						// Each routing entry is a separate sub-message read into a new Router.
						Router router = MySerializer.Read((Router)null, reader);
						ProtoReader.EndSubItem(subItemToken10, reader);
						routers.Add(router);
					}
					while (reader.TryReadFieldHeader(fieldNumber10));
					config._RoutingProtocols = routers;
				}
				else if (field == 39)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					List<Vlan> vlans = new List<Vlan>();
					int fieldNumber11 = reader.FieldNumber;
					do
					{
						SubItemToken subItemToken11 = ProtoReader.StartSubItem(reader);
						// Vlans are read as Interface and cast, like the Ethernet and Serial
						// lists.
						Vlan vlan = (Vlan)MySerializer.Read((Interface)null, reader);
						ProtoReader.EndSubItem(subItemToken11, reader);
						vlans.Add(vlan);
					}
					while (reader.TryReadFieldHeader(fieldNumber11));
					config._Vlans = vlans;
				}
				else if (field == 40)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					List<AccessList> accessLists = new List<AccessList>();
					int fieldNumber12 = reader.FieldNumber;
					do
					{
						SubItemToken subItemToken12 = ProtoReader.StartSubItem(reader);
						// Each access list is read into a new AccessList instance.
						AccessList accessList = MySerializer.Read((AccessList)null, reader);
						ProtoReader.EndSubItem(subItemToken12, reader);
						accessLists.Add(accessList);
					}
					while (reader.TryReadFieldHeader(fieldNumber12));
					config._Acls = accessLists;
				}
				else if (field == 41)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					flag = reader.ReadBoolean();
					config._Blinking = flag;
				}
				else if (field == 42)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					int num6 = reader.ReadInt32();
					// Fields 42 and 43 are separate integers, stored without any relation enforced
					// between them.
					config._CdpTimer = num6;
				}
				else if (field == 43)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					int num7 = reader.ReadInt32();
					config._CdpHoldtime = num7;
				}
				else if (field == 44)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					flag = reader.ReadBoolean();
					config._CdpV2ad = flag;
				}
				else if (field == 45)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					// Unlike the list fields, the existing _Mgmt0 is passed as the target. This
					// lets the sub-message fill the object already present instead of always
					// starting fresh.
					Ethernet mgmt0 = config._Mgmt0;
					SubItemToken subItemToken13 = ProtoReader.StartSubItem(reader);
					// The cast to Ethernet throws if the Interface reader produces another
					// subtype.
					Ethernet ethernet = (Ethernet)MySerializer.Read((Interface)mgmt0, reader);
					ProtoReader.EndSubItem(subItemToken13, reader);
					Ethernet ethernet1 = ethernet;
					// The null check keeps the previous _Mgmt0 if nothing was produced.
					if (ethernet1 != null)
					{
						config._Mgmt0 = ethernet1;
					}
				}
				else if (field == 46)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					List<ClassExtensions.StringArray> stringArrays3 = new List<ClassExtensions.StringArray>();
					int fieldNumber13 = reader.FieldNumber;
					do
					{
						SubItemToken subItemToken14 = ProtoReader.StartSubItem(reader);
						ClassExtensions.StringArray stringArray3 = MySerializer.Read((ClassExtensions.StringArray)null, reader);
						ProtoReader.EndSubItem(subItemToken14, reader);
						stringArrays3.Add(stringArray3);
					}
					while (reader.TryReadFieldHeader(fieldNumber13));
					config._Hostnames = stringArrays3;
				}
				else if (field == 47)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					List<User> users = new List<User>();
					int fieldNumber14 = reader.FieldNumber;
					do
					{
						SubItemToken subItemToken15 = ProtoReader.StartSubItem(reader);
						// Connected users are read with the User reader, which is separate from
						// the UserPass reader used for field 7.
						User user = MySerializer.Read((User)null, reader);
						ProtoReader.EndSubItem(subItemToken15, reader);
						users.Add(user);
					}
					while (reader.TryReadFieldHeader(fieldNumber14));
					config._ConnectedUsers = users;
				}
				else if (field == 48)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					int num8 = reader.ReadInt32();
					// This writes lastVty directly, not an underscore-prefixed member.
					config.lastVty = num8;
				}
				else if (field == 49)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					flag = reader.ReadBoolean();
					config._DomainLookup = flag;
				}
				else if (field == 50)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					string str9 = reader.ReadString();
					if (str9 != null)
					{
						config._uniquIdentifier = str9;
					}
				}
				else if (field == 51)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					flag = reader.ReadBoolean();
					config._Routing = flag;
				}
				else if (field == 52)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					List<Nat> nats = new List<Nat>();
					int fieldNumber15 = reader.FieldNumber;
					do
					{
						SubItemToken subItemToken16 = ProtoReader.StartSubItem(reader);
						// Each NAT entry is a nested message read into a new Nat.
						Nat nat = MySerializer.Read((Nat)null, reader);
						ProtoReader.EndSubItem(subItemToken16, reader);
						nats.Add(nat);
					}
					while (reader.TryReadFieldHeader(fieldNumber15));
					config._Nat = nats;
				}
				else if (field == 53)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					List<ClassExtensions.StringArray> stringArrays4 = new List<ClassExtensions.StringArray>();
					int fieldNumber16 = reader.FieldNumber;
					do
					{
						SubItemToken subItemToken17 = ProtoReader.StartSubItem(reader);
						ClassExtensions.StringArray stringArray4 = MySerializer.Read((ClassExtensions.StringArray)null, reader);
						ProtoReader.EndSubItem(subItemToken17, reader);
						stringArrays4.Add(stringArray4);
					}
					while (reader.TryReadFieldHeader(fieldNumber16));
					config._SourceLists = stringArrays4;
				}
				else if (field == 54)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					flag = reader.ReadBoolean();
					config._IPv6UnicastRouting = flag;
				}
				else if (field == 55)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					// Follows the same null rule as the other strings; no format check is made on
					// the text.
					string str10 = reader.ReadString();
					if (str10 != null)
					{
						config._Mac = str10;
					}
				}
				else if (field == 56)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					List<PortChannel> portChannels = new List<PortChannel>();
					int fieldNumber17 = reader.FieldNumber;
					do
					{
						SubItemToken subItemToken18 = ProtoReader.StartSubItem(reader);
						// Port channels are read as Interface and cast, so a mismatched subtype
						// throws here.
						PortChannel portChannel = (PortChannel)MySerializer.Read((Interface)null, reader);
						ProtoReader.EndSubItem(subItemToken18, reader);
						portChannels.Add(portChannel);
					}
					while (reader.TryReadFieldHeader(fieldNumber17));
					config._PortChannels = portChannels;
				}
				else if (field == 57)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					flag = reader.ReadBoolean();
					config._FrameRelaySwitching = flag;
				}
				else if (field == 58)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					List<Tunnel> tunnels = new List<Tunnel>();
					int fieldNumber18 = reader.FieldNumber;
					do
					{
						SubItemToken subItemToken19 = ProtoReader.StartSubItem(reader);
						// Tunnels use the same Interface reader with a cast to Tunnel.
						Tunnel tunnel = (Tunnel)MySerializer.Read((Interface)null, reader);
						ProtoReader.EndSubItem(subItemToken19, reader);
						tunnels.Add(tunnel);
					}
					while (reader.TryReadFieldHeader(fieldNumber18));
					config._Tunnels = tunnels;
				}
				else if (field == 59)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					int num9 = reader.ReadInt32();
					// The wire number is mapped explicitly: 1 to Router, 2 to Switch, 3 to PC, 4
					// to Unknown. For example, a stored 2 yields Switch. Any other value,
					// including 0, is passed with the enum type to ThrowEnumException.
					if (num9 == 1)
					{
						deviceType = RouterConfig.NetworkDeviceType.Router;
					}
					else if (num9 == 2)
					{
						deviceType = RouterConfig.NetworkDeviceType.Switch;
					}
					else if (num9 == 3)
					{
						deviceType = RouterConfig.NetworkDeviceType.PC;
					}
					else if (num9 == 4)
					{
						deviceType = RouterConfig.NetworkDeviceType.Unknown;
					}
					else
					{
						reader.ThrowEnumException(typeof(RouterConfig.NetworkDeviceType), num9);
					}
					// Setting the device type changes only this member; the object's runtime type
					// changes only through field 513.
					config._networkDeviceType = deviceType;
				}
				else if (field == 60)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					List<SimCommandObjectDerived> simCommandObjectDeriveds = new List<SimCommandObjectDerived>();
					int fieldNumber19 = reader.FieldNumber;
					do
					{
						SubItemToken subItemToken20 = ProtoReader.StartSubItem(reader);
						// Items come from the SimCommandObject reader and are cast to
						// SimCommandObjectDerived, so the stream must hold that subtype at this
						// position.
						SimCommandObjectDerived simCommandObjectDerived = (SimCommandObjectDerived)MySerializer.Read((SimCommandObject)null, reader);
						ProtoReader.EndSubItem(subItemToken20, reader);
						simCommandObjectDeriveds.Add(simCommandObjectDerived);
					}
					while (reader.TryReadFieldHeader(fieldNumber19));
					config._features = simCommandObjectDeriveds;
				}
				else if (field == 61)
				{
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					TimeSpan timeSpan1 = BclHelpers.ReadTimeSpan(reader);
					// Field 61 goes through the TimeOffset property instead of the _timeOffset
					// member used by field 27, so whatever the setter does runs here.
					config.TimeOffset = timeSpan1;
				}
				else if (field == 513)
				{
					// Field 513 carries the PC's own fields as a nested message. If a plain
					// RouterConfig already exists, a PC is created and registered, and
					// ProtoReader.Merge copies the values read so far into it, so base fields seen
					// before 513 are kept. A config that is already a PC is used as is.
					if (config != null && !(config is PC))
					{
						PC pc = new PC();
						ProtoReader.NoteObject(pc, reader);
						config = (RouterConfig)ProtoReader.Merge(reader, config, pc);
					}
					// When config is null this cast yields null and the PC reader gets no target;
					// otherwise it is the PC created above or the one passed in.
					PC existingPc = (PC)config;
					SubItemToken subItemToken21 = ProtoReader.StartSubItem(reader);
					PC readPc = MySerializer.Read(existingPc, reader);
					ProtoReader.EndSubItem(subItemToken21, reader);
					// From here on config is the PC, so any base fields after 513 are stored on
					// it.
					config = readPc;
				}
				else
				{
					// Unknown field numbers still force creation, so a message holding only
					// unknown fields returns an object. SkipField then discards the value
					// according to its wire type.
					if (config == null)
					{
						RouterConfig routerConfig = new RouterConfig();
						ProtoReader.NoteObject(routerConfig, reader);
						config = routerConfig;
					}
					reader.SkipField();
				}
			}
			// Handles an empty message where no header was read. The caller gets a
			// default-constructed RouterConfig registered with the reader, or their own object
			// back if one was passed in.
			if (config == null)
			{
				RouterConfig routerConfig = new RouterConfig();
				ProtoReader.NoteObject(routerConfig, reader);
				config = routerConfig;
			}
			return config;
		}

}
