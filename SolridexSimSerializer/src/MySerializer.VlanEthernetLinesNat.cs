/*
 * Converts Vlan, Ethernet, Line with its ConLine, VtyLine and AuxLine subtypes, and Nat objects to
 * and from protobuf wire format by hand, with one Write and one Read overload per type inside the
 * MySerializer type model. Each Write first settles the runtime type and then emits numbered
 * fields in a fixed order. Each Read loops over field headers, creates the object when it first
 * needs one, stores the fields it knows and skips the rest. A Line subtype travels as a nested
 * message under field 505, 506 or 507, written before the base fields, and Read(Line) swaps its
 * result to that subtype when the marker arrives. The field numbers and wire types in each Write
 * must match the cases in the Read of the same type.
 */
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.Serialization;
using System.Security;
using System.Threading;

    
    public sealed partial class MySerializer : TypeModel
    {      
        /// <summary>
        /// Writes the six Vlan fields in field-number order. The exact-type check rejects any
        /// subclass, because a subclass's extra members have no field numbers here and would be
        /// lost. Index, the two flags and stpPriority are written even when they are zero or false,
        /// so a reader always sees them. Name and Protocol are left out when null.
        /// </summary>
        private static void Write(Vlan instance, ProtoBuf.ProtoWriter writer)
        {
            object obj = instance;
            if (obj.GetType() != typeof(Vlan))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Vlan), obj.GetType());
            }
            // Index goes out as a plain varint. A negative Int32 is sign-extended to 64 bits on
            // the wire, so -1 takes ten bytes, while 5 takes one.
            int value = instance.Index;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            string value2 = instance.Name;
            // A null Name writes no field 2 at all. On read the property then keeps whatever value
            // the target object already holds; it is not set to null.
            if (value2 != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(value2, writer);
            }
            string value3 = instance.Protocol;
            if (value3 != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(value3, writer);
            }
            // Both flags are written unconditionally, so false travels as an explicit field 4 or 5
            // and is not left out.
            bool value4 = instance.exists;
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(value4, writer);
            bool value5 = instance.logicalExists;
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(value5, writer);
            // stpPriority is unsigned, so WriteUInt32 emits it without sign extension. For
            // example, 4096 needs 13 bits and fits in two 7-bit varint bytes.
            uint value6 = instance.stpPriority;
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteUInt32(value6, writer);
        }
        
        /// <summary>
        /// Fills a Vlan from the current message or sub-message. instance may be an existing object
        /// to merge into, or null. The object is created when the first field arrives or, for an
        /// empty message, after the loop, so a Vlan is returned in every case. Fields absent from
        /// the stream leave existing values untouched, and a field number that appears twice keeps
        /// the later value.
        /// </summary>
        private static Vlan Read(Vlan instance, ProtoBuf.ProtoReader reader)
        {
            int num;
            // ReadFieldHeader returns the next field number, or 0 at the end of the message or
            // sub-item, which ends the loop.
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                // The nested if chain acts as a switch on num. Each branch makes sure an object
                // exists, stores one field and continues the loop.
                int num2;
                if (num != 1)
                {
                    string str;
                    bool flag;
                    if (num != 2)
                    {
                        if (num != 3)
                        {
                            if (num != 4)
                            {
                                if (num != 5)
                                {
                                    if (num != 6)
                                    {
                                        // Unknown field numbers are skipped according to their
                                        // wire type, so data carrying extra fields still loads.
                                        // The object is created first, so a message made only of
                                        // unknown fields still yields a Vlan, not null.
                                        if (instance == null)
                                        {
                                            Vlan vlan = new Vlan();
                                            // NoteObject registers the new object with the reader
                                            // before any field is set; this is protobuf-net's hook
                                            // for reference-tracked objects. OnDeserializing then
                                            // runs once, before the first value is assigned.
                                            ProtoBuf.ProtoReader.NoteObject(vlan, reader);
                                            vlan.OnDeserializing();
                                            instance = vlan;
                                        }
                                        reader.SkipField();
                                        continue;
                                    }
                                    if (instance == null)
                                    {
                                        Vlan vlan = new Vlan();
                                        ProtoBuf.ProtoReader.NoteObject(vlan, reader);
                                        vlan.OnDeserializing();
                                        instance = vlan;
                                    }
                                    // Read unsigned to mirror WriteUInt32 in Write. Reading it
                                    // with ReadInt32 would misinterpret values above
                                    // Int32.MaxValue.
                                    uint num3 = reader.ReadUInt32();
                                    instance.stpPriority = num3;
                                    continue;
                                }
                                if (instance == null)
                                {
                                    Vlan vlan = new Vlan();
                                    ProtoBuf.ProtoReader.NoteObject(vlan, reader);
                                    vlan.OnDeserializing();
                                    instance = vlan;
                                }
                                flag = reader.ReadBoolean();
                                instance.logicalExists = flag;
                                continue;
                            }
                            if (instance == null)
                            {
                                Vlan vlan = new Vlan();
                                ProtoBuf.ProtoReader.NoteObject(vlan, reader);
                                vlan.OnDeserializing();
                                instance = vlan;
                            }
                            flag = reader.ReadBoolean();
                            instance.exists = flag;
                            continue;
                        }
                        if (instance == null)
                        {
                            Vlan vlan = new Vlan();
                            ProtoBuf.ProtoReader.NoteObject(vlan, reader);
                            vlan.OnDeserializing();
                            instance = vlan;
                        }
                        // A null result leaves Protocol unchanged. A present but empty string
                        // still replaces it.
                        str = reader.ReadString();
                        if (str != null)
                        {
                            instance.Protocol = str;
                        }
                        continue;
                    }
                    if (instance == null)
                    {
                        Vlan vlan = new Vlan();
                        ProtoBuf.ProtoReader.NoteObject(vlan, reader);
                        vlan.OnDeserializing();
                        instance = vlan;
                    }
                    str = reader.ReadString();
                    if (str != null)
                    {
                        instance.Name = str;
                    }
                    continue;
                }
                if (instance == null)
                {
                    Vlan vlan = new Vlan();
                    ProtoBuf.ProtoReader.NoteObject(vlan, reader);
                    vlan.OnDeserializing();
                    instance = vlan;
                }
                num2 = reader.ReadInt32();
                instance.Index = num2;
            }
            // Reached when the message had no fields and instance was null; a fresh Vlan is still
            // built with OnDeserializing run. Output from Write(Vlan) never takes this path,
            // because Index and the flags are always written.
            if (instance == null)
            {
                Vlan vlan = new Vlan();
                ProtoBuf.ProtoReader.NoteObject(vlan, reader);
                vlan.OnDeserializing();
                instance = vlan;
            }
            return instance;
        }
    
        /// <summary>
        /// Writes Ethernet's single mapped member as field 1. A null TypeOfEthernet gives an empty
        /// message, which Read(Ethernet) turns back into a new Ethernet.
        /// </summary>
        private static void Write(Ethernet instance, ProtoBuf.ProtoWriter writer)
        {
            object obj = instance;
            if (obj.GetType() != typeof(Ethernet))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Ethernet), obj.GetType());
            }
            string value = instance.TypeOfEthernet;
            if (value != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(value, writer);
            }
        }
        
        /// <summary>
        /// Mirrors Write(Ethernet). Field 1 sets TypeOfEthernet and any other field is skipped. The
        /// object is created lazily, and OnDeserializing runs only when this method creates it, not
        /// when a caller passes one in.
        /// </summary>
        private static Ethernet Read(Ethernet instance, ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                if (num != 1)
                {
                    if (instance == null)
                    {
                        Ethernet ethernet = new Ethernet();
                        ProtoBuf.ProtoReader.NoteObject(ethernet, reader);
                        ethernet.OnDeserializing();
                        instance = ethernet;
                    }
                    reader.SkipField();
                }
                else
                {
                    if (instance == null)
                    {
                        Ethernet ethernet = new Ethernet();
                        ProtoBuf.ProtoReader.NoteObject(ethernet, reader);
                        ethernet.OnDeserializing();
                        instance = ethernet;
                    }
                    string text = reader.ReadString();
                    if (text != null)
                    {
                        instance.TypeOfEthernet = text;
                    }
                }
            }
            if (instance == null)
            {
                Ethernet ethernet = new Ethernet();
                ProtoBuf.ProtoReader.NoteObject(ethernet, reader);
                ethernet.OnDeserializing();
                instance = ethernet;
            }
            return instance;
        }
    
        /// <summary>
        /// Writes a Line with the subtype part first. A ConLine, VtyLine or AuxLine goes as a
        /// nested message under field 505, 506 or 507, and the shared base fields 1 to 9 then
        /// follow in the outer message. With the marker first, Read(Line) creates the subtype
        /// before any base field arrives, so no Merge is needed. A plain Line writes no marker.
        /// Example: a ConLine gives field 505 wrapping an empty nested message, since
        /// Write(ConLine) has no fields, followed by fields 1 to 9.
        /// </summary>
        private static void Write(Line instance, ProtoBuf.ProtoWriter writer)
        {
            // The is checks run in the order ConLine, VtyLine, AuxLine, and at most one branch
            // writes a marker.
            ConLine cline = instance as ConLine;
            if (instance is ConLine)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(505, ProtoBuf.WireType.String, writer);
                // StartSubItem opens a length-delimited slot and EndSubItem completes it with the
                // nested length. The pair must wrap exactly the nested Write call. Here null is
                // passed as the object for the slot.
                ProtoBuf.SubItemToken subItemToken = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(cline, writer);
                ProtoBuf.ProtoWriter.EndSubItem(subItemToken, writer);
            }
            else
            {
                VtyLine vtyline = instance as VtyLine;
                if (instance is VtyLine)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(506, ProtoBuf.WireType.String, writer);
                    ProtoBuf.SubItemToken subItemToken2 = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                    Write(vtyline, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(subItemToken2, writer);
                }
                else
                {
                    AuxLine auxline = instance as AuxLine;
                    if (instance is AuxLine)
                    {
                        ProtoBuf.ProtoWriter.WriteFieldHeader(507, ProtoBuf.WireType.String, writer);
                        ProtoBuf.SubItemToken subItemToken3 = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                        Write(auxline, writer);
                        ProtoBuf.ProtoWriter.EndSubItem(subItemToken3, writer);
                    }
                    else
                    {
                        object obj = instance;
                        // Reached only when instance is none of the three known subtypes. An exact
                        // Line passes, and any other derived type throws before any base field is
                        // written.
                        if (obj.GetType() != typeof(Line))
                        {
                            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Line), obj.GetType());
                        }
                    }
                }
            }
            // Base fields are written for every Line, whatever its subtype. Number, NumberTrue,
            // Timeout and the four flags are always emitted, while Type and Password are left out
            // when null.
            int value = instance.Number;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            int value2 = instance.NumberTrue;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(value2, writer);
            string value3 = instance.Type;
            if (value3 != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(value3, writer);
            }
            string value4 = instance.Password;
            if (value4 != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(value4, writer);
            }
            bool value5 = instance.logSync;
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(value5, writer);
            // Timeout is an Int64 varint. A value up to 127 takes one byte, and any negative value
            // takes ten.
            long value6 = instance.Timeout;
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt64(value6, writer);
            bool value7 = instance.login;
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(value7, writer);
            bool value8 = instance.inUse;
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(value8, writer);
            bool value9 = instance.on;
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(value9, writer);
        }
        
        /// <summary>
        /// Reads a Line and may change which object it returns. When field 505, 506 or 507 arrives,
        /// the result becomes a ConLine, VtyLine or AuxLine, so callers must use the return value
        /// and not the instance they passed. Base fields 1 to 9 go on whatever object is current,
        /// and unknown fields are skipped. Unlike the Vlan and Ethernet readers, this reader does
        /// not call OnDeserializing on the objects it creates.
        /// </summary>
        private static Line Read(Line instance, ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                int num2;
                string text;
                bool flag;
                long num3;
                if (num != 1)
                {
                    if (num != 2)
                    {
                        if (num != 3)
                        {
                            if (num != 4)
                            {
                                if (num != 5)
                                {
                                    if (num != 6)
                                    {
                                        if (num != 7)
                                        {
                                            if (num != 8)
                                            {
                                                if (num != 9)
                                                {
                                                    if (num != 505)
                                                    {
                                                        if (num != 506)
                                                        {
                                                            if (num != 507)
                                                            {
                                                                // Any other field number is skipped, after a plain
                                                                // Line has been created if none existed yet.
                                                                if (instance == null)
                                                                {
                                                                    Line line = new Line();
                                                                    ProtoBuf.ProtoReader.NoteObject(line, reader);
                                                                    instance = line;
                                                                }
                                                                reader.SkipField();
                                                                continue;
                                                            }
                                                            // If base fields came before the marker, instance is
                                                            // already a plain Line or another subtype. A new
                                                            // AuxLine is then created, and Merge carries the
                                                            // existing object's fields into it, so values read
                                                            // so far are kept. When instance is null, nothing is
                                                            // created here; the null passes through the cast to
                                                            // Read(AuxLine), which creates the AuxLine.
                                                            if (instance != null && !(instance is AuxLine))
                                                            {
                                                                ProtoBuf.ProtoReader mergeReader = reader;
                                                                Line existing = instance;
                                                                AuxLine auxLine = new AuxLine();
                                                                ProtoBuf.ProtoReader.NoteObject(auxLine, reader);
                                                                instance = (Line)ProtoBuf.ProtoReader.Merge(mergeReader, existing, auxLine);
                                                            }
                                                            // This cast cannot fail, because instance is null,
                                                            // already an AuxLine, or the AuxLine returned by
                                                            // Merge.
                                                            AuxLine auxTarget = (AuxLine)instance;
                                                            // The subtype's own fields sit inside the nested
                                                            // message. StartSubItem limits the reader to that
                                                            // message, so Read(AuxLine) stops at its end, and
                                                            // EndSubItem returns the reader to the outer Line
                                                            // message.
                                                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                                                            AuxLine auxResult = Read(auxTarget, reader);
                                                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                                                            // The returned AuxLine replaces instance, so any
                                                            // base fields read later land on it.
                                                            instance = auxResult;
                                                            continue;
                                                        }
                                                        else
                                                        {
                                                            // Same switch-over as for field 507, here for
                                                            // VtyLine: a non-VtyLine object is merged into a new
                                                            // VtyLine before the nested message is read.
                                                            if (instance != null && !(instance is VtyLine))
                                                            {
                                                                ProtoBuf.ProtoReader mergeReader2 = reader;
                                                                Line existing2 = instance;
                                                                VtyLine vtyLine = new VtyLine();
                                                                ProtoBuf.ProtoReader.NoteObject(vtyLine, reader);
                                                                instance = (Line)ProtoBuf.ProtoReader.Merge(mergeReader2, existing2, vtyLine);
                                                            }
                                                            VtyLine vtyTarget = (VtyLine)instance;
                                                            ProtoBuf.SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
                                                            VtyLine vtyLine2 = Read(vtyTarget, reader);
                                                            ProtoBuf.ProtoReader.EndSubItem(token2, reader);
                                                            instance = vtyLine2;
                                                            continue;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Same switch-over for ConLine. Trace of Write's
                                                        // output for a ConLine, starting with a null
                                                        // instance: field 505 comes first, the null cast
                                                        // passes, Read(ConLine) creates the ConLine and
                                                        // finds no fields inside, then fields 1 to 9 fill
                                                        // that ConLine, and it is returned.
                                                        if (instance != null && !(instance is ConLine))
                                                        {
                                                            ProtoBuf.ProtoReader mergeReader3 = reader;
                                                            Line existing3 = instance;
                                                            ConLine conLine = new ConLine();
                                                            ProtoBuf.ProtoReader.NoteObject(conLine, reader);
                                                            instance = (Line)ProtoBuf.ProtoReader.Merge(mergeReader3, existing3, conLine);
                                                        }
                                                        ConLine conTarget = (ConLine)instance;
                                                        ProtoBuf.SubItemToken token3 = ProtoBuf.ProtoReader.StartSubItem(reader);
                                                        ConLine conLine2 = Read(conTarget, reader);
                                                        ProtoBuf.ProtoReader.EndSubItem(token3, reader);
                                                        instance = conLine2;
                                                        continue;
                                                    }
                                                }
                                                else
                                                {
                                                    if (instance == null)
                                                    {
                                                        Line line = new Line();
                                                        ProtoBuf.ProtoReader.NoteObject(line, reader);
                                                        instance = line;
                                                    }
                                                    flag = reader.ReadBoolean();
                                                    instance.on = flag;
                                                    continue;
                                                }
                                            }
                                            else
                                            {
                                                if (instance == null)
                                                {
                                                    Line line = new Line();
                                                    ProtoBuf.ProtoReader.NoteObject(line, reader);
                                                    instance = line;
                                                }
                                                flag = reader.ReadBoolean();
                                                instance.inUse = flag;
                                                continue;
                                            }
                                        }
                                        else
                                        {
                                            if (instance == null)
                                            {
                                                Line line = new Line();
                                                ProtoBuf.ProtoReader.NoteObject(line, reader);
                                                instance = line;
                                            }
                                            flag = reader.ReadBoolean();
                                            instance.login = flag;
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        if (instance == null)
                                        {
                                            Line line = new Line();
                                            ProtoBuf.ProtoReader.NoteObject(line, reader);
                                            instance = line;
                                        }
                                        // Read as Int64 to match the WriteInt64 call in Write.
                                        num3 = reader.ReadInt64();
                                        instance.Timeout = num3;
                                        continue;
                                    }
                                }
                                else
                                {
                                    if (instance == null)
                                    {
                                        Line line = new Line();
                                        ProtoBuf.ProtoReader.NoteObject(line, reader);
                                        instance = line;
                                    }
                                    flag = reader.ReadBoolean();
                                    instance.logSync = flag;
                                    continue;
                                }
                            }
                            else
                            {
                                if (instance == null)
                                {
                                    Line line = new Line();
                                    ProtoBuf.ProtoReader.NoteObject(line, reader);
                                    instance = line;
                                }
                                // A null result leaves Password unchanged. This mirrors Write,
                                // which omits field 4 when Password is null.
                                text = reader.ReadString();
                                if (text != null)
                                {
                                    instance.Password = text;
                                }
                                continue;
                            }
                        }
                        else
                        {
                            if (instance == null)
                            {
                                Line line = new Line();
                                ProtoBuf.ProtoReader.NoteObject(line, reader);
                                instance = line;
                            }
                            text = reader.ReadString();
                            if (text != null)
                            {
                                instance.Type = text;
                            }
                            continue;
                        }
                    }
                    else
                    {
                        if (instance == null)
                        {
                            Line line = new Line();
                            ProtoBuf.ProtoReader.NoteObject(line, reader);
                            instance = line;
                        }
                        num2 = reader.ReadInt32();
                        instance.NumberTrue = num2;
                        continue;
                    }
                }
                else
                {
                    if (instance == null)
                    {
                        Line line = new Line();
                        ProtoBuf.ProtoReader.NoteObject(line, reader);
                        instance = line;
                    }
                    num2 = reader.ReadInt32();
                    instance.Number = num2;
                }
            }
            // For an empty message with no instance passed in, the result is a plain Line, never a
            // subtype.
            if (instance == null)
            {
                Line line = new Line();
                ProtoBuf.ProtoReader.NoteObject(line, reader);
                instance = line;
            }
            return instance;
        }
    
        /// <summary>
        /// VtyLine maps no members of its own. After the exact-type check nothing is written, so
        /// the nested message under field 506 is empty.
        /// </summary>
        private static void Write(VtyLine instance, ProtoBuf.ProtoWriter writer)
        {
            object obj = instance;
            if (obj.GetType() != typeof(VtyLine))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(VtyLine), obj.GetType());
            }
        }
        
        /// <summary>
        /// Skips every field in the nested message and only supplies the object. It reuses instance
        /// when one is passed, including a VtyLine built by Merge in Read(Line), and otherwise
        /// creates one.
        /// </summary>
        private static VtyLine Read(VtyLine instance, ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                if (instance == null)
                {
                    VtyLine vtyLine = new VtyLine();
                    ProtoBuf.ProtoReader.NoteObject(vtyLine, reader);
                    instance = vtyLine;
                }
                reader.SkipField();
            }
            if (instance == null)
            {
                VtyLine vtyLine2 = new VtyLine();
                ProtoBuf.ProtoReader.NoteObject(vtyLine2, reader);
                instance = vtyLine2;
            }
            return instance;
        }
        
        /// <summary>
        /// As with VtyLine, only the type check runs, which gives an empty nested message under
        /// field 505.
        /// </summary>
        private static void Write(ConLine instance, ProtoBuf.ProtoWriter writer)
        {
            object obj = instance;
            if (obj.GetType() != typeof(ConLine))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(ConLine), obj.GetType());
            }
        }
        
        /// <summary>
        /// Skips all nested fields and returns the passed ConLine, or a new one when instance is
        /// null.
        /// </summary>
        private static ConLine Read(ConLine instance, ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                if (instance == null)
                {
                    ConLine conLine = new ConLine();
                    ProtoBuf.ProtoReader.NoteObject(conLine, reader);
                    instance = conLine;
                }
                reader.SkipField();
            }
            if (instance == null)
            {
                ConLine conLine2 = new ConLine();
                ProtoBuf.ProtoReader.NoteObject(conLine2, reader);
                instance = conLine2;
            }
            return instance;
        }
    
        /// <summary>
        /// AuxLine adds one field, initialized, numbered 1 inside its own nested message. It
        /// therefore does not clash with Line's field 1 in the outer message.
        /// </summary>
        private static void Write(AuxLine instance, ProtoBuf.ProtoWriter writer)
        {
            object obj = instance;
            if (obj.GetType() != typeof(AuxLine))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(AuxLine), obj.GetType());
            }
            bool value = instance.initialized;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(value, writer);
        }
        
        /// <summary>
        /// Reads the nested message that Read(Line) opened for field 507. Field 1 sets initialized,
        /// and anything else is skipped.
        /// </summary>
        private static AuxLine Read(AuxLine instance, ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                if (num != 1)
                {
                    if (instance == null)
                    {
                        AuxLine auxLine = new AuxLine();
                        ProtoBuf.ProtoReader.NoteObject(auxLine, reader);
                        instance = auxLine;
                    }
                    reader.SkipField();
                }
                else
                {
                    if (instance == null)
                    {
                        AuxLine auxLine = new AuxLine();
                        ProtoBuf.ProtoReader.NoteObject(auxLine, reader);
                        instance = auxLine;
                    }
                    bool initialized = reader.ReadBoolean();
                    instance.initialized = initialized;
                }
            }
            if (instance == null)
            {
                AuxLine auxLine = new AuxLine();
                ProtoBuf.ProtoReader.NoteObject(auxLine, reader);
                instance = auxLine;
            }
            return instance;
        }
    
        private static void Write(Nat instance, ProtoBuf.ProtoWriter writer)
        {
            object obj = instance;
            if (obj.GetType() != typeof(Nat))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Nat), obj.GetType());
            }
            string value = instance.Name;
            if (value != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(value, writer);
            }
            // IPAddress has no protobuf form, so it is stored as text, which Read(Nat) turns back
            // into an address with IPAddress.Parse.
            IPAddress value2 = instance.Start;
            if (value2 != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(value2.ToString(), writer);
            }
            IPAddress value3 = instance.End;
            if (value3 != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(value3.ToString(), writer);
            }
            IPAddress value4 = instance.Netmask;
            if (value4 != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(value4.ToString(), writer);
            }
            // Each list element gets its own field-5 header and its own length-delimited
            // sub-message. An empty list writes nothing, just like a null list. Example: two
            // elements give two consecutive field-5 entries, which Read(Nat) collects in one pass.
            List<ClassExtensions.StringArray> value5 = instance.Translations;
            if (value5 != null)
            {
                List<ClassExtensions.StringArray> list = value5;
                
                foreach (ClassExtensions.StringArray translation in list)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
                    // Here the element itself is passed to StartSubItem, unlike the Line subtypes,
                    // and its contents come from the StringArray overload of Write.
                    ProtoBuf.SubItemToken subItemToken = ProtoBuf.ProtoWriter.StartSubItem(translation, writer);
                    Write(translation, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(subItemToken, writer);
                }
            }
            string value6 = instance.Device;
            if (value6 != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(value6, writer);
            }
            bool value7 = instance.Overload;
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(value7, writer);
        }
        
        /// <summary>
        /// Fills a Nat from the message, creating it when the first field arrives, without any
        /// OnDeserializing call. The IP fields are parsed back from text, and consecutive field-5
        /// entries are gathered into one list.
        /// </summary>
        private static Nat Read(Nat instance, ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                IPAddress item;
                bool flag;
                string text;
                if (num != 1)
                {
                    IPAddress item2;
                    if (num != 2)
                    {
                        if (num != 3)
                        {
                            if (num != 4)
                            {
                                if (num != 5)
                                {
                                    if (num != 6)
                                    {
                                        if (num != 7)
                                        {
                                            if (instance == null)
                                            {
                                                Nat nat = new Nat();
                                                ProtoBuf.ProtoReader.NoteObject(nat, reader);
                                                instance = nat;
                                            }
                                            reader.SkipField();
                                            continue;
                                        }
                                        if (instance == null)
                                        {
                                            Nat nat = new Nat();
                                            ProtoBuf.ProtoReader.NoteObject(nat, reader);
                                            instance = nat;
                                        }
                                        flag = reader.ReadBoolean();
                                        instance.Overload = flag;
                                        continue;
                                    }
                                    else
                                    {
                                        if (instance == null)
                                        {
                                            Nat nat = new Nat();
                                            ProtoBuf.ProtoReader.NoteObject(nat, reader);
                                            instance = nat;
                                        }
                                        text = reader.ReadString();
                                        if (text != null)
                                        {
                                            instance.Device = text;
                                        }
                                        continue;
                                    }
                                }
                                else
                                {
                                    if (instance == null)
                                    {
                                        Nat nat = new Nat();
                                        ProtoBuf.ProtoReader.NoteObject(nat, reader);
                                        instance = nat;
                                    }
                                    // A new list is built for each run of consecutive field-5
                                    // entries and then assigned to Translations, which replaces
                                    // the list the property held before.
                                    List<ClassExtensions.StringArray> value = null;
                                    if (value == null)
                                    {
                                        value = new List<ClassExtensions.StringArray>();
                                    }
                                    // fieldNumber holds 5, so TryReadFieldHeader keeps consuming
                                    // entries while the next header is also field 5. It stops at
                                    // the first different header, which the outer loop then reads.
                                    // Example: headers 5, 5, 6 give a list of two, and then the
                                    // Device branch runs.
                                    int fieldNumber = reader.FieldNumber;
                                    do
                                    {
                                        List<ClassExtensions.StringArray> target = value;
                                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                                        // Each element is read into a new StringArray by the
                                        // StringArray overload of Read, bounded by its own
                                        // sub-item.
                                        ClassExtensions.StringArray translation = Read((ClassExtensions.StringArray)null, reader);
                                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                                        target.Add(translation);
                                    }
                                    while (reader.TryReadFieldHeader(fieldNumber));
                                    if (value != null)
                                    {
                                        instance.Translations = value;
                                    }
                                    continue;
                                }
                            }
                            else
                            {
                                if (instance == null)
                                {
                                    Nat nat = new Nat();
                                    ProtoBuf.ProtoReader.NoteObject(nat, reader);
                                    instance = nat;
                                }
                                // IPAddress.Parse throws FormatException on text that is not an
                                // address, and ArgumentNullException if ReadString gives null.
                                // Either exception aborts the whole read.
                                item = IPAddress.Parse(reader.ReadString());
                                if (item != null)
                                {
                                    instance.Netmask = item;
                                }
                                continue;
                            }
                        }
                        else
                        {
                            if (instance == null)
                            {
                                Nat nat = new Nat();
                                ProtoBuf.ProtoReader.NoteObject(nat, reader);
                                instance = nat;
                            }
                            item2 = IPAddress.Parse(reader.ReadString());
                            if (item2 != null)
                            {
                                instance.End = item2;
                            }
                            continue;
                        }
                    }
                    else
                    {
                        if (instance == null)
                        {
                            Nat nat = new Nat();
                            ProtoBuf.ProtoReader.NoteObject(nat, reader);
                            instance = nat;
                        }
                        // Start is parsed the same way as End and Netmask, so malformed text here
                        // also throws instead of being skipped.
                        item2 = IPAddress.Parse(reader.ReadString());
                        if (item2 != null)
                        {
                            instance.Start = item2;
                        }
                        continue;
                    }
                }
                else
                {
                    if (instance == null)
                    {
                        Nat nat = new Nat();
                        ProtoBuf.ProtoReader.NoteObject(nat, reader);
                        instance = nat;
                    }
                    text = reader.ReadString();
                    if (text != null)
                    {
                        instance.Name = text;
                    }
                }
            }
            // With no fields and no instance passed in, a bare Nat is returned. In that case
            // Translations and the address members keep whatever a new Nat holds.
            if (instance == null)
            {
                Nat nat = new Nat();
                ProtoBuf.ProtoReader.NoteObject(nat, reader);
                instance = nat;
            }
            return instance;
        }
    }
