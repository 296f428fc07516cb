/*
 * Serializes five types to and from the protobuf wire format with protobuf-net, using one Write
 * and one Read overload per type that must agree on field numbers and wire types. Write goes
 * through an object's members in rising field-number order and writes a header and a value for
 * each. It omits null references but always writes value-type members. Read loops over incoming
 * headers in any order and dispatches on the field number. It creates the target lazily and
 * registers it with ProtoReader.NoteObject, skips unknown numbers and leaves absent members as
 * they were, so reading into an existing instance merges into it.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using System.Collections.Generic;
using System.Net;
public sealed partial class MySerializer : TypeModel {
    /// <summary>
    /// Serializes a Session as fields 1 to 13. Index, Byte, LastUsed, Default and Line are value
    /// types and are written on every call, even when zero or false. Host, Address, Name, Device,
    /// LineType, PortIn, PortOut and Mode are left out when null, so a reader sees them as absent
    /// and keeps its own value.
    /// </summary>
    private static void Write(Session session, ProtoWriter writer) {
        // Only the exact Session type is accepted. A subclass instance throws through
        // ThrowUnexpectedSubtype instead of being written with just the members this method lists.
        if (session.GetType() != typeof(Session)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(Session), session.GetType());
        }
        int index;
        string host;
        IPAddress address;
        int byteValue;
        DateTime lastUsed;
        string name;
        bool isDefault;
        string device;
        int line;
        string lineType;
        string portIn;
        string portOut;
        string mode;
        index = session.Index;
        // Int32 goes out as a varint. Small non-negative values take one or two bytes, while a
        // negative Index takes the full ten-byte protobuf encoding.
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32(index, writer);
        host = session.Host;
        // A null string is skipped rather than written as empty, so null and absent read back the
        // same way. An empty string is still written and comes back empty.
        if (host == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(host, writer);
        }
        address = session.Address;
        if (address == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            ProtoWriter.WriteString(address.ToString(), writer);
        }
        byteValue = session.Byte;
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
        ProtoWriter.WriteInt32(byteValue, writer);
        lastUsed = session.LastUsed;
        // DateTime uses the String wire type because BclHelpers writes it as a length-prefixed
        // nested value rather than a single varint. Read must decode the same field number with
        // BclHelpers.ReadDateTime to match.
        ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
        BclHelpers.WriteDateTime(lastUsed, writer);
        name = session.Name;
        if (name == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
            ProtoWriter.WriteString(name, writer);
        }
        isDefault = session.Default;
        // False is written as 0 rather than omitted, so every stream from this method carries
        // field 7 and a reader always overwrites Default.
        ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(isDefault, writer);
        device = session.Device;
        if (device == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
            ProtoWriter.WriteString(device, writer);
        }
        line = session.Line;
        ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
        ProtoWriter.WriteInt32(line, writer);
        lineType = session.LineType;
        if (lineType == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
            ProtoWriter.WriteString(lineType, writer);
        }
        portIn = session.PortIn;
        if (portIn == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(11, WireType.String, writer);
            ProtoWriter.WriteString(portIn, writer);
        }
        portOut = session.PortOut;
        if (portOut == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(12, WireType.String, writer);
            ProtoWriter.WriteString(portOut, writer);
        }
        mode = session.Mode;
        if (mode == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(13, WireType.String, writer);
            ProtoWriter.WriteString(mode, writer);
        }
    }
    /// <summary>
    /// Reads fields into session. When that argument is null, a new Session is created at
    /// the first field. Fields that are absent in the stream leave the existing values untouched,
    /// so passing an instance merges the stream into it.
    /// </summary>
    private static Session Read(Session session, ProtoReader reader) {
        int fieldNumber;
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
        // loop. Each branch must consume exactly its own field's value so that the next header is
        // read from the right position.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
            int intValue;
            string stringValue;
            IPAddress address;
            DateTime lastUsed;
            bool boolValue;
            if (fieldNumber == 1) {
                // Each branch repeats this lazy creation, so the instance exists before its first
                // member is assigned, whichever field arrives first. NoteObject registers the new
                // object with the reader as the one being built.
                if (session == null) {
                    Session created = new Session();
                    ProtoReader.NoteObject(created, reader);
                    session = created;
                }
                intValue = reader.ReadInt32();
                // Value-type members are assigned directly, so if a field number appears more than
                // once in the stream, the last occurrence wins.
                session.Index = intValue;
                continue;
            }
            if (fieldNumber == 2) {
                if (session == null) {
                    Session created = new Session();
                    ProtoReader.NoteObject(created, reader);
                    session = created;
                }
                stringValue = reader.ReadString();
                // Only a non-null result is assigned. An empty string is still non-null and
                // overwrites Host.
                if (stringValue != null) {
                    session.Host = stringValue;
                }
                continue;
            }
            if (fieldNumber == 3) {
                if (session == null) {
                    Session created = new Session();
                    ProtoReader.NoteObject(created, reader);
                    session = created;
                }
                // Text that is not a valid address makes IPAddress.Parse throw FormatException,
                // which ends the whole read rather than leaving Address unset.
                address = IPAddress.Parse(reader.ReadString());
                if (address != null) {
                    session.Address = address;
                }
                continue;
            }
            if (fieldNumber == 4) {
                if (session == null) {
                    Session created = new Session();
                    ProtoReader.NoteObject(created, reader);
                    session = created;
                }
                // The member is an int on both sides and no range is applied here, so whatever
                // Int32 Write sent comes back unchanged.
                intValue = reader.ReadInt32();
                session.Byte = intValue;
                continue;
            }
            if (fieldNumber == 5) {
                if (session == null) {
                    Session created = new Session();
                    ProtoReader.NoteObject(created, reader);
                    session = created;
                }
                lastUsed = BclHelpers.ReadDateTime(reader);
                session.LastUsed = lastUsed;
                continue;
            }
            if (fieldNumber == 6) {
                if (session == null) {
                    Session created = new Session();
                    ProtoReader.NoteObject(created, reader);
                    session = created;
                }
                stringValue = reader.ReadString();
                if (stringValue != null) {
                    session.Name = stringValue;
                }
                continue;
            }
            if (fieldNumber == 7) {
                if (session == null) {
                    Session created = new Session();
                    ProtoReader.NoteObject(created, reader);
                    session = created;
                }
                boolValue = reader.ReadBoolean();
                session.Default = boolValue;
                continue;
            }
            if (fieldNumber == 8) {
                if (session == null) {
                    Session created = new Session();
                    ProtoReader.NoteObject(created, reader);
                    session = created;
                }
                stringValue = reader.ReadString();
                if (stringValue != null) {
                    session.Device = stringValue;
                }
                continue;
            }
            if (fieldNumber == 9) {
                if (session == null) {
                    Session created = new Session();
                    ProtoReader.NoteObject(created, reader);
                    session = created;
                }
                intValue = reader.ReadInt32();
                session.Line = intValue;
                continue;
            }
            if (fieldNumber == 10) {
                if (session == null) {
                    Session created = new Session();
                    ProtoReader.NoteObject(created, reader);
                    session = created;
                }
                stringValue = reader.ReadString();
                if (stringValue != null) {
                    session.LineType = stringValue;
                }
                continue;
            }
            if (fieldNumber == 11) {
                if (session == null) {
                    Session created = new Session();
                    ProtoReader.NoteObject(created, reader);
                    session = created;
                }
                stringValue = reader.ReadString();
                if (stringValue != null) {
                    session.PortIn = stringValue;
                }
                continue;
            }
            if (fieldNumber == 12) {
                if (session == null) {
                    Session created = new Session();
                    ProtoReader.NoteObject(created, reader);
                    session = created;
                }
                stringValue = reader.ReadString();
                if (stringValue != null) {
                    session.PortOut = stringValue;
                }
                continue;
            }
            if (fieldNumber == 13) {
                if (session == null) {
                    Session created = new Session();
                    ProtoReader.NoteObject(created, reader);
                    session = created;
                }
                stringValue = reader.ReadString();
                if (stringValue != null) {
                    session.Mode = stringValue;
                }
                continue;
            }
            // An unknown field number still causes the instance to be created. Its value is then
            // skipped using the wire type from its header, so a stream carrying extra fields can
            // still be read.
            if (session == null) {
                Session created = new Session();
                ProtoReader.NoteObject(created, reader);
                session = created;
            }
            reader.SkipField();
        }
        // An empty message with no fields reaches here with a null target and still yields a fresh
        // default Session, so the method never returns null.
        if (session == null) {
            Session created = new Session();
            ProtoReader.NoteObject(created, reader);
            session = created;
        }
        return session;
    }
    /// <summary>
    /// Serializes a User as fields 1 to 8. Lin is a nested length-prefixed message, the strings are
    /// written only when non-null, and LastUsed is always written in the same BclHelpers form that
    /// Session uses.
    /// </summary>
    private static void Write(User user, ProtoWriter writer) {
        if (user.GetType() != typeof(User)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(User), user.GetType());
        }
        Line lin;
        SubItemToken token;
        string username;
        string host;
        DateTime lastUsed;
        string location;
        string device;
        string natDevice;
        string natPool;
        lin = user.Lin;
        if (lin == null) {
        }
        else {
            // The header carries the String wire type. StartSubItem opens the length-prefixed
            // body, Write(lin, writer) fills it and EndSubItem closes it with the returned token.
            // These calls must stay paired in this order, with no other field written between
            // them.
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            token = ProtoWriter.StartSubItem(lin, writer);
            Write(lin, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        username = user.Username;
        if (username == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(username, writer);
        }
        host = user.Host;
        if (host == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            ProtoWriter.WriteString(host, writer);
        }
        lastUsed = user.LastUsed;
        ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
        BclHelpers.WriteDateTime(lastUsed, writer);
        location = user.Location;
        if (location == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
            ProtoWriter.WriteString(location, writer);
        }
        device = user.Device;
        if (device == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
            ProtoWriter.WriteString(device, writer);
        }
        natDevice = user.NatDevice;
        if (natDevice == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
            ProtoWriter.WriteString(natDevice, writer);
        }
        natPool = user.NatPool;
        if (natPool == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
            ProtoWriter.WriteString(natPool, writer);
        }
    }
    /// <summary>
    /// Reads a User, creating one lazily if user is null. Missing fields keep their
    /// current values.
    /// </summary>
    private static User Read(User user, ProtoReader reader) {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
            SubItemToken token;
            Line lin;
            string stringValue;
            DateTime lastUsed;
            if (fieldNumber == 1) {
                if (user == null) {
                    User created = new User();
                    ProtoReader.NoteObject(created, reader);
                    user = created;
                }
                // The current Lin is handed to the Line reader so the nested fields are read into
                // it. When User has no Lin, that reader gets null, and user.Lin is set only if the
                // read returns a non-null Line.
                Line existingLin = user.Lin;
                // StartSubItem limits the reader to the nested message's length, so the Line
                // reader's header loop stops at the sub-item's end. EndSubItem then restores the
                // outer limit and must receive the same token.
                token = ProtoReader.StartSubItem(reader);
                Line readLin = Read(existingLin, reader);
                ProtoReader.EndSubItem(token, reader);
                lin = readLin;
                if (lin != null) {
                    user.Lin = lin;
                }
                continue;
            }
            if (fieldNumber == 2) {
                if (user == null) {
                    User created = new User();
                    ProtoReader.NoteObject(created, reader);
                    user = created;
                }
                stringValue = reader.ReadString();
                if (stringValue != null) {
                    user.Username = stringValue;
                }
                continue;
            }
            if (fieldNumber == 3) {
                if (user == null) {
                    User created = new User();
                    ProtoReader.NoteObject(created, reader);
                    user = created;
                }
                stringValue = reader.ReadString();
                if (stringValue != null) {
                    user.Host = stringValue;
                }
                continue;
            }
            if (fieldNumber == 4) {
                if (user == null) {
                    User created = new User();
                    ProtoReader.NoteObject(created, reader);
                    user = created;
                }
                lastUsed = BclHelpers.ReadDateTime(reader);
                user.LastUsed = lastUsed;
                continue;
            }
            if (fieldNumber == 5) {
                if (user == null) {
                    User created = new User();
                    ProtoReader.NoteObject(created, reader);
                    user = created;
                }
                stringValue = reader.ReadString();
                if (stringValue != null) {
                    user.Location = stringValue;
                }
                continue;
            }
            if (fieldNumber == 6) {
                if (user == null) {
                    User created = new User();
                    ProtoReader.NoteObject(created, reader);
                    user = created;
                }
                stringValue = reader.ReadString();
                if (stringValue != null) {
                    user.Device = stringValue;
                }
                continue;
            }
            if (fieldNumber == 7) {
                if (user == null) {
                    User created = new User();
                    ProtoReader.NoteObject(created, reader);
                    user = created;
                }
                stringValue = reader.ReadString();
                if (stringValue != null) {
                    user.NatDevice = stringValue;
                }
                continue;
            }
            if (fieldNumber == 8) {
                if (user == null) {
                    User created = new User();
                    ProtoReader.NoteObject(created, reader);
                    user = created;
                }
                stringValue = reader.ReadString();
                if (stringValue != null) {
                    user.NatPool = stringValue;
                }
                continue;
            }
            if (user == null) {
                User created = new User();
                ProtoReader.NoteObject(created, reader);
                user = created;
            }
            reader.SkipField();
        }
        if (user == null) {
            User created = new User();
            ProtoReader.NoteObject(created, reader);
            user = created;
        }
        return user;
    }
    /// <summary>
    /// Serializes a UserPass as field 1 Username, field 2 Password and a repeated field 3 for Role.
    /// Each role is its own field-3 entry with its own header, not a packed block. A null or empty
    /// list writes no field 3 at all, so the reader leaves Role as the target already holds it.
    /// </summary>
    private static void Write(UserPass userPass, ProtoWriter writer) {
        if (userPass.GetType() != typeof(UserPass)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(UserPass), userPass.GetType());
        }
        string username;
        string password;
        List<string> roles;
        username = userPass.Username;
        if (username == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(username, writer);
        }
        password = userPass.Password;
        if (password == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(password, writer);
        }
        roles = userPass.Role;
        if (roles == null) {
        }
        else {
            // List order is kept on the wire. For Role = [admin, viewer], the stream holds field 3
            // admin followed by field 3 viewer, and Read rebuilds the list in that order.
            foreach (string role in roles) {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(role, writer);
            }
        }
    }
    /// <summary>
    /// Rebuilds a UserPass, creating it lazily at the first field as the Session and User readers
    /// do. Username and Password overwrite existing values, but Role is not merged with an existing
    /// list: it is replaced by a new list built from the run of field-3 entries.
    /// </summary>
    private static UserPass Read(UserPass userPass, ProtoReader reader) {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
            string stringValue;
            if (fieldNumber == 1) {
                if (userPass == null) {
                    UserPass created = new UserPass();
                    ProtoReader.NoteObject(created, reader);
                    userPass = created;
                }
                stringValue = reader.ReadString();
                if (stringValue != null) {
                    userPass.Username = stringValue;
                }
                continue;
            }
            if (fieldNumber == 2) {
                if (userPass == null) {
                    UserPass created = new UserPass();
                    ProtoReader.NoteObject(created, reader);
                    userPass = created;
                }
                stringValue = reader.ReadString();
                if (stringValue != null) {
                    userPass.Password = stringValue;
                }
                continue;
            }
            if (fieldNumber == 3) {
                if (userPass == null) {
                    UserPass created = new UserPass();
                    ProtoReader.NoteObject(created, reader);
                    userPass = created;
                }
                List<string> roles = null;
                int roleField;
                if (roles == null) {
                    roles = new List<string>();
                }
                // reader.FieldNumber is the number of the header just read, here 3. After each
                // string, TryReadFieldHeader consumes the next header only if it is also field 3,
                // leaving any other header for the outer loop.
                roleField = reader.FieldNumber;
                // With entries 3:admin, 3:viewer, 1:bob, the loop collects [admin, viewer] and
                // stops at field 1, which the outer loop then assigns to Username. If field-3
                // entries are split by another field, each run builds its own list and the later
                // run replaces the earlier Role.
                do {
                    roles.Add(reader.ReadString());
                } while (reader.TryReadFieldHeader(roleField));
                if (roles != null) {
                    userPass.Role = roles;
                }
                continue;
            }
            if (userPass == null) {
                UserPass created = new UserPass();
                ProtoReader.NoteObject(created, reader);
                userPass = created;
            }
            reader.SkipField();
        }
        if (userPass == null) {
            UserPass created = new UserPass();
            ProtoReader.NoteObject(created, reader);
            userPass = created;
        }
        return userPass;
    }
    /// <summary>
    /// Serializes a SimCommandInfoObject as fields 1 to 10. id and worksInDemo are always written
    /// and the eight strings only when non-null. The numbers here must match those in the Read
    /// overload below, including field 10 for original_full_command.
    /// </summary>
    private static void Write(SimCommandInfoObject info, ProtoWriter writer) {
        if (info.GetType() != typeof(SimCommandInfoObject)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(SimCommandInfoObject), info.GetType());
        }
        int id;
        string version;
        string commandTrail;
        string description;
        string deviceSupport;
        string functionName;
        string functionParameters;
        string extra;
        bool worksInDemo;
        string originalFullCommand;
        id = info.id;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32(id, writer);
        version = info.version;
        if (version == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(version, writer);
        }
        commandTrail = info.command_trail;
        if (commandTrail == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            ProtoWriter.WriteString(commandTrail, writer);
        }
        description = info.description;
        if (description == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
            ProtoWriter.WriteString(description, writer);
        }
        deviceSupport = info.deviceSupport;
        if (deviceSupport == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
            ProtoWriter.WriteString(deviceSupport, writer);
        }
        functionName = info.function_name;
        if (functionName == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
            ProtoWriter.WriteString(functionName, writer);
        }
        functionParameters = info.function_parameters;
        if (functionParameters == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
            ProtoWriter.WriteString(functionParameters, writer);
        }
        extra = info.extra;
        if (extra == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
            ProtoWriter.WriteString(extra, writer);
        }
        // worksInDemo is written even when false, so every stream from this method carries field 9
        // and a reader always overwrites the flag.
        worksInDemo = info.worksInDemo;
        ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(worksInDemo, writer);
        originalFullCommand = info.original_full_command;
        if (originalFullCommand == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
            ProtoWriter.WriteString(originalFullCommand, writer);
        }
    }
    /// <summary>
    /// Reads fields 1 to 10 back into a SimCommandInfoObject, creating it at the first field, or at
    /// the end if the stream is empty. id and worksInDemo are overwritten whenever their fields
    /// appear, and each string only when present, so reading into an existing instance keeps
    /// whatever the stream leaves out.
    /// </summary>
    private static SimCommandInfoObject Read(SimCommandInfoObject info, ProtoReader reader) {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
            int intValue;
            string stringValue;
            bool boolValue;
            if (fieldNumber == 1) {
                if (info == null) {
                    SimCommandInfoObject created = new SimCommandInfoObject();
                    ProtoReader.NoteObject(created, reader);
                    info = created;
                }
                // id is assigned directly, so if the stream repeats field 1, the last value wins.
                intValue = reader.ReadInt32();
                info.id = intValue;
                continue;
            }
            if (fieldNumber == 2) {
                if (info == null) {
                    SimCommandInfoObject created = new SimCommandInfoObject();
                    ProtoReader.NoteObject(created, reader);
                    info = created;
                }
                stringValue = reader.ReadString();
                if (stringValue != null) {
                    info.version = stringValue;
                }
                continue;
            }
            if (fieldNumber == 3) {
                if (info == null) {
                    SimCommandInfoObject created = new SimCommandInfoObject();
                    ProtoReader.NoteObject(created, reader);
                    info = created;
                }
                stringValue = reader.ReadString();
                if (stringValue != null) {
                    info.command_trail = stringValue;
                }
                continue;
            }
            if (fieldNumber == 4) {
                if (info == null) {
                    SimCommandInfoObject created = new SimCommandInfoObject();
                    ProtoReader.NoteObject(created, reader);
                    info = created;
                }
                stringValue = reader.ReadString();
                if (stringValue != null) {
                    info.description = stringValue;
                }
                continue;
            }
            if (fieldNumber == 5) {
                if (info == null) {
                    SimCommandInfoObject created = new SimCommandInfoObject();
                    ProtoReader.NoteObject(created, reader);
                    info = created;
                }
                stringValue = reader.ReadString();
                if (stringValue != null) {
                    info.deviceSupport = stringValue;
                }
                continue;
            }
            if (fieldNumber == 6) {
                if (info == null) {
                    SimCommandInfoObject created = new SimCommandInfoObject();
                    ProtoReader.NoteObject(created, reader);
                    info = created;
                }
                stringValue = reader.ReadString();
                if (stringValue != null) {
                    info.function_name = stringValue;
                }
                continue;
            }
            if (fieldNumber == 7) {
                if (info == null) {
                    SimCommandInfoObject created = new SimCommandInfoObject();
                    ProtoReader.NoteObject(created, reader);
                    info = created;
                }
                stringValue = reader.ReadString();
                if (stringValue != null) {
                    info.function_parameters = stringValue;
                }
                continue;
            }
            if (fieldNumber == 8) {
                if (info == null) {
                    SimCommandInfoObject created = new SimCommandInfoObject();
                    ProtoReader.NoteObject(created, reader);
                    info = created;
                }
                stringValue = reader.ReadString();
                if (stringValue != null) {
                    info.extra = stringValue;
                }
                continue;
            }
            if (fieldNumber == 9) {
                if (info == null) {
                    SimCommandInfoObject created = new SimCommandInfoObject();
                    ProtoReader.NoteObject(created, reader);
                    info = created;
                }
                boolValue = reader.ReadBoolean();
                info.worksInDemo = boolValue;
                continue;
            }
            if (fieldNumber == 10) {
                if (info == null) {
                    SimCommandInfoObject created = new SimCommandInfoObject();
                    ProtoReader.NoteObject(created, reader);
                    info = created;
                }
                stringValue = reader.ReadString();
                if (stringValue != null) {
                    info.original_full_command = stringValue;
                }
                continue;
            }
            if (info == null) {
                SimCommandInfoObject created = new SimCommandInfoObject();
                ProtoReader.NoteObject(created, reader);
                info = created;
            }
            // An unrecognized field is skipped by its wire type after the instance exists, so an
            // empty or unknown-only stream still returns a new object.
            reader.SkipField();
        }
        if (info == null) {
            SimCommandInfoObject created = new SimCommandInfoObject();
            ProtoReader.NoteObject(created, reader);
            info = created;
        }
        return info;
    }
    /// <summary>
    /// Serializes a SimCommandObjectDerived as fields 1 to 12. totalMatches, previousCommandID and
    /// isEnabled are always written and the strings only when non-null. _Instance_States goes last
    /// as field 12, one varint entry per element, and Read accepts both this unpacked form and the
    /// packed form.
    /// </summary>
    private static void Write(SimCommandObjectDerived derivedInstance, ProtoWriter writer) {
        if (derivedInstance.GetType() != typeof(SimCommandObjectDerived)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(SimCommandObjectDerived), derivedInstance.GetType());
        }
        int totalMatches;
        int[] instanceStates;
        string searchMode;
        string searchCommand;
        string searchCommandTrail;
        string currentCommandTrail;
        string originalFullCommand;
        string validPortionOfCommand;
        string autoCompletedCommand;
        string descriptionOverride;
        int previousCommandId;
        bool isEnabled;
        totalMatches = derivedInstance.totalMatches;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32(totalMatches, writer);
        searchMode = derivedInstance.searchMode;
        if (searchMode == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(searchMode, writer);
        }
        searchCommand = derivedInstance.searchCommand;
        if (searchCommand == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            ProtoWriter.WriteString(searchCommand, writer);
        }
        searchCommandTrail = derivedInstance.searchCommandTrail;
        if (searchCommandTrail == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
            ProtoWriter.WriteString(searchCommandTrail, writer);
        }
        currentCommandTrail = derivedInstance.currentCommandTrail;
        if (currentCommandTrail == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
            ProtoWriter.WriteString(currentCommandTrail, writer);
        }
        originalFullCommand = derivedInstance.original_full_command;
        if (originalFullCommand == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
            ProtoWriter.WriteString(originalFullCommand, writer);
        }
        validPortionOfCommand = derivedInstance.validPortionOfCommand;
        if (validPortionOfCommand == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
            ProtoWriter.WriteString(validPortionOfCommand, writer);
        }
        autoCompletedCommand = derivedInstance.autoCompletedCommand;
        if (autoCompletedCommand == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
            ProtoWriter.WriteString(autoCompletedCommand, writer);
        }
        descriptionOverride = derivedInstance.descriptionOverride;
        if (descriptionOverride == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(9, WireType.String, writer);
            ProtoWriter.WriteString(descriptionOverride, writer);
        }
        // previousCommandID and isEnabled are fields 10 and 11 and are written even when 0 or
        // false, so a reader always overwrites both.
        previousCommandId = derivedInstance.previousCommandID;
        ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
        ProtoWriter.WriteInt32(previousCommandId, writer);
        isEnabled = derivedInstance.isEnabled;
        ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(isEnabled, writer);
        instanceStates = derivedInstance._Instance_States;
        if (instanceStates == null) {
        }
        else {
            // Each element gets its own header, so [5, 0, 5] becomes three field-12 varints, zero
            // included. A null array and an empty array both write nothing, and the reader cannot
            // tell them apart.
            foreach (int state in instanceStates) {
                ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer);
                ProtoWriter.WriteInt32(state, writer);
            }
        }
    }
    /// <summary>
    /// Reads fields 1 to 12 back into a SimCommandObjectDerived. The scalar and string fields
    /// overwrite, but field 12 appends to _Instance_States, so reading into an instance that
    /// already holds states grows the array rather than replacing it.
    /// </summary>
    private static SimCommandObjectDerived Read(SimCommandObjectDerived derivedInstance, ProtoReader reader) {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
            int intValue;
            string stringValue;
            bool boolValue;
            if (fieldNumber == 1) {
                if (derivedInstance == null) {
                    SimCommandObjectDerived created = new SimCommandObjectDerived();
                    ProtoReader.NoteObject(created, reader);
                    derivedInstance = created;
                }
                intValue = reader.ReadInt32();
                derivedInstance.totalMatches = intValue;
                continue;
            }
            if (fieldNumber == 2) {
                if (derivedInstance == null) {
                    SimCommandObjectDerived created = new SimCommandObjectDerived();
                    ProtoReader.NoteObject(created, reader);
                    derivedInstance = created;
                }
                stringValue = reader.ReadString();
                if (stringValue != null) {
                    derivedInstance.searchMode = stringValue;
                }
                continue;
            }
            if (fieldNumber == 3) {
                if (derivedInstance == null) {
                    SimCommandObjectDerived created = new SimCommandObjectDerived();
                    ProtoReader.NoteObject(created, reader);
                    derivedInstance = created;
                }
                stringValue = reader.ReadString();
                if (stringValue != null) {
                    derivedInstance.searchCommand = stringValue;
                }
                continue;
            }
            if (fieldNumber == 4) {
                if (derivedInstance == null) {
                    SimCommandObjectDerived created = new SimCommandObjectDerived();
                    ProtoReader.NoteObject(created, reader);
                    derivedInstance = created;
                }
                stringValue = reader.ReadString();
                if (stringValue != null) {
                    derivedInstance.searchCommandTrail = stringValue;
                }
                continue;
            }
            if (fieldNumber == 5) {
                if (derivedInstance == null) {
                    SimCommandObjectDerived created = new SimCommandObjectDerived();
                    ProtoReader.NoteObject(created, reader);
                    derivedInstance = created;
                }
                stringValue = reader.ReadString();
                if (stringValue != null) {
                    derivedInstance.currentCommandTrail = stringValue;
                }
                continue;
            }
            if (fieldNumber == 6) {
                if (derivedInstance == null) {
                    SimCommandObjectDerived created = new SimCommandObjectDerived();
                    ProtoReader.NoteObject(created, reader);
                    derivedInstance = created;
                }
                stringValue = reader.ReadString();
                if (stringValue != null) {
                    derivedInstance.original_full_command = stringValue;
                }
                continue;
            }
            if (fieldNumber == 7) {
                if (derivedInstance == null) {
                    SimCommandObjectDerived created = new SimCommandObjectDerived();
                    ProtoReader.NoteObject(created, reader);
                    derivedInstance = created;
                }
                stringValue = reader.ReadString();
                if (stringValue != null) {
                    derivedInstance.validPortionOfCommand = stringValue;
                }
                continue;
            }
            if (fieldNumber == 8) {
                if (derivedInstance == null) {
                    SimCommandObjectDerived created = new SimCommandObjectDerived();
                    ProtoReader.NoteObject(created, reader);
                    derivedInstance = created;
                }
                stringValue = reader.ReadString();
                if (stringValue != null) {
                    derivedInstance.autoCompletedCommand = stringValue;
                }
                continue;
            }
            if (fieldNumber == 9) {
                if (derivedInstance == null) {
                    SimCommandObjectDerived created = new SimCommandObjectDerived();
                    ProtoReader.NoteObject(created, reader);
                    derivedInstance = created;
                }
                stringValue = reader.ReadString();
                if (stringValue != null) {
                    derivedInstance.descriptionOverride = stringValue;
                }
                continue;
            }
            if (fieldNumber == 10) {
                if (derivedInstance == null) {
                    SimCommandObjectDerived created = new SimCommandObjectDerived();
                    ProtoReader.NoteObject(created, reader);
                    derivedInstance = created;
                }
                intValue = reader.ReadInt32();
                derivedInstance.previousCommandID = intValue;
                continue;
            }
            if (fieldNumber == 11) {
                if (derivedInstance == null) {
                    SimCommandObjectDerived created = new SimCommandObjectDerived();
                    ProtoReader.NoteObject(created, reader);
                    derivedInstance = created;
                }
                boolValue = reader.ReadBoolean();
                derivedInstance.isEnabled = boolValue;
                continue;
            }
            if (fieldNumber == 12) {
                if (derivedInstance == null) {
                    SimCommandObjectDerived created = new SimCommandObjectDerived();
                    ProtoReader.NoteObject(created, reader);
                    derivedInstance = created;
                }
                // The current array is captured before reading so its values can be kept at the
                // front of the merged result.
                int[] existing = derivedInstance._Instance_States;
                int[] merged;
                List<int> added = new List<int>();
                // Field 12 may arrive unpacked, as varint entries each with its own header, or
                // packed, as one length-delimited block of varints. The header's wire type selects
                // the form, and both fill the same list.
                if (reader.WireType != WireType.String) {
                    // intValue is reused to hold the field number, 12, so TryReadFieldHeader
                    // continues only while the following header is also field 12 and leaves any
                    // other header for the outer loop.
                    intValue = reader.FieldNumber;
                    do {
                        added.Add(reader.ReadInt32());
                    } while (reader.TryReadFieldHeader(intValue));
                }
                else {
                    // In the packed form, the sub-item bounds the block and HasSubValue returns
                    // true while varints remain before its end. EndSubItem must then be given this
                    // same token.
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
                        added.Add(reader.ReadInt32());
                    }
                    ProtoReader.EndSubItem(token, reader);
                }
                int existingLength;
                // A missing array counts as length 0, so the merge below works the same for null
                // and empty.
                if (existing == null) {
                    existingLength = 0;
                }
                else {
                    existingLength = existing.Length;
                }
                intValue = existingLength;
                // The new array holds the old states followed by the new ones. With existing [4,
                // 7] and values 1, 2, 3 read, merged has length 5 and becomes [4, 7, 1, 2, 3].
                merged = new int[existingLength + added.Count];
                // Copying is skipped when the old length is 0, which covers a null array, so
                // CopyTo is called only on an array that exists.
                if (intValue != 0) {
                    existing.CopyTo(merged, 0);
                }
                // The values just read are placed at an offset equal to the old length, 2 in the
                // example above, right after the copied states.
                added.CopyTo(merged, intValue);
                if (merged != null) {
                    derivedInstance._Instance_States = merged;
                }
                continue;
            }
            // An unknown field still creates the instance and is then skipped by its wire type, so
            // streams with extra fields remain readable.
            if (derivedInstance == null) {
                SimCommandObjectDerived created = new SimCommandObjectDerived();
                ProtoReader.NoteObject(created, reader);
                derivedInstance = created;
            }
            reader.SkipField();
        }
        // An empty message reaches here with a null target and still returns a fresh default
        // object rather than null.
        if (derivedInstance == null) {
            SimCommandObjectDerived created = new SimCommandObjectDerived();
            ProtoReader.NoteObject(created, reader);
            derivedInstance = created;
        }
        return derivedInstance;
    }
}
