/*
 * Turns a RouterConfig, or its PC subtype, into protobuf wire data by hand inside a TypeModel
 * subclass. Write first sends any PC data as a nested message under field 513, then every
 * RouterConfig field in a fixed order under fixed numbers 1 to 61. Each value is a
 * header-then-value pair, and nested objects go between StartSubItem and EndSubItem, handled by
 * other Write overloads. Strings, addresses, single objects and lists that are null are left out,
 * while bools, ints, the enum, TimeSpans and the DateTime are always written, even at their
 * default values.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;

using ClassExtensions;

public sealed partial class MySerializer : ProtoBuf.Meta.TypeModel
{

    #region Writers
    /// <summary>
    /// Writes every field of obj into dest as the body of the current message. A null obj fails the
    /// PC test and then throws NullReferenceException on GetType, so callers must pass a real
    /// instance. Field numbers here are the contract with the reader: changing or reusing one
    /// breaks reading of data already written.
    /// </summary>
    static void Write(RouterConfig obj, ProtoBuf.ProtoWriter dest)
    {
        // Subtype data goes first as its own length-delimited message. The base-class fields below
        // then follow in the same outer message, so a PC produces field 513 plus fields 1 to 61.
        if (obj is PC)
        {
            // With a String wire type the header is (513 << 3) | 2 = 4106, which takes two varint
            // bytes, 0x8A 0x20.
            ProtoWriter.WriteFieldHeader(513, WireType.String, dest);
            // The length prefix for this nested message is settled when EndSubItem takes the
            // token. Any other header written before EndSubItem would land inside the PC message.
            SubItemToken token2 = ProtoWriter.StartSubItem(null, dest);
            Write((PC)obj, dest);
            ProtoWriter.EndSubItem(token2, dest);
        }
        else
        {
            // Only an exact RouterConfig gets past this check, because PC was handled above. A
            // third class derived from RouterConfig throws here, so a new subclass needs its own
            // branch before it can be written.
            if (obj.GetType() != typeof(RouterConfig)) TypeModel.ThrowUnexpectedSubtype(typeof(RouterConfig), obj.GetType());
        }
        // Bools are written even when false, which costs two bytes. For field 1 with the Variant
        // type, the header is (1 << 3) | 0 = 0x08, followed by 0x00 or 0x01.
        bool _runningConfigMayHaveChanged = obj._runningConfigMayHaveChanged;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(_runningConfigMayHaveChanged, dest);
        // A null string is skipped, so the reader keeps its own default. An empty string is still
        // written, as a header plus a zero length.
        string _simulatorVersion = obj._simulatorVersion;
        if (_simulatorVersion != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            ProtoWriter.WriteString(_simulatorVersion, dest);
        }
        string _DeviceName = obj._DeviceName;
        if (_DeviceName != null)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
            ProtoWriter.WriteString(_DeviceName, dest);
        }
        string _Motd = obj._Motd;
        if (_Motd != null)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
            ProtoWriter.WriteString(_Motd, dest);
        }
        string _LoginBanner = obj._LoginBanner;
        if (_LoginBanner != null)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
            ProtoWriter.WriteString(_LoginBanner, dest);
        }
        string _Switchname = obj._Switchname;
        if (_Switchname != null)
        {
            ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
            ProtoWriter.WriteString(_Switchname, dest);
        }
        // Each user is a separate field 7 record, in list order, rather than one packed block. A
        // null list and an empty list both put nothing on the wire, so a reader cannot tell them
        // apart.
        List<UserPass> _Users = obj._Users;
        if (_Users != null)
        {
            // MoveNext on a List enumerator throws InvalidOperationException if the list changes
            // during the loop. The list must not be changed while it is being written.
            List<UserPass>.Enumerator en = _Users.GetEnumerator();
            while (en.MoveNext())
            {
                ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
                // Unlike the PC sub-message, the element itself is passed to StartSubItem. Each
                // element opens and closes its own length-delimited block.
                SubItemToken token2 = ProtoWriter.StartSubItem(en.Current, dest);
                Write(en.Current, dest);
                ProtoWriter.EndSubItem(token2, dest);
            }
        }
        string _EnableSecret = obj._EnableSecret;
        if (_EnableSecret != null)
        {
            ProtoWriter.WriteFieldHeader(8, WireType.String, dest);
            ProtoWriter.WriteString(_EnableSecret, dest);
        }
        string _EnablePassword = obj._EnablePassword;
        if (_EnablePassword != null)
        {
            ProtoWriter.WriteFieldHeader(9, WireType.String, dest);
            ProtoWriter.WriteString(_EnablePassword, dest);
        }
        // Like the other value-type fields, this has no null check and is written on every call.
        bool _SecurePass = obj._SecurePass;
        ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(_SecurePass, dest);
        string _SnmpR = obj._SnmpR;
        if (_SnmpR != null)
        {
            ProtoWriter.WriteFieldHeader(11, WireType.String, dest);
            ProtoWriter.WriteString(_SnmpR, dest);
        }
        string _SnmpRW = obj._SnmpRW;
        if (_SnmpRW != null)
        {
            ProtoWriter.WriteFieldHeader(12, WireType.String, dest);
            ProtoWriter.WriteString(_SnmpRW, dest);
        }
        bool _Vrf = obj._Vrf;
        ProtoWriter.WriteFieldHeader(13, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(_Vrf, dest);
        System.Net.IPAddress _DefaultGateway = obj._DefaultGateway;
        if (_DefaultGateway != null)
        {
            ProtoWriter.WriteFieldHeader(14, WireType.String, dest);
            ProtoWriter.WriteString(_DefaultGateway.ToString(), dest);
        }
        System.Net.IPAddress _DefaultNetwork = obj._DefaultNetwork;
        if (_DefaultNetwork != null)
        {
            ProtoWriter.WriteFieldHeader(15, WireType.String, dest);
            ProtoWriter.WriteString(_DefaultNetwork.ToString(), dest);
        }
        bool _Telnet = obj._Telnet;
        ProtoWriter.WriteFieldHeader(16, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(_Telnet, dest);
        bool _Ssh = obj._Ssh;
        ProtoWriter.WriteFieldHeader(17, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(_Ssh, dest);
        bool _SshDsa = obj._SshDsa;
        ProtoWriter.WriteFieldHeader(18, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(_SshDsa, dest);
        bool _SshRsa = obj._SshRsa;
        ProtoWriter.WriteFieldHeader(19, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(_SshRsa, dest);
        // WriteInt32 under the Variant type uses plain varint encoding. 2048 takes two bytes,
        // while a negative value is sign-extended to ten bytes.
        int _SshRsaBits = obj._SshRsaBits;
        ProtoWriter.WriteFieldHeader(20, WireType.Variant, dest);
        ProtoWriter.WriteInt32(_SshRsaBits, dest);
        string _Copp = obj._Copp;
        if (_Copp != null)
        {
            ProtoWriter.WriteFieldHeader(21, WireType.String, dest);
            ProtoWriter.WriteString(_Copp, dest);
        }
        System.Net.IPAddress _NtpIp = obj._NtpIp;
        if (_NtpIp != null)
        {
            ProtoWriter.WriteFieldHeader(22, WireType.String, dest);
            ProtoWriter.WriteString(_NtpIp.ToString(), dest);
        }
        bool _FCSwitch = obj._FCSwitch;
        ProtoWriter.WriteFieldHeader(23, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(_FCSwitch, dest);
        // Written as a varint int, so zero still costs a header byte and a value byte.
        int _FCTrunk = obj._FCTrunk;
        ProtoWriter.WriteFieldHeader(24, WireType.Variant, dest);
        ProtoWriter.WriteInt32(_FCTrunk, dest);
        bool _ZonePolicy = obj._ZonePolicy;
        ProtoWriter.WriteFieldHeader(25, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(_ZonePolicy, dest);
        bool _FullZone = obj._FullZone;
        ProtoWriter.WriteFieldHeader(26, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(_FullZone, dest);
        // BclHelpers writes the TimeSpan as a length-delimited value, which matches the String
        // wire type in the header. It is always present, even for TimeSpan.Zero.
        System.TimeSpan _timeOffset = obj._timeOffset;
        ProtoWriter.WriteFieldHeader(27, WireType.String, dest);
        BclHelpers.WriteTimeSpan(_timeOffset, dest);
        // Like the TimeSpan above, the DateTime is written through BclHelpers under a String
        // header on every call.
        DateTime _saveTime = obj._saveTime;
        ProtoWriter.WriteFieldHeader(28, WireType.String, dest);
        BclHelpers.WriteDateTime(_saveTime, dest);
        // Routes, Routes6, Alias, Hostnames and SourceLists all hold StringArray elements and
        // share one element writer. The reader can tell the lists apart only by their field
        // numbers: 29, 30, 31, 46 and 53.
        List<StringArray> _Routes = obj._Routes;
        if (_Routes != null)
        {
            List<StringArray>.Enumerator en = _Routes.GetEnumerator();
            while (en.MoveNext())
            {
                ProtoWriter.WriteFieldHeader(29, WireType.String, dest);
                SubItemToken token2 = ProtoWriter.StartSubItem(en.Current, dest);
                Write(en.Current, dest);
                ProtoWriter.EndSubItem(token2, dest);
            }
        }
        List<StringArray> _Routes6 = obj._Routes6;
        if (_Routes6 != null)
        {
            List<StringArray>.Enumerator en = _Routes6.GetEnumerator();
            while (en.MoveNext())
            {
                ProtoWriter.WriteFieldHeader(30, WireType.String, dest);
                SubItemToken token2 = ProtoWriter.StartSubItem(en.Current, dest);
                Write(en.Current, dest);
                ProtoWriter.EndSubItem(token2, dest);
            }
        }
        List<StringArray> _Alias = obj._Alias;
        if (_Alias != null)
        {
            List<StringArray>.Enumerator en = _Alias.GetEnumerator();
            while (en.MoveNext())
            {
                ProtoWriter.WriteFieldHeader(31, WireType.String, dest);
                SubItemToken token2 = ProtoWriter.StartSubItem(en.Current, dest);
                Write(en.Current, dest);
                ProtoWriter.EndSubItem(token2, dest);
            }
        }
        // The cast makes the compiler pick the Write(Interface) overload. Ethernet elements are
        // therefore written through the same base-type writer used for the Serial, Vlan,
        // PortChannel and Tunnel lists and for _Mgmt0.
        List<Ethernet> _E = obj._E;
        if (_E != null)
        {
            List<Ethernet>.Enumerator en = _E.GetEnumerator();
            while (en.MoveNext())
            {
                ProtoWriter.WriteFieldHeader(32, WireType.String, dest);
                SubItemToken token2 = ProtoWriter.StartSubItem(en.Current, dest);
                Write((Interface)en.Current, dest);
                ProtoWriter.EndSubItem(token2, dest);
            }
        }
        // This list has the same element type as _E but its own field number, 33, so the two lists
        // stay separate after a round trip.
        List<Ethernet> _SubE = obj._SubE;
        if (_SubE != null)
        {
            List<Ethernet>.Enumerator en = _SubE.GetEnumerator();
            while (en.MoveNext())
            {
                ProtoWriter.WriteFieldHeader(33, WireType.String, dest);
                SubItemToken token2 = ProtoWriter.StartSubItem(en.Current, dest);
                Write((Interface)en.Current, dest);
                ProtoWriter.EndSubItem(token2, dest);
            }
        }
        // Another Ethernet list, kept apart by field number 34 and written through the Interface
        // overload.
        List<Ethernet> _GE = obj._GE;
        if (_GE != null)
        {
            List<Ethernet>.Enumerator en = _GE.GetEnumerator();
            while (en.MoveNext())
            {
                ProtoWriter.WriteFieldHeader(34, WireType.String, dest);
                SubItemToken token2 = ProtoWriter.StartSubItem(en.Current, dest);
                Write((Interface)en.Current, dest);
                ProtoWriter.EndSubItem(token2, dest);
            }
        }
        // Serial elements also go through Write(Interface), under field 35.
        List<Serial> _SerialInterfaces = obj._SerialInterfaces;
        if (_SerialInterfaces != null)
        {
            List<Serial>.Enumerator en = _SerialInterfaces.GetEnumerator();
            while (en.MoveNext())
            {
                ProtoWriter.WriteFieldHeader(35, WireType.String, dest);
                SubItemToken token2 = ProtoWriter.StartSubItem(en.Current, dest);
                Write((Interface)en.Current, dest);
                ProtoWriter.EndSubItem(token2, dest);
            }
        }
        // The second Serial list uses field 36 so that it is kept apart from field 35.
        List<Serial> _SubS = obj._SubS;
        if (_SubS != null)
        {
            List<Serial>.Enumerator en = _SubS.GetEnumerator();
            while (en.MoveNext())
            {
                ProtoWriter.WriteFieldHeader(36, WireType.String, dest);
                SubItemToken token2 = ProtoWriter.StartSubItem(en.Current, dest);
                Write((Interface)en.Current, dest);
                ProtoWriter.EndSubItem(token2, dest);
            }
        }
        // Line elements need no cast and use the Write overload that matches their own type.
        List<Line> _Lines = obj._Lines;
        if (_Lines != null)
        {
            List<Line>.Enumerator en = _Lines.GetEnumerator();
            while (en.MoveNext())
            {
                ProtoWriter.WriteFieldHeader(37, WireType.String, dest);
                SubItemToken token2 = ProtoWriter.StartSubItem(en.Current, dest);
                Write(en.Current, dest);
                ProtoWriter.EndSubItem(token2, dest);
            }
        }
        // Each Router entry becomes a nested field 38 record, in list order.
        List<Router> _RoutingProtocols = obj._RoutingProtocols;
        if (_RoutingProtocols != null)
        {
            List<Router>.Enumerator en = _RoutingProtocols.GetEnumerator();
            while (en.MoveNext())
            {
                ProtoWriter.WriteFieldHeader(38, WireType.String, dest);
                SubItemToken token2 = ProtoWriter.StartSubItem(en.Current, dest);
                Write(en.Current, dest);
                ProtoWriter.EndSubItem(token2, dest);
            }
        }
        // Vlan elements are cast to Interface, so they share the interface writer under field 39.
        List<Vlan> _Vlans = obj._Vlans;
        if (_Vlans != null)
        {
            List<Vlan>.Enumerator en = _Vlans.GetEnumerator();
            while (en.MoveNext())
            {
                ProtoWriter.WriteFieldHeader(39, WireType.String, dest);
                SubItemToken token2 = ProtoWriter.StartSubItem(en.Current, dest);
                Write((Interface)en.Current, dest);
                ProtoWriter.EndSubItem(token2, dest);
            }
        }
        // AccessList elements are written with their own overload, one field 40 record each.
        List<AccessList> _Acls = obj._Acls;
        if (_Acls != null)
        {
            List<AccessList>.Enumerator en = _Acls.GetEnumerator();
            while (en.MoveNext())
            {
                ProtoWriter.WriteFieldHeader(40, WireType.String, dest);
                SubItemToken token2 = ProtoWriter.StartSubItem(en.Current, dest);
                Write(en.Current, dest);
                ProtoWriter.EndSubItem(token2, dest);
            }
        }
        // The bool and int fields from 41 to 44 are written unconditionally, like the others of
        // their kind.
        bool _Blinking = obj._Blinking;
        ProtoWriter.WriteFieldHeader(41, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(_Blinking, dest);
        int _CdpTimer = obj._CdpTimer;
        ProtoWriter.WriteFieldHeader(42, WireType.Variant, dest);
        ProtoWriter.WriteInt32(_CdpTimer, dest);
        int _CdpHoldtime = obj._CdpHoldtime;
        ProtoWriter.WriteFieldHeader(43, WireType.Variant, dest);
        ProtoWriter.WriteInt32(_CdpHoldtime, dest);
        bool _CdpV2ad = obj._CdpV2ad;
        ProtoWriter.WriteFieldHeader(44, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(_CdpV2ad, dest);
        // A single interface, not a list. When null it is left out, so the reader leaves its own
        // default.
        Ethernet _Mgmt0 = obj._Mgmt0;
        if (_Mgmt0 != null)
        {
            ProtoWriter.WriteFieldHeader(45, WireType.String, dest);
            SubItemToken token2 = ProtoWriter.StartSubItem(_Mgmt0, dest);
            Write((Interface)_Mgmt0, dest);
            ProtoWriter.EndSubItem(token2, dest);
        }
        // Field 46 is a StringArray list that follows the same repeated-record pattern as Routes.
        List<StringArray> _Hostnames = obj._Hostnames;
        if (_Hostnames != null)
        {
            List<StringArray>.Enumerator en = _Hostnames.GetEnumerator();
            while (en.MoveNext())
            {
                ProtoWriter.WriteFieldHeader(46, WireType.String, dest);
                SubItemToken token2 = ProtoWriter.StartSubItem(en.Current, dest);
                Write(en.Current, dest);
                ProtoWriter.EndSubItem(token2, dest);
            }
        }
        // Each connected User becomes its own nested field 47 record.
        List<User> _ConnectedUsers = obj._ConnectedUsers;
        if (_ConnectedUsers != null)
        {
            List<User>.Enumerator en = _ConnectedUsers.GetEnumerator();
            while (en.MoveNext())
            {
                ProtoWriter.WriteFieldHeader(47, WireType.String, dest);
                SubItemToken token2 = ProtoWriter.StartSubItem(en.Current, dest);
                Write(en.Current, dest);
                ProtoWriter.EndSubItem(token2, dest);
            }
        }
        // Although its name has no underscore, this field is written like the rest, as a varint
        // under field 48.
        int lastVty = obj.lastVty;
        ProtoWriter.WriteFieldHeader(48, WireType.Variant, dest);
        ProtoWriter.WriteInt32(lastVty, dest);
        bool _DomainLookup = obj._DomainLookup;
        ProtoWriter.WriteFieldHeader(49, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(_DomainLookup, dest);
        // Field 50 is left out when null, like the other strings.
        string _uniquIdentifier = obj._uniquIdentifier;
        if (_uniquIdentifier != null)
        {
            ProtoWriter.WriteFieldHeader(50, WireType.String, dest);
            ProtoWriter.WriteString(_uniquIdentifier, dest);
        }
        bool _Routing = obj._Routing;
        ProtoWriter.WriteFieldHeader(51, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(_Routing, dest);
        // Nat entries are written with their own overload, one field 52 record each.
        List<Nat> _Nat = obj._Nat;
        if (_Nat != null)
        {
            List<Nat>.Enumerator en = _Nat.GetEnumerator();
            while (en.MoveNext())
            {
                ProtoWriter.WriteFieldHeader(52, WireType.String, dest);
                SubItemToken token2 = ProtoWriter.StartSubItem(en.Current, dest);
                Write(en.Current, dest);
                ProtoWriter.EndSubItem(token2, dest);
            }
        }
        List<StringArray> _SourceLists = obj._SourceLists;
        if (_SourceLists != null)
        {
            List<StringArray>.Enumerator en = _SourceLists.GetEnumerator();
            while (en.MoveNext())
            {
                ProtoWriter.WriteFieldHeader(53, WireType.String, dest);
                SubItemToken token2 = ProtoWriter.StartSubItem(en.Current, dest);
                Write(en.Current, dest);
                ProtoWriter.EndSubItem(token2, dest);
            }
        }
        bool _IPv6UnicastRouting = obj._IPv6UnicastRouting;
        ProtoWriter.WriteFieldHeader(54, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(_IPv6UnicastRouting, dest);
        // The MAC is stored and written as a plain string. It is left out when null.
        string _Mac = obj._Mac;
        if (_Mac != null)
        {
            ProtoWriter.WriteFieldHeader(55, WireType.String, dest);
            ProtoWriter.WriteString(_Mac, dest);
        }
        // PortChannel elements are cast to Interface and written under field 56.
        List<PortChannel> _PortChannels = obj._PortChannels;
        if (_PortChannels != null)
        {
            List<PortChannel>.Enumerator en = _PortChannels.GetEnumerator();
            while (en.MoveNext())
            {
                ProtoWriter.WriteFieldHeader(56, WireType.String, dest);
                SubItemToken token2 = ProtoWriter.StartSubItem(en.Current, dest);
                Write((Interface)en.Current, dest);
                ProtoWriter.EndSubItem(token2, dest);
            }
        }
        bool _FrameRelaySwitching = obj._FrameRelaySwitching;
        ProtoWriter.WriteFieldHeader(57, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(_FrameRelaySwitching, dest);
        // Tunnel elements are cast to Interface and written under field 58.
        List<Tunnel> _Tunnels = obj._Tunnels;
        if (_Tunnels != null)
        {
            List<Tunnel>.Enumerator en = _Tunnels.GetEnumerator();
            while (en.MoveNext())
            {
                ProtoWriter.WriteFieldHeader(58, WireType.String, dest);
                SubItemToken token2 = ProtoWriter.StartSubItem(en.Current, dest);
                Write((Interface)en.Current, dest);
                ProtoWriter.EndSubItem(token2, dest);
            }
        }
        // The enum goes on the wire as its int value, so reordering or renumbering the members
        // changes the stored data. The field 59 header is (59 << 3) | 0 = 472, two varint bytes
        // 0xD8 0x03.
        RouterConfig.NetworkDeviceType _networkDeviceType = obj._networkDeviceType;
        ProtoWriter.WriteFieldHeader(59, WireType.Variant, dest);
        // Only the four named members are accepted. Any other value, such as one cast from an int
        // with no named member, throws through ThrowEnumException after the header is already
        // written, leaving dest with an incomplete message.
        switch (_networkDeviceType)
        {
            case RouterConfig.NetworkDeviceType.Router: ProtoWriter.WriteInt32((int)RouterConfig.NetworkDeviceType.Router, dest); break;
            case RouterConfig.NetworkDeviceType.Switch: ProtoWriter.WriteInt32((int)RouterConfig.NetworkDeviceType.Switch, dest); break;
            case RouterConfig.NetworkDeviceType.PC: ProtoWriter.WriteInt32((int)RouterConfig.NetworkDeviceType.PC, dest); break;
            case RouterConfig.NetworkDeviceType.Unknown: ProtoWriter.WriteInt32((int)RouterConfig.NetworkDeviceType.Unknown, dest); break;
            default: ProtoWriter.ThrowEnumException(dest, _networkDeviceType); break;
        }
        // Each feature is cast to SimCommandObject, so the base-class overload writes it under
        // field 60.
        List<SimCommandObjectDerived> _features = obj._features;
        if (_features != null)
        {
            List<SimCommandObjectDerived>.Enumerator en = _features.GetEnumerator();
            while (en.MoveNext())
            {
                ProtoWriter.WriteFieldHeader(60, WireType.String, dest);
                SubItemToken token2 = ProtoWriter.StartSubItem(en.Current, dest);
                Write((SimCommandObject)en.Current, dest);
                ProtoWriter.EndSubItem(token2, dest);
            }
        }
        // This reads the TimeOffset member, not the _timeOffset field written as field 27. Both
        // are always written, each under its own number.
        System.TimeSpan TimeOffset = obj.TimeOffset;
        ProtoWriter.WriteFieldHeader(61, WireType.String, dest);
        BclHelpers.WriteTimeSpan(TimeOffset, dest);
    }
    #endregion
}
