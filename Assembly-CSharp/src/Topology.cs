using System.Collections.Generic;
using UnityEngine;
using ClassExtensions;
using System;
using System.Net;


/// <summary>
/// Functionality for setting up the current lab the user has chosen.  Load Connections, etc.
/// </summary>

public class Topology
{
    /// <summary>
    /// Holds every device of the loaded lab in display order, exactly as the setup routines typed
    /// it. An entry may start with '.' to keep it out of devices while it still has a config file,
    /// and may end in a parenthesised note; cleanDeviceName strips both before file names are
    /// built. Every setup routine assigns a new list instead of clearing this one, so a list
    /// obtained earlier through allDevices keeps describing the old lab.
    /// </summary>
    public static List<string> _devices = new System.Collections.Generic.List<string>();
    
    /// <summary>
    /// The getter builds a new list on each read with FindAll, keeping entries whose first
    /// character is not '.', so changing the returned list does not touch _devices. Example: after
    /// Ch7 it yields Router: C, Router: B, Router: A, without .TFTP: 1. The setter stores the given
    /// list itself, dotted entries included, and a null value makes the next read of this property
    /// throw.
    /// </summary>
    public static List<string> devices{
        get{return _devices.FindAll(obj => !(obj.IndexOf('.') == 0));}
        set{_devices = value;}
    }
    /// <summary>
    /// Returns the live list, dotted entries included; findDevice, NatOn and
    /// getCurrentTopologyDevicesRunningConfigs iterate this same list through _devices.
    /// </summary>
    public static List<string> allDevices{
        get{return _devices;}
    }
    /// <summary>
    /// Connection type names fill the first field of each connections row and are compared by exact
    /// string equality, so a row written with another spelling or case is never matched by
    /// ConnectionsOfTypeToDevice or findDevice.
    /// </summary>
    public static string ConnectionTypeSerial = "Serial";
    public static string ConnectionTypeGigEthernet = "GigabitEthernet";
    /// <summary>
    /// Passing this value to ConnectionsOfTypeToDevice matches rows of every type; no setup routine
    /// stores it in a row.
    /// </summary>
    public static string ConnectionTypeAny = "any";
    /// <summary>
    /// Evaluated on every read: Ethernet while the NXOS simulator is current, FastEthernet
    /// otherwise. A setup routine stores the text read at that moment into its rows, and findDevice
    /// compares rows with a fresh read, so rows match only while the same kind of simulator is
    /// current.
    /// </summary>
    public static string ConnectionTypeFastEthernet{
        get{
            if(SimulatorInfo.CurrentSimulator().isNXOS)
                return "Ethernet";
            return "FastEthernet";
        }
    }
        
    /// <summary>
    /// Row layout: link type, first device, its slot/port, second device, its slot/port. A link is
    /// usually stored twice, once from each end, because findDevice only follows rows whose second
    /// field is the local device, while ConnectionsOfTypeToDevice folds such pairs back into one.
    /// Some labs store a link only from one end, which ConnectionsOfTypeToDevice still finds from
    /// either side.
    /// </summary>
    public static List<StringArray> connections = new System.Collections.Generic.List< StringArray >();
    
    /// <summary>
    /// Local source address for the latest lookup: findDevice sets it from the matching interface,
    /// Telnet from the route response, and Telnet then hands it to NatOn and to the plain User it
    /// records.
    /// </summary>
    private static string IPclient = string.Empty;

    /// <summary>
    /// Set by findDevice to a type name joined to the slot/port text of the matching local
    /// interface; a serial match, checked after the FastEthernet ones, overwrites an earlier
    /// FastEthernet value.
    /// </summary>
    private static string portIn = string.Empty;
    
    private static string portOut = string.Empty;
    
    /// <summary>
    /// Generates the name of a configuration file of transparent type, where the device name of the configuration
    /// is pre-pended by the setting string
    /// </summary>
    /// <returns>The with prepended string.</returns>
    /// <param name="prepend">Prepend.</param>
    /// <param name="device">Device.</param>
    public static string deviceNameWithPrependedString(string prepend, string device){
        // Example: prepend RunningConfig_ and device .TFTP: 1 give TFTP: 1 after cleaning, TFTP_1
        // after the replace, and RunningConfig_TFTP_1.cjc. Because cleaning runs first, the
        // dotted, annotated and bare forms of a name all map to one file, which is how a config
        // saved under the bare name by createTopologyPC is found from an annotated _devices entry.
        // Only a colon followed by a space is replaced, so other colons stay in the file name.
        return prepend + cleanDeviceName(device).Replace(": ", "_") + ".cjc";
    }

    /// <summary>
    /// For all devices in the current topology, check their startup configurations and determine which devices buffered in their startup configuration are being used by the user
    /// </summary>
    /// <returns>The current topology devices running configs.</returns>
    public static Dictionary<string,RouterConfig> getCurrentTopologyDevicesRunningConfigs(){
        
        // Returns null rather than an empty dictionary when no lab is loaded or the lab has no
        // devices, so callers must test for null before using the result.
        if(_devices==null || _devices.Count==0)
            return null;
        
        // Keys are cleaned names, values the loaded running configs. Devices with no saved running
        // config file are left out, so the result can hold fewer entries than _devices.
        Dictionary<string,RouterConfig> dict = new Dictionary<string,RouterConfig>();
        
        foreach(string device in _devices){
            // If two entries clean to the same name, for example PC: 1 and .PC: 1, the second Add
            // below throws an ArgumentException for the duplicate key.
            string dname=cleanDeviceName (device);
            string fname=Topology.deviceNameWithPrependedString("RunningConfig_",device);
            // The file is tested with hasConfig first, so loadRC is only asked for files that
            // exist.
            if(ConfigManager.hasConfig(fname)){
                dict.Add(dname,ConfigManager.loadRC(fname));
            }
        }
        
        return dict;
    }

    /// <summary>
    /// Given a device name, cleans a device string to remove any formatting certain devices may have in order to indicate that they're not connected to the default topology.
    /// </summary>
    /// <returns>The device name.</returns>
    /// <param name="device">Device.</param>
    public static string cleanDeviceName(string device){
        // Only a dot in the first position marks a hidden device; dots elsewhere stay. An empty
        // string passes through unchanged, while a null device throws at this IndexOf.
        string cleanedname = device.IndexOf('.') == 0 ? device.Substring(1) : device;
        
        // Everything from the first opening parenthesis on is dropped. Example: .PC: 3 (note)
        // loses its dot to give PC: 3 (note), and the cut leaves PC: 3 followed by a space.
        if (cleanedname.Contains ("("))
            cleanedname = cleanedname.Substring (0, cleanedname.IndexOf ("("));

        // Trim removes the space left in front of the cut parenthesis, so PC: 3 (note) ends as PC:
        // 3, matching the bare name used when the device was created.
        return cleanedname.Trim();
    }
    
    /// <summary>
    /// Checks a list of common strings for a matching list of common strings, note: it ignores swapping the order of input while checking.
    /// </summary>
    /// <returns><c>true</c>, if strings was listed, <c>false</c> otherwise.</returns>
    /// <param name="rows">Rows.</param>
    /// <param name="row">Row.</param>
    private static bool listOfStringsContains(List<StringArray> rows,string[] row){
        //scan to see if any exist which match already by description
        foreach(string[] l in rows){
            //match it
            if(l[0]==row[0])
                if((l[1]==row[1] && l[2]==row[2] && l[3]==row[3] && l[4]==row[4]) || //dont dupe this connection
                   (l[1]==row[3] && l[2]==row[4] && l[3]==row[1] && l[4]==row[2])){ //dont dupe this connection, but in reverse
                    // A row counts as present when the link types agree and either all four
                    // endpoint fields agree in order or the two ends are swapped. Example: Serial,
                    // Router: A, 0/0, Router: B, 0/0 matches both itself and Serial, Router: B,
                    // 0/0, Router: A, 0/0. Both arguments need at least five fields, or the
                    // indexing throws.
                    return true;//found one!
                }
        }
        // An empty rows list always gives false, so the first matching row is always kept by
        // ConnectionsOfTypeToDevice.
        return false;
    }


    /// <summary>
    /// Lists the text strings for all connections of a particular type (serial or fastethernet) to a device
    /// </summary>
    /// <returns>The of type to device.</returns>
    /// <param name="connectionType">Connection type.</param>
    /// <param name="device">Device.</param>
    /// <param name="ignoreSwappedDuplicates">Ignore swapped duplicates.</param>
    public static List<StringArray> ConnectionsOfTypeToDevice(string connectionType, string device, bool ignoreSwappedDuplicates = true) {
        // Forwards with a null port, which the four-argument overload treats as matching any port
        // on the device.
        return ConnectionsOfTypeToDevice(connectionType, device, null, ignoreSwappedDuplicates:ignoreSwappedDuplicates);
    }
    /// <summary>
    /// Scans connections in order and keeps a row when its type equals connectionType, or
    /// connectionType is any, and the device sits at either end, with that end's port equal to port
    /// when one is given. Example for Ch7 with Serial and Router: A: the first row is kept; the
    /// second is the same cable seen from Router: B, its reversal equals the kept row, so it is
    /// skipped. The result holds one row per cable, in the order their first rows appear in
    /// connections.
    /// </summary>
    public static List<StringArray> ConnectionsOfTypeToDevice(string connectionType, string device, string port, bool ignoreSwappedDuplicates = true) {
        
        // An empty port counts the same as null, so an empty string cannot be used to ask for an
        // empty port field.
        bool noPortUsed = String.IsNullOrEmpty (port);

        List<StringArray> list = new List<StringArray>();

        // The device is compared with fields 1 and 3 exactly as stored, so a name with a leading
        // dot or a parenthesised note does not match rows written with the bare name.
        foreach (string[] l in connections) {
            //is it our connection and is it serial(and this device is the child device?)
            if(ConnectionTypeAny == connectionType || l [0]== connectionType)
                //this device could have been observed from its input port, OR from its output port, the same connections can be represented once from each side
                //(matches any port or we are including its port in a match)
                if ((l [1] == device && (noPortUsed || l[2]==port)) || (l [3] == device && (noPortUsed || l[4]==port)))
                { 
                    if( ! list.Contains(l))
                    {   
                        // With the flag set, a row is dropped when its reversed form matches a row
                        // already kept; since listOfStringsContains tests both orientations, an
                        // exact repeat of a kept row is dropped as well. With the flag cleared,
                        // both directions of a doubly stored link appear in the result.
                        if(ignoreSwappedDuplicates){
                            //Build what it would look like if the connection were in the reverse order
                            string[] reversed = new string[]{ l[0], l[3] , l[4] ,l[1],l[2] };
                            
                            //END-> verify we don't have a duplicate, but with swapped input ports
                            if(!listOfStringsContains(list,reversed))
                                list.Add(l);//now add it (without having to worry about swapped input options)
                        }else{
                            //just add it, don't worry about swapped inputs
                            list.Add(l);//now add it (without having to worry about swapped input options)
                        }
                    }
                }

        }
        // Empty, never null, when nothing matches.
        return list;
    }

    /// <summary>
    /// Sets up the device to be configured in some fashion where there are three devices in the default topology
    /// </summary>
    public static void TopologySetup(){
        
        // The device list and the connections are rebuilt before the old config files are removed.
        // Everything in the default lab is created afresh.
        connections = new  List<StringArray>();
        // This IOS default lab leaves connections empty, so ConnectionsOfTypeToDevice returns
        // nothing for router1, router2 or router3.
        _devices = new  List<string>();
        _devices.Add("router1");
        _devices.Add("router2");
        _devices.Add("router3");
        
        // Each setup routine calls this once, after its device list has been replaced and before
        // any device of the lab is created or saved.
        PathManager.RemoveConfigsDirectory(true);
                
        // switchConsole starts the setup dialog, which shows its own banner and question.
        switchConsole ("router1");
    }

    /// <summary>
    /// Nexus default topology
    /// </summary>
    static void nexusSetup() {
        
        // Every link in this NXOS lab is stored in both directions, 24 rows for 12 links, so
        // findDevice can follow each link from either end.
        connections = new  List<StringArray>();
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "RA", "3/1", "Host A", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Host A", "0/0", "RA", "3/1"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "RA", "3/10", "Switch: NX7", "3/1"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: NX7", "3/1", "RA", "3/10"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "RB", "3/20", "Switch: NX7", "3/2"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: NX7", "3/2", "RB", "3/20"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "RB", "3/21", "ISP", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "ISP", "0/0", "RB", "3/21"});
        // S12 and NX7 are joined by eight parallel links, port 3/31 to 3/31 up to 3/38 to 3/38,
        // each stored both ways.
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S12", "3/31", "Switch: NX7", "3/31"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: NX7", "3/31", "Switch: S12", "3/31"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S12", "3/32", "Switch: NX7", "3/32"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: NX7", "3/32", "Switch: S12", "3/32"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S12", "3/33", "Switch: NX7", "3/33"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: NX7", "3/33", "Switch: S12", "3/33"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S12", "3/34", "Switch: NX7", "3/34"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: NX7", "3/34", "Switch: S12", "3/34"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S12", "3/35", "Switch: NX7", "3/35"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: NX7", "3/35", "Switch: S12", "3/35"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S12", "3/36", "Switch: NX7", "3/36"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: NX7", "3/36", "Switch: S12", "3/36"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S12", "3/37", "Switch: NX7", "3/37"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: NX7", "3/37", "Switch: S12", "3/37"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S12", "3/38", "Switch: NX7", "3/38"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: NX7", "3/38", "Switch: S12", "3/38"});
        
        // When called from LoadChapter this label lasts only for the duration of setup, because
        // LoadChapter assigns the chapter name to Console.top after this method returns.
        Console.top = "Chapter 7";
        // No entry is hidden here, so devices and allDevices list the same six names; Host A and
        // ISP appear although they are created as PCs below.
        _devices = new  List<string>();
        _devices.Add("Switch: S12");
        _devices.Add("RA");
        _devices.Add("RB");
        _devices.Add("Host A");
        _devices.Add("ISP");
        _devices.Add("Switch: NX7");
        
        PathManager.RemoveConfigsDirectory(true);
        
        createTopologyPC("192.168.10.1", "Host A");
        createTopologyPC("192.168.20.1", "ISP");
        
        // RA and RB are generated with the Switch device type, like the two switches.
        // generateDevice starts the setup dialog before it feeds in this script, so the script is
        // processed from the dialog's first step, and each device is saved before the next one
        // replaces the shared running config.
        generateDevice("RA", "n\nadmin\nadmin\nn\nconfig t\nhostname RA\n!password is admin\ninterface Ethernet 3/1\nno switchport\nip address 192.168.10.2/24\nno shutdown\ndescription link to Host A\ninterface Ethernet 3/10\nno switchport\nip address 172.16.10.2/24\nno shutdown\ndescription link to Switch: NX7\nexit\nexit\nconfig t\nip route 0.0.0.0/8 172.16.10.1\nfeature rip\nrouter rip Norvetro\naddress-family ipv4 unicast\nint e3/1\nip router rip Norvetro\nint e3/10\nip router rip Norvetro\nexit\nexit\nconfig t\nfeature eigrp\nrouter eigrp Norvetro\nautonomous-system 100\nint e3/1\nip router eigrp Norvetro\nint e3/10\nip router eigrp Norvetro\nexit\nexit\nconfig t\nfeature ospf\nrouter ospf Norvetro\nint e3/1\nip router ospf Norvetro area 0\nint e3/10\nip router ospf Norvetro area 0\nexit\nexit\nsh ip ospf\n", RouterConfig.NetworkDeviceType.Switch);
        generateDevice("RB", "n\nadmin\nadmin\nn\nconfig t\nhostname RB\n!password is admin\ninterface Ethernet 3/20\nno switchport\nip address 172.16.20.2/24\nno shutdown\ndescription link to Switch: NX7\ninterface Ethernet 3/21\nno switchport\nip address 192.168.20.2/24\nno shutdown\ndescription link to ISP\nexit\nexit\nconfig t\nip route 0.0.0.0/8 192.168.20.1\nfeature rip\nrouter rip Norvetro\naddress-family ipv4 unicast\nint e3/20-21\nip router rip Norvetro\nexit\nexit\nsh ip rip\nconfig t\nfeature eigrp\nrouter eigrp Norvetro\nautonomous-system 100\nint e3/20-21\nip router eigrp Norvetro\nexit\nexit\nconfig t\nfeature ospf\nrouter ospf Norvetro\nint e3/20-21\nip router ospf Norvetro area 0\nexit\nexit\nsh ip ospf\n", RouterConfig.NetworkDeviceType.Switch);
        // S12 gets only a hostname and its eight ports as switchports, matching the links to NX7
        // defined above.
        generateDevice("Switch: S12", "n\nadmin\nadmin\nn\nconfig t\nhostname S12\n!password is admin\ninterface Ethernet 3/31-38\nswitchport\nno shutdown\ndescription link to Switch: NX7\nexit\nexit\n", RouterConfig.NetworkDeviceType.Switch);
        // NX7 gets a null script, so generateDevice only starts its setup dialog and saves it;
        // being generated last, it is the current device when setup ends.
        generateDevice("Switch: NX7", null, RouterConfig.NetworkDeviceType.Switch);
    }
    
    /// <summary>
    /// Loads the specific lab topology boards and names the devices
    /// </summary>
    /// <param name="labSet">Lab set.</param>
    /// <param name="chapterName">Chapter name.</param>
    public static void LoadChapter(string labSet, string chapterName)
    {
        // Assigned here and again at the end because the setup routines below write their own
        // labels into Console.top; the final assignment makes the chapter name the value that
        // stays.
        Console.top = chapterName; // Dictates player preferences in the gameplay menu
        
        // Pending delayed prints, such as a telnet message queued by Console.delayPrint, are
        // dropped so they do not appear after the new lab is built.
        Console.clearDelayedPrints();
        
        // Both telnet references are cleared before any device is rebuilt, so nothing from the
        // previous lab stays reachable through them.
        RouterConfig.telnetRunningConfig = null;
        ConsoleCurrent.telnetConsoleOrRunning = null;

        // Lab set and chapter names must match exactly, including case and the embedded newline of
        // the MOBILE names. An unmatched pair builds nothing, yet the chapter name is still stored
        // below. For NXOS and IOS only the chapter name default builds a lab.
        if(labSet=="NXOS"){
            if(chapterName =="default"){
                nexusSetup();
            }
        }else if(labSet=="IOS"){
            if(chapterName =="default"){
                TopologySetup();
            }
        }else if(labSet == "MOBILE"){
            // MOBILE names are the ones getChaptersForLabset lists, and they map in order onto the
            // shared routines: Lab 1 to Lab 9 run Ch6 to Ch14, and Lab 10 to Lab 14.4 run the
            // ICND2 routines.
            if (chapterName == "Lab 1\nTopology") {
                Ch6(); // Chapter6
            }
            else if (chapterName == "Lab 2\nTopology") {
                Ch7(); // Chapter 7
            }
            else if (chapterName == "Lab 3\nTopology") {
                Ch8(); // Chapter 8
            }
            else if (chapterName == "Lab 4\nTopology") {
                Ch9(); // Chapter 9
            }
            else if (chapterName == "Lab 5\nTopology") {
                Ch10(); // Chapter 10
            }
            else if (chapterName == "Lab 6\nTopology") {
                Ch11(); // Chapter 11
            }
            else if (chapterName == "Lab 7\nTopology") {
                Ch12(); // Chapter 12
            }
            else if (chapterName == "Lab 8\nTopology") {
                Ch13(); // Chapter 13
            }
            else if (chapterName == "Lab 9\nTopology") {
                Ch14(); // Chapter 14
            }
            else if (chapterName == "Lab 10\nTopology") {
                Ch1_icnd2(); // Chapter 15
            }
            else if (chapterName == "Lab 11\nTopology") {
                Ch2_icnd2(); // Chapter 16
            }
            else if (chapterName == "Lab 12\nTopology") {
                Ch5_icnd2(); // Chapter 19
            }
            else if (chapterName == "Lab 13\nTopology") {
                Ch6_icnd2(); // Chapter 20
            }
            else if (chapterName == "Lab 14.1-2\nTopology") {
                Ch712_icnd2(); //Chapter21.1-2
            } else if (chapterName == "Lab 14.3\nTopology") {
                Ch73_icnd2(); //Chapter21.3
            } else if (chapterName == "Lab 14.4\nTopology") {
                Ch74_icnd2(); //Chapter21.4
            }
        }else if(labSet == "CCENT" || labSet=="CCNA R/S"){
            if (chapterName == "Chapter 6") { 
                Ch6(); // Chapter6
            }else if (chapterName == "Chapter 7") {
                Ch7(); // Chapter 7
            }else if (chapterName == "Chapter 8") { 
                Ch8(); // Chapter 8
            }else if (chapterName == "Chapter 9") { 
                Ch9(); // Chapter 9
            }else if (chapterName == "Chapter 10") { 
                Ch10(); // Chapter 10
            }else if (chapterName == "Chapter 11") { 
                Ch11(); // Chapter 11
            }else if (chapterName == "Chapter 12") { 
                Ch12(); // Chapter 12
            }else if (chapterName == "Chapter 13") { 
                Ch13(); // Chapter 13
            }else if (chapterName == "Chapter 14") { 
                Ch14(); // Chapter 14
            }
            if (chapterName == "Chapter 15") { 
                Ch1_icnd2(); // Chapter 15
            }else if (chapterName == "Chapter 16") { 
                Ch2_icnd2(); // Chapter 16
            }else if (chapterName == "Chapter 19") { 
                Ch5_icnd2(); // Chapter 19
            }else if (chapterName == "Chapter 20") { 
                Ch6_icnd2(); // Chapter 20
            }else if (chapterName == "Chapter 21.1-2") { 
                Ch712_icnd2(); //Chapter21.1-2
            }else if (chapterName == "Chapter 21.3") { 
                Ch73_icnd2(); //Chapter21.3
            }else if (chapterName == "Chapter 21.4") { 
                Ch74_icnd2(); //Chapter21.4
            }
        }else if(labSet == "ICND2"){
            // ICND2 numbers its chapters 1 to 7.4; each maps to the same routine as the CCNA R/S
            // chapter 15 to 21.4 in the branch above.
            if (chapterName == "Chapter 1") { 
                Ch1_icnd2(); // Chapter 15
            }else if (chapterName == "Chapter 2") { 
                Ch2_icnd2(); // Chapter 16
            }else if (chapterName == "Chapter 5") { 
                Ch5_icnd2(); // Chapter 19
            }else if (chapterName == "Chapter 6") { 
                Ch6_icnd2(); // Chapter 20
            }else if (chapterName == "Chapter 7.1-2") { 
                Ch712_icnd2(); //Chapter21.1-2
            }else if (chapterName == "Chapter 7.3") { 
                Ch73_icnd2(); //Chapter21.3
            }else if (chapterName == "Chapter 7.4") { 
                Ch74_icnd2(); //Chapter21.4
            }
        }
        

        Console.top = chapterName; // Dictates player preferences in the gameplay menu
        // PlayerPrefs keeps the chapter name under the currentLab key across sessions; it is
        // stored even when no routine matched.
        PlayerPrefs.SetString("currentLab", chapterName);
    }
    
    /// <summary>
    /// Loads the lab diagram.
    /// </summary>
    /// <returns>The lab diagram (texture2D).</returns>
    /// <param name="labSet">Lab set.</param>
    /// <param name="chapterName">Chapter name.</param>
    public static Texture2D LoadLabDiagram(string labSet, string chapterName) {
        // Example: CCNA R/S and Chapter 15 give CCNA R/S_Chapter 15, then CCNAR/S_Chapter15
        // without spaces, then CCNAR-S_Chapter15 with the slash replaced, loaded as
        // LabTextures/CCNAR-S_Chapter15.
        string textureName = labSet + "_" + chapterName;
        // For MOBILE, Lab 14.3 with its newline suffix becomes MOBILE_Lab14.3. Spaces are removed
        // before the suffix, but the suffix contains none, so it is still found and removed.
        textureName = textureName.Replace(" ", string.Empty).Replace("/","-").Replace("\nTopology",string.Empty);
        // Resources.Load returns null when no asset exists at that path, and the as cast also
        // yields null for an asset that is not a Texture2D.
        Texture2D texture = Resources.Load("LabTextures/"+textureName) as Texture2D;

        // CCNA R/S shares its first chapters with CCENT, so a missing CCNA R/S texture is retried
        // under the CCENT name, for example CCENT_Chapter6. The retry recurses at most once
        // because the label is then CCENT; if that texture is missing too, null is returned.
        if (texture == null && labSet == "CCNA R/S") {
            return LoadLabDiagram("CCENT",chapterName);
        }

        return texture;
    }
    
    /// <summary>
    /// Gets the chapters for labset.
    /// </summary>
    /// <returns>The chapters for labset.</returns>
    /// <param name="labSet">Lab set.</param>
    public static List<string> getChaptersForLabset(string labSet){
        // Lists are appended by independent ifs, so CCNA R/S receives the nine CCENT chapters
        // followed by its own seven, 16 in all. MOBILE gets 16 and ICND2 7, and any other label,
        // NXOS and IOS included, gets an empty list. Each string must equal a branch in
        // LoadChapter and, once spaces are removed, name a texture for LoadLabDiagram.
        List<string> chapters = new List<string> ();

        if (labSet == "MOBILE") {
            chapters.AddRange (new string[] {
                "Lab 1\nTopology",
                "Lab 2\nTopology",
                "Lab 3\nTopology",
                "Lab 4\nTopology",
                "Lab 5\nTopology",
                "Lab 6\nTopology",
                "Lab 7\nTopology",
                "Lab 8\nTopology",
                "Lab 9\nTopology",
                "Lab 10\nTopology",
                "Lab 11\nTopology",
                "Lab 12\nTopology",
                "Lab 13\nTopology",
                "Lab 14.1-2\nTopology",
                "Lab 14.3\nTopology",
                "Lab 14.4\nTopology"
            });
        }
        
        if (labSet == "CCENT" || labSet == "CCNA R/S") {
            chapters.AddRange (new string[] {
                "Chapter 6",
                "Chapter 7",
                "Chapter 8",
                "Chapter 9",
                "Chapter 10",
                "Chapter 11",
                "Chapter 12",
                "Chapter 13",
                "Chapter 14"
            });
        } 
        
        if (labSet=="ICND2") {
            chapters.AddRange (new string[] {
                "Chapter 1",
                "Chapter 2",
                "Chapter 5",
                "Chapter 6",
                "Chapter 7.1-2",
                "Chapter 7.3",
                "Chapter 7.4"
            });
        }

        if (labSet=="CCNA R/S") {
            chapters.AddRange (new string[] {
                "Chapter 15",
                "Chapter 16",
                "Chapter 19",
                "Chapter 20",
                "Chapter 21.1-2",
                "Chapter 21.3",
                "Chapter 21.4"
            });
        } 
        
        return chapters;
    }
    
    /// <summary>
    /// Chapter 6 Topology
    /// </summary>
    static void Ch6() {
        
        // A single-device lab: no links, and Router: A is the only entry.
        connections = new  List<StringArray>();
        
        Console.top = "Chapter 6";
        _devices = new  List<string>();
        _devices.Add("Router: A");
        
        PathManager.RemoveConfigsDirectory(true);
        
        // Console.device and Console.deviceCon name the device that the new RouterConfig and
        // ConsoleCurrent below belong to. The three are set together before the setup dialog
        // starts, and every routine below repeats this order for each device.
        Console.device = Console.deviceCon = "Router: A";
        RouterConfig.runningConfig = new RouterConfig(Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent();
        Console.Command = string.Empty;
        // Step is reset to 0 right before Start, so the dialog begins at step 0 whatever value the
        // previous device left in the static field.
        SetupIOS.Step = 0;
        SetupIOS.Start();
        // No commands follow Start here, so Router: A is saved directly after its setup dialog
        // begins, with nothing run against it.
        RouterConfig.runningConfig.SaveRun();
        ConsoleCurrent.runningConsole.saveCon();
    }
    
    /// <summary>
    /// Chapter 7 Topology
    /// </summary>
    static void Ch7() {
        
        // Both serial links and the FastEthernet link to the TFTP server are stored in both
        // directions.
        connections = new  List<StringArray>();
        connections.Add(new string[5]{ConnectionTypeSerial, "Router: A", "0/0", "Router: B", "0/0"});
        connections.Add(new string[5]{ConnectionTypeSerial,"Router: B", "0/0", "Router: A", "0/0"});
        connections.Add(new string[5]{ConnectionTypeSerial, "Router: A", "0/1", "Router: C", "0/0"});
        connections.Add(new string[5]{ConnectionTypeSerial,"Router: C", "0/0", "Router: A", "0/1"});
        connections.Add(new string[5]{ ConnectionTypeFastEthernet, "Router: B", "0/0", "TFTP: 1", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "TFTP: 1", "0/0", "Router: B", "0/0"});
        
        Console.top = "Chapter 7";
        _devices = new  List<string>();
        _devices.Add("Router: C");
        _devices.Add("Router: B");
        _devices.Add("Router: A");
        // The leading dot hides the TFTP server from devices, while deviceNameWithPrependedString
        // still maps it to the file createTopologyTFTP saves under TFTP: 1.
        _devices.Add(".TFTP: 1");
        
        PathManager.RemoveConfigsDirectory(true);
        
        // The TFTP server is created before the routers, as a PC with the TFTP flag set.
        createTopologyTFTP ("172.16.30.2", "TFTP: 1");
        
        Console.device = Console.deviceCon = "Router: C";
        RouterConfig.runningConfig = new RouterConfig(Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent();
        Console.Command = string.Empty;
        SetupIOS.Step = 0;
        SetupIOS.Start();
        // The script is placed in Console.Command and run by forceProcessPasted against the
        // console just created. Router: C only gets its serial 0/0 configured, on the same /24 as
        // the Router: A serial 0/1 set up in the next script.
        Console.Command = "no\n\nenable\nconfigure terminal\nhostname RouterC\nenable secret norvetro\ninterface serial 0/0\nip address 172.16.40.2 255.255.255.0\nno shutdown\nline vty 0 4\npassword norvetro\nlogin\nexit\nexit\n";
        Console.forceProcessPasted();
        // Saving here is required before the next block: RouterConfig.runningConfig and
        // ConsoleCurrent.runningConsole are replaced for Router: A right after, and anything
        // unsaved would not be written for Router: C.
        RouterConfig.runningConfig.SaveRun();
        ConsoleCurrent.runningConsole.saveCon();
        
        Console.device = Console.deviceCon = "Router: A";
        RouterConfig.runningConfig = new RouterConfig(Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent();
        Console.Command = string.Empty;
        SetupIOS.Step = 0;
        SetupIOS.Start();
        Console.Command = "no\n\nenable\nconfigure terminal\nhostname RouterA\nenable secret norvetro\ninterface serial 0/0\nip address 172.16.20.1 255.255.255.0\nno shutdown\ninterface serial 0/1\nip address 172.16.40.1 255.255.255.0\nno shutdown\nline vty 0 4\npassword norvetro\nlogin\nexit\nexit\n";
        Console.forceProcessPasted();
        RouterConfig.runningConfig.SaveRun();
        ConsoleCurrent.runningConsole.saveCon();
        
        Console.device = Console.deviceCon = "Router: B";
        RouterConfig.runningConfig = new RouterConfig(Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent();
        Console.Command = string.Empty;
        SetupIOS.Step = 0;
        SetupIOS.Start();
        // Router: B's script alone ends with disable. Configured last, Router: B is the current
        // device when the lab opens.
        Console.Command = "no\n\nenable\nconfigure terminal\nhostname RouterB\nenable secret norvetro\ninterface serial 0/0\nip address 172.16.20.2 255.255.255.0\nno shutdown\ninterface fastEthernet 0/0\nip address 172.16.30.1 255.255.255.0\nno shutdown\nline vty 0 4\npassword norvetro\nlogin\nexit\nexit\ndisable\n";
        Console.forceProcessPasted();
        RouterConfig.runningConfig.SaveRun();
        ConsoleCurrent.runningConsole.saveCon();
    }
    
    /// <summary>
    /// Chapter 8 topology
    /// </summary>
    static void Ch8() {
        
        // Lab_A to Lab_B and Lab_B to Lab_C run over serial, and each outer router connects to its
        // own PC over FastEthernet; all links are stored both ways.
        connections = new  List<StringArray>();
        connections.Add(new string[5]{ConnectionTypeSerial, "Router: Lab_A", "0/0", "Router: Lab_B", "0/0"});
        connections.Add(new string[5]{ConnectionTypeSerial, "Router: Lab_B", "0/0", "Router: Lab_A", "0/0"});
        connections.Add(new string[5]{ConnectionTypeSerial, "Router: Lab_B", "0/1", "Router: Lab_C", "0/0"});
        connections.Add(new string[5]{ConnectionTypeSerial, "Router: Lab_C", "0/0", "Router: Lab_B", "0/1"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Router: Lab_A", "0/0", "PC: 1", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "PC: 1", "0/0", "Router: Lab_A", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Router: Lab_C", "0/0", "PC: 2", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "PC: 2", "0/0", "Router: Lab_C", "0/0"});
        
        Console.top = "Chapter 8";
        _devices = new  List<string>();
        _devices.Add("Router: Lab_A");
        _devices.Add("Router: Lab_B");
        _devices.Add("Router: Lab_C");
        // Both PCs are hidden from devices, but their files are saved under PC: 1 and PC: 2 by
        // createTopologyPC below.
        _devices.Add(".PC: 1");
        _devices.Add(".PC: 2");
        
        PathManager.RemoveConfigsDirectory(true);
        
        createTopologyPC("172.16.10.2", "PC: 1");
        createTopologyPC("172.16.40.2", "PC: 2");
        
        Console.device = Console.deviceCon = "Router: Lab_C";
        RouterConfig.runningConfig = new RouterConfig(Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent();
        // This routine runs no script. It writes the transcript straight into Console.ConOut and
        // sets the matching config fields in the lines below. The transcript is only assigned as
        // text here, so the field assignments are what configure the device, and a change to one
        // must be mirrored in the other.
        Console.ConOut = "     ---- System Admin Account Setup ----\n\nWould you like to enter the basic configuration dialog (yes/no): no\n\nRouter> enable\nRouter#configure terminal\nEnter configuration commands, one per line. End with CNTL/Z.\nRouter(config)#hostname Lab_C\nLab_C(config)#enable secret norvetro\nLab_C(config)#interface serial 0/0\nLab_C(config-if)#ip address 172.16.30.2 255.255.255.0\nLab_C(config-if)#no shutdown\nLab_C(config-if)#interface fastEthernet 0/0\nLab_C(config-if)#ip address 172.16.40.1 255.255.255.0\nLab_C(config-if)#no shutdown\nLab_C(config-if)#line vty 0 4\nLab_C(config-line)#password norvetro\nLab_C(config-line)#login\nLab_C(config-line)#exit\nLab_C(config)#exit\n";
        RouterConfig.runningConfig.Switchname = "Lab_C";
        RouterConfig.runningConfig._EnableSecret = "norvetro";
        RouterConfig.runningConfig.getS("0/0").SetIPandMask("172.16.30.2", "255.255.255.0");
        RouterConfig.runningConfig.getS("0/0").NoShutdown();
        RouterConfig.runningConfig.getE(0).SetIPandMask("172.16.40.1", "255.255.255.0");
        RouterConfig.runningConfig.getE(0).NoShutdown();
        RouterConfig.runningConfig.getLine(0, "vty").Password = "norvetro";
        RouterConfig.runningConfig.getLine(0, "vty").Login = true;
        RouterConfig.runningConfig.getLine(1, "vty").Password = "norvetro";
        RouterConfig.runningConfig.getLine(1, "vty").Login = true;
        RouterConfig.runningConfig.getLine(2, "vty").Password = "norvetro";
        RouterConfig.runningConfig.getLine(2, "vty").Login = true;
        RouterConfig.runningConfig.getLine(3, "vty").Password = "norvetro";
        RouterConfig.runningConfig.getLine(3, "vty").Login = true;
        RouterConfig.runningConfig.getLine(4, "vty").Password = "norvetro";
        RouterConfig.runningConfig.getLine(4, "vty").Login = true;
        // With no script run, Console.Mode is set directly to exec and Console.Command cleared
        // before saving, so the saved console matches where the transcript ends.
        Console.Mode = "exec";
        Console.Command = string.Empty;
        RouterConfig.runningConfig.SaveRun();
        ConsoleCurrent.runningConsole.saveCon(); 
        
        Console.device = Console.deviceCon = "Router: Lab_B";
        RouterConfig.runningConfig = new RouterConfig(Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent();
        Console.ConOut = "     ---- System Admin Account Setup ----\n\nWould you like to enter the basic configuration dialog (yes/no): no\n\nRouter> enable\nRouter#configure terminal\nEnter configuration commands, one per line. End with CNTL/Z.\nRouter(config)#hostname Lab_B\nLab_B(config)#enable secret norvetro\nLab_B(config)#interface serial 0/0\nLab_B(config-if)#ip address 172.16.20.2 255.255.255.0\nLab_B(config-if)#no shutdown\nLab_B(config-if)#interface serial 0/1\nLab_B(config-if)#ip address 172.16.30.1 255.255.255.0\nLab_B(config-if)#no shutdown\nLab_B(config-if)#line vty 0 4\nLab_B(config-line)#password norvetro\nLab_B(config-line)#login\nLab_B(config-line)#exit\nLab_B(config)#exit\n";
        RouterConfig.runningConfig.Switchname = "Lab_B";
        RouterConfig.runningConfig._EnableSecret = "norvetro";
        RouterConfig.runningConfig.getS("0/0").SetIPandMask("172.16.20.2", "255.255.255.0");
        RouterConfig.runningConfig.getS("0/0").NoShutdown();
        RouterConfig.runningConfig.getS("0/1").SetIPandMask("172.16.30.1", "255.255.255.0");
        RouterConfig.runningConfig.getS("0/1").NoShutdown();
        RouterConfig.runningConfig.getLine(0, "vty").Password = "norvetro";
        RouterConfig.runningConfig.getLine(0, "vty").Login = true;
        RouterConfig.runningConfig.getLine(1, "vty").Password = "norvetro";
        RouterConfig.runningConfig.getLine(1, "vty").Login = true;
        RouterConfig.runningConfig.getLine(2, "vty").Password = "norvetro";
        RouterConfig.runningConfig.getLine(2, "vty").Login = true;
        RouterConfig.runningConfig.getLine(3, "vty").Password = "norvetro";
        RouterConfig.runningConfig.getLine(3, "vty").Login = true;
        RouterConfig.runningConfig.getLine(4, "vty").Password = "norvetro";
        RouterConfig.runningConfig.getLine(4, "vty").Login = true;
        Console.Mode = "exec";
        Console.Command = string.Empty;
        RouterConfig.runningConfig.SaveRun();
        ConsoleCurrent.runningConsole.saveCon();    
        
        // Lab_A is configured last, so it is the current device when the lab opens.
        Console.device = Console.deviceCon = "Router: Lab_A";
        RouterConfig.runningConfig = new RouterConfig(Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent();
        Console.ConOut = "     ---- System Admin Account Setup ----\n\nWould you like to enter the basic configuration dialog (yes/no): no\n\nRouter> enable\nRouter#configure terminal\nEnter configuration commands, one per line. End with CNTL/Z.\nRouter(config)#hostname Lab_A\nLab_A(config)#enable secret norvetro\nLab_A(config)#interface serial 0/0\nLab_A(config-if)#ip address 172.16.20.1 255.255.255.0\nLab_A(config-if)#no shutdown\nLab_A(config-if)#interface fastEthernet 0/0\nLab_A(config-if)#ip address 172.16.10.1 255.255.255.0\nLab_A(config-if)#no shutdown\nLab_A(config-if)#line vty 0 4\nLab_A(config-line)#password norvetro\nLab_A(config-line)#login\nLab_A(config-line)#exit\nLab_A(config)#exit\n";
        RouterConfig.runningConfig.Switchname = "Lab_A";
        RouterConfig.runningConfig._EnableSecret = "norvetro";
        RouterConfig.runningConfig.getS("0/0").SetIPandMask("172.16.20.1", "255.255.255.0");
        RouterConfig.runningConfig.getS("0/0").NoShutdown();
        RouterConfig.runningConfig.getE(0).SetIPandMask("172.16.10.1", "255.255.255.0");
        RouterConfig.runningConfig.getE(0).NoShutdown();
        RouterConfig.runningConfig.getLine(0, "vty").Password = "norvetro";
        RouterConfig.runningConfig.getLine(0, "vty").Login = true;
        RouterConfig.runningConfig.getLine(1, "vty").Password = "norvetro";
        RouterConfig.runningConfig.getLine(1, "vty").Login = true;
        RouterConfig.runningConfig.getLine(2, "vty").Password = "norvetro";
        RouterConfig.runningConfig.getLine(2, "vty").Login = true;
        RouterConfig.runningConfig.getLine(3, "vty").Password = "norvetro";
        RouterConfig.runningConfig.getLine(3, "vty").Login = true;
        RouterConfig.runningConfig.getLine(4, "vty").Password = "norvetro";
        RouterConfig.runningConfig.getLine(4, "vty").Login = true;
        Console.Mode = "exec";
        Console.Command = string.Empty;
        RouterConfig.runningConfig.SaveRun();
        ConsoleCurrent.runningConsole.saveCon(); 
    }
    
    /// <summary>
    /// Chapter 9 topology
    /// </summary>
    static void Ch9() {
        
        // Links, devices, PCs and device settings here are the same as in Ch8; only the
        // Console.top label differs.
        connections = new  List<StringArray>();
        connections.Add(new string[5]{ConnectionTypeSerial, "Router: Lab_A", "0/0", "Router: Lab_B", "0/0"});
        connections.Add(new string[5]{ConnectionTypeSerial, "Router: Lab_B", "0/0", "Router: Lab_A", "0/0"});
        connections.Add(new string[5]{ConnectionTypeSerial, "Router: Lab_B", "0/1", "Router: Lab_C", "0/0"});
        connections.Add(new string[5]{ConnectionTypeSerial, "Router: Lab_C", "0/0", "Router: Lab_B", "0/1"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Router: Lab_A", "0/0", "PC: 1", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "PC: 1", "0/0", "Router: Lab_A", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Router: Lab_C", "0/0", "PC: 2", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "PC: 2", "0/0", "Router: Lab_C", "0/0"});
        
        Console.top = "Chapter 9";
        _devices = new  List<string>();
        _devices.Add("Router: Lab_A");
        _devices.Add("Router: Lab_B");
        _devices.Add("Router: Lab_C");
        _devices.Add(".PC: 1");
        _devices.Add(".PC: 2");
        
        PathManager.RemoveConfigsDirectory(true);
        
        createTopologyPC("172.16.10.2", "PC: 1");
        createTopologyPC("172.16.40.2", "PC: 2");
        
        Console.device = Console.deviceCon = "Router: Lab_C";
        RouterConfig.runningConfig = new RouterConfig(Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent();
        Console.ConOut = "     ---- System Admin Account Setup ----\n\nWould you like to enter the basic configuration dialog (yes/no): no\n\nRouter> enable\nRouter#configure terminal\nEnter configuration commands, one per line. End with CNTL/Z.\nRouter(config)#hostname Lab_C\nLab_C(config)#enable secret norvetro\nLab_C(config)#interface serial 0/0\nLab_C(config-if)#ip address 172.16.30.2 255.255.255.0\nLab_C(config-if)#no shutdown\nLab_C(config-if)#interface fastEthernet 0/0\nLab_C(config-if)#ip address 172.16.40.1 255.255.255.0\nLab_C(config-if)#no shutdown\nLab_C(config-if)#line vty 0 4\nLab_C(config-line)#password norvetro\nLab_C(config-line)#login\nLab_C(config-line)#exit\nLab_C(config)#exit\n";
        RouterConfig.runningConfig.Switchname = "Lab_C";
        RouterConfig.runningConfig._EnableSecret = "norvetro";
        RouterConfig.runningConfig.getS("0/0").SetIPandMask("172.16.30.2", "255.255.255.0");
        RouterConfig.runningConfig.getS("0/0").NoShutdown();
        RouterConfig.runningConfig.getE(0).SetIPandMask("172.16.40.1", "255.255.255.0");
        RouterConfig.runningConfig.getE(0).NoShutdown();
        RouterConfig.runningConfig.getLine(0, "vty").Password = "norvetro";
        RouterConfig.runningConfig.getLine(0, "vty").Login = true;
        RouterConfig.runningConfig.getLine(1, "vty").Password = "norvetro";
        RouterConfig.runningConfig.getLine(1, "vty").Login = true;
        RouterConfig.runningConfig.getLine(2, "vty").Password = "norvetro";
        RouterConfig.runningConfig.getLine(2, "vty").Login = true;
        RouterConfig.runningConfig.getLine(3, "vty").Password = "norvetro";
        RouterConfig.runningConfig.getLine(3, "vty").Login = true;
        RouterConfig.runningConfig.getLine(4, "vty").Password = "norvetro";
        RouterConfig.runningConfig.getLine(4, "vty").Login = true;
        Console.Mode = "exec";
        Console.Command = string.Empty;
        RouterConfig.runningConfig.SaveRun();
        ConsoleCurrent.runningConsole.saveCon(); 
        
        Console.device = Console.deviceCon = "Router: Lab_B";
        RouterConfig.runningConfig = new RouterConfig(Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent();
        Console.ConOut = "     ---- System Admin Account Setup ----\n\nWould you like to enter the basic configuration dialog (yes/no): no\n\nRouter> enable\nRouter#configure terminal\nEnter configuration commands, one per line. End with CNTL/Z.\nRouter(config)#hostname Lab_B\nLab_B(config)#enable secret norvetro\nLab_B(config)#interface serial 0/0\nLab_B(config-if)#ip address 172.16.20.2 255.255.255.0\nLab_B(config-if)#no shutdown\nLab_B(config-if)#interface serial 0/1\nLab_B(config-if)#ip address 172.16.30.1 255.255.255.0\nLab_B(config-if)#no shutdown\nLab_B(config-if)#line vty 0 4\nLab_B(config-line)#password norvetro\nLab_B(config-line)#login\nLab_B(config-line)#exit\nLab_B(config)#exit\n";
        RouterConfig.runningConfig.Switchname = "Lab_B";
        RouterConfig.runningConfig._EnableSecret = "norvetro";
        RouterConfig.runningConfig.getS("0/0").SetIPandMask("172.16.20.2", "255.255.255.0");
        RouterConfig.runningConfig.getS("0/0").NoShutdown();
        RouterConfig.runningConfig.getS("0/1").SetIPandMask("172.16.30.1", "255.255.255.0");
        RouterConfig.runningConfig.getS("0/1").NoShutdown();
        RouterConfig.runningConfig.getLine(0, "vty").Password = "norvetro";
        RouterConfig.runningConfig.getLine(0, "vty").Login = true;
        RouterConfig.runningConfig.getLine(1, "vty").Password = "norvetro";
        RouterConfig.runningConfig.getLine(1, "vty").Login = true;
        RouterConfig.runningConfig.getLine(2, "vty").Password = "norvetro";
        RouterConfig.runningConfig.getLine(2, "vty").Login = true;
        RouterConfig.runningConfig.getLine(3, "vty").Password = "norvetro";
        RouterConfig.runningConfig.getLine(3, "vty").Login = true;
        RouterConfig.runningConfig.getLine(4, "vty").Password = "norvetro";
        RouterConfig.runningConfig.getLine(4, "vty").Login = true;
        Console.Mode = "exec";
        Console.Command = string.Empty;
        RouterConfig.runningConfig.SaveRun();
        ConsoleCurrent.runningConsole.saveCon();    
        
        Console.device = Console.deviceCon = "Router: Lab_A";
        RouterConfig.runningConfig = new RouterConfig(Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent();
        Console.ConOut = "     ---- System Admin Account Setup ----\n\nWould you like to enter the basic configuration dialog (yes/no): no\n\nRouter> enable\nRouter#configure terminal\nEnter configuration commands, one per line. End with CNTL/Z.\nRouter(config)#hostname Lab_A\nLab_A(config)#enable secret norvetro\nLab_A(config)#interface serial 0/0\nLab_A(config-if)#ip address 172.16.20.1 255.255.255.0\nLab_A(config-if)#no shutdown\nLab_A(config-if)#interface fastEthernet 0/0\nLab_A(config-if)#ip address 172.16.10.1 255.255.255.0\nLab_A(config-if)#no shutdown\nLab_A(config-if)#line vty 0 4\nLab_A(config-line)#password norvetro\nLab_A(config-line)#login\nLab_A(config-line)#exit\nLab_A(config)#exit\n";
        RouterConfig.runningConfig.Switchname = "Lab_A";
        RouterConfig.runningConfig._EnableSecret = "norvetro";
        RouterConfig.runningConfig.getS("0/0").SetIPandMask("172.16.20.1", "255.255.255.0");
        RouterConfig.runningConfig.getS("0/0").NoShutdown();
        RouterConfig.runningConfig.getE(0).SetIPandMask("172.16.10.1", "255.255.255.0");
        RouterConfig.runningConfig.getE(0).NoShutdown();
        RouterConfig.runningConfig.getLine(0, "vty").Password = "norvetro";
        RouterConfig.runningConfig.getLine(0, "vty").Login = true;
        RouterConfig.runningConfig.getLine(1, "vty").Password = "norvetro";
        RouterConfig.runningConfig.getLine(1, "vty").Login = true;
        RouterConfig.runningConfig.getLine(2, "vty").Password = "norvetro";
        RouterConfig.runningConfig.getLine(2, "vty").Login = true;
        RouterConfig.runningConfig.getLine(3, "vty").Password = "norvetro";
        RouterConfig.runningConfig.getLine(3, "vty").Login = true;
        RouterConfig.runningConfig.getLine(4, "vty").Password = "norvetro";
        RouterConfig.runningConfig.getLine(4, "vty").Login = true;
        Console.Mode = "exec";
        Console.Command = string.Empty;
        RouterConfig.runningConfig.SaveRun();
        ConsoleCurrent.runningConsole.saveCon(); 
    }
    
    /// <summary>
    /// Chapter 10 topology
    /// </summary>
    static void Ch10() {
        
        // Switch-to-router and switch-to-PC links are stored only from the switch side, while
        // switch-to-switch links are stored both ways. findDevice only follows rows whose second
        // field is the local device, so no row leads out of Router: Router or a PC;
        // ConnectionsOfTypeToDevice still finds these links from either end.
        connections = new  List<StringArray>();
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S1", "0/8", "Router: Router", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S1", "0/15", "Switch: S3", "0/1"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S1", "0/16", "Switch: S3", "0/2"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S1", "0/17", "Switch: S2", "0/1"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S1", "0/18", "Switch: S2", "0/2"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S2", "0/1", "Switch: S1", "0/17"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S2", "0/2", "Switch: S1", "0/18"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S2", "0/3", "PC: 3", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S2", "0/4", "PC: 4", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S2", "0/5", "Switch: S3", "0/5"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S2", "0/6", "Switch: S3", "0/6"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S3", "0/1", "Switch: S1", "0/15"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S3", "0/2", "Switch: S1", "0/16"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S3", "0/3", "PC: 1", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S3", "0/4", "PC: 2", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S3", "0/5", "Switch: S2", "0/5"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S3", "0/6", "Switch: S2", "0/6"});
        
        Console.top = "Chapter 10";
        _devices = new  List<string>();
        _devices.Add("Router: Router");
        _devices.Add("Switch: S1");
        _devices.Add("Switch: S2");
        _devices.Add("Switch: S3");
        _devices.Add(".PC: 1");
        _devices.Add(".PC: 2");
        _devices.Add(".PC: 3");
        _devices.Add(".PC: 4");

        PathManager.RemoveConfigsDirectory(true);
        
        // PC: 1 and PC: 3 share one /24, PC: 2 and PC: 4 another; createTopologyPC shows each a
        // gateway ending in .1.
        createTopologyPC("10.10.10.101", "PC: 1");
        createTopologyPC("20.20.20.101", "PC: 2");
        createTopologyPC("10.10.10.102", "PC: 3");
        createTopologyPC("20.20.20.102", "PC: 4");
        
        Console.device = Console.deviceCon = "Router: Router";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.Command = string.Empty;
        SetupIOS.Step = 0;
        SetupIOS.Start ();
        // Only the router gets commands: its FastEthernet 0/0 is enabled and the script ends with
        // disable. The switches below only receive a no line and an empty line.
        Console.Command = "no\n\nenable\nconfigure terminal\nint f0/0\nno shut\nexit\nexit\ndisable\n";
        Console.forceProcessPasted ();
        RouterConfig.runningConfig.SaveRun ();
        ConsoleCurrent.runningConsole.saveCon (); 
        
        Console.device = Console.deviceCon = "Switch: S3";
        // Switches are built with the Switch device type; apart from the script, that is the only
        // difference from the router block.
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Switch);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.Command = string.Empty;
        SetupIOS.Step = 0;
        SetupIOS.Start ();
        Console.Command = "no\n\n";
        Console.forceProcessPasted ();
        RouterConfig.runningConfig.SaveRun ();
        ConsoleCurrent.runningConsole.saveCon (); 
        
        Console.device = Console.deviceCon = "Switch: S2";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Switch);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.Command = string.Empty;
        SetupIOS.Step = 0;
        SetupIOS.Start ();
        Console.Command = "no\n\n";
        Console.forceProcessPasted ();
        RouterConfig.runningConfig.SaveRun ();
        ConsoleCurrent.runningConsole.saveCon (); 
        
        // S1 is configured last, so it is the current device when the lab opens.
        Console.device = Console.deviceCon = "Switch: S1";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Switch);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.Command = string.Empty;
        SetupIOS.Step = 0;
        SetupIOS.Start ();
        Console.Command = "no\n\n";
        Console.forceProcessPasted ();
        RouterConfig.runningConfig.SaveRun ();
        ConsoleCurrent.runningConsole.saveCon (); 
    }
    
    /// <summary>
    /// Chapter 11 topology
    /// </summary>
    static void Ch11() {

        // Same links as Ch10, again with router and PC links stored only from the switch side.
        connections = new List<StringArray>();
        
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S1", "0/8", "Router: Router", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S1", "0/15", "Switch: S3", "0/1"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S1", "0/16", "Switch: S3", "0/2"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S1", "0/17", "Switch: S2", "0/1"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S1", "0/18", "Switch: S2", "0/2"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S2", "0/1", "Switch: S1", "0/17"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S2", "0/2", "Switch: S1", "0/18"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S2", "0/3", "PC: 3", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S2", "0/4", "PC: 4", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S2", "0/5", "Switch: S3", "0/5"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S2", "0/6", "Switch: S3", "0/6"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S3", "0/1", "Switch: S1", "0/15"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S3", "0/2", "Switch: S1", "0/16"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S3", "0/3", "PC: 1", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S3", "0/4", "PC: 2", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S3", "0/5", "Switch: S2", "0/5"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S3", "0/6", "Switch: S2", "0/6"});

        Console.top = "Chapter 11";
        _devices = new  List<string>();
        _devices.Add("Router: Router");
        _devices.Add("Switch: S1");
        _devices.Add("Switch: S2");
        _devices.Add("Switch: S3");
        // These PCs are visible and carry their address in parentheses. cleanDeviceName drops that
        // part, so their files match those saved under PC: 1 to PC: 4 below, but the rows in
        // connections use the bare names, which never equal these entries as written.
        _devices.Add("PC: 1 (10.10.10.101)");
        _devices.Add("PC: 2 (20.20.20.101)");
        _devices.Add("PC: 3 (10.10.10.102)");
        _devices.Add("PC: 4 (20.20.20.102)");

        PathManager.RemoveConfigsDirectory(true);
        
        createTopologyPC("10.10.10.101", "PC: 1");
        createTopologyPC("20.20.20.101", "PC: 2");
        createTopologyPC("10.10.10.102", "PC: 3");
        createTopologyPC("20.20.20.102", "PC: 4");
        
        Console.device = Console.deviceCon = "Router: Router";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.Command = string.Empty;
        SetupIOS.Step = 0;
        SetupIOS.Start ();
        // Same router script as Ch10 except that it has no closing disable.
        Console.Command = "no\n\nenable\nconfigure terminal\nint f0/0\nno shut\nexit\nexit\n";
        Console.forceProcessPasted ();
        RouterConfig.runningConfig.SaveRun ();
        ConsoleCurrent.runningConsole.saveCon ();
        
        Console.device = Console.deviceCon = "Switch: S3";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Switch);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.Command = string.Empty;
        SetupIOS.Step = 0;
        SetupIOS.Start ();
        // Each switch only gets its hostname; the script ends after the hostname command, with no
        // exit lines.
        Console.Command = "no\n\nenable\nconfig t\nhostname S3\n";
        Console.forceProcessPasted ();
        RouterConfig.runningConfig.SaveRun ();
        ConsoleCurrent.runningConsole.saveCon (); 
        
        Console.device = Console.deviceCon = "Switch: S2";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Switch);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.Command = string.Empty;
        SetupIOS.Step = 0;
        SetupIOS.Start ();
        Console.Command = "no\n\nenable\nconfig t\nhostname S2\n";
        Console.forceProcessPasted ();
        RouterConfig.runningConfig.SaveRun ();
        ConsoleCurrent.runningConsole.saveCon (); 
        
        Console.device = Console.deviceCon = "Switch: S1";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Switch);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.Command = string.Empty;
        SetupIOS.Step = 0;
        SetupIOS.Start ();
        Console.Command = "no\n\nenable\nconfig t\nhostname S1\n";
        Console.forceProcessPasted ();
        RouterConfig.runningConfig.SaveRun ();
        ConsoleCurrent.runningConsole.saveCon (); 
    }

    /// <summary>
    /// Chapter 12 topology
    /// </summary>
    static void Ch12() {

        // The serial links are stored both ways, the FastEthernet links to the PCs only from the
        // router side.
        connections = new List<StringArray>();
        
        connections.Add(new string[5]{ConnectionTypeSerial, "Router: SF", "0/0", "Router: Corp", "0/0"});
        connections.Add(new string[5]{ConnectionTypeSerial, "Router: Corp", "0/0", "Router: SF", "0/0"});
        connections.Add(new string[5]{ConnectionTypeSerial, "Router: LA", "0/0", "Router: Corp", "0/1"});
        connections.Add(new string[5]{ConnectionTypeSerial, "Router: Corp", "0/1", "Router: LA", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Router: SF", "0/0", "PC: 1", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Router: LA", "0/0", "PC: 2", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Router: Corp", "0/0", "PC: 3", "0/0"});

        Console.top = "Chapter 12";
        _devices = new  List<string>();
        _devices.Add("Router: SF");
        _devices.Add("Router: LA");
        _devices.Add("Router: Corp");
        // PC: 3 carries both a leading dot and a parenthesised address; cleaning removes both, so
        // its file is the one createTopologyPC saves for PC: 3.
        _devices.Add("PC: 1 (192.168.10.2)");
        _devices.Add("PC: 2 (192.168.20.2)");
        _devices.Add(".PC: 3 (10.10.10.2)");

        PathManager.RemoveConfigsDirectory(true);
        
        createTopologyPC("192.168.10.2", "PC: 1");
        createTopologyPC("192.168.20.2", "PC: 2");
        createTopologyPC("10.10.10.2", "PC: 3");
        
        Console.device = Console.deviceCon = "Router: Corp";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.Command = string.Empty;
        SetupIOS.Step = 0;
        SetupIOS.Start ();
        // Corp is configured first: serial links on /30 masks towards SF and LA, FastEthernet to
        // its own PC, and static routes to the two branch LANs through the far end of each serial
        // link.
        Console.Command = "no\n\nenable\nconfigure terminal\nhostname Corp\nenable secret norvetro\nip route 192.168.10.0 255.255.255.0 172.16.10.2\nip route 192.168.20.0 255.255.255.0 172.16.10.6\ninterface serial 0/0\nip address 172.16.10.1 255.255.255.252\nno shutdown\ninterface serial 0/1\nip address 172.16.10.5 255.255.255.252\nno shutdown\ninterface FastEthernet 0/0\nip address 10.10.10.1 255.255.255.0\nno shutdown\nline vty 0 4\npassword norvetro\nlogin\nexit\nexit\n";
        Console.forceProcessPasted ();
        RouterConfig.runningConfig.SaveRun ();
        ConsoleCurrent.runningConsole.saveCon ();
        
        Console.device = Console.deviceCon = "Router: SF";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.Command = string.Empty;
        SetupIOS.Step = 0;
        SetupIOS.Start ();
        // SF and LA each get a static route to the other branch LAN and to the other /30 serial
        // link, both through Corp.
        Console.Command = "no\n\nenable\nconfigure terminal\nhostname SF\nenable secret norvetro\nip route 192.168.20.0 255.255.255.0 172.16.10.1\nip route 172.16.10.4 255.255.255.252 172.16.10.1\ninterface serial 0/0\nip address 172.16.10.2 255.255.255.252\nno shutdown\ninterface FastEthernet 0/0\nip address 192.168.10.1 255.255.255.0\nno shutdown\nline vty 0 4\npassword norvetro\nlogin\nexit\nexit\n";
        Console.forceProcessPasted ();
        RouterConfig.runningConfig.SaveRun ();
        ConsoleCurrent.runningConsole.saveCon ();
        
        Console.device = Console.deviceCon = "Router: LA";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.Command = string.Empty;
        SetupIOS.Step = 0;
        SetupIOS.Start ();
        // LA is configured last, so it is the current device when the lab opens.
        Console.Command = "no\n\nenable\nconfigure terminal\nhostname LA\nenable secret norvetro\nip route 192.168.10.0 255.255.255.0 172.16.10.5\nip route 172.16.10.0 255.255.255.252 172.16.10.5\ninterface serial 0/0\nip address 172.16.10.6 255.255.255.252\nno shutdown\ninterface FastEthernet 0/0\nip address 192.168.20.1 255.255.255.0\nno shutdown\nline vty 0 4\npassword norvetro\nlogin\nexit\nexit\n";
        Console.forceProcessPasted ();
        RouterConfig.runningConfig.SaveRun ();
        ConsoleCurrent.runningConsole.saveCon ();
    }
    
    /// <summary>
    /// Chapter 13 toplogy
    /// </summary>
    static void Ch13() {
        
        // ISP to Lab_A and Lab_A to Lab_B run over serial, Lab_B to Lab_C over FastEthernet, all
        // stored both ways; this lab has no PCs.
        connections = new List<StringArray>();
        
        connections.Add(new string[5]{ConnectionTypeSerial, "Router: ISP", "0/0", "Router: Lab_A", "0/1"});
        connections.Add(new string[5]{ConnectionTypeSerial, "Router: Lab_A", "0/1", "Router: ISP", "0/0"});
        connections.Add(new string[5]{ConnectionTypeSerial, "Router: Lab_A", "0/0", "Router: Lab_B", "0/0"});
        connections.Add(new string[5]{ConnectionTypeSerial, "Router: Lab_B", "0/0", "Router: Lab_A", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Router: Lab_B", "0/0", "Router: Lab_C", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Router: Lab_C", "0/0", "Router: Lab_B", "0/0"});

        Console.top = "Chapter 13";
        _devices = new  List<string>();
        _devices.Add("Router: Lab_C");
        _devices.Add("Router: Lab_B");
        _devices.Add("Router: Lab_A");
        _devices.Add("Router: ISP");

        PathManager.RemoveConfigsDirectory(true);
        
        Console.device = Console.deviceCon = "Router: ISP";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        // Only the hostname and enable secret are set, in the transcript and in the fields alike;
        // the interfaces are left unconfigured.
        Console.ConOut = "     ---- System Admin Account Setup ----\n\nWould you like to enter the basic configuration dialog (yes/no): no\n\nRouter> enable\nRouter#configure terminal\nEnter configuration commands, one per line. End with CNTL/Z.\nRouter(config)#hostname ISP\nISP(config)#enable secret norvetro\nISP(config)#exit\n";
        RouterConfig.runningConfig.Switchname = "ISP";
        RouterConfig.runningConfig._EnableSecret = "norvetro";
        Console.Mode = "exec";
        Console.Command = string.Empty;
        RouterConfig.runningConfig.SaveRun();
        ConsoleCurrent.runningConsole.saveCon();
        
        Console.device = Console.deviceCon = "Router: Lab_C";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.ConOut = "     ---- System Admin Account Setup ----\n\nWould you like to enter the basic configuration dialog (yes/no): no\n\nRouter> enable\nRouter#configure terminal\nEnter configuration commands, one per line. End with CNTL/Z.\nRouter(config)#hostname Lab_C\nLab_C(config)#enable secret norvetro\nLab_C(config)#exit\n";
        RouterConfig.runningConfig.Switchname = "Lab_C";
        RouterConfig.runningConfig._EnableSecret = "norvetro";
        Console.Mode = "exec";
        Console.Command = string.Empty;
        RouterConfig.runningConfig.SaveRun();
        ConsoleCurrent.runningConsole.saveCon();
        
        Console.device = Console.deviceCon = "Router: Lab_B";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.ConOut = "     ---- System Admin Account Setup ----\n\nWould you like to enter the basic configuration dialog (yes/no): no\n\nRouter> enable\nRouter#configure terminal\nEnter configuration commands, one per line. End with CNTL/Z.\nRouter(config)#hostname Lab_B\nLab_B(config)#enable secret norvetro\nLab_B(config)#exit\n";
        RouterConfig.runningConfig.Switchname = "Lab_B";
        RouterConfig.runningConfig._EnableSecret = "norvetro";
        Console.Mode = "exec";
        Console.Command = string.Empty;
        RouterConfig.runningConfig.SaveRun();
        ConsoleCurrent.runningConsole.saveCon();
        
        // Lab_A is configured last, so it is the current device when the lab opens.
        Console.device = Console.deviceCon = "Router: Lab_A";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.ConOut = "     ---- System Admin Account Setup ----\n\nWould you like to enter the basic configuration dialog (yes/no): no\n\nRouter> enable\nRouter#configure terminal\nEnter configuration commands, one per line. End with CNTL/Z.\nRouter(config)#hostname Lab_A\nLab_A(config)#enable secret norvetro\nLab_A(config)#exit\n";
        RouterConfig.runningConfig.Switchname = "Lab_A";
        RouterConfig.runningConfig._EnableSecret = "norvetro";
        Console.Mode = "exec";
        Console.Command = string.Empty;
        RouterConfig.runningConfig.SaveRun();
        ConsoleCurrent.runningConsole.saveCon();
    }
    
    /// <summary>
    /// Chapter 14 topology.
    /// </summary>
    static void Ch14() {

        connections = new List<StringArray>();
        
        // A, B and C share C's FastEthernet 0/0, and C, D and E share C's FastEthernet 0/1. Each
        // shared segment is modelled as one row from every member to every other member, so a
        // router has one row per neighbour on that port.
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Router: A", "0/0", "Router: B", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Router: A", "0/0", "Router: C", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Router: B", "0/0", "Router: A", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Router: B", "0/0", "Router: C", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Router: D", "0/0", "Router: C", "0/1"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Router: D", "0/0", "Router: E", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Router: E", "0/0", "Router: C", "0/1"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Router: E", "0/0", "Router: D", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Router: C", "0/0", "Router: A", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Router: C", "0/0", "Router: B", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Router: C", "0/1", "Router: D", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Router: C", "0/1", "Router: E", "0/0"});

        Console.top = "Chapter 14";
        _devices = new  List<string>();
        _devices.Add("Router: E");
        _devices.Add("Router: D");
        _devices.Add("Router: C");
        _devices.Add("Router: B");
        _devices.Add("Router: A");

        PathManager.RemoveConfigsDirectory(true);
        
        Console.device = Console.deviceCon = "Router: A";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        // The transcript enables FastEthernet 0/0 and 0/1 and ends with the hostname command typed
        // in global configuration, and Console.Mode is set to global to match where it ends.
        Console.ConOut = "     ---- System Admin Account Setup ----\n\nWould you like to enter the basic configuration dialog (yes/no): no\n\nRouter> enable\nRouter#configure terminal\nEnter configuration commands, one per line. End with CNTL/Z.\nRouter(config)#int fa0/0\nRouter(config-if)#no shut\nRouter(config-if)#int fa0/1\nRouter(config-if)#no shut\nRouter(config-if)#exit\nRouter(config)#hostname A\n";
        RouterConfig.runningConfig.Switchname = "A";
        Console.Mode = "global";
        // The two NoShutdown calls correspond to the transcript's two no shut lines; the other
        // routers repeat the same pattern.
        RouterConfig.runningConfig.getE(0).NoShutdown();
        RouterConfig.runningConfig.getE(1).NoShutdown();
        Console.Command = string.Empty;
        RouterConfig.runningConfig.SaveRun();
        ConsoleCurrent.runningConsole.saveCon();  
        
        Console.device = Console.deviceCon = "Router: B";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.ConOut = "     ---- System Admin Account Setup ----\n\nWould you like to enter the basic configuration dialog (yes/no): no\n\nRouter> enable\nRouter#configure terminal\nEnter configuration commands, one per line. End with CNTL/Z.\nRouter(config)#int fa0/0\nRouter(config-if)#no shut\nRouter(config-if)#int fa0/1\nRouter(config-if)#no shut\nRouter(config-if)#exit\nRouter(config)#hostname B\n";
        RouterConfig.runningConfig.Switchname = "B";
        Console.Mode = "global";
        RouterConfig.runningConfig.getE(0).NoShutdown();
        RouterConfig.runningConfig.getE(1).NoShutdown();
        Console.Command = string.Empty;
        RouterConfig.runningConfig.SaveRun();
        ConsoleCurrent.runningConsole.saveCon();
        
        Console.device = Console.deviceCon = "Router: D";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.ConOut = "     ---- System Admin Account Setup ----\n\nWould you like to enter the basic configuration dialog (yes/no): no\n\nRouter> enable\nRouter#configure terminal\nEnter configuration commands, one per line. End with CNTL/Z.\nRouter(config)#int fa0/0\nRouter(config-if)#no shut\nRouter(config-if)#int fa0/1\nRouter(config-if)#no shut\nRouter(config-if)#exit\nRouter(config)#hostname D\n";
        RouterConfig.runningConfig.Switchname = "D";
        Console.Mode = "global";
        RouterConfig.runningConfig.getE(0).NoShutdown();
        RouterConfig.runningConfig.getE(1).NoShutdown();
        Console.Command = string.Empty;
        RouterConfig.runningConfig.SaveRun();
        ConsoleCurrent.runningConsole.saveCon();
        
        Console.device = Console.deviceCon = "Router: E";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.ConOut = "     ---- System Admin Account Setup ----\n\nWould you like to enter the basic configuration dialog (yes/no): no\n\nRouter> enable\nRouter#configure terminal\nEnter configuration commands, one per line. End with CNTL/Z.\nRouter(config)#int fa0/0\nRouter(config-if)#no shut\nRouter(config-if)#int fa0/1\nRouter(config-if)#no shut\nRouter(config-if)#exit\nRouter(config)#hostname E\n";
        RouterConfig.runningConfig.Switchname = "E";
        Console.Mode = "global";
        RouterConfig.runningConfig.getE(0).NoShutdown();
        RouterConfig.runningConfig.getE(1).NoShutdown();
        Console.Command = string.Empty;
        RouterConfig.runningConfig.SaveRun();
        ConsoleCurrent.runningConsole.saveCon();
        
        // C is built last, after D and E, so it is the current device when the lab opens.
        Console.device = Console.deviceCon = "Router: C";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.ConOut = "     ---- System Admin Account Setup ----\n\nWould you like to enter the basic configuration dialog (yes/no): no\n\nRouter> enable\nRouter#configure terminal\nEnter configuration commands, one per line. End with CNTL/Z.\nRouter(config)#int fa0/0\nRouter(config-if)#no shut\nRouter(config-if)#int fa0/1\nRouter(config-if)#no shut\nRouter(config-if)#exit\nRouter(config)#hostname C\n";
        RouterConfig.runningConfig.Switchname = "C";
        Console.Mode = "global";
        RouterConfig.runningConfig.getE(0).NoShutdown();
        RouterConfig.runningConfig.getE(1).NoShutdown();
        Console.Command = string.Empty;
        RouterConfig.runningConfig.SaveRun();
        ConsoleCurrent.runningConsole.saveCon();
    }
    
    /// <summary>
    /// Ch1_icnd2 topology
    /// </summary>
    static void Ch1_icnd2() {
        
        connections = new  List<StringArray>();
        
        // S1 reaches S2 and S3 over FastEthernet, S2 and S3 are joined by two GigabitEthernet
        // links, and one PC hangs off each of S2 and S3; every link is stored both ways.
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S1", "0/1", "Switch: S3", "0/1"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S1", "0/2", "Switch: S2", "0/1"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S2", "0/1", "Switch: S1", "0/2"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S3", "0/1", "Switch: S1", "0/1"});
        connections.Add(new string[5]{ConnectionTypeGigEthernet, "Switch: S2", "1/1", "Switch: S3", "1/1"});
        connections.Add(new string[5]{ConnectionTypeGigEthernet, "Switch: S2", "1/2", "Switch: S3", "1/2"});
        connections.Add(new string[5]{ConnectionTypeGigEthernet, "Switch: S3", "1/1", "Switch: S2", "1/1"});
        connections.Add(new string[5]{ConnectionTypeGigEthernet, "Switch: S3", "1/2", "Switch: S2", "1/2"});
        connections.Add(new string[5]{ ConnectionTypeFastEthernet, "Switch: S2", "0/2", "PC: 2", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "PC: 2", "0/0", "Switch: S2", "0/2"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: S3", "0/2", "PC: 1", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "PC: 1", "0/0", "Switch: S3", "0/2"});

        // The label follows Console.labSet rather than the labSet argument given to LoadChapter,
        // and LoadChapter replaces it with its own chapter name once this routine returns.
        Console.top = "Chapter 1";
        if (Console.labSet == "CCNA R/S") {
            Console.top = "Chapter 15";
        }
        _devices = new  List<string>();
        _devices.Add("Switch: S1");
        _devices.Add("Switch: S2");
        _devices.Add("Switch: S3");
        _devices.Add(".PC: 1");
        _devices.Add(".PC: 2");
        
        PathManager.RemoveConfigsDirectory(true);
        
        createTopologyPC("10.10.10.100", "PC: 1");
        createTopologyPC("10.10.10.101", "PC: 2");

        Console.device = Console.deviceCon = "Switch: S1";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Switch);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.Command = string.Empty;
        SetupIOS.Step = 0;
        SetupIOS.Start ();
        // All three switches create VLANs 2 and 3 and make their inter-switch ports dot1Q trunks.
        // S1 has no GigabitEthernet links, so only S2 and S3 also trunk GigabitEthernet 1/1 - 2.
        Console.Command = "no\n\nenable\nconfigure terminal\nhostname S1\nvlan 2\nvlan 3\ninterface range FastEthernet 0/1 - 2\nswitchport trunk encapsulation dot1Q\nswitchport mode trunk\nexit\nexit\n";
        Console.forceProcessPasted ();
        RouterConfig.runningConfig.SaveRun ();
        ConsoleCurrent.runningConsole.saveCon();
        
        Console.device = Console.deviceCon = "Switch: S2";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Switch);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.Command = string.Empty;
        SetupIOS.Step = 0;
        SetupIOS.Start ();
        Console.Command = "no\n\nenable\nconfigure terminal\nhostname S2\nvlan 2\nvlan 3\ninterface range FastEthernet 0/1 - 2\nswitchport trunk encapsulation dot1Q\nswitchport mode trunk\ninterface range GigabitEthernet 1/1 - 2\nswitchport trunk encapsulation dot1Q\nswitchport mode trunk\nexit\nexit\n";
        Console.forceProcessPasted ();
        RouterConfig.runningConfig.SaveRun ();
        ConsoleCurrent.runningConsole.saveCon();
        
        // S3 is configured last, so it is the current device when the lab opens.
        Console.device = Console.deviceCon = "Switch: S3";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Switch);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.Command = string.Empty;
        SetupIOS.Step = 0;
        SetupIOS.Start ();
        Console.Command = "no\n\nenable\nconfigure terminal\nhostname S3\nvlan 2\nvlan 3\ninterface range FastEthernet 0/1 - 2\nswitchport trunk encapsulation dot1Q\nswitchport mode trunk\ninterface range GigabitEthernet 1/1 - 2\nswitchport trunk encapsulation dot1Q\nswitchport mode trunk\nexit\nexit\n";
        Console.forceProcessPasted ();
        RouterConfig.runningConfig.SaveRun ();
        ConsoleCurrent.runningConsole.saveCon();
    }
    
    /// <summary>
    /// Ch2_icnd2 topology
    /// </summary>
    static void Ch2_icnd2() {
        
        connections = new List<StringArray>();
        
        // One link between the router and the hidden TFTP server, stored both ways.
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Router: Router", "0/0", "TFTP: 1", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "TFTP: 1", "0/0", "Router: Router", "0/0"});

        Console.top = "Chapter 2";
        if (Console.labSet == "CCNA R/S") {
            Console.top = "Chapter 16";
        }
        _devices = new  List<string>();
        _devices.Add("Router: Router");
        _devices.Add(".TFTP: 1");
        
        PathManager.RemoveConfigsDirectory(true);
        
        createTopologyTFTP ("10.10.10.10", "TFTP: 1");
        
        Console.device = Console.deviceCon = "Router: Router";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.Command = string.Empty;
        SetupIOS.Step = 0;
        SetupIOS.Start ();
        // Only the router's FastEthernet 0/0 is addressed, in the same /24 as the TFTP server, and
        // the hostname is left unchanged.
        Console.Command = "no\n\nenable\nconfigure terminal\ninterface FastEthernet 0/0\nip address 10.10.10.1 255.255.255.0\nno shut\nexit\nexit\n";
        Console.forceProcessPasted ();
        RouterConfig.runningConfig.SaveRun ();
        ConsoleCurrent.runningConsole.saveCon ();
    }
    
    /// <summary>
    /// Ch5_icnd2 topology
    /// </summary>
    static void Ch5_icnd2() {
        
        connections = new  List<StringArray>();
        
        // The serial link is stored both ways, the GigabitEthernet links to the PCs only from the
        // router side.
        connections.Add(new string[5]{ConnectionTypeSerial, "Router: RouterA", "0/0", "Router: RouterB", "0/0"});
        connections.Add(new string[5]{ConnectionTypeSerial, "Router: RouterB", "0/0", "Router: RouterA", "0/0"});
        connections.Add(new string[5]{ConnectionTypeGigEthernet, "Router: RouterA", "0/0", "PC: 1", "0/0"});
        connections.Add(new string[5]{ConnectionTypeGigEthernet, "Router: RouterB", "0/0", "PC: 2", "0/0"});
        
        Console.top = "Chapter 5";
        if (Console.labSet == "CCNA R/S") {
            Console.top = "Chapter 19";
        }
        _devices = new  List<string>();
        _devices.Add("Router: RouterA");
        _devices.Add("Router: RouterB");
        _devices.Add(".PC: 1");
        _devices.Add(".PC: 2");
        
        PathManager.RemoveConfigsDirectory(true);
        
        // These PCs also receive an IPv6 address, which createTopologyPC passes to PC and adds to
        // the displayed configuration.
        createTopologyPC ("10.1.1.2", "PC: 1", "2001:db8:3c4d:101::2/64");
        createTopologyPC ("10.2.2.2", "PC: 2", "2001:db8:3c4d:102::2/64");
        
        // RouterB is configured before RouterA. Each gets IPv4 and IPv6 addresses on Serial 0/0
        // and GigabitEthernet 0/0 with IPv6 unicast routing enabled; RouterA, configured last, is
        // the current device when the lab opens.
        Console.device = Console.deviceCon = "Router: RouterB";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.Command = string.Empty;
        SetupIOS.Step = 0;
        SetupIOS.Start ();
        Console.Command = "no\n\nenable\nconfigure terminal\nhostname RouterB\nipv6 unicast-routing\ninterface Serial 0/0\nipv6 address 2001:db8:3c4d:1::2/64\nip address 192.168.1.2 255.255.255.0\nno shut\ninterface GigabitEthernet 0/0\nipv6 address 2001:db8:3c4d:102::1/64\nip address 10.2.2.1 255.255.255.0\nno shut\nexit\nexit\n";
        Console.forceProcessPasted ();
        RouterConfig.runningConfig.SaveRun ();
        ConsoleCurrent.runningConsole.saveCon();
        
        Console.device = Console.deviceCon = "Router: RouterA";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.Command = string.Empty;
        SetupIOS.Step = 0;
        SetupIOS.Start ();
        Console.Command = "no\n\nenable\nconfigure terminal\nhostname RouterA\nipv6 unicast-routing\ninterface Serial 0/0\nipv6 address 2001:db8:3c4d:1::1/64\nip address 192.168.1.1 255.255.255.0\nno shut\ninterface GigabitEthernet 0/0\nipv6 address 2001:db8:3c4d:101::1/64\nip address 10.1.1.1 255.255.255.0\nno shut\nexit\nexit\n";
        Console.forceProcessPasted ();
        RouterConfig.runningConfig.SaveRun ();
        ConsoleCurrent.runningConsole.saveCon();
    }
    
    /// <summary>
    /// Ch6_icnd2 topology
    /// </summary>
    static void Ch6_icnd2() {
        
        connections = new  List<StringArray>();
        
        connections.Add(new string[5]{ConnectionTypeSerial, "Router: RouterA", "0/0", "Router: RouterB", "0/0"});
        connections.Add(new string[5]{ConnectionTypeSerial, "Router: RouterB", "0/0", "Router: RouterA", "0/0"});
        // Each visible router has a GigabitEthernet link to a hidden router, stored only from the
        // visible side.
        connections.Add(new string[5]{ConnectionTypeGigEthernet, "Router: RouterA", "0/0", "Router: RouterHiddenA", "0/0"});
        connections.Add(new string[5]{ConnectionTypeGigEthernet, "Router: RouterB", "0/0", "Router: RouterHiddenB", "0/0"});
        
        Console.top = "Chapter 6";
        if (Console.labSet == "CCNA R/S") {
            Console.top = "Chapter 20";
        }
        _devices = new  List<string>();
        _devices.Add("Router: RouterA");
        _devices.Add("Router: RouterB");
        // The dot keeps both hidden routers out of devices, yet they receive full configs below,
        // saved under file names without the dot.
        _devices.Add(".Router: RouterHiddenA");
        _devices.Add(".Router: RouterHiddenB");
        
        PathManager.RemoveConfigsDirectory(true);
        

        // The hidden routers are configured first, with OSPF for IPv4 and IPv6. The scripts for
        // RouterB and RouterA that follow set addresses only and contain no routing commands.
        Console.device = Console.deviceCon = "Router: RouterHiddenA";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.Command = string.Empty;
        SetupIOS.Step = 0;
        SetupIOS.Start ();
        Console.Command = "no\n\nenable\nconfigure terminal\nhostname HiddenRouterA\nipv6 unicast-routing\ninterface GigabitEthernet 0/0\nip address 10.1.1.2 255.255.255.0\nipv6 address 2001:db8:3c4d:13::2/64\nno shut\nipv6 ospf 1 area 0\nexit\nrouter ospf 11\nnetwork 192.168.1.0 0.0.0.255 area 0\nnetwork 10.0.0.0 0.255.255.255 area 0\nexit\nexit\n";
        Console.forceProcessPasted ();
        RouterConfig.runningConfig.SaveRun ();
        ConsoleCurrent.runningConsole.saveCon();
        
        Console.device = Console.deviceCon = "Router: RouterHiddenB";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.Command = string.Empty;
        SetupIOS.Step = 0;
        SetupIOS.Start ();
        Console.Command = "no\n\nenable\nconfigure terminal\nhostname HiddenRouterB\nipv6 unicast-routing\ninterface GigabitEthernet 0/0\nip address 10.2.2.2 255.255.255.0\nipv6 address 2001:db8:3c4d:15::2/64\nno shut\nipv6 ospf 1 area 1\nexit\nrouter ospf 12\nnetwork 10.0.0.0 0.255.255.255 area 1\nexit\nexit\n";
        Console.forceProcessPasted ();
        RouterConfig.runningConfig.SaveRun ();
        ConsoleCurrent.runningConsole.saveCon();
            
        Console.device = Console.deviceCon = "Router: RouterB";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.Command = string.Empty;
        SetupIOS.Step = 0;
        SetupIOS.Start ();
        Console.Command = "no\n\nenable\nconfigure terminal\nhostname RouterB\nipv6 unicast-routing\ninterface Serial 0/0\nip address 192.168.1.2 255.255.255.0\nipv6 address 2001:db8:3c4d:14::2/64\nno shut\ninterface GigabitEthernet 0/0\nip address 10.2.2.1 255.255.255.0\nipv6 address 2001:db8:3c4d:15::1/64\nno shut\nexit\nexit\n";
        Console.forceProcessPasted ();
        RouterConfig.runningConfig.SaveRun ();
        ConsoleCurrent.runningConsole.saveCon();
        
        Console.device = Console.deviceCon = "Router: RouterA";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.Command = string.Empty;
        SetupIOS.Step = 0;
        SetupIOS.Start ();
        Console.Command = "no\n\nenable\nconfigure terminal\nhostname RouterA\nipv6 unicast-routing\ninterface Serial 0/0\nip address 192.168.1.1 255.255.255.0\nipv6 address 2001:db8:3c4d:14::1/64\nno shut\ninterface GigabitEthernet 0/0\nip address 10.1.1.1 255.255.255.0\nipv6 address 2001:db8:3c4d:13::1/64\nno shut\nexit\nexit\n";
        Console.forceProcessPasted ();
        RouterConfig.runningConfig.SaveRun ();
        ConsoleCurrent.runningConsole.saveCon();
    }
    
    /// <summary>
    /// Ch712_icnd2 topology
    /// </summary>
    static void Ch712_icnd2() {
        
        connections = new  List<StringArray>();
        
        connections.Add(new string[5]{ConnectionTypeSerial, "Router: RouterA", "0/0", "Router: RouterB", "0/0"});
        connections.Add(new string[5]{ConnectionTypeSerial, "Router: RouterB", "0/0", "Router: RouterA", "0/0"});
        connections.Add(new string[5]{ConnectionTypeSerial, "Router: RouterB", "0/1", "Router: RouterC", "0/0"});
        connections.Add(new string[5]{ConnectionTypeSerial, "Router: RouterC", "0/0", "Router: RouterB", "0/1"});
        // The serial chain runs RouterA to RouterB to RouterC; each router links to a switch, and
        // the switches to the PCs, over FastEthernet. Every link is stored both ways.
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: SwitchA", "0/1", "Router: RouterA", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Router: RouterA", "0/0", "Switch: SwitchA", "0/1"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: SwitchB", "0/1", "Router: RouterB", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Router: RouterB", "0/0", "Switch: SwitchB", "0/1"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: SwitchC", "0/1", "Router: RouterC", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Router: RouterC", "0/0", "Switch: SwitchC", "0/1"});
        connections.Add(new string[5]{ ConnectionTypeFastEthernet, "Switch: SwitchA", "0/1", "PC: 1", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "PC: 1", "0/0", "Switch: SwitchA", "0/1"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: SwitchB", "0/1", "PC: 2", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "PC: 2", "0/0", "Switch: SwitchB", "0/1"});
        connections.Add(new string[5]{ ConnectionTypeFastEthernet, "Switch: SwitchB", "0/2", "PC: 3", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "PC: 3", "0/0", "Switch: SwitchB", "0/2"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "Switch: SwitchC", "0/1", "PC: 4", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "PC: 4", "0/0", "Switch: SwitchC", "0/1"});
        connections.Add(new string[5]{ ConnectionTypeFastEthernet, "Switch: SwitchC", "0/2", "PC: 5", "0/0"});
        connections.Add(new string[5]{ConnectionTypeFastEthernet, "PC: 5", "0/0", "Switch: SwitchC", "0/2"});
        
        Console.top = "Chapter 7.1-2";
        if (Console.labSet == "CCNA R/S") {
            Console.top = "Chapter 21.1-2";
        }
        _devices = new  List<string>();
        _devices.Add("Router: RouterA");
        _devices.Add("Router: RouterB");
        _devices.Add("Router: RouterC");
        // The switches are hidden and, unlike the routers and PCs, receive no config in this
        // routine; their names appear only in _devices and connections.
        _devices.Add(".Switch: SwitchA");
        _devices.Add(".Switch: SwitchB");
        _devices.Add(".Switch: SwitchC");
        _devices.Add(".PC: 1");
        _devices.Add(".PC: 2");
        _devices.Add(".PC: 3");
        _devices.Add(".PC: 4");
        _devices.Add(".PC: 5");
        
        PathManager.RemoveConfigsDirectory(true);
        
        createTopologyPC ("10.1.1.2", "PC: 1");
        createTopologyPC ("10.2.2.2", "PC: 2");
        createTopologyPC ("10.2.2.3", "PC: 3");
        createTopologyPC ("10.3.3.2", "PC: 4");
        createTopologyPC ("10.3.3.3", "PC: 5");
        
        Console.device = Console.deviceCon = "Router: RouterC";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.Command = string.Empty;
        SetupIOS.Step = 0;
        SetupIOS.Start ();
        // Each router only receives the no line, an empty line and enable, keeping its default
        // hostname and unconfigured interfaces.
        Console.Command = "no\n\nenable\n";
        Console.forceProcessPasted ();
        RouterConfig.runningConfig.SaveRun ();
        ConsoleCurrent.runningConsole.saveCon();

        Console.device = Console.deviceCon = "Router: RouterB";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.Command = string.Empty;
        SetupIOS.Step = 0;
        SetupIOS.Start ();
        Console.Command = "no\n\nenable\n";
        Console.forceProcessPasted ();
        RouterConfig.runningConfig.SaveRun ();
        ConsoleCurrent.runningConsole.saveCon();
        
        Console.device = Console.deviceCon = "Router: RouterA";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.Command = string.Empty;
        SetupIOS.Step = 0;
        SetupIOS.Start ();
        Console.Command = "no\n\nenable\n";
        Console.forceProcessPasted ();
        RouterConfig.runningConfig.SaveRun ();
        ConsoleCurrent.runningConsole.saveCon();
    }
    
    /// <summary>
    /// Ch73_icnd2 topology
    /// </summary>
    static void Ch73_icnd2() {
        
        // A serial chain Lab_A, Lab_B, Lab_C, stored both ways; there are no PCs or switches.
        connections = new List<StringArray>();
        
        connections.Add(new string[5]{ConnectionTypeSerial, "Router: Lab_A", "0/0", "Router: Lab_B", "0/0"});
        connections.Add(new string[5]{ConnectionTypeSerial, "Router: Lab_B", "0/0", "Router: Lab_A", "0/0"});
        connections.Add(new string[5]{ConnectionTypeSerial, "Router: Lab_B", "0/1", "Router: Lab_C", "0/0"});
        connections.Add(new string[5]{ConnectionTypeSerial, "Router: Lab_C", "0/0", "Router: Lab_B", "0/1"});


        Console.top = "Chapter 7.3";
        if (Console.labSet == "CCNA R/S") {
            Console.top = "Chapter 21.3";
        }
        _devices = new  List<string>();
        _devices.Add("Router: Lab_A");
        _devices.Add("Router: Lab_B");
        _devices.Add("Router: Lab_C");

        PathManager.RemoveConfigsDirectory(true);
        
        Console.device = Console.deviceCon = "Router: Lab_C";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.Command = string.Empty;
        SetupIOS.Step = 0;
        SetupIOS.Start ();
        // The scripts only enable the serial interfaces that have links: s0/0 on Lab_C and Lab_A,
        // s0/0 and s0/1 on Lab_B, with no addresses.
        Console.Command = "no\n\nenable\nconf t\nint s0/0\nno shut\nexit\nexit\n";
        Console.forceProcessPasted ();
        RouterConfig.runningConfig.SaveRun ();
        ConsoleCurrent.runningConsole.saveCon();
        
        Console.device = Console.deviceCon = "Router: Lab_A";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.Command = string.Empty;
        SetupIOS.Step = 0;
        SetupIOS.Start ();
        Console.Command = "no\n\nenable\nconf t\nint s0/0\nno shut\nexit\nexit\n";
        Console.forceProcessPasted ();
        RouterConfig.runningConfig.SaveRun ();
        ConsoleCurrent.runningConsole.saveCon();
        
        // Lab_B is configured last, so it is the current device when the lab opens.
        Console.device = Console.deviceCon = "Router: Lab_B";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.Command = string.Empty;
        SetupIOS.Step = 0;
        SetupIOS.Start ();
        Console.Command = "no\n\nenable\nconf t\nint s0/0\nno shut\nint s0/1\nno shut\nexit\nexit\n";
        Console.forceProcessPasted ();
        RouterConfig.runningConfig.SaveRun ();
        ConsoleCurrent.runningConsole.saveCon();
    }
    
    /// <summary>
    /// Ch74_icnd2 topology
    /// </summary>
    static void Ch74_icnd2() {
        
        connections = new List<StringArray>();
        
        // A single serial link between Corp and SF, stored both ways.
        connections.Add(new string[5]{ConnectionTypeSerial, "Router: Corp", "0/0", "Router: SF", "0/0"});
        connections.Add(new string[5]{ConnectionTypeSerial, "Router: SF", "0/0", "Router: Corp", "0/0"});
        
        Console.top = "Chapter 7.4";
        if (Console.labSet == "CCNA R/S") {
            Console.top = "Chapter 21.4";
        }
        _devices = new List<string>();
        _devices.Add("Router: Corp");
        _devices.Add("Router: SF");

        PathManager.RemoveConfigsDirectory(true);
        
        Console.device = Console.deviceCon = "Router: SF";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.Command = string.Empty;
        SetupIOS.Step = 0;
        SetupIOS.Start ();
        // SF and Corp each get their hostname and an enabled s0/0, with no addresses.
        Console.Command = "no\n\nenable\nconf t\nhostname SF\nint s0/0\nno shut\nexit\n";
        Console.forceProcessPasted ();
        RouterConfig.runningConfig.SaveRun ();
        ConsoleCurrent.runningConsole.saveCon();
        
        // Corp is configured last, so it is the current device when the lab opens.
        Console.device = Console.deviceCon = "Router: Corp";
        RouterConfig.runningConfig = new RouterConfig (Console.deviceCon, RouterConfig.NetworkDeviceType.Router);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        Console.Command = string.Empty;
        SetupIOS.Step = 0;
        SetupIOS.Start ();
        Console.Command = "no\n\nenable\nconf t\nhostname Corp\nint s0/0\nno shut\nexit\n";
        Console.forceProcessPasted ();
        RouterConfig.runningConfig.SaveRun ();
        ConsoleCurrent.runningConsole.saveCon();
    }

    /// <summary>
    /// Switchs physical console to a device located in the current topology
    /// </summary>
    /// <param name="deviceName">Device name.</param>
    public static void switchConsole(string deviceName){
        
        // Delayed output belongs to the device being left, so it is dropped before switching.
        Console.clearDelayedPrints();
        
        // Precondition: runningConsole and runningConfig must already be set, since both are saved
        // before anything is loaded. Saving first keeps the outgoing device's state; the same two
        // objects are then filled with the incoming device's data by loadCon and LoadRun.
        ConsoleCurrent.runningConsole.saveCon ();
        RouterConfig.runningConfig.SaveRun ();
        
        ConsoleCurrent.runningConsole.loadCon (deviceName);
        RouterConfig.runningConfig.LoadRun (deviceName);
        
        // Both device names change only after loading, so while loading they still name the
        // outgoing device.
        Console.device = Console.deviceCon = deviceName;
        
        // Clearing both telnet references ensures a console switch never keeps a telnet target
        // attached.
        RouterConfig.telnetRunningConfig = null;
        ConsoleCurrent.telnetConsoleOrRunning = null;

        // Three outcomes: a running config reported present is used as loaded, with nothing more
        // done; otherwise a startup config is copied in and the console waits at a login prompt;
        // with neither, the device receives defaults and starts its setup dialog.
        if (! RouterConfig.hasRunningConfig()) {
            if (RouterConfig.hasStartupConfig()) {
                // After the copy, the console text is wiped and Login.State set to 0 before the
                // greeting below is printed.
                RouterConfig.runningConfig.copyStartRun();
                Console.ConOut = string.Empty;
                Login.State = 0;

                if(SimulatorInfo.CurrentSimulator().isIOS){
                    // IOS prints the availability banner below a block of blank lines, with an
                    // empty prompt and Console.Pass set; NXOS prints the stored MOTD and a login
                    // prompt built from the hostname instead. Under a simulator that is neither,
                    // nothing is printed, but the mode still becomes login.
                    Console.print("\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n" + RouterConfig.runningConfig.Switchname + " con0 is now available\n\n\n\n\n\nPress RETURN to get started.\n\n\n\n");
                    Console.PromptSet = string.Empty;
                    Console.Pass = true;
                }else if(SimulatorInfo.CurrentSimulator().isNXOS){
                    
                    Console.print(RouterConfig.runningConfig._Motd + "\n");
                    Console.PromptSet = RouterConfig.runningConfig.Switchname + " login: ";
                }
                
                Console.Mode = "login";
                Console.Command = string.Empty;
            } else {
                // Default vlan 1
                RouterConfig.runningConfig.addVlan(1);
                
                // Default aliases
                RouterConfig.runningConfig.Alias.Add(new string[2] { "alias", "show cli alias" });
                
                // The fresh config takes the device's name, so it is saved as this device's.
                RouterConfig.runningConfig._DeviceName = deviceName;
                
                // No config at all
                Console.CurrentUser = "admin";
                // The mode becomes setup before any dialog starts. Under a simulator that is
                // neither IOS nor NXOS, no dialog is started and the console stays in setup mode.
                Console.Mode = "setup";
                
                if(SimulatorInfo.CurrentSimulator().isIOS){
                    SetupIOS.Step = 0;
                    SetupIOS.Start ();
                }else if(SimulatorInfo.CurrentSimulator().isNXOS){
                    Setup.Step = 0;
                    Setup.Start ();
                }
            }
        }
    }

    /// <summary>
    /// Get the name of a device that has a valid network connection to a given ip address
    /// </summary>
    /// <returns>The device.</returns>
    /// <param name="ipAddress">Ip address.</param>
    public static string findDevice(string ipAddress) {

        // *** Connection-wise *** \\
        IPAddress targetIP = IPAddress.Parse(ipAddress);
        
        // A target string that is not an address has already thrown FormatException from
        // IPAddress.Parse. The loop below reloads every listed device from its RunningConfig_
        // file, the current device included, so the current config is saved first.
        RouterConfig.runningConfig.SaveRun ();
        
        // We've found a valid connection between the current device and target device.
        string targetToDeviceInputPortFastEthernet = string.Empty;
        // Each port variable stays empty unless an interface of that kind matched. targetSubnetID
        // keeps the subnet of the last matching interface, and serial interfaces are checked after
        // FastEthernet ones, so a serial match takes precedence.
        string targetToDeviceInputPortSerial = string.Empty;
        string targetSubnetID = string.Empty;

        // Check the current devices connections against the target ip address, 
        // make sure the target ip address is valid at the end of a wires length for it to be reachable.
        // Check for matching subnets with fastethernet
        foreach (Ethernet e in RouterConfig.runningConfig.E) {
            if (!e.Shut && SimHelper.SubnetID(targetIP, e.Subnet).ToString() == SimHelper.SubnetID(e.Ip, e.Subnet).ToString()) {

                // Our subnet id matches the fast ethernet connection mask's id, we've found a pathway to our
                // target's ip address, update the proper telnet information
                targetToDeviceInputPortFastEthernet = e.slotPortString();
                IPclient = e.Ip.ToString();
                portIn = "FastEthernet" + e.slotPortString();
                targetSubnetID = SimHelper.SubnetID(e.Ip, e.Subnet).ToString();
            }
        }

        // Check for matching subnets with serial
        foreach (Serial s in RouterConfig.runningConfig.Serial) {
            if (!s.Shut && SimHelper.SubnetID(targetIP, s.Subnet).ToString() == SimHelper.SubnetID(s.Ip, s.Subnet).ToString()) {

                // Our subnet id matches the serial connection mask's id, we've found a pathway to our
                // target's ip address, update the proper telnet information
                targetToDeviceInputPortSerial = s.Slot + "/" + s.Port;
                IPclient = s.Ip.ToString();
                portIn = ConnectionTypeSerial + s.slotPortString();
                targetSubnetID = SimHelper.SubnetID(s.Ip, s.Subnet).ToString();
            }
        }

        // No local interface shares a subnet with the target, so no device is searched.
        if (String.IsNullOrEmpty(targetToDeviceInputPortFastEthernet) && String.IsNullOrEmpty(targetToDeviceInputPortSerial)) {
            // Found no subnet matches, and are not connected to target's ip address
            return string.Empty;
        }

        // Check through the list of devices in the topology, 
        // see if any are the destination device, 
        // which means it can be connected to.
        foreach (string nextDevice in _devices) {

            string nextDeviceName = nextDevice.IndexOf('.') == 0 ? nextDevice.Substring(1) : nextDevice;
            string filename = deviceNameWithPrependedString("RunningConfig_", nextDevice);

            // Each iteration overwrites RouterConfig.telnetRunningConfig, so when the method
            // returns it holds the config of the last device examined, whether or not a device was
            // found.
            RouterConfig.telnetRunningConfig = RouterConfig.Load(filename, false);

            // Get IP of fast eth connections
            foreach (Ethernet e in RouterConfig.telnetRunningConfig.E) {
                // A candidate interface must be up, hold exactly the target address as text, and
                // lie in the subnet found locally; a device holding the address on an interface in
                // another subnet is skipped.
                if (!e.Shut && ipAddress == e.Ip.ToString() &&
                    SimHelper.SubnetID(e.Ip, e.Subnet).ToString() == targetSubnetID) {

                    // Destination IP is equal to this device IP. Check connections
                    if (nextDevice == Console.deviceCon) {
                        // Telneting to self, no need to look through connections
                        return nextDevice;
                    }

                    // Only a row running from the local matched port to this candidate's port
                    // counts, in that direction. Device names are compared as stored, so entries
                    // with a leading dot or a parenthesised note never equal the bare names used
                    // in connections.
                    foreach (string[] l in connections) {

                        // Check the description of the fast ethernet connection to see if it is a fast ethernet connection
                        // Check that the source device is the current device
                        // Check that the output port of the source device is the proper input port
                        // Check that the source device is the target device
                        // Check that the input port of the target device is the proper port
                        if (l[0] == ConnectionTypeFastEthernet && l[1] == Console.deviceCon &&
                            l[2] == targetToDeviceInputPortFastEthernet &&
                            l[3] == nextDevice && l[4] == e.slotPortString()) {

                            // Destination is connected to this device
                            return nextDevice;
                        }
                    }
                }
            }

            // Get Ip of serial connections
            foreach (Serial s in RouterConfig.telnetRunningConfig.Serial) {
                // The same tests for serial interfaces; here the local and remote ports are
                // compared as text built from the Slot and Port fields joined by a slash.
                if (!s.Shut && ipAddress == s.Ip.ToString() &&
                    SimHelper.SubnetID(s.Ip, s.Subnet).ToString() == targetSubnetID) {

                    foreach (string[] l in connections) {
                        // Target IP is equal to this device IP. Check next conditions;
                    
                        // Check whether device is telneting into itself
                        if (nextDevice == Console.deviceCon) {
                            return nextDevice;
                        }

                        /*
                             First, check the description of the serial connection to see if it is a serial connection.
                             Next, check the source device is the current device.
                             Next, check the output port of the source device is the proper serial input port.
                             Next, check the source device is the target device.
                             Finally, check the input port of the target device is the proper port.
                         */
                        if (l[0] == ConnectionTypeSerial && l[1] == Console.deviceCon &&
                            l[2] == targetToDeviceInputPortSerial &&
                            l[3] == nextDevice && l[4] == s.Slot + "/" + s.Port) {

                            // We are connected to target device
                            return nextDevice;
                        }
                    }
                }
            }
        }

        // Empty when no listed device holds the target address on a connected port.
        return string.Empty;
    }
    
    /// <summary>
    /// Decides whether a telnet from source to destination passes a router that translates
    /// sourceIP, and if so adds a NAT-aware user to RouterConfig.telnetRunningConfig, which the
    /// caller must already have loaded with the destination's config, as Telnet does. It returns
    /// false when no device has a NAT with inside ACLs, when a row links source straight to
    /// destination, or when the walk gets stuck; a true result stops Telnet from adding a plain
    /// User.
    /// </summary>
    public static bool NatOn(string source, string sourceIP, string destination, string destinationIP, Line line){
        
        bool natExists = false;
        List<string> visited = new List<string>();
        string sourceTemp = String.Empty;
        RouterConfig routerTemp = null;
        
        // Loop through all devices and see if any NAT exists
        foreach (string nextDevice in _devices) {
            string filename = deviceNameWithPrependedString("RunningConfig_", nextDevice);
            RouterConfig temp = RouterConfig.Load(filename, false);
            
            // A NAT counts only when its InsideSourceACL list is non-empty; this first pass loads
            // every listed device's config just to decide whether the walk below is needed.
            if(temp._Nat != null)
                foreach (Nat n in temp._Nat)
                {
                    if (n.InsideSourceACL.Count > 0)
                        natExists = true;
                }
        }
        
        // Doesn't exist, return
        if (!natExists)
            return false;
        
        // A direct row from source to destination means no router lies between them, so no
        // translation applies. Only the source-first direction of a row is checked.
        foreach (string[] l in connections) {
            if (l[1] == source && l[3] == destination) {
                return false;
            }
        }
        
        // visited bounds the walk: each loop pass either adds a device not seen before or returns,
        // and connections holds finitely many names.
        visited.Add(source);
        sourceTemp = source;
        
        bool foundNextDevice = false;
        bool atEnd = false;
        
        // prevConnection holds the row just followed. Its last field is this router's own port, used
        // for the inside check.
        string[] prevConnection = null;
        
        // natExists is reused from here on to mean that a translating router has been passed on
        // the current path.
        natExists = false;
        
        string lastDevice = string.Empty;
        string lastNat = string.Empty;
        
        // The walk is greedy and never backtracks: from the current device it takes the first row
        // in connections leading to an unvisited device, so row order decides the path, and a dead
        // end returns false even when another branch would reach the destination.
        while (! atEnd) {
            foundNextDevice = false;
            
            foreach (string[] l in connections) {
                // foundNextDevice keeps the scan from taking a second hop in the same pass,
                // because sourceTemp has already moved to the new device inside this loop.
                if ((!foundNextDevice) && l[1] == sourceTemp && (!visited.Contains(l[3]))) {
                    visited.Add(l[3]);
                    sourceTemp = l[3];
                    prevConnection = l;
                    
                    string filename = deviceNameWithPrependedString("RunningConfig_", sourceTemp);
                    
                    routerTemp = RouterConfig.Load (filename, false);
                    
                    foundNextDevice = true;
                }
            }
            
            if (foundNextDevice) {
                if (sourceTemp == destination) {
                    
                    // Reaching the destination counts only if a translating router was recorded on
                    // the way. Its config is reloaded by name, its NAT named lastNat translates
                    // sourceIP, and the translated text becomes the new user's address; the
                    // router's config is then saved so that TelnetClose can later deactivate the
                    // translation.
                    if(natExists){
                        string fname = deviceNameWithPrependedString("RunningConfig_",lastDevice);
                        RouterConfig newLast = RouterConfig.Load (fname, false);
                        
                        RouterConfig.telnetRunningConfig.ConnectedUsers.Add(new User(line, newLast.getNat(lastNat).Translate(IPAddress.Parse(sourceIP)).ToString(), source, lastDevice, lastNat));
                        
                        newLast.Save(fname);
                        
                        return true;
                    }else
                        return false;
                }
                
                // The destination itself is never checked for NAT, because the arrival test above
                // returns first.
                if(routerTemp._Nat!=null)
                    //check for nat
                    foreach (Nat n in routerTemp._Nat)
                    {
                        if(n.InsideSourceACL.Count>0)
                            foreach(int i in n.InsideSourceACL)
                            {
                                
                                // ACL entries are read as action, network and wildcard in fields 0
                                // to 2; only permit entries are tested.
                                foreach(string[] l in routerTemp.getAcl(i.ToString()).Entries){
                                    if(l[0]=="permit"){
                                        // The wildcard is turned into a prefix length and then
                                        // into a mask by the SimHelper helpers, sourceIP is masked
                                        // with it, and the result must equal the entry's network
                                        // field as text.
                                        if((SimHelper.SubnetID(IPAddress.Parse(sourceIP), SimHelper.AddressFromSlash(SimHelper.WildToSlash(l[2]).ToString()))).ToString()==l[1]){
                                            
                                            // prevConnection is the connection row used to reach this
                                            // router, and prevConnection[4] is this router's own port
                                            // on that row, looked up with the row's link type.
                                            if(routerTemp.getInterface(prevConnection[4], prevConnection[0]).ipNat=="inside")
                                                foreach(Interface s in routerTemp.getAllInterfaces()){
                                                    // Any interface marked outside is enough. The
                                                    // loop does not check that the path actually leaves
                                                    // through that interface, and every match overwrites
                                                    // lastDevice and lastNat with the same values.
                                                    if(s.ipNat=="outside"){
                                                        natExists = true;
                                                        
                                                        lastDevice = sourceTemp;
                                                        lastNat = n.Name;
                                                    }
                                                }
                                        }
                                    }
                            }
                        }
                    }
            } else {
                // No unvisited neighbour remains, so the walk cannot reach the destination.
                return false;
            }
        }
        return false;
    }


    /// <summary>
    /// Support for switching consoles from one form of console to another form of console (vty/ssh/etc.)
    /// </summary>
    /// <param name="ipOrHostname">Ip or hostname.</param>
    public static  bool Telnet(string ipOrHostname) {

        // The route simulation decides reachability; only a successful response goes on to the
        // target's vty lines.
        RouteSimulatorResponse routeResp = RouteSimulator.telnet(ipOrHostname);

        // wasIP is true only when a resolved address exists and differs, ignoring case, from the
        // typed text, which happens when a name was typed. Example: typing RouterB that resolves
        // to an address prints Trying RouterB followed by that address in parentheses and ...
        // Open, while typing the address itself prints no parentheses.
        bool wasIP = routeResp.destinationIPAddress != null && 
            string.Compare (ipOrHostname, routeResp.destinationIPAddress.ToString (), StringComparison.OrdinalIgnoreCase) != 0;

        if (routeResp.wasSuccesfull) {
            
            string deviceName = routeResp.destinationDeviceName;
            // sourceIPAddress is read before the device name is checked, so the response must
            // carry it whenever wasSuccesfull is true.
            IPclient = routeResp.sourceIPAddress.ToString();

            // A successful route without a device name, or to a device with no saved running
            // config, fails without printing anything.
            if (string.IsNullOrEmpty (deviceName)) {
                return false;
            }

            string filename = Topology.deviceNameWithPrependedString ("RunningConfig_", deviceName);

            if (! ConfigManager.hasConfig (filename)) {
                return false;
            }

            RouterConfig.telnetRunningConfig = RouterConfig.Load(filename, false);

            // The loaded file must belong to the device asked for, compared ignoring case, and a
            // device of type PC refuses the connection.
            if(string.Compare(  RouterConfig.telnetRunningConfig._DeviceName, deviceName, StringComparison.OrdinalIgnoreCase) != 0 || RouterConfig.telnetRunningConfig.getNetworkDeviceType() == RouterConfig.NetworkDeviceType.PC){
                Console.print("% Connection refused by remote host.");
                return false;
            }
            
            // Only the first vty line not in use decides: if it has login set but no password, the
            // attempt fails even when a later line would accept. If every vty line is in use, or
            // there are none, the loop ends and false is returned with nothing printed.
            foreach (Line x in RouterConfig.telnetRunningConfig._Lines) {
                if (! x.inUse && x.Type == "vty") {
                    // Accepted when login is off, or when login is on and a password is set.
                    if (! x.login || (x.login && !String.IsNullOrEmpty(x.Password))) {

                        // The session is added with the console mode current at this point, before
                        // the mode is switched to login below.
                        ConsoleCurrent.runningConsole._sessions.Add(
                            new Session(routeResp.destinationIPAddress, ipOrHostname, deviceName, x.Number, x.Type, string.Empty,
                                string.Empty, Console.Mode));

                        // telnetInto layout shared by the telnet methods: target device name, line
                        // number as text, mode on the target, and local mode to return to.
                        // TelnetClose finds the user by field 1 and restores field 3, and
                        // TelnetSwitchback also restores field 3.
                        Console.telnetInto = new string[4] { deviceName, "" + x.Number, "login", Console.Mode };
                        Console.line = x.Type + x.Number;
                        Console.print("Trying " + ipOrHostname + (wasIP ? " (" + routeResp.destinationIPAddress.ToString () + ")" : string.Empty) + " ... Open\n\n\n");

                        // When NatOn returns true it has already added a NAT-aware user, so the
                        // plain User, carrying the route's source address, is added only
                        // otherwise.
                        if(!NatOn(Console.deviceCon, IPclient, deviceName, routeResp.destinationIPAddress.ToString(), x))
                            RouterConfig.telnetRunningConfig._ConnectedUsers.Add (new User (x, IPclient, Console.deviceCon));

                        // Marking the line in use makes the next telnet to this device take
                        // another vty line.
                        RouterConfig.telnetRunningConfig.getLine(x.Number,"vty").inUse = true;

                        // Saved before the mode changes, so the target's file records the taken
                        // line and the connected user.
                        RouterConfig.telnetRunningConfig.Save(filename);

                        RouterConfig.runningConfig.SaveRun ();

                        // Login.In runs with the console already in login mode and the telnet
                        // fields set.
                        Console.Mode = "login";
                        Login.In ();
                        return true;
                    } else {
                        Console.print("Trying " + ipOrHostname + (wasIP ? " (" + routeResp.destinationIPAddress.ToString () + ")" : string.Empty) + " ... Open\n\n\n" +
                            "Password required, but none set\n\n" +
                            "[Connection to " + ipOrHostname + " closed by foreign host]\n\n");
                        return false;
                    }
                }
            }
        } else if (routeResp.state == RouteSimulatorResponse.ResponseState.TimeOut) {
            // A timeout and an unreachable destination print the same Trying line but different
            // endings, passing 2 and 0.2 as delays to delayPrint.
            Console.delayPrint ("Trying " + ipOrHostname + (wasIP ? " (" + routeResp.destinationIPAddress.ToString () + ")" : string.Empty) + " ...", new string[5]{ string.Empty, string.Empty, string.Empty, string.Empty, string.Empty },
                "\n% Connection timed out; remote host not responding\n\n", 2f);
        } else {
            Console.delayPrint ("Trying " + ipOrHostname + (wasIP ? " (" + routeResp.destinationIPAddress.ToString () + ")" : string.Empty) + " ...", new string[1]{ string.Empty },
                "\n% Destination unreachable; gateway or host down\n\n", 0.2f);
        }

        // Every path that opens a session has returned true earlier, so reaching this line means
        // the attempt failed.
        return false;
    }
    
    /// <summary>
    /// Same result and side effects as Telnet: it prints, and on success it opens a session.
    /// </summary>
    public static bool TelnetLabCheck(string ipOrHostname) {
        
        return Telnet(ipOrHostname);
    }

    /// <summary>
    /// Ends the current telnet session: removes the default session, frees the vty line, removes
    /// the user and any NAT translation, then returns the console to its local mode and saves both
    /// configs. It reads Console.telnetInto and RouterConfig.telnetRunningConfig, both of which
    /// TelnetSwitchback clears, so they must still describe the session when this runs.
    /// </summary>
    public static void TelnetClose() {
        
        Console.Command = string.Empty;
        
        Session session = new Session();
        // If several sessions are marked default, the last one found is the one removed.
        foreach (Session y in ConsoleCurrent.runningConsole._sessions) {
            if (y.Default) {
                session = y;
            }
        }
        
        ConsoleCurrent.runningConsole._sessions.Remove(session);
        
        // If no connected user matches the line number, user stays a blank User. Its Lin is then read
        // two lines down, so a missing user cannot be handled here without extra checks.
        User user = new User();
        foreach (User a in RouterConfig.telnetRunningConfig.ConnectedUsers) {
            // Line numbers are matched as text against telnetInto[1], which Telnet and
            // TelnetRestore store as text.
            if (a.Lin.Number.ToString() == Console.telnetInto [1]) {
                user = a;
            }
        }
        
        // Only users added through NatOn carry a NAT device and pool. For them the NAT router's
        // config is loaded, the translation for the user's address deactivated, and the file saved
        // again.
        if(!String.IsNullOrEmpty(user.NatDevice) && !String.IsNullOrEmpty(user.NatPool)){
            string f = deviceNameWithPrependedString("RunningConfig_",user.NatDevice);
            RouterConfig temp = RouterConfig.Load(f,false);
            temp.getNat(user.NatPool).deactivateTranslation(user.Location);
            string fn = deviceNameWithPrependedString("RunningConfig_",user.NatDevice);
            temp.Save(fn);
        }
        
        // Freeing the line lets a later telnet to this device reuse it.
        RouterConfig.telnetRunningConfig.getLine(user.Lin.Number, "vty").inUse = false;
        RouterConfig.telnetRunningConfig.ConnectedUsers.Remove (user);
        
        Console.print("\n\n[Connection to " + session.Host + " closed by foreign host]\n");
        // The local mode comes back from telnetInto[3], and the target config is saved under the
        // device named in telnetInto[0] before the fields are reset to empty strings.
        Console.Mode = Console.telnetInto [3];
        string f1 = Topology.deviceNameWithPrependedString("RunningConfig_",Console.telnetInto[0]);
        RouterConfig.telnetRunningConfig.Save (f1);
        Console.line = "con0";
        Console.telnetInto = new string[4] { "", "", "", "" };
        
        // The local running config and console are saved last, after the telnet fields have been
        // reset.
        RouterConfig.runningConfig.SaveRun ();
        ConsoleCurrent.runningConsole.saveCon ();
    }

    /// <summary>
    /// Suspends the telnet session without closing it: the prompt and pending command are echoed,
    /// the target's current mode is stored in the default session, and the console returns to its
    /// local mode. The vty line stays in use and the user stays connected, so TelnetRestore can
    /// resume the session later.
    /// </summary>
    public static void TelnetSwitchback() {
        
        Console.print(Console.Prompt() + Console.Command + "\n");
        Console.Command = string.Empty;
        
        foreach (Session x in ConsoleCurrent.runningConsole._sessions) {
            if (x.Default) {
                // Storing the mode here is what lets TelnetRestore put the console back where it
                // was on the target.
                x.Mode = Console.Mode;
            }
        }
        
        Console.Mode = Console.telnetInto [3];
        string f1 = Topology.deviceNameWithPrependedString("RunningConfig_",Console.telnetInto[0]);
        // The target config is saved before RouterConfig.telnetRunningConfig is cleared, so its
        // state is on file when TelnetRestore loads it again.
        RouterConfig.telnetRunningConfig.Save (f1);
        RouterConfig.runningConfig.SaveRun ();
        RouterConfig.telnetRunningConfig = null;
        Console.line = "con0";
        Console.telnetInto = new string[4] { "", "", "", "" };
        
        ConsoleCurrent.runningConsole.saveCon ();

        // Console.Pass goes back to false; TelnetRestore sets it again only when the resumed
        // session is at login.
        Console.Pass = false;
    }

    /// <summary>
    /// Resumes the first session marked default. With none, nothing happens and nothing is printed,
    /// unlike the indexed overload.
    /// </summary>
    public static void TelnetRestore() {
        
        foreach (Session s in ConsoleCurrent.runningConsole._sessions) {
            if (s.Default) {
                TelnetRestore(s.Index);
                return;
            }
        }
    }

    /// <summary>
    /// Resumes the session with the given index and makes it the only default one, then rebuilds
    /// telnetInto and reloads the target's config from its file.
    /// </summary>
    public static void TelnetRestore(int index) {
        
        Session session=null;
        
        // If two sessions shared an index, the last one found is resumed, while the loop below
        // marks all of them default.
        foreach (Session y in ConsoleCurrent.runningConsole._sessions) {
            if (y.Index == index) {
                session = y;
            }
        }
        
        // An unknown index prints a message naming it and changes nothing else.
        if (session == null) {
            Console.print("% " + index + " is not an open connection\n");
            return;
        }
        
        foreach (Session y in ConsoleCurrent.runningConsole._sessions) {
            if (y.Index == index) {
                y.Default = true;
            } else {
                y.Default = false;
            }
        }
        
        Console.Command = string.Empty;
        // Field 2 takes the saved target mode and field 3 the current local mode, which is the
        // mode restored when the session is closed or suspended again.
        Console.telnetInto = new string[4] { session.Device, "" + session.Line, session.Mode, Console.Mode };
        Console.line = session.LineType+session.Line;
        Console.print("[Resuming connection " + session.Index + " to " + session.Host + " ... ]\n");
        Console.Mode = session.Mode;

        // A session suspended at the login prompt needs Pass set again, since TelnetSwitchback
        // cleared it.
        if (Console.Mode == "login") {
            Console.Pass = true;
        }
        
        ConsoleCurrent.runningConsole.saveCon ();
        
        string filename = deviceNameWithPrependedString("RunningConfig_",session.Device);
        
        // The target config is loaded only after the console has been saved, and the local running
        // config is saved last.
        RouterConfig.telnetRunningConfig=RouterConfig.Load(filename,false);
        RouterConfig.runningConfig.SaveRun ();
    }

    /// <summary>
    /// Specialized version of the pc creation (creating a name device as well)
    /// </summary>
    /// <param name="ipAddress">Ip address.</param>
    /// <param name="deviceName">Device name.</param>
    /// <param name="IPV6Address">IP v6 address.</param>
    private static void createTopologyTFTP(string ipAddress, string deviceName, string IPV6Address = null) {
        // Same as creating a PC with the TFTP flag set; mask, gateway text and IPv6 handling
        // follow createTopologyPC.
        createTopologyPC (ipAddress, deviceName, IPV6Address, true);
    }

    /// <summary>
    /// Makes it easy to create network PC's in the simulator
    /// </summary>
    /// <param name="ipAddress">IP address for the pc</param>
    /// <param name="deviceName">device name for the pc</param>
    /// <param name="IPV6Address">IP v6 address for the pc</param>
    /// <param name="isTFTP">If set to <c>true</c> the pc acts as a TFTP server.</param>
    private static void createTopologyPC (string ipAddress, string deviceName, string IPV6Address = null, bool isTFTP = false) {
        
        // Console.device names the PC before it is constructed, because the PC is built with
        // Console.device and the console saved below belongs to it.
        Console.device = Console.deviceCon = deviceName;
        
        PC newPC = new PC (ipAddress, "255.255.255.0", Console.device,isTFTP,IPV6Address);
        ConsoleCurrent.runningConsole = new ConsoleCurrent ();
        
        // The type is set on the PC before it is saved; Telnet reads the saved type to refuse
        // connections to PCs.
        newPC.setNetworkDeviceType (RouterConfig.NetworkDeviceType.PC);
        
        Console.Mode = "exec";
        Console.ConOut = "IP Configuration:\n";
        Console.ConOut = Console.ConOut + "     IP Address . . . . . . . . : " + ipAddress + "\n";
        Console.ConOut = Console.ConOut + "     Subnet Mask. . . . . . . . : 255.255.255.0\n";
        // The gateway text is the address up to its last dot followed by .1, so a.b.c.d gives
        // a.b.c.1; it is display text only. An address without a dot makes Substring throw
        // ArgumentOutOfRangeException.
        Console.ConOut = Console.ConOut + "     Default Gateway. . . . . . : " + ipAddress.Substring (0, ipAddress.LastIndexOf ('.')) + ".1\n";
        // Only a null IPv6 address leaves this line out; an empty string still prints it.
        if (IPV6Address != null) {
            Console.ConOut = Console.ConOut + "     IPv6 Address . . . . . . . : " + IPV6Address + "\n";
        }
        // The PC saves its own config through newPC; RouterConfig.runningConfig is not assigned in
        // this method.
        newPC.SaveRun ();
        ConsoleCurrent.runningConsole.saveCon ();
    }
    
    /// <summary>
    /// Builds one device: makes it current, gives it a new config of the given type and a new
    /// console, optionally starts the setup dialog for the current simulator, runs withCommands if
    /// any, and saves both. Calls must come one after another because every step works on the
    /// shared static current config and console.
    /// </summary>
    private static void generateDevice(string deviceName, string withCommands,RouterConfig.NetworkDeviceType type,bool doSetup = true){
        Console.device = Console.deviceCon = deviceName;
        RouterConfig.runningConfig = new RouterConfig(Console.deviceCon,type);
        ConsoleCurrent.runningConsole = new ConsoleCurrent();
        // Besides going to the constructor, the type is set through setNetworkDeviceType, the same
        // call createTopologyPC uses for PCs.
        RouterConfig.runningConfig.setNetworkDeviceType(type);
        Console.Command = string.Empty;
        // With doSetup false, or under a simulator that is neither NXOS nor IOS, no dialog starts
        // and the commands run against the console as it was just created.
        if(doSetup){
            if(SimulatorInfo.CurrentSimulator().isNXOS){
                Setup.Step = 0;
                Setup.Start();
            }else if(SimulatorInfo.CurrentSimulator().isIOS){
                SetupIOS.Step = 0;
                SetupIOS.Start ();
            }
        }
        // A null or empty script skips processing, which nexusSetup relies on for NX7.
        if(!string.IsNullOrEmpty(withCommands)){
            Console.Command = withCommands;
            Console.forceProcessPasted();
        }
        RouterConfig.runningConfig.SaveRun ();
        ConsoleCurrent.runningConsole.saveCon();
    }
}
