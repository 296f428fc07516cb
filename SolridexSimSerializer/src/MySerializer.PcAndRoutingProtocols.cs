/*
 * Serializes a PC and a family of routing-protocol objects to protobuf wire format and reads them
 * back, using protobuf-net's ProtoWriter and ProtoReader. Each type has a Write overload that
 * emits its members as numbered fields and a Read overload that loops over field headers, assigns
 * the members that match and skips unknown ones. Write always emits booleans and integers but
 * leaves out null references. A Router's protocol subtype travels as a nested message in fields
 * 508 to 512, written before the base fields. Read(Router) creates the subtype instance and hands
 * it to that subtype's Read, which only fills an instance it is given. IP addresses travel as text
 * and are parsed back with IPAddress.Parse, while RouterConfig, StringArray and interface values
 * go to other Write and Read overloads inside StartSubItem/EndSubItem frames.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Net;

public sealed partial class MySerializer: ProtoBuf.Meta.TypeModel
{
	#region Nested serializer implementations

	#region PC
    /// <summary>
    /// Writes the PC's eight fields in field-number order. The exact-type check throws for any
    /// subclass of PC, because no subtype fields exist for it. A PC whose references are all null
    /// produces only field 4, the tftp flag.
    /// </summary>
    private static void Write(PC obj, global::ProtoBuf.ProtoWriter writer){if (obj.GetType()!=typeof(PC)){ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PC), obj.GetType());}
        System.Net.IPAddress __pcIP = obj.pcIP;
        if (__pcIP != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(__pcIP.ToString(), writer);
        }
        // pcIPv6 is a plain string, so it is written as given, with no address parsing or
        // formatting on either side.
        string __pcIPv6 = obj.pcIPv6;
        if (__pcIPv6 != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(__pcIPv6, writer);
        }
        System.Net.IPAddress __pcSub = obj.pcSub;
        if (__pcSub != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(__pcSub.ToString(), writer);
        }
        // The flag is written even when false, so every serialized PC carries field 4. Its header
        // byte is (4<<3)|0 = 32, followed by 0 or 1.
        bool __tftp = obj.tftp;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(__tftp, writer);
        // Repeated fields are unpacked: every file name gets its own field 5 header, so three
        // names emit three header/value pairs. An empty list emits nothing, so after a round trip
        // Read leaves flashTftpFiles as it was, just as for a null list.
        List<string> __flashTftpFiles = obj.flashTftpFiles;
        if (__flashTftpFiles != null)
        {
            { var files = __flashTftpFiles; foreach(string file in files) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(file, writer);
            }}
        }
        List<RouterConfig> __savedRunningConfigs = obj.savedRunningConfigs;
        if (__savedRunningConfigs != null)
        {
            { var configs = __savedRunningConfigs; foreach(RouterConfig config in configs) {
                // Each RouterConfig is framed as a length-delimited sub-message. StartSubItem
                // opens the frame, the RouterConfig overload of Write fills it, and EndSubItem
                // closes it using the token from the matching start.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken configToken = global::ProtoBuf.ProtoWriter.StartSubItem(config, writer);
                Write(config, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(configToken, writer);
            }}
        }
        Ethernet __e = obj._e;
        if (__e != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.SubItemToken ethernetToken = global::ProtoBuf.ProtoWriter.StartSubItem(__e, writer);
            // The cast to Interface selects the Interface overload of Write, so the Ethernet value
            // is serialized by that base-type writer inside the field 7 frame.
            Write((Interface)__e, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(ethernetToken, writer);
        }
        Serial __s = obj._s;
        if (__s != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.SubItemToken serialToken = global::ProtoBuf.ProtoWriter.StartSubItem(__s, writer);
            // The Serial goes through the same Interface writer, framed under field 8.
            Write((Interface)__s, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(serialToken, writer);
        }
    }
    /// <summary>
    /// Reads fields until ReadFieldHeader returns zero at the end of the current message or
    /// sub-message. obj may be null or an existing PC to merge into. A field present in the stream
    /// overwrites its member, and members whose fields are absent keep their current values.
    /// </summary>
    private static PC Read(PC obj, global::ProtoBuf.ProtoReader reader){int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (field == 1) {
                // The PC is created lazily when the first field arrives and is registered with the
                // reader through NoteObject. Every branch repeats this step, so whichever field
                // comes first creates it.
                if (((object) obj == null)) { PC created = new PC(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; } 
                // IPAddress.Parse throws a FormatException for text that is not a valid address,
                // which aborts the whole read.
                System.Net.IPAddress address = System.Net.IPAddress.Parse(reader.ReadString());
                if (address != null) {
                    obj.pcIP = address;
                }
                continue;
            }
            if (field == 2) {
                if (((object) obj == null)) { PC created = new PC(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; } 
                string text = reader.ReadString();
                if (text != null) {
                    obj.pcIPv6 = text;
                }
                continue;
            }
            if (field == 3) {
                if (((object) obj == null)) { PC created = new PC(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; } 
                System.Net.IPAddress address = System.Net.IPAddress.Parse(reader.ReadString());
                if (address != null) {
                    obj.pcSub = address;
                }
                continue;
            }
            if (field == 4) {
                if (((object) obj == null)) { PC created = new PC(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; } 
                bool flag = reader.ReadBoolean();
                obj.tftp = flag;
                continue;
            }
            if (field == 5) {
                if (((object) obj == null)) { PC created = new PC(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; } 
                List<string> files = new List<string>();
                // The loop has already consumed the first element's header, so the do-while reads
                // a value before it checks anything. TryReadFieldHeader then consumes the next
                // header only if it carries the same field number, so a contiguous run of three
                // field 5 entries becomes a three-element list.
                int fieldNumber = reader.FieldNumber;
                do {
                    files.Add(reader.ReadString());
                } while (reader.TryReadFieldHeader(fieldNumber));
                if (files != null) {
                    // The new list replaces any previous one rather than extending it. If field 5
                    // entries arrive in two runs separated by another field, only the later run is
                    // kept.
                    obj.flashTftpFiles = files;
                }
                continue;
            }
            if (field == 6) {
                if (((object) obj == null)) { PC created = new PC(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; } 
                List<RouterConfig> configs = new List<RouterConfig>();
                int fieldNumber = reader.FieldNumber;
                do {
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    // Each element is read with a null instance, so the RouterConfig reader
                    // creates a fresh object for every entry.
                    RouterConfig config = Read((RouterConfig)null, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    configs.Add(config);
                } while (reader.TryReadFieldHeader(fieldNumber));
                if (configs != null) {
                    obj.savedRunningConfigs = configs;
                }
                continue;
            }
            if (field == 7) {
                if (((object) obj == null)) { PC created = new PC(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; } 
                Ethernet existing = obj._e;
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                // The current Ethernet is passed in so the Interface reader can fill it in place.
                // The result is cast back to Ethernet, which throws InvalidCastException if that
                // reader returns an Interface of another type.
                Ethernet ethernet = (Ethernet)Read((Interface)existing, reader);
                global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                if (ethernet != null) {
                    obj._e = ethernet;
                }
                continue;
            }
            if (field == 8) {
                if (((object) obj == null)) { PC created = new PC(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; } 
                Serial existing = obj._s;
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                // Same merge-and-cast path as field 7, applied to the Serial in field 8.
                Serial serial = (Serial)Read((Interface)existing, reader);
                global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                if (serial != null) {
                    obj._s = serial;
                }
                continue;
            }
            // Unknown field numbers still create the PC. SkipField then consumes their value
            // according to its wire type, so unrecognized data is dropped instead of failing the
            // read.
            if (((object) obj == null)) { PC created = new PC(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; } 
            reader.SkipField();
        }
        // An input with no fields at all still yields a new, registered PC rather than null.
        if (((object) obj == null)) { PC created = new PC(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; } 
        return obj;
    }
	#endregion

	#region Router
    /// <summary>
    /// Writes the protocol subtype first, as a nested message under its own field number, then the
    /// Router base fields at the outer level. Read(Router) depends on this order, because it can
    /// only install a subtype while obj is still null or already of that subtype.
    /// </summary>
    private static void Write(Router obj, global::ProtoBuf.ProtoWriter writer){
        // The is tests run in this order and the first match wins. For Rip the header is
        // (508<<3)|2 = 4066, which encodes as the two varint bytes 0xE2 0x1F.
        if (obj is Rip) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(508, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken ripToken = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write((Rip)obj, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(ripToken, writer);
        } else if (obj is Eigrp) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(509, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken eigrpToken = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write((Eigrp)obj, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(eigrpToken, writer);
        } else if (obj is Eigrpv6) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(510, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken eigrpv6Token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write((Eigrpv6)obj, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(eigrpv6Token, writer);
        } else if (obj is Ospf) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(511, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken ospfToken = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write((Ospf)obj, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(ospfToken, writer);
        } else if (obj is Ospfv3) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(512, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken ospfv3Token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write((Ospfv3)obj, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(ospfv3Token, writer);
        } else if (obj.GetType()!=typeof(Router)){ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Router), obj.GetType());}
        string __Name = obj.Name;
        if (__Name != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(__Name, writer);
        }
        string __Type = obj.Type;
        if (__Type != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(__Type, writer);
        }
        // AD is always written as an int32 varint. A value such as 120 takes one byte after the
        // header, while a negative value takes ten bytes under protobuf's int32 encoding.
        int __AD = obj.AD;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(__AD, writer);
    }
    /// <summary>
    /// Returns a Router whose runtime type follows the stream. It is a plain Router if only fields
    /// 1 to 3 or unknown fields appear, and the matching subtype if one of fields 508 to 512 is
    /// present.
    /// </summary>
    private static Router Read(Router obj, global::ProtoBuf.ProtoReader reader){int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (field == 1) {
                // A base field read while obj is null creates a plain Router. If field 3 came
                // before field 508, the later subtype field would find a Router that is not a Rip
                // and throw. Write avoids this by emitting the subtype field first.
                if (((object) obj == null)) { Router created = new Router(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; } 
                string text = reader.ReadString();
                if (text != null) {
                    obj.Name = text;
                }
                continue;
            }
            if (field == 2) {
                if (((object) obj == null)) { Router created = new Router(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; } 
                string text = reader.ReadString();
                if (text != null) {
                    obj.Type = text;
                }
                continue;
            }
            if (field == 3) {
                if (((object) obj == null)) { Router created = new Router(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; } 
                int number = reader.ReadInt32();
                obj.AD = number;
                continue;
            }
            // Subtype readers never construct; they only fill an instance passed in, so a new one
            // is made here when obj is still null. A non-null obj of another type throws before
            // the nested block is read.
            if (field == 508) {
                if (((object) obj != null) && !(obj is Rip)) { Router previous = obj; ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(Rip));
                    obj = (Router)global::ProtoBuf.ProtoReader.Merge(reader, previous, null);}
                { Rip existing = (Rip)obj ?? new Rip();
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    // Rip's reader stops at the end of the nested frame, and EndSubItem returns
                    // the reader to the outer message. Fields 1 to 3 that follow therefore land on
                    // the same object.
                    Rip result = Read(existing, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    // From here obj holds the subtype instance, so base fields read afterwards set
                    // Name, Type and AD on it.
                    obj = result;}
                continue;
            }
            // Fields 509 to 512 repeat the field 508 pattern for Eigrp, Eigrpv6, Ospf and Ospfv3
            // in that order, each with its own type check, reuse-or-create step and nested frame.
            if (field == 509) {
                if (((object) obj != null) && !(obj is Eigrp)) { Router previous = obj; ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(Eigrp));
                    obj = (Router)global::ProtoBuf.ProtoReader.Merge(reader, previous, null);}
                { Eigrp existing = (Eigrp)obj ?? new Eigrp();
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    Eigrp result = Read(existing, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    obj = result;}
                continue;
            }
            if (field == 510) {
                if (((object) obj != null) && !(obj is Eigrpv6)) { Router previous = obj; ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(Eigrpv6));
                    obj = (Router)global::ProtoBuf.ProtoReader.Merge(reader, previous, null);}
                { Eigrpv6 existing = (Eigrpv6)obj ?? new Eigrpv6();
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    Eigrpv6 result = Read(existing, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    obj = result;}
                continue;
            }
            if (field == 511) {
                if (((object) obj != null) && !(obj is Ospf)) { Router previous = obj; ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(Ospf));
                    obj = (Router)global::ProtoBuf.ProtoReader.Merge(reader, previous, null);}
                { Ospf existing = (Ospf)obj ?? new Ospf();
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    Ospf result = Read(existing, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    obj = result;}
                continue;
            }
            if (field == 512) {
                if (((object) obj != null) && !(obj is Ospfv3)) { Router previous = obj; ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(Ospfv3));
                    obj = (Router)global::ProtoBuf.ProtoReader.Merge(reader, previous, null);}
                { Ospfv3 existing = (Ospfv3)obj ?? new Ospfv3();
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    Ospfv3 result = Read(existing, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    obj = result;}
                continue;
            }
            // An unknown field also forces a plain Router to exist, so a subtype field that
            // follows it in the same message hits the type check above and throws.
            if (((object) obj == null)) { Router created = new Router(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; } 
            reader.SkipField();
        }
        // An empty message yields a plain Router.
        if (((object) obj == null)) { Router created = new Router(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; } 
        return obj;
    }
	#endregion

	#region Eigrpv6
    /// <summary>
    /// Eigrpv6 numbers its fields shutdown 1, RouterId 2 and RouterIdStatic 3. These numbers apply
    /// only inside its nested frame, so they do not clash with the Router base fields 1 to 3 in the
    /// outer message.
    /// </summary>
    private static void Write(Eigrpv6 obj, global::ProtoBuf.ProtoWriter writer){if (obj.GetType()!=typeof(Eigrpv6)){ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Eigrpv6), obj.GetType());}
        bool __shutdown = obj.shutdown;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(__shutdown, writer);
        System.Net.IPAddress __RouterId = obj.RouterId;
        if (__RouterId != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
            // RouterId is stored as its text form and parsed back by Read. It is omitted when
            // null, while both booleans are always present.
            global::ProtoBuf.ProtoWriter.WriteString(__RouterId.ToString(), writer);
        }
        bool __RouterIdStatic = obj.RouterIdStatic;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(__RouterIdStatic, writer);
    }
    /// <summary>
    /// Fills an Eigrpv6 supplied by the caller. With a null obj, the first field, or the end of an
    /// empty message, reaches ThrowCannotCreateInstance. Read(Router) always passes a non-null
    /// instance.
    /// </summary>
    private static Eigrpv6 Read(Eigrpv6 obj, global::ProtoBuf.ProtoReader reader){int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (field == 1) {
                if (((object) obj == null)) { ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(Eigrpv6));
                    obj = null;}
                bool flag = reader.ReadBoolean();
                // Each field assignment overwrites the member, so if field 1 appears twice the
                // last value wins.
                obj.shutdown = flag;
                continue;
            }
            if (field == 2) {
                if (((object) obj == null)) { ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(Eigrpv6));
                    obj = null;}
                // A malformed address string makes Parse throw, which ends the read of this nested
                // message and of the enclosing Router.
                System.Net.IPAddress address = System.Net.IPAddress.Parse(reader.ReadString());
                if (address != null) {
                    obj.RouterId = address;
                }
                continue;
            }
            if (field == 3) {
                if (((object) obj == null)) { ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(Eigrpv6));
                    obj = null;}
                bool flag = reader.ReadBoolean();
                obj.RouterIdStatic = flag;
                continue;
            }
            if (((object) obj == null)) { ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(Eigrpv6));
                obj = null;} 
            // Unknown fields inside the Eigrpv6 frame are skipped without touching the object.
            reader.SkipField();
        }
        if (((object) obj == null)) { ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(Eigrpv6));
                obj = null;} 
        return obj;
    }
	#endregion

	#region Ospf
    /// <summary>
    /// IPv4 is always written. Each StringArray in networks is framed as its own field 2
    /// sub-message by the StringArray overload of Write. NeighborhoodID is omitted when null.
    /// </summary>
    private static void Write(Ospf obj, global::ProtoBuf.ProtoWriter writer){if (obj.GetType()!=typeof(Ospf)){ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Ospf), obj.GetType());}
        bool __IPv4 = obj.IPv4;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(__IPv4, writer);
        List<ClassExtensions.StringArray> __networks = obj.networks;
        if (__networks != null)
        {
            { var networks = __networks; foreach(ClassExtensions.StringArray network in networks) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(network, writer);
                Write(network, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }}
        }
        string __NeighborhoodID = obj.NeighborhoodID;
        if (__NeighborhoodID != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(__NeighborhoodID, writer);
        }
    }
    /// <summary>
    /// Fills a caller-supplied Ospf using the same null-instance rule as the other protocol
    /// readers. Members whose fields are absent keep the values the instance already had.
    /// </summary>
    private static Ospf Read(Ospf obj, global::ProtoBuf.ProtoReader reader){int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (field == 1) {
                if (((object) obj == null)) { ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(Ospf));
                    obj = null;}
                bool flag = reader.ReadBoolean();
                obj.IPv4 = flag;
                continue;
            }
            if (field == 2) {
                if (((object) obj == null)) { ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(Ospf));
                    obj = null;}
                List<ClassExtensions.StringArray> networks = new List<ClassExtensions.StringArray>();
                int fieldNumber = reader.FieldNumber;
                do {
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    // A null instance makes the StringArray reader build a new value for each
                    // entry, and entries are appended in stream order.
                    ClassExtensions.StringArray network = Read((ClassExtensions.StringArray)null, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    networks.Add(network);
                } while (reader.TryReadFieldHeader(fieldNumber));
                if (networks != null) {
                    // As in the other list fields, a later separate run of field 2 replaces this
                    // list instead of adding to it.
                    obj.networks = networks;
                }
                continue;
            }
            if (field == 3) {
                if (((object) obj == null)) { ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(Ospf));
                    obj = null;}
                string text = reader.ReadString();
                if (text != null) {
                    obj.NeighborhoodID = text;
                }
                continue;
            }
            if (((object) obj == null)) { ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(Ospf));
                obj = null;} 
            reader.SkipField();
        }
        if (((object) obj == null)) { ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(Ospf));
                obj = null;} 
        return obj;
    }
	#endregion

	#region Eigrp
    /// <summary>
    /// AS is written as an int32 varint; for example 100 becomes header byte (2&lt;&lt;3)|0 = 16
    /// followed by the byte 100. Each network address then goes out as a separate field 3 string.
    /// </summary>
    private static void Write(Eigrp obj, global::ProtoBuf.ProtoWriter writer){if (obj.GetType()!=typeof(Eigrp)){ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Eigrp), obj.GetType());}
        bool __IPv4 = obj.IPv4;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(__IPv4, writer);
        int __AS = obj.AS;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(__AS, writer);
        List<System.Net.IPAddress> __networks = obj.networks;
        if (__networks != null)
        {
            { var networks = __networks; foreach(System.Net.IPAddress network in networks) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(network.ToString(), writer);
            }}
        }
    }
    /// <summary>
    /// Fills a caller-supplied Eigrp. The IPv4 flag, AS number and network list map to fields 1, 2
    /// and 3.
    /// </summary>
    private static Eigrp Read(Eigrp obj, global::ProtoBuf.ProtoReader reader){int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (field == 1) {
                if (((object) obj == null)) { ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(Eigrp));
                    obj = null;}
                bool flag = reader.ReadBoolean();
                obj.IPv4 = flag;
                continue;
            }
            if (field == 2) {
                if (((object) obj == null)) { ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(Eigrp));
                    obj = null;}
                int number = reader.ReadInt32();
                obj.AS = number;
                continue;
            }
            if (field == 3) {
                if (((object) obj == null)) { ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(Eigrp));
                    obj = null;}
                List<System.Net.IPAddress> networks = new List<System.Net.IPAddress>();
                // Parse runs once per element of the contiguous field 3 run. One malformed entry
                // throws and stops the whole read before any of the run is assigned.
                int fieldNumber = reader.FieldNumber; do { networks.Add(System.Net.IPAddress.Parse(reader.ReadString())); } while (reader.TryReadFieldHeader(fieldNumber));
                if (networks != null) {
                    obj.networks = networks;
                }
                continue;
            }
            if (((object) obj == null)) { ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(Eigrp));
                obj = null;} 
            reader.SkipField();
        }
        if (((object) obj == null)) { ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(Eigrp));
                obj = null;} 
        return obj;
    }
	#endregion

	#region Rip
    /// <summary>
    /// Both address-family flags are written unconditionally, so a Rip with IPv4 false and IPv6
    /// true emits field 1 with 0 and field 2 with 1. Network addresses and passive interface names
    /// follow as unpacked repeated fields 3 and 4.
    /// </summary>
    private static void Write(Rip obj, global::ProtoBuf.ProtoWriter writer){if (obj.GetType()!=typeof(Rip)){ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Rip), obj.GetType());}
        bool __IPv4 = obj.IPv4;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(__IPv4, writer);
        bool __IPv6 = obj.IPv6;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(__IPv6, writer);
        List<System.Net.IPAddress> __networks = obj.networks;
        if (__networks != null)
        {
            { var networks = __networks; foreach(System.Net.IPAddress network in networks) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(network.ToString(), writer);
            }}
        }
        List<string> __passive = obj.passive;
        if (__passive != null)
        {
            { var passiveInterfaces = __passive; foreach(string passiveInterface in passiveInterfaces) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(passiveInterface, writer);
            }}
        }
    }
    /// <summary>
    /// Fills a caller-supplied Rip. The two flags and two lists map to fields 1 to 4.
    /// </summary>
    private static Rip Read(Rip obj, global::ProtoBuf.ProtoReader reader){int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (field == 1) {
                if (((object) obj == null)) { ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(Rip));
                    obj = null;}
                bool flag = reader.ReadBoolean();
                obj.IPv4 = flag;
                continue;
            }
            if (field == 2) {
                if (((object) obj == null)) { ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(Rip));
                    obj = null;}
                bool flag = reader.ReadBoolean();
                obj.IPv6 = flag;
                continue;
            }
            if (field == 3) {
                if (((object) obj == null)) { ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(Rip));
                    obj = null;}
                List<System.Net.IPAddress> networks = new List<System.Net.IPAddress>();
                // Addresses are parsed as they are read, so the list holds IPAddress values in
                // stream order. A bad entry throws before the list is assigned.
                int fieldNumber = reader.FieldNumber; do { networks.Add(System.Net.IPAddress.Parse(reader.ReadString())); } while (reader.TryReadFieldHeader(fieldNumber));
                if (networks != null) {
                    obj.networks = networks;
                }
                continue;
            }
            if (field == 4) {
                if (((object) obj == null)) { ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(Rip));
                    obj = null;}
                List<string> passiveInterfaces = new List<string>();
                // Passive interface names are kept as plain strings with no validation, and a
                // later separate run of field 4 replaces the list.
                int fieldNumber = reader.FieldNumber; do { passiveInterfaces.Add(reader.ReadString()); } while (reader.TryReadFieldHeader(fieldNumber));
                if (passiveInterfaces != null) {
                    obj.passive = passiveInterfaces;
                }
                continue;
            }
            if (((object) obj == null)) { ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(Rip));
                obj = null;} 
            reader.SkipField();
        }
        if (((object) obj == null)) { ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(Rip));
                obj = null;} 
        return obj;
    }
	#endregion

	#region Ospfv3
    /// <summary>
    /// RouterId is field 1 here but field 2 in Eigrpv6, so the two layouts are not interchangeable
    /// even though their members share names.
    /// </summary>
    private static void Write(Ospfv3 obj, global::ProtoBuf.ProtoWriter writer){if (obj.GetType()!=typeof(Ospfv3)){ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Ospfv3), obj.GetType());}
        System.Net.IPAddress __RouterId = obj.RouterId;
        if (__RouterId != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(__RouterId.ToString(), writer);
        }
        bool __RouterIdStatic = obj.RouterIdStatic;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(__RouterIdStatic, writer);
    }
    /// <summary>
    /// Fills a caller-supplied Ospfv3. RouterId is parsed from text and RouterIdStatic is read as a
    /// varint boolean.
    /// </summary>
    private static Ospfv3 Read(Ospfv3 obj, global::ProtoBuf.ProtoReader reader){int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (field == 1) {
                if (((object) obj == null)) { ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(Ospfv3));
                    obj = null;}
                // Parse throws on text that is not an IPv4 or IPv6 address, which aborts the
                // enclosing Router read.
                System.Net.IPAddress address = System.Net.IPAddress.Parse(reader.ReadString());
                if (address != null) {
                    obj.RouterId = address;
                }
                continue;
            }
            if (field == 2) {
                if (((object) obj == null)) { ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(Ospfv3));
                    obj = null;}
                bool flag = reader.ReadBoolean();
                obj.RouterIdStatic = flag;
                continue;
            }
            if (((object) obj == null)) { ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(Ospfv3));
                obj = null;} 
            reader.SkipField();
        }
        // An empty nested message with a null obj reaches this check. A non-null instance is
        // returned unchanged.
        if (((object) obj == null)) { ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(Ospfv3));
                obj = null;} 
        return obj;
    }
	#endregion

	#endregion
}
