/*
 * Writes an Interface object into a protobuf stream by hand through protobuf-net's ProtoWriter,
 * inside a TypeModel subclass. Write calls the object's serializing hook and then picks at most
 * one subtype branch, which wraps that subtype's own Write overload in a nested message. It then
 * writes every base field as a header followed by a value. Reference-type members are skipped when
 * null, while value-type members are always written, even when they are zero or false. The lists
 * of addresses, prefix lengths, strings and routes become repeated fields. The nested routes go
 * through the StringArray Write overload.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using System.Net;

public sealed partial class MySerializer : ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// Serializes an Interface as a protobuf message: a subtype wrapper first (if any), then the
    /// base fields in ascending field-number order. A reader expects this layout, so field numbers
    /// and the subtype numbers 600 to 604 must stay fixed once data has been saved.
    /// </summary>
    private static void Write(global::Interface obj, global::ProtoBuf.ProtoWriter dest) {
        // The OnSerializing hook runs before any byte is written, so values it prepares are what
        // get stored. OnSerialized at the end runs only if no write throws.
        obj.OnSerializing();
        // Subtype data goes in a nested length-delimited field ahead of the base fields. The
        // subtype's own fields are written inside it, and the base fields follow at the outer
        // level.
        if (obj is global::Ethernet) { const int fieldNum = 600; 
            // The length-delimited wire type is the one protobuf uses for nested messages, so
            // field 600 carries the Ethernet bytes as one block.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.String, dest);
            // StartSubItem reserves the length prefix, and EndSubItem fills it in. Every
            // StartSubItem must be paired with its EndSubItem, or the outer message is corrupted.
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            // The cast makes the compiler pick the Ethernet overload. Without it, this call would
            // bind to this same method and recurse until the stack overflows.
            Write((global::Ethernet)obj, dest);
            // EndSubItem records how many bytes the Ethernet overload wrote. For example, if the
            // subtype fields took 12 bytes, a length of 12 ends up in front of them. If the inner
            // Write throws, this line never runs and the exception leaves the method.
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        else if(obj is PortChannel) { const int fieldNum = 601; 
            // The `is` tests run in this order and only the first match is written. A class
            // derived from Ethernet would therefore take the Ethernet branch and never reach
            // PortChannel.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            // As with Ethernet, the cast picks the PortChannel overload rather than recursing into
            // this method.
            Write((PortChannel)obj, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        else if(obj is Serial) { const int fieldNum = 602; 
            // Field 602 marks Serial data. Each branch has its own fixed number, so that a reader
            // can tell the subtypes apart.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((Serial)obj, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        else if(obj is Tunnel) { const int fieldNum = 603; 
            // Field 603 marks Tunnel data. It is written the same way as the other subtype
            // branches.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((Tunnel)obj, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        else if(obj is Vlan) { const int fieldNum = 604; 
            // Field 604 marks the Vlan subtype. This is a type test and is not related to the int
            // member named Vlan that is written later as field 34.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((Vlan)obj, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        else if(obj.GetType() != typeof(global::Interface)) {
            // Only a plain Interface, or a type not derived from any of the five above, reaches
            // this check. A plain Interface passes and writes base fields only. Any other derived
            // type throws here, before any base field is written.
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Interface), obj.GetType());
        }
        {string val = obj.encapsulation;
            // A null string writes nothing, so null and an absent field look the same on the wire.
            // A non-null string, even an empty one, is written with a length prefix.
            if(val != null) { const int fieldNum = 2;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(val, dest);
            }}
        {int val = obj.slot;
            const int fieldNum = 3;
            // Variant is the varint wire type. Small values such as 3 take one byte. A negative
            // int32 is sign-extended, so -1 takes ten bytes.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.Variant, dest);
            // Because slot is a value type, it is always written, even when it is 0, so every
            // message carries field 3.
            global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
        }
        {int val = obj.port;
            const int fieldNum = 4;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
        }
        {long val = obj.subPort;
            const int fieldNum = 5;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.Variant, dest);
            // WriteInt64 uses the same varint form. For example, 300 becomes the two bytes 0xAC
            // 0x02, with seven value bits per byte, low bits first.
            global::ProtoBuf.ProtoWriter.WriteInt64(val, dest);
        }
        {bool val = obj.switchPort;
            const int fieldNum = 6;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.Variant, dest);
            // A bool is written as a varint of 0 or 1, so it always takes one byte after its
            // header.
            global::ProtoBuf.ProtoWriter.WriteBoolean(val, dest);
        }
        {bool val = obj.shutdown;
            const int fieldNum = 7;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(val, dest);
        }
        {System.Net.IPAddress val = obj.ip;
            if(val != null) { const int fieldNum = 8;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(val.ToString(), dest);
            }}
        {System.Collections.Generic.List<System.Net.IPAddress> val = obj.Ipv6;
            // Each list entry becomes its own repeated field 9, in list order. A null list writes
            // nothing, the same as an empty list. A null entry would throw on ToString.
            if (val != null) foreach (System.Net.IPAddress item in val) { const int fieldNum = 9;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(item.ToString(), dest);
            }}
        {System.Collections.Generic.List<int> val = obj.Ipv6Slash;
            // Each int becomes its own field-10 entry, one header per item, and the entries are
            // not packed. Nothing here checks this list's length against the Ipv6 list.
            if (val != null) foreach (int item in val) { const int fieldNum = 10;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(item, dest);
            }}
        {System.Net.IPAddress val = obj.ipv6LocalLink;
            // Field numbers need not be consecutive. This method never writes fields 11, 12 or 15,
            // so those numbers stay free of data here.
            if(val != null) { const int fieldNum = 13;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.String, dest);
                // For an IPv6 address with a nonzero scope id, ToString appends a "%" and the
                // scope number. That suffix is stored as part of the text.
                global::ProtoBuf.ProtoWriter.WriteString(val.ToString(), dest);
            }}
        {string val = obj.Mac;
            if(val != null) { const int fieldNum = 14;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.String, dest);
                // Mac is stored exactly as the string holds it, with no format check or
                // normalising.
                global::ProtoBuf.ProtoWriter.WriteString(val, dest);
            }}
        {bool val = obj.ipv6AutoConfig;
            const int fieldNum = 16;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.Variant, dest);
            // ipv6AutoConfig is a value type, so it is always written, even when it is false.
            global::ProtoBuf.ProtoWriter.WriteBoolean(val, dest);
        }
        {System.Net.IPAddress val = obj.Subnet;
            if(val != null) { const int fieldNum = 17;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.String, dest);
                // Subnet is stored through ToString like the other addresses, so it is text on the
                // wire rather than raw bytes.
                global::ProtoBuf.ProtoWriter.WriteString(val.ToString(), dest);
            }}
        {string val = obj.RoutingRip;
            if(val != null) { const int fieldNum = 18;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.String, dest);
                // Each routing string from field 18 to field 21 is optional on its own. Any mix of
                // them may be null and is then left out.
                global::ProtoBuf.ProtoWriter.WriteString(val, dest);
            }}
        {string val = obj.RoutingEigrp;
            if(val != null) { const int fieldNum = 19;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(val, dest);
            }}
        {string val = obj.RoutingOspf;
            if(val != null) { const int fieldNum = 20;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(val, dest);
            }}
        {string val = obj.RoutingOspfArea;
            if(val != null) { const int fieldNum = 21;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(val, dest);
            }}
        {System.DateTime val = obj.Updated;
            const int fieldNum = 22;
            // BclHelpers.WriteDateTime encodes the DateTime as a small nested message. That is why
            // this header uses the length-delimited wire type and not Variant.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.BclHelpers.WriteDateTime(val, dest);
        }
        {bool val = obj.isMgmtInt;
            const int fieldNum = 23;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(val, dest);
        }
        {int val = obj.AdminDistance;
            const int fieldNum = 24;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.Variant, dest);
            // AdminDistance is always written. A value of 0 still costs a header byte and a value
            // byte.
            global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
        }
        {string val = obj.TrunkEncap;
            if(val != null) { const int fieldNum = 25;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(val, dest);
            }}
        {string val = obj.Encap;
            if(val != null) { const int fieldNum = 26;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.String, dest);
                // Encap at field 26 and encapsulation at field 2 are separate members with
                // separate numbers. Each is written only when it is non-null.
                global::ProtoBuf.ProtoWriter.WriteString(val, dest);
            }}
        {bool val = obj.PortSecurity;
            const int fieldNum = 27;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(val, dest);
        }
        {int val = obj.PsMax;
            const int fieldNum = 28;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.Variant, dest);
            // PsMax is written as a plain int32 varint, so a negative count would take ten bytes.
            global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
        }
        {string val = obj.PsViolation;
            if(val != null) { const int fieldNum = 29;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(val, dest);
            }}
        {bool val = obj.PortFast;
            const int fieldNum = 30;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(val, dest);
        }
        {bool val = obj.Bpduguard;
            const int fieldNum = 31;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(val, dest);
        }
        {int val = obj.PortGroup;
            const int fieldNum = 32;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.Variant, dest);
            // PortGroup is always written, even when it is 0. The mode string at field 33, by
            // contrast, is left out when it is null.
            global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
        }
        {string val = obj.PortGroupMode;
            if(val != null) { const int fieldNum = 33;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(val, dest);
            }}
        {int val = obj.Vlan;
            const int fieldNum = 34;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.Variant, dest);
            // This int member shares its name with the Vlan subtype, but it is plain data written
            // as field 34 on every Interface.
            global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
        }
        {bool val = obj.SwitchPortMonitor;
            const int fieldNum = 35;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(val, dest);
        }
        {string val = obj.AccessGroupIn;
            if(val != null) { const int fieldNum = 36;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(val, dest);
            }}
        {string val = obj.AccessGroupOut;
            if(val != null) { const int fieldNum = 37;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(val, dest);
            }}
        {bool val = obj.LinkConnected;
            const int fieldNum = 38;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.Variant, dest);
            // LinkConnected is stored as a bool like the other flags, so it always appears in the
            // message.
            global::ProtoBuf.ProtoWriter.WriteBoolean(val, dest);
        }
        {string val = obj.Duplex;
            if(val != null) { const int fieldNum = 39;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(val, dest);
            }}
        {string val = obj.Speed;
            if(val != null) { const int fieldNum = 40;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.String, dest);
                // Duplex and Speed are stored as free text, so any string is accepted unchanged.
                global::ProtoBuf.ProtoWriter.WriteString(val, dest);
            }}
        {bool val = obj.CdpEnable;
            const int fieldNum = 41;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(val, dest);
        }
        {string val = obj.ipNat;
            if(val != null) { const int fieldNum = 42;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(val, dest);
            }}
        {string[] val = obj.ospfv3; if(val != null) for(int i = 0; i < val.Length; i++) { const int fieldNum = 43;
                if(val[i] == null) continue;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(val[i], dest);
            }}
        {string val = obj.eigrpv6;
            if(val != null) { const int fieldNum = 44;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(val, dest);
            }}
        {string val = obj.parentDeviceName;
            if(val != null) { const int fieldNum = 45;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.String, dest);
                // parentDeviceName is stored as text, with no link to any other object in the
                // stream.
                global::ProtoBuf.ProtoWriter.WriteString(val, dest);
            }}
        {global::RouterConfig.NetworkDeviceType val = obj.parentDeviceType;
            const int fieldNum = 46;
            // The header is written before the switch. If the default case throws, the header is
            // already in the buffer.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.Variant, dest);
            // Each member maps to a fixed number from 1 to 4, whatever the C# enum's own
            // underlying values are. Reordering the enum therefore does not change stored data.
            switch(val) {
                case global::RouterConfig.NetworkDeviceType.Router: { const int enumVal = 1;
                    global::ProtoBuf.ProtoWriter.WriteInt32(enumVal, dest); break; }
                // For example, a Switch parent writes the value 2 after the field-46 header, which
                // takes one byte in total.
                case global::RouterConfig.NetworkDeviceType.Switch: { const int enumVal = 2;
                    global::ProtoBuf.ProtoWriter.WriteInt32(enumVal, dest); break; }
                case global::RouterConfig.NetworkDeviceType.PC: { const int enumVal = 3;
                    global::ProtoBuf.ProtoWriter.WriteInt32(enumVal, dest); break; }
                // Unknown is a real member with its own stored value of 4, so it is written
                // normally and does not reach the throwing default.
                case global::RouterConfig.NetworkDeviceType.Unknown: { const int enumVal = 4;
                    global::ProtoBuf.ProtoWriter.WriteInt32(enumVal, dest); break; }
                // Any value outside the four listed members throws, so adding an enum member
                // without a case here makes every interface that uses it fail to save.
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, val); break;
            }
        }
        {string val = obj.FrIntfType;
            if(val != null) { const int fieldNum = 47;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.String, dest);
                // FrIntfType is optional like the other strings and is skipped when it is null.
                global::ProtoBuf.ProtoWriter.WriteString(val, dest);
            }}
        {System.Collections.Generic.List<global::ClassExtensions.StringArray> val = obj.FrRoute;
            // Each route is written as its own nested message, with the item passed to
            // StartSubItem as its owner. A null list writes nothing.
            if (val != null) foreach (global::ClassExtensions.StringArray item in val) { const int fieldNum = 48;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
                // The static type of item selects the StringArray overload. Its fields are written
                // inside the sub-item opened just above.
                Write(item, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }}
        {int val = obj.intDlci;
            const int fieldNum = 49;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.Variant, dest);
            // intDlci is always written, so a value of 0 still appears in the message.
            global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
        }
        {string val = obj.SwitchportMode;
            if(val != null) { const int fieldNum = 50;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(val, dest);
            }}
        {string val = obj.Description;
            if(val != null) { const int fieldNum = 51;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNum, global::ProtoBuf.WireType.String, dest);
                // Field 51 is the highest base number in use. A new field needs a number not
                // already used here, which also rules out 600 to 604.
                global::ProtoBuf.ProtoWriter.WriteString(val, dest);
            }}
    // This runs after the subtype block and every base field. Any change it makes to the object is
    // therefore not part of this message.
    obj.OnSerialized();
    }
}
