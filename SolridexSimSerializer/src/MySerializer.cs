/*
 * Converts AccessList and ConsoleCurrent objects to and from the protobuf wire format, using
 * protobuf-net's ProtoWriter and ProtoReader inside a TypeModel subclass. A static table, filled
 * once, maps each supported type to an integer key, and several types share one key. Each Write
 * method emits fields in a fixed ascending order and wraps nested objects in sub-item tokens
 * before handing them to the Write overload for their type. Each Read method loops over field
 * headers, creates its object on the first field and registers it with the reader, then dispatches
 * on the field number and calls the matching Read overload for nested items. The two methods for
 * one type must agree, field by field, on number, wire type and value type.
 */
using System;
using System.Collections.Generic;

public sealed partial class MySerializer : ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// Maps each supported type to an integer key; it is filled only in the static constructor and
    /// is shared by all instances.
    /// </summary>
    private static readonly Dictionary<Type, int> knownTypes;

    public MySerializer() {
    }

    /// <summary>
    /// Runs once, before the first use of the class, so the table is complete before any instance
    /// is used.
    /// </summary>
    static MySerializer() {
        // The capacity of 31 equals the number of Add calls below, so the dictionary never resizes
        // while it is filled; a second Add for the same type would throw, and inside a static
        // constructor that leaves the whole class unusable.
        knownTypes = new Dictionary<Type, int>(31);
        // Tunnel, Serial, PortChannel, Vlan and Ethernet all get 17, the same key Interface gets
        // further down, so a lookup by any of them yields the key of Interface.
        knownTypes.Add(typeof(Tunnel), 17);
        knownTypes.Add(typeof(Serial), 17);
        knownTypes.Add(typeof(PortChannel), 17);
        knownTypes.Add(typeof(Vlan), 17);
        knownTypes.Add(typeof(Ethernet), 17);
        // The three line types share 18 with Line, added below.
        knownTypes.Add(typeof(VtyLine), 18);
        knownTypes.Add(typeof(ConLine), 18);
        knownTypes.Add(typeof(AuxLine), 18);
        // PC shares 20 with RouterConfig.
        knownTypes.Add(typeof(PC), 20);
        // These five entries share 21 with Router, so 16 distinct keys, 15 through 30, cover all
        // 31 types.
        knownTypes.Add(typeof(Eigrpv6), 21);
        knownTypes.Add(typeof(Ospf), 21);
        knownTypes.Add(typeof(Eigrp), 21);
        knownTypes.Add(typeof(Rip), 21);
        knownTypes.Add(typeof(Ospfv3), 21);
        // Shares 26 with SimCommandObject.
        knownTypes.Add(typeof(SimCommandObjectDerived), 26);
        // From here on each type has its own key, rising by one from 15 to 30.
        knownTypes.Add(typeof(AccessList), 15);
        knownTypes.Add(typeof(ConsoleCurrent), 16);
        knownTypes.Add(typeof(Interface), 17);
        knownTypes.Add(typeof(Line), 18);
        knownTypes.Add(typeof(Nat), 19);
        knownTypes.Add(typeof(RouterConfig), 20);
        knownTypes.Add(typeof(Router), 21);
        knownTypes.Add(typeof(Session), 22);
        knownTypes.Add(typeof(User), 23);
        knownTypes.Add(typeof(UserPass), 24);
        knownTypes.Add(typeof(SimCommandInfoObject), 25);
        knownTypes.Add(typeof(SimCommandObject), 26);
        knownTypes.Add(typeof(ClassExtensions.StringArray), 27);
        knownTypes.Add(typeof(History), 28);
        knownTypes.Add(typeof(OspfDbEntry), 29);
        knownTypes.Add(typeof(RouterConfig.NetworkDeviceType), 30);
    }

    /// <summary>
    /// Writes the three AccessList fields in order 1, 2, 3; it writes only the fields, and the
    /// caller supplies any enclosing header and sub-item.
    /// </summary>
    private static void Write(AccessList a, ProtoBuf.ProtoWriter b) {
        // Only the exact type is accepted; passing an instance of a subclass throws instead of
        // silently dropping the subclass's extra data.
        if (a.GetType() != typeof(AccessList)) ThrowUnexpectedSubtype(typeof(AccessList), a.GetType());
        string f = a.Name;
        // A null Name is left off the wire entirely, so on reading the field keeps whatever value
        // the constructor gave it.
        if (f != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(f, b);
        }
        // A null list writes nothing and an empty list also writes nothing, so both read back the
        // same way.
        List<ClassExtensions.StringArray> fs = a.Entries;
        if (fs != null) {
            // Each entry gets its own field-2 header, so a list of three arrays puts three
            // separate field-2 items on the wire, not one packed block.
            foreach (ClassExtensions.StringArray fsVal in fs) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, b);
                // The token from StartSubItem must be passed to EndSubItem after the nested write,
                // which lets the writer frame the nested message with its length.
                ProtoBuf.SubItemToken subToken = ProtoBuf.ProtoWriter.StartSubItem(fsVal, b);
                Write(fsVal, b);
                ProtoBuf.ProtoWriter.EndSubItem(subToken, b);
            }
        }
        // Booleans are written even when false, unlike the null-skipped strings, so field 3 is
        // always present.
        bool f2 = a.dne;
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteBoolean(f2, b);
    }

    /// <summary>
    /// When a is non-null, fields found on the wire overwrite it and absent fields keep their
    /// values; when a is null, a new object is made, so the result is never null.
    /// </summary>
    private static AccessList Read(AccessList a, ProtoBuf.ProtoReader b) {
        int num;
        // ReadFieldHeader returns 0 at the end of the message or the current sub-item, which ends
        // the loop.
        while ((num = b.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                    // The object is created only once the first field arrives, and NoteObject
                    // registers it with the reader before any of its fields are filled in.
                    if (a == null) {
                        AccessList z = new AccessList();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    string s = b.ReadString();
                    if (s != null) a.Name = s;
                } break;
                case 2: {
                    if (a == null) {
                        AccessList z = new AccessList();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    // A fresh list is built for every run of field 2, so Entries is replaced, not
                    // appended to, and a later separate run of field 2 replaces this one.
                    List<ClassExtensions.StringArray> fasl = null;
                    if (fasl == null) fasl = new List<ClassExtensions.StringArray>();
                    // The number of the field just read is kept so that the loop below consumes
                    // only directly following items with the same number.
                    int num2 = b.FieldNumber;
                    // Each entry is framed as a sub-item, so the StringArray reader stops at its
                    // end and the outer loop resumes after it.
                    do {
                        List<ClassExtensions.StringArray> obj_0 = fasl;
                        ProtoBuf.SubItemToken subToken = ProtoBuf.ProtoReader.StartSubItem(b);
                        ClassExtensions.StringArray obj_1 = Read((ClassExtensions.StringArray)null, b);
                        ProtoBuf.ProtoReader.EndSubItem(subToken, b);
                        obj_0.Add(obj_1);
                    } while (b.TryReadFieldHeader(num2));
                    if (fasl != null) a.Entries = fasl;
                } break;
                case 3: {
                    if (a == null) {
                        AccessList z = new AccessList();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    bool b2 = b.ReadBoolean();
                    a.dne = b2;
                } break;
                // Field numbers not handled above are skipped, so unknown data is passed over
                // instead of stopping the read.
                default: {
                    if (a == null) {
                        AccessList z = new AccessList();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    b.SkipField();
                } break;
            }
        }
        // With empty input no case ran, so a default AccessList is returned in place of null.
        if (a == null) {
            AccessList z = new AccessList();
            ProtoBuf.ProtoReader.NoteObject(z, b);
            a = z;
        }
        return a;
    }
    /// <summary>
    /// Writes ConsoleCurrent as fields 1 to 35 in ascending order; the Read overload below must use
    /// the same number and wire type for each field.
    /// </summary>
    private static void Write(ConsoleCurrent a, ProtoBuf.ProtoWriter b) {
        // As for AccessList, only the exact type is accepted and a subclass instance throws.
        if (a.GetType() != typeof(ConsoleCurrent)) ThrowUnexpectedSubtype(typeof(ConsoleCurrent), a.GetType());
        string fcon_ = a._conOut;
        if (fcon_ != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(fcon_, b);
        }
        // Value-type fields such as this flag are written every time, even at their default
        // values, while string and collection fields are written only when non-null.
        bool flag = a._conOutHasChanged;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteBoolean(flag, b);
        string fd = a._device;
        if (fd != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(fd, b);
        }
        string fm = a._mode;
        if (fm != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(fm, b);
        }
        string fpmode = a._PMode;
        if (fpmode != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(fpmode, b);
        }
        string fp = a._prompt;
        if (fp != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(fp, b);
        }
        string fc = a._command;
        if (fc != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(fc, b);
        }
        string fcursorLabel = a._cursorLabel;
        if (fcursorLabel != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(fcursorLabel, b);
        }
        // Int32 values use the varint wire type; a negative value such as -1 still writes
        // correctly but takes ten bytes.
        int fcursorPos = a._cursorPos;
        ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(fcursorPos, b);
        // Entries are written without a null check, unlike field 33 further down, so every element
        // is handed to WriteString as it is.
        List<string> fpastedCommandArray = a._pastedCommandArray;
        if (fpastedCommandArray != null) {
            foreach (string fpastedCommandArrayVal in fpastedCommandArray) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.String, b);
                ProtoBuf.ProtoWriter.WriteString(fpastedCommandArrayVal, b);
            }
        }
        // Fields 11 and 12 carry two booleans; each is a one-byte varint, 0 or 1.
        bool fpass = a._pass;
        ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteBoolean(fpass, b);
        bool fpaused = a._paused;
        ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteBoolean(fpaused, b);
        int finterfaceNum = a._interfaceNum;
        ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(finterfaceNum, b);
        string fintNum = a._intNum;
        if (fintNum != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(fintNum, b);
        }
        int fEndRange = a._EndRange;
        ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(fEndRange, b);
        string fcurrentUser = a._currentUser;
        if (fcurrentUser != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(fcurrentUser, b);
        }
        // The String wire type is used because BclHelpers encodes a DateTime as a nested
        // length-delimited message, not as a plain number.
        DateTime ftimeIn = a._timeIn;
        ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.String, b);
        ProtoBuf.BclHelpers.WriteDateTime(ftimeIn, b);
        int fpid = a._pid;
        ProtoBuf.ProtoWriter.WriteFieldHeader(18, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(fpid, b);
        DateTime flastReset = a._lastReset;
        ProtoBuf.ProtoWriter.WriteFieldHeader(19, ProtoBuf.WireType.String, b);
        ProtoBuf.BclHelpers.WriteDateTime(flastReset, b);
        string fusec = a._usec;
        if (fusec != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(20, ProtoBuf.WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(fusec, b);
        }
        string fname = a._name;
        if (fname != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(21, ProtoBuf.WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(fname, b);
        }
        string ffullCommand = a._fullCommand;
        if (ffullCommand != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(22, ProtoBuf.WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(ffullCommand, b);
        }
        bool frangeMode = a._rangeMode;
        ProtoBuf.ProtoWriter.WriteFieldHeader(23, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteBoolean(frangeMode, b);
        bool fblink = a._blink;
        ProtoBuf.ProtoWriter.WriteFieldHeader(24, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteBoolean(fblink, b);
        // A float is written as four fixed bytes, which matches the Fixed32 wire type and
        // ReadSingle in case 25.
        float fnextToggle = a._nextToggle;
        ProtoBuf.ProtoWriter.WriteFieldHeader(25, ProtoBuf.WireType.Fixed32, b);
        ProtoBuf.ProtoWriter.WriteSingle(fnextToggle, b);
        int fcharLine = a._charLine;
        ProtoBuf.ProtoWriter.WriteFieldHeader(26, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(fcharLine, b);
        bool fdelayedPrinting = a._delayedPrinting;
        ProtoBuf.ProtoWriter.WriteFieldHeader(27, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteBoolean(fdelayedPrinting, b);
        bool fediting = a._editing;
        ProtoBuf.ProtoWriter.WriteFieldHeader(28, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteBoolean(fediting, b);
        bool fdoing = a._doing;
        ProtoBuf.ProtoWriter.WriteFieldHeader(29, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteBoolean(fdoing, b);
        string fline = a._line;
        if (fline != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(30, ProtoBuf.WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(fline, b);
        }
        string fip = a._ip;
        if (fip != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(31, ProtoBuf.WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(fip, b);
        }
        // Each Session becomes its own field-32 sub-item, written by the Session overload of
        // Write.
        List<Session> fsessions = a._sessions;
        if (fsessions != null) {
            foreach (Session fsessionsVal in fsessions) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(32, ProtoBuf.WireType.String, b);
                ProtoBuf.SubItemToken subToken = ProtoBuf.ProtoWriter.StartSubItem(fsessionsVal, b);
                Write(fsessionsVal, b);
                ProtoBuf.ProtoWriter.EndSubItem(subToken, b);
            }
        }
        // Null entries are dropped here, so an array of "a", null, "b" reads back as a two-element
        // array of "a" and "b", with the positions after the gap shifted.
        string[] ftelnetInto = a._telnetInto;
        if (ftelnetInto != null) {
            foreach (string ftelnetIntoVal in ftelnetInto) {
                if (ftelnetIntoVal != null) {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(33, ProtoBuf.WireType.String, b);
                    ProtoBuf.ProtoWriter.WriteString(ftelnetIntoVal, b);
                }
            }
        }
        string ftftpFilename = a._tftpFilename;
        if (ftftpFilename != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(34, ProtoBuf.WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(ftftpFilename, b);
        }
        // The last field, 35, is another DateTime in nested form, like fields 17 and 19.
        DateTime fconsoleTimeout = a._consoleTimeout;
        ProtoBuf.ProtoWriter.WriteFieldHeader(35, ProtoBuf.WireType.String, b);
        ProtoBuf.BclHelpers.WriteDateTime(fconsoleTimeout, b);
    }

    /// <summary>
    /// Uses the same lazy creation, in-place overwrite and fallback to a new object as the
    /// AccessList reader, over fields 1 to 35.
    /// </summary>
    private static ConsoleCurrent Read(ConsoleCurrent a, ProtoBuf.ProtoReader b) {
        int num;
        // Fields are matched by number, not position, so their order on the wire does not matter
        // except within a run of one repeated field.
        while ((num = b.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    string s = b.ReadString();
                    // A field is assigned only when present, so a null string skipped by Write
                    // leaves the constructor's value in place.
                    if (s != null) a._conOut = s;
                } break;
                case 2: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    bool b2 = b.ReadBoolean();
                    a._conOutHasChanged = b2;
                } break;
                case 3: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    string s = b.ReadString();
                    if (s != null) a._device = s;
                } break;
                case 4: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    string s = b.ReadString();
                    if (s != null) a._mode = s;
                } break;
                case 5: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    string s = b.ReadString();
                    if (s != null) a._PMode = s;
                } break;
                case 6: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    string s = b.ReadString();
                    if (s != null) a._prompt = s;
                } break;
                case 7: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    string s = b.ReadString();
                    if (s != null) a._command = s;
                } break;
                case 8: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    string s = b.ReadString();
                    if (s != null) a._cursorLabel = s;
                } break;
                case 9: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    int i2 = b.ReadInt32();
                    a._cursorPos = i2;
                } break;
                case 10: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    // Like field 2 of AccessList, each run of field 10 builds a new list that
                    // replaces _pastedCommandArray.
                    List<string> fasl = null;
                    if (fasl == null) fasl = new List<string>();
                    int num2 = b.FieldNumber;
                    do {
                        fasl.Add(b.ReadString());
                    } while (b.TryReadFieldHeader(num2));
                    if (fasl != null) a._pastedCommandArray = fasl;
                } break;
                case 11: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    bool b2 = b.ReadBoolean();
                    a._pass = b2;
                } break;
                case 12: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    bool b2 = b.ReadBoolean();
                    a._paused = b2;
                } break;
                case 13: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    int i2 = b.ReadInt32();
                    a._interfaceNum = i2;
                } break;
                case 14: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    string s = b.ReadString();
                    if (s != null) a._intNum = s;
                } break;
                case 15: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    int i2 = b.ReadInt32();
                    a._EndRange = i2;
                } break;
                case 16: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    string s = b.ReadString();
                    if (s != null) a._currentUser = s;
                } break;
                case 17: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    // Reads the nested message that WriteDateTime produced for field 17; the same
                    // pair is used for fields 19 and 35.
                    DateTime dt = ProtoBuf.BclHelpers.ReadDateTime(b);
                    a._timeIn = dt;
                } break;
                case 18: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    int i2 = b.ReadInt32();
                    a._pid = i2;
                } break;
                case 19: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    DateTime dt = ProtoBuf.BclHelpers.ReadDateTime(b);
                    a._lastReset = dt;
                } break;
                case 20: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    string s = b.ReadString();
                    if (s != null) a._usec = s;
                } break;
                case 21: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    string s = b.ReadString();
                    if (s != null) a._name = s;
                } break;
                case 22: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    string s = b.ReadString();
                    if (s != null) a._fullCommand = s;
                } break;
                case 23: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    bool b2 = b.ReadBoolean();
                    a._rangeMode = b2;
                } break;
                case 24: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    bool b2 = b.ReadBoolean();
                    a._blink = b2;
                } break;
                case 25: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    // Reads the four fixed bytes written by WriteSingle for field 25.
                    float f2 = b.ReadSingle();
                    a._nextToggle = f2;
                } break;
                case 26: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    int i2 = b.ReadInt32();
                    a._charLine = i2;
                } break;
                case 27: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    bool b2 = b.ReadBoolean();
                    a._delayedPrinting = b2;
                } break;
                case 28: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    bool b2 = b.ReadBoolean();
                    a._editing = b2;
                } break;
                case 29: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    bool b2 = b.ReadBoolean();
                    a._doing = b2;
                } break;
                case 30: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    string s = b.ReadString();
                    if (s != null) a._line = s;
                } break;
                case 31: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    string s = b.ReadString();
                    if (s != null) a._ip = s;
                } break;
                case 32: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    // Each run of field 32 yields a new session list; nested sessions are read
                    // with the Session overload, between StartSubItem and EndSubItem.
                    List<Session> fasl = null;
                    if (fasl == null) fasl = new List<Session>();
                    int num2 = b.FieldNumber;
                    do {
                        List<Session> obj_0 = fasl;
                        ProtoBuf.SubItemToken subToken = ProtoBuf.ProtoReader.StartSubItem(b);
                        Session obj_1 = Read((Session)null, b);
                        ProtoBuf.ProtoReader.EndSubItem(subToken, b);
                        obj_0.Add(obj_1);
                    } while (b.TryReadFieldHeader(num2));
                    if (fasl != null) a._sessions = fasl;
                } break;
                case 33: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    // Like the list fields, the array is replaced, so the constructor's empty
                    // entries are not kept in front of the newly read strings.
                    string[] fasl = null;
                    // The strings are first gathered in a list, because their count is not known
                    // until the run of field 33 ends.
                    List<string> fsl_ = new List<string>();
                    int num2 = b.FieldNumber;
                    do {
                        fsl_.Add(b.ReadString());
                    } while (b.TryReadFieldHeader(num2));
                    string[] obj_0 = fasl;
                    // Because fasl is null here, num3 is 0; with three strings read, the new array
                    // has length 0 + 3 = 3 and the Array.Copy below is skipped.
                    int num3 = (obj_0 == null ? 0 : obj_0.Length);
                    num2 = num3;
                    string[] obj_1 = fasl = new string[num3 + fsl_.Count];
                    if (num2 != 0) Array.Copy(obj_0, 0, obj_1, 0, num3);
                    // The read strings are copied in after the num2 existing elements, which here
                    // means starting at index 0.
                    fsl_.CopyTo(fasl, num2);
                    if (fasl != null) a._telnetInto = fasl;
                } break;
                case 34: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    string s = b.ReadString();
                    if (s != null) a._tftpFilename = s;
                } break;
                case 35: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    DateTime dt = ProtoBuf.BclHelpers.ReadDateTime(b);
                    a._consoleTimeout = dt;
                } break;
                default: {
                    if (a == null) {
                        ConsoleCurrent z = new ConsoleCurrent();
                        ProtoBuf.ProtoReader.NoteObject(z, b);
                        a = z;
                    }
                    // An unknown field on a ConsoleCurrent is skipped the same way, after the
                    // object has been created.
                    b.SkipField();
                } break;
            }
        }
        // A ConsoleCurrent with no fields on the wire still comes back as a new default object,
        // never null.
        if (a == null) {
            ConsoleCurrent z = new ConsoleCurrent();
            ProtoBuf.ProtoReader.NoteObject(z, b);
            a = z;
        }
        return a;
    }
}
