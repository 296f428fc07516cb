/*
 * Dispatches protobuf-net serialization for a fixed set of simulator model types, and holds the
 * hand-written Write and Read pairs for several of them. GetKeyImpl turns a Type into an integer
 * key through the knownTypes lookup. The base TypeModel then passes that key to Serialize or
 * Deserialize, whose switches cast the object and call the matching overload. Each Write emits
 * field headers and values in a fixed field-number order. Each class Read loops over field
 * headers, creates its target lazily, registers it with NoteObject, and skips fields it does not
 * know. Nested objects are framed with StartSubItem and EndSubItem tokens on both sides, and the
 * key numbers stored in knownTypes must match the case labels in both switches, or objects are
 * cast to the wrong type.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class MySerializer : TypeModel {
    /// <summary>
    /// Returns -1 for any type absent from knownTypes, which the base TypeModel treats as a type
    /// this model does not handle. A found value only does anything if it is one of the case labels
    /// 0 to 30 used by Serialize and Deserialize below.
    /// </summary>
    protected override int GetKeyImpl(Type type) {
        int num;
        if (!(MySerializer.knownTypes.TryGetValue(type, out num))) {
            return -1;
        }
        return num;
    }
    /// <summary>
    /// Casts value to the type that belongs to key and calls that type's Write overload; the cast
    /// throws InvalidCastException if value has another type. A key with no case writes nothing and
    /// raises no error here, unlike Deserialize, which returns null for such a key.
    /// </summary>
    protected override void Serialize(int key, object value, ProtoWriter dest) {
        switch (key) {
        case 0:
            MySerializer.Write((Tunnel)value, dest);
            break;
        case 1:
            MySerializer.Write((Serial)value, dest);
            break;
        case 2:
            MySerializer.Write((PortChannel)value, dest);
            break;
        case 3:
            MySerializer.Write((Vlan)value, dest);
            break;
        case 4:
            MySerializer.Write((Ethernet)value, dest);
            break;
        case 5:
            MySerializer.Write((VtyLine)value, dest);
            break;
        case 6:
            MySerializer.Write((ConLine)value, dest);
            break;
        case 7:
            MySerializer.Write((AuxLine)value, dest);
            break;
        case 8:
            MySerializer.Write((PC)value, dest);
            break;
        case 9:
            MySerializer.Write((Eigrpv6)value, dest);
            break;
        case 10:
            MySerializer.Write((Ospf)value, dest);
            break;
        case 11:
            MySerializer.Write((Eigrp)value, dest);
            break;
        case 12:
            MySerializer.Write((Rip)value, dest);
            break;
        case 13:
            MySerializer.Write((Ospfv3)value, dest);
            break;
        // Key 14 sends a SimCommandObjectDerived straight to its own overload with no wrapper,
        // while a derived instance routed through key 26 goes via the base overload, which nests
        // it under field 514, so the two keys produce different bytes for the same object.
        case 14:
            MySerializer.Write((SimCommandObjectDerived)value, dest);
            break;
        case 15:
            MySerializer.Write((AccessList)value, dest);
            break;
        case 16:
            MySerializer.Write((ConsoleCurrent)value, dest);
            break;
        case 17:
            MySerializer.Write((Interface)value, dest);
            break;
        case 18:
            MySerializer.Write((Line)value, dest);
            break;
        case 19:
            MySerializer.Write((Nat)value, dest);
            break;
        case 20:
            MySerializer.Write((RouterConfig)value, dest);
            break;
        case 21:
            MySerializer.Write((Router)value, dest);
            break;
        case 22:
            MySerializer.Write((Session)value, dest);
            break;
        case 23:
            MySerializer.Write((User)value, dest);
            break;
        case 24:
            MySerializer.Write((UserPass)value, dest);
            break;
        case 25:
            MySerializer.Write((SimCommandInfoObject)value, dest);
            break;
        case 26:
            MySerializer.Write((SimCommandObject)value, dest);
            break;
        case 27:
            MySerializer.Write((ClassExtensions.StringArray)value, dest);
            break;
        case 28:
            MySerializer.Write((History)value, dest);
            break;
        case 29:
            MySerializer.Write((OspfDbEntry)value, dest);
            break;
        case 30:
            MySerializer.Write((RouterConfig.NetworkDeviceType)value, dest);
            break;
        }
    }
    /// <summary>
    /// Mirrors Serialize with the same key numbering. value is an existing instance to merge into,
    /// or null to let the Read overload create one, and the returned object is the result the
    /// caller should keep. Keys outside 0 to 30 yield null.
    /// </summary>
    protected override object Deserialize(int key, object value, ProtoReader source) {
        switch (key) {
        default:
            return null;
        case 0:
            return MySerializer.Read((Tunnel)value, source);
        case 1:
            return MySerializer.Read((Serial)value, source);
        case 2:
            return MySerializer.Read((PortChannel)value, source);
        case 3:
            return MySerializer.Read((Vlan)value, source);
        case 4:
            return MySerializer.Read((Ethernet)value, source);
        case 5:
            return MySerializer.Read((VtyLine)value, source);
        case 6:
            return MySerializer.Read((ConLine)value, source);
        case 7:
            return MySerializer.Read((AuxLine)value, source);
        case 8:
            return MySerializer.Read((PC)value, source);
        case 9:
            return MySerializer.Read((Eigrpv6)value, source);
        case 10:
            return MySerializer.Read((Ospf)value, source);
        case 11:
            return MySerializer.Read((Eigrp)value, source);
        case 12:
            return MySerializer.Read((Rip)value, source);
        case 13:
            return MySerializer.Read((Ospfv3)value, source);
        case 14:
            return MySerializer.Read((SimCommandObjectDerived)value, source);
        case 15:
            return MySerializer.Read((AccessList)value, source);
        case 16:
            return MySerializer.Read((ConsoleCurrent)value, source);
        case 17:
            return MySerializer.Read((Interface)value, source);
        case 18:
            return MySerializer.Read((Line)value, source);
        case 19:
            return MySerializer.Read((Nat)value, source);
        case 20:
            return MySerializer.Read((RouterConfig)value, source);
        case 21:
            return MySerializer.Read((Router)value, source);
        case 22:
            return MySerializer.Read((Session)value, source);
        case 23:
            return MySerializer.Read((User)value, source);
        case 24:
            return MySerializer.Read((UserPass)value, source);
        case 25:
            return MySerializer.Read((SimCommandInfoObject)value, source);
        case 26:
            return MySerializer.Read((SimCommandObject)value, source);
        case 27:
            return MySerializer.Read((ClassExtensions.StringArray)value, source);
        case 28:
            return MySerializer.Read((History)value, source);
        case 29:
            return MySerializer.Read((OspfDbEntry)value, source);
        case 30:
            // The enum goes through ReadNetworkDeviceType because a boxed null cannot be cast to a value type.
            return MySerializer.ReadNetworkDeviceType(value, source);
        }
    }
    /// <summary>
    /// Writes the derived part first, as field 514 wrapped in a sub-item, then the base fields 1 to
    /// 8 at the outer level, so a reader meets 514 before any base field. A subclass other than
    /// SimCommandObjectDerived throws through ThrowUnexpectedSubtype, because only that subclass
    /// has a wire slot.
    /// </summary>
    private static void Write(SimCommandObject commandObject, ProtoWriter protoWriter) {
        SimCommandObjectDerived derived = commandObject as SimCommandObjectDerived;
        if (commandObject is SimCommandObjectDerived) {
            ProtoWriter.WriteFieldHeader(514, WireType.String, protoWriter);
            SubItemToken subItemToken = ProtoWriter.StartSubItem(null, protoWriter);
            MySerializer.Write(derived, protoWriter);
            ProtoWriter.EndSubItem(subItemToken, protoWriter);
        }
        else if (commandObject.GetType() != typeof(SimCommandObject)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(SimCommandObject), commandObject.GetType());
        }
        // Fields 1, 6 and 7 are written unconditionally, so even a default instance encodes id 0,
        // isFeature false and isExpression false and is never an empty message.
        int num = commandObject.id;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, protoWriter);
        ProtoWriter.WriteInt32(num, protoWriter);
        // The string fields 2, 3, 4, 5 and 8 are left out when null; on reading, a missing field
        // is not assigned, so such a member keeps whatever value the target instance already had.
        string text = commandObject.version;
        if (text != null) {
            ProtoWriter.WriteFieldHeader(2, WireType.String, protoWriter);
            ProtoWriter.WriteString(text, protoWriter);
        }
        string text2 = commandObject.valid_modes;
        if (text2 != null) {
            ProtoWriter.WriteFieldHeader(3, WireType.String, protoWriter);
            ProtoWriter.WriteString(text2, protoWriter);
        }
        string text3 = commandObject.command;
        if (text3 != null) {
            ProtoWriter.WriteFieldHeader(4, WireType.String, protoWriter);
            ProtoWriter.WriteString(text3, protoWriter);
        }
        string text4 = commandObject.linkedCommandTrails;
        if (text4 != null) {
            ProtoWriter.WriteFieldHeader(5, WireType.String, protoWriter);
            ProtoWriter.WriteString(text4, protoWriter);
        }
        bool flag = commandObject.isFeature;
        ProtoWriter.WriteFieldHeader(6, WireType.Variant, protoWriter);
        ProtoWriter.WriteBoolean(flag, protoWriter);
        bool flag2 = commandObject.isExpression;
        ProtoWriter.WriteFieldHeader(7, WireType.Variant, protoWriter);
        ProtoWriter.WriteBoolean(flag2, protoWriter);
        string text5 = commandObject.extra;
        if (text5 != null) {
            ProtoWriter.WriteFieldHeader(8, WireType.String, protoWriter);
            ProtoWriter.WriteString(text5, protoWriter);
        }
    }
    /// <summary>
    /// Reads fields until ReadFieldHeader returns 0 at the end of the current message or sub-item.
    /// Every branch creates the instance on the first field it sees and registers it through
    /// NoteObject, so a message with only unknown fields still yields an object. Base fields
    /// overwrite the target's values, and strings are assigned only when the reader returns
    /// non-null.
    /// </summary>
    private static SimCommandObject Read(SimCommandObject commandObject, ProtoReader protoReader) {
        int num;
        while ((num = protoReader.ReadFieldHeader()) > 0) {
            if (num == 1) {
                if (commandObject == null) {
                    SimCommandObject simCommandObject = new SimCommandObject();
                    ProtoReader.NoteObject(simCommandObject, protoReader);
                    commandObject = simCommandObject;
                }
                int value = protoReader.ReadInt32();
                commandObject.id = value;
            } else if (num == 2) {
                if (commandObject == null) {
                    SimCommandObject simCommandObject = new SimCommandObject();
                    ProtoReader.NoteObject(simCommandObject, protoReader);
                    commandObject = simCommandObject;
                }
                string text = protoReader.ReadString();
                if (text != null) {
                    commandObject.version = text;
                }
            } else if (num == 3) {
                if (commandObject == null) {
                    SimCommandObject simCommandObject = new SimCommandObject();
                    ProtoReader.NoteObject(simCommandObject, protoReader);
                    commandObject = simCommandObject;
                }
                string text2 = protoReader.ReadString();
                if (text2 != null) {
                    commandObject.valid_modes = text2;
                }
            } else if (num == 4) {
                if (commandObject == null) {
                    SimCommandObject simCommandObject = new SimCommandObject();
                    ProtoReader.NoteObject(simCommandObject, protoReader);
                    commandObject = simCommandObject;
                }
                string text3 = protoReader.ReadString();
                if (text3 != null) {
                    commandObject.command = text3;
                }
            } else if (num == 5) {
                if (commandObject == null) {
                    SimCommandObject simCommandObject = new SimCommandObject();
                    ProtoReader.NoteObject(simCommandObject, protoReader);
                    commandObject = simCommandObject;
                }
                string text4 = protoReader.ReadString();
                if (text4 != null) {
                    commandObject.linkedCommandTrails = text4;
                }
            } else if (num == 6) {
                if (commandObject == null) {
                    SimCommandObject simCommandObject = new SimCommandObject();
                    ProtoReader.NoteObject(simCommandObject, protoReader);
                    commandObject = simCommandObject;
                }
                bool flag = protoReader.ReadBoolean();
                commandObject.isFeature = flag;
            } else if (num == 7) {
                if (commandObject == null) {
                    SimCommandObject simCommandObject = new SimCommandObject();
                    ProtoReader.NoteObject(simCommandObject, protoReader);
                    commandObject = simCommandObject;
                }
                bool flag2 = protoReader.ReadBoolean();
                commandObject.isExpression = flag2;
            } else if (num == 8) {
                if (commandObject == null) {
                    SimCommandObject simCommandObject = new SimCommandObject();
                    ProtoReader.NoteObject(simCommandObject, protoReader);
                    commandObject = simCommandObject;
                }
                string text5 = protoReader.ReadString();
                if (text5 != null) {
                    commandObject.extra = text5;
                }
            } else if (num == 514) {
                if (commandObject != null && !(commandObject is SimCommandObjectDerived)) {
                    SimCommandObjectDerived simCommandObjectDerived = new SimCommandObjectDerived();
                    ProtoReader.NoteObject(simCommandObjectDerived, protoReader);
                    commandObject = (SimCommandObject)ProtoReader.Merge(protoReader, commandObject, simCommandObjectDerived);
                }
                // When commandObject is still null this cast yields null, and null is what the
                // derived overload receives. A SimCommandObjectDerived passes through unchanged.
                SimCommandObjectDerived simCommandObjectDerived2 = (SimCommandObjectDerived)commandObject;
                SubItemToken token = ProtoReader.StartSubItem(protoReader);
                // This calls the SimCommandObjectDerived overload with
                // the sub-item bounds set. Its result replaces the current instance.
                commandObject = MySerializer.Read(simCommandObjectDerived2, protoReader);
                ProtoReader.EndSubItem(token, protoReader);
            } else {
                // Unknown field numbers still trigger instance creation before being skipped, so a
                // message containing only foreign fields returns an object rather than null.
                if (commandObject == null) {
                    SimCommandObject simCommandObject = new SimCommandObject();
                    ProtoReader.NoteObject(simCommandObject, protoReader);
                    commandObject = simCommandObject;
                }
                protoReader.SkipField();
            }
        }
        // Reached with a null target only when the message had no fields at all; a new instance is
        // returned in that case, so this method never returns null.
        if (commandObject == null) {
            SimCommandObject simCommandObject = new SimCommandObject();
            ProtoReader.NoteObject(simCommandObject, protoReader);
            commandObject = simCommandObject;
        }
        return commandObject;
    }
    /// <summary>
    /// Writes each non-null element of items as a repeated field 1 string, with one header per
    /// element. Null elements are dropped and a null items array writes nothing; for example {"a",
    /// null, "b"} reads back as {"a", "b"}, and a null array reads back as whatever items a new
    /// instance starts with.
    /// </summary>
    private static void Write(ClassExtensions.StringArray stringArray, ProtoWriter protoWriter) {
        if (stringArray.GetType() != typeof(ClassExtensions.StringArray)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(ClassExtensions.StringArray), stringArray.GetType());
        }
        string[] items = stringArray.items;
        if (items != null) {
            for (int i = 0; i < items.Length; i++) {
                string text = items[i];
                if (text != null) {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, protoWriter);
                    ProtoWriter.WriteString(text, protoWriter);
                }
            }
        }
    }
    /// <summary>
    /// Runs of field 1 are appended to the target's current items rather than assigned; for example
    /// items {"x"} followed by a run "y", "z" gives {"x", "y", "z"}. Each run builds a fresh array
    /// sized old length plus run length, and a second run separated by another field appends again.
    /// </summary>
    private static ClassExtensions.StringArray Read(ClassExtensions.StringArray target, ProtoReader protoReader) {
        int num;
        while ((num = protoReader.ReadFieldHeader()) > 0) {
            if (num != 1) {
                if (target == null) {
                    ClassExtensions.StringArray stringArray = new ClassExtensions.StringArray();
                    ProtoReader.NoteObject(stringArray, protoReader);
                    target = stringArray;
                }
                protoReader.SkipField();
            } else {
                if (target == null) {
                    ClassExtensions.StringArray stringArray = new ClassExtensions.StringArray();
                    ProtoReader.NoteObject(stringArray, protoReader);
                    target = stringArray;
                }
                string[] items = target.items;
                List<string> list = new List<string>();
                // FieldNumber is captured before the loop so that TryReadFieldHeader consumes the
                // next header only when it repeats this same field; any other header is left for
                // the outer while loop.
                int fieldNumber = protoReader.FieldNumber;
                do {
                    list.Add(protoReader.ReadString());
                }
                while (protoReader.TryReadFieldHeader(fieldNumber));
                string[] array;
                string[] existing;
                // A null items array is treated as empty, so the first run sets items to exactly
                // the strings just read.
                if (items == null) {
                    existing = (array = new string[0]);
                }
                else {
                    array = items;
                    existing = items;
                }
                // For example num2 = 1 existing string and list.Count = 2 new strings give a
                // 3-element array, with the old value at index 0 and the new ones from index 1
                // onward.
                int num2 = array.Length;
                string[] array2 = new string[num2 + list.Count];
                if (num2 != 0) {
                    existing.CopyTo(array2, 0);
                }
                list.CopyTo(array2, num2);
                string[] array3 = array2;
                if (array3 != null) {
                    target.items = array3;
                }
            }
        }
        if (target == null) {
            ClassExtensions.StringArray stringArray = new ClassExtensions.StringArray();
            ProtoReader.NoteObject(stringArray, protoReader);
            target = stringArray;
        }
        return target;
    }
    /// <summary>
    /// Writes each list entry as a field 1 sub-item in list order, then index, historyCount and
    /// maxHistory as unconditional ints, and storedCommand only when non-null. Entries must be
    /// non-null, because the StringArray Write overload calls GetType on its argument.
    /// </summary>
    private static void Write(History history, ProtoWriter protoWriter) {
        if (history.GetType() != typeof(History)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(History), history.GetType());
        }
        List<ClassExtensions.StringArray> list = history.list;
        if (list != null) {
            List<ClassExtensions.StringArray>.Enumerator enumerator = list.GetEnumerator();
            while (enumerator.MoveNext()) {
                ClassExtensions.StringArray stringArray = enumerator.Current;
                ProtoWriter.WriteFieldHeader(1, WireType.String, protoWriter);
                SubItemToken subItemToken = ProtoWriter.StartSubItem(stringArray, protoWriter);
                MySerializer.Write(stringArray, protoWriter);
                ProtoWriter.EndSubItem(subItemToken, protoWriter);
            }
        }
        // Fields 2, 4 and 5 are always emitted, so zero values are written explicitly rather than
        // left out.
        int num = history.index;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, protoWriter);
        ProtoWriter.WriteInt32(num, protoWriter);
        string text = history.storedCommand;
        if (text != null) {
            ProtoWriter.WriteFieldHeader(3, WireType.String, protoWriter);
            ProtoWriter.WriteString(text, protoWriter);
        }
        int num2 = history.historyCount;
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, protoWriter);
        ProtoWriter.WriteInt32(num2, protoWriter);
        int num3 = history.maxHistory;
        ProtoWriter.WriteFieldHeader(5, WireType.Variant, protoWriter);
        ProtoWriter.WriteInt32(num3, protoWriter);
    }
    /// <summary>
    /// Unlike StringArray.items, the list here is replaced rather than appended: each run of field
    /// 1 builds a new List and assigns it, so any list already on a supplied target is discarded.
    /// If runs of field 1 were split by other fields, only the last run would survive; Write emits
    /// all entries together at the start, so its own output forms a single run.
    /// </summary>
    private static History Read(History input, ProtoReader protoReader) {
        int num;
        while ((num = protoReader.ReadFieldHeader()) > 0) {
            if (num == 1) {
                if (input == null) {
                    History history = new History();
                    ProtoReader.NoteObject(history, protoReader);
                    input = history;
                }
                List<ClassExtensions.StringArray> list = null;
                if (list == null) {
                    list = new List<ClassExtensions.StringArray>();
                }
                int fieldNumber = protoReader.FieldNumber;
                do {
                    List<ClassExtensions.StringArray> targetList = list;
                    SubItemToken token = ProtoReader.StartSubItem(protoReader);
                    // Every entry is read with a null target, so each element is a new StringArray
                    // instead of a merge into an existing one. Its sub-item token confines the
                    // nested read to that entry's bytes.
                    ClassExtensions.StringArray value = MySerializer.Read((ClassExtensions.StringArray)null, protoReader);
                    ProtoReader.EndSubItem(token, protoReader);
                    targetList.Add(value);
                }
                while (protoReader.TryReadFieldHeader(fieldNumber));
                if (list != null) {
                    input.list = list;
                }
            } else if (num == 2) {
                if (input == null) {
                    History history = new History();
                    ProtoReader.NoteObject(history, protoReader);
                    input = history;
                }
                int value2 = protoReader.ReadInt32();
                input.index = value2;
            } else if (num == 3) {
                if (input == null) {
                    History history = new History();
                    ProtoReader.NoteObject(history, protoReader);
                    input = history;
                }
                string text = protoReader.ReadString();
                if (text != null) {
                    input.storedCommand = text;
                }
            } else if (num == 4) {
                if (input == null) {
                    History history = new History();
                    ProtoReader.NoteObject(history, protoReader);
                    input = history;
                }
                int value3 = protoReader.ReadInt32();
                input.historyCount = value3;
            } else if (num == 5) {
                if (input == null) {
                    History history = new History();
                    ProtoReader.NoteObject(history, protoReader);
                    input = history;
                }
                int value4 = protoReader.ReadInt32();
                input.maxHistory = value4;
            } else {
                // Unknown fields create the History if needed and are skipped, keeping any fields
                // already read.
                if (input == null) {
                    History history = new History();
                    ProtoReader.NoteObject(history, protoReader);
                    input = history;
                }
                protoReader.SkipField();
            }
        }
        if (input == null) {
            History history = new History();
            ProtoReader.NoteObject(history, protoReader);
            input = history;
        }
        return input;
    }
    /// <summary>
    /// Writes the two RouterConfig members as sub-items 1 and 2, the two Interface members as 3 and
    /// 4, and the two Ospf members as 5 and 6, each only when non-null. Area goes out as field 7
    /// every time, even when 0.
    /// </summary>
    private static void Write(OspfDbEntry entry, ProtoWriter protoWriter) {
        if (entry.GetType() != typeof(OspfDbEntry)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(OspfDbEntry), entry.GetType());
        }
        RouterConfig deviceA = entry.DeviceA;
        if (deviceA != null) {
            ProtoWriter.WriteFieldHeader(1, WireType.String, protoWriter);
            SubItemToken subItemToken = ProtoWriter.StartSubItem(deviceA, protoWriter);
            MySerializer.Write(deviceA, protoWriter);
            ProtoWriter.EndSubItem(subItemToken, protoWriter);
        }
        RouterConfig deviceB = entry.DeviceB;
        if (deviceB != null) {
            ProtoWriter.WriteFieldHeader(2, WireType.String, protoWriter);
            SubItemToken subItemToken = ProtoWriter.StartSubItem(deviceB, protoWriter);
            MySerializer.Write(deviceB, protoWriter);
            ProtoWriter.EndSubItem(subItemToken, protoWriter);
        }
        Interface interfaceA = entry.InterfaceA;
        if (interfaceA != null) {
            ProtoWriter.WriteFieldHeader(3, WireType.String, protoWriter);
            SubItemToken subItemToken = ProtoWriter.StartSubItem(interfaceA, protoWriter);
            MySerializer.Write(interfaceA, protoWriter);
            ProtoWriter.EndSubItem(subItemToken, protoWriter);
        }
        Interface interfaceB = entry.InterfaceB;
        if (interfaceB != null) {
            ProtoWriter.WriteFieldHeader(4, WireType.String, protoWriter);
            SubItemToken subItemToken = ProtoWriter.StartSubItem(interfaceB, protoWriter);
            MySerializer.Write(interfaceB, protoWriter);
            ProtoWriter.EndSubItem(subItemToken, protoWriter);
        }
        Ospf ospfA = entry.OspfA;
        if (ospfA != null) {
            ProtoWriter.WriteFieldHeader(5, WireType.String, protoWriter);
            SubItemToken subItemToken = ProtoWriter.StartSubItem(ospfA, protoWriter);
            // The Ospf values are written through the Router overload.
            // Read goes through the same overload and casts the result back to Ospf, so both sides
            // must keep using it.
            MySerializer.Write((Router)ospfA, protoWriter);
            ProtoWriter.EndSubItem(subItemToken, protoWriter);
        }
        Ospf ospfB = entry.OspfB;
        if (ospfB != null) {
            ProtoWriter.WriteFieldHeader(6, WireType.String, protoWriter);
            SubItemToken subItemToken = ProtoWriter.StartSubItem(ospfB, protoWriter);
            MySerializer.Write((Router)ospfB, protoWriter);
            ProtoWriter.EndSubItem(subItemToken, protoWriter);
        }
        int area = entry.Area;
        ProtoWriter.WriteFieldHeader(7, WireType.Variant, protoWriter);
        ProtoWriter.WriteInt32(area, protoWriter);
    }
    /// <summary>
    /// Each sub-item field passes the entry's current value for that member as the merge target,
    /// and the result is stored only when non-null, so a missing field or a null result leaves the
    /// member as it was. Fields may arrive in any order, since each header is matched
    /// independently.
    /// </summary>
    private static OspfDbEntry Read(OspfDbEntry entry, ProtoReader protoReader) {
        int num;
        while ((num = protoReader.ReadFieldHeader()) > 0) {
            if (num == 1) {
                if (entry == null) {
                    OspfDbEntry ospfDbEntry = new OspfDbEntry();
                    ProtoReader.NoteObject(ospfDbEntry, protoReader);
                    entry = ospfDbEntry;
                }
                // DeviceA is fetched before StartSubItem so that the RouterConfig overload
                // receives the existing object as its target; the same pattern repeats for DeviceB
                // and both Interface members.
                RouterConfig deviceA = entry.DeviceA;
                SubItemToken token = ProtoReader.StartSubItem(protoReader);
                RouterConfig routerConfig = MySerializer.Read(deviceA, protoReader);
                ProtoReader.EndSubItem(token, protoReader);
                if (routerConfig != null) {
                    entry.DeviceA = routerConfig;
                }
            } else if (num == 2) {
                if (entry == null) {
                    OspfDbEntry ospfDbEntry = new OspfDbEntry();
                    ProtoReader.NoteObject(ospfDbEntry, protoReader);
                    entry = ospfDbEntry;
                }
                RouterConfig deviceB = entry.DeviceB;
                SubItemToken token2 = ProtoReader.StartSubItem(protoReader);
                RouterConfig routerConfig2 = MySerializer.Read(deviceB, protoReader);
                ProtoReader.EndSubItem(token2, protoReader);
                if (routerConfig2 != null) {
                    entry.DeviceB = routerConfig2;
                }
            } else if (num == 3) {
                if (entry == null) {
                    OspfDbEntry ospfDbEntry = new OspfDbEntry();
                    ProtoReader.NoteObject(ospfDbEntry, protoReader);
                    entry = ospfDbEntry;
                }
                Interface interfaceA = entry.InterfaceA;
                SubItemToken token3 = ProtoReader.StartSubItem(protoReader);
                Interface @interface = MySerializer.Read(interfaceA, protoReader);
                ProtoReader.EndSubItem(token3, protoReader);
                if (@interface != null) {
                    entry.InterfaceA = @interface;
                }
            } else if (num == 4) {
                if (entry == null) {
                    OspfDbEntry ospfDbEntry = new OspfDbEntry();
                    ProtoReader.NoteObject(ospfDbEntry, protoReader);
                    entry = ospfDbEntry;
                }
                Interface interfaceB = entry.InterfaceB;
                SubItemToken token4 = ProtoReader.StartSubItem(protoReader);
                Interface interface2 = MySerializer.Read(interfaceB, protoReader);
                ProtoReader.EndSubItem(token4, protoReader);
                if (interface2 != null) {
                    entry.InterfaceB = interface2;
                }
            } else if (num == 5) {
                if (entry == null) {
                    OspfDbEntry ospfDbEntry = new OspfDbEntry();
                    ProtoReader.NoteObject(ospfDbEntry, protoReader);
                    entry = ospfDbEntry;
                }
                Ospf ospfA = entry.OspfA;
                SubItemToken token5 = ProtoReader.StartSubItem(protoReader);
                // The cast throws InvalidCastException if the Router overload returns a Router
                // that is not an Ospf; a null result passes the cast and leaves OspfA unchanged.
                Ospf ospf = (Ospf)MySerializer.Read((Router)ospfA, protoReader);
                ProtoReader.EndSubItem(token5, protoReader);
                if (ospf != null) {
                    entry.OspfA = ospf;
                }
            } else if (num == 6) {
                if (entry == null) {
                    OspfDbEntry ospfDbEntry = new OspfDbEntry();
                    ProtoReader.NoteObject(ospfDbEntry, protoReader);
                    entry = ospfDbEntry;
                }
                Ospf ospfB = entry.OspfB;
                SubItemToken token6 = ProtoReader.StartSubItem(protoReader);
                Ospf ospf2 = (Ospf)MySerializer.Read((Router)ospfB, protoReader);
                ProtoReader.EndSubItem(token6, protoReader);
                if (ospf2 != null) {
                    entry.OspfB = ospf2;
                }
            } else if (num == 7) {
                if (entry == null) {
                    OspfDbEntry ospfDbEntry = new OspfDbEntry();
                    ProtoReader.NoteObject(ospfDbEntry, protoReader);
                    entry = ospfDbEntry;
                }
                int value = protoReader.ReadInt32();
                entry.Area = value;
            } else {
                // Unknown fields are skipped after ensuring the entry exists, so foreign data
                // between known fields does not stop the read.
                if (entry == null) {
                    OspfDbEntry ospfDbEntry = new OspfDbEntry();
                    ProtoReader.NoteObject(ospfDbEntry, protoReader);
                    entry = ospfDbEntry;
                }
                protoReader.SkipField();
            }
        }
        // With no fields at all a fresh entry is returned, so callers never receive null from this
        // overload.
        if (entry == null) {
            OspfDbEntry ospfDbEntry = new OspfDbEntry();
            ProtoReader.NoteObject(ospfDbEntry, protoReader);
            entry = ospfDbEntry;
        }
        return entry;
    }
    /// <summary>
    /// The enum is written as fixed wire values, Router=1, Switch=2, PC=3 and Unknown=4,
    /// independent of the members' underlying numbers. Reordering or renumbering the enum will not
    /// change stored data, but any member outside these four throws.
    /// </summary>
    private static void Write(RouterConfig.NetworkDeviceType networkDeviceType, ProtoWriter protoWriter) {
        // The header is written before the value is checked, so an out-of-range member reaches
        // ThrowEnumException after the field 1 header is already in the output.
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, protoWriter);
        if (networkDeviceType == RouterConfig.NetworkDeviceType.Router) {
            ProtoWriter.WriteInt32(1, protoWriter);
        }
        else if (networkDeviceType == RouterConfig.NetworkDeviceType.Switch) {
            ProtoWriter.WriteInt32(2, protoWriter);
        }
        else if (networkDeviceType == RouterConfig.NetworkDeviceType.PC) {
            ProtoWriter.WriteInt32(3, protoWriter);
        }
        else if (networkDeviceType == RouterConfig.NetworkDeviceType.Unknown) {
            ProtoWriter.WriteInt32(4, protoWriter);
        }
        else {
            ProtoWriter.ThrowEnumException(protoWriter, networkDeviceType);
        }
    }
    /// <summary>
    /// Reads one Int32 at the reader's current position with no field-header loop, and maps wire
    /// values 1 to 4 back to members; for example 3 gives PC. Any other number is passed to
    /// ThrowEnumException together with the enum type.
    /// </summary>
    private static RouterConfig.NetworkDeviceType Read(RouterConfig.NetworkDeviceType networkDeviceType, ProtoReader protoReader) {
        RouterConfig.NetworkDeviceType result = default(RouterConfig.NetworkDeviceType);
        int num = protoReader.ReadInt32();
        if (num == 1) {
            result = RouterConfig.NetworkDeviceType.Router;
        }
        else if (num == 2) {
            result = RouterConfig.NetworkDeviceType.Switch;
        }
        else if (num == 3) {
            result = RouterConfig.NetworkDeviceType.PC;
        }
        else if (num == 4) {
            result = RouterConfig.NetworkDeviceType.Unknown;
        }
        else {
            protoReader.ThrowEnumException(typeof(RouterConfig.NetworkDeviceType), num);
        }
        return result;
    }
    /// <summary>
    /// Gives the object-based Deserialize path a way to handle a null boxed value by substituting
    /// the enum's default. When a value is present it is unboxed and sent to the same overload, so
    /// both cases read the same Int32 from the stream.
    /// </summary>
    internal static object ReadNetworkDeviceType(object networkDeviceType, ProtoReader protoReader) {
        if (networkDeviceType == null) {
            return MySerializer.Read(default(RouterConfig.NetworkDeviceType), protoReader);
        }
        return MySerializer.Read((RouterConfig.NetworkDeviceType)networkDeviceType, protoReader);
    }
}
