/*
 * Holds one device's terminal state as a protobuf-serialized object and keeps two static slots for
 * it. One is the running console, created empty on first read and replaced when the device
 * changes. The other is a telnet target's console, loaded from its file on first read while a
 * session is open. Console's static properties read and write the running console's fields, and
 * Save, Load and Delete go through ConfigManager with one console_<device>.cjc file per device.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;

[ProtoContract]
public class ConsoleCurrent
{
    private static string keyForINFO = "_InfoKeys";

    #region config loading

    private static ConsoleCurrent _runningConsole = null;
    private static ConsoleCurrent _telnetConsoleOrRunning = null;

    /// <summary>
    /// Never returns null: an empty console, starting in setup mode, is made on the first read
    /// after the slot is null, so assigning null resets the device's terminal.
    /// </summary>
    public static ConsoleCurrent runningConsole
    {
        get
        {
            if (_runningConsole == null)
            {
                _runningConsole = new ConsoleCurrent();
            }
            return _runningConsole;
        }
        set
        {
            _runningConsole = value;
        }
    }

    /// <summary>
    /// True while the running console names a telnet target or a target console is still cached;
    /// the cache is only dropped by assigning to telnetConsoleOrRunning.
    /// </summary>
    public static bool hasTelnetConsole()
    {
        if (!string.IsNullOrEmpty(Console.telnetInto[0])) return true;
        if (_telnetConsoleOrRunning != null) return true;
        return false;
    }

    public static ConsoleCurrent telnetConsoleOrRunning
    {
        get
        {

            // Console.telnetInto reads runningConsole, so the target comes from the caller's
            // console; target "Switch: S2" loads console_Switch_S2.cjc. The loaded console stays
            // cached after telnetInto[0] is cleared, until it is assigned over.
            if (!string.IsNullOrEmpty(Console.telnetInto[0]) && _telnetConsoleOrRunning == null)
            {
                _telnetConsoleOrRunning = ConsoleCurrent.Load("console_" + Console.telnetInto[0].Replace(": ", "_") + ".cjc");
            }

            if (_telnetConsoleOrRunning != null)
            {
                return _telnetConsoleOrRunning;
            }

            return runningConsole;
        }
        set
        {
            _telnetConsoleOrRunning = value;
        }
    }

    #endregion

    // Internals
    [ProtoMember(1, IsRequired = true)]
    public string _conOut = string.Empty; // Con out is empty. It gets set in live views
    [ProtoMember(2, IsRequired = true)]
    public bool _conOutHasChanged = false;

    [ProtoMember(3, IsRequired = true)]
    public string _device;
    [ProtoMember(4, IsRequired = true)]
    public string _mode = "setup";
    [ProtoMember(5, IsRequired = true)]
    public string _PMode;

    [ProtoMember(6, IsRequired = true)]
    public string _prompt = string.Empty;
    [ProtoMember(7, IsRequired = true)]
    public string _command = string.Empty;
    /// <summary>
    /// The ProtoMember numbers, not the source order, identify fields in saved .cjc files, so 8 and
    /// 9 may sit out of order, but a number must not be reused or changed or saved files stop
    /// matching.
    /// </summary>
    [ProtoMember(9, IsRequired = true)]
    public int _cursorPos = 0;
    [ProtoMember(8, IsRequired = true)]
    public string _cursorLabel = string.Empty;
    [ProtoMember(10, IsRequired = true, OverwriteList = true)]
    public List<string> _pastedCommandArray = null;
    [ProtoMember(11, IsRequired = true)]
    public bool _pass = false;
    [ProtoMember(12, IsRequired = true)]
    public bool _paused = false;
    [ProtoMember(13, IsRequired = true)]
    public int _interfaceNum = 0;
    [ProtoMember(14, IsRequired = true)]
    public string _intNum;
    [ProtoMember(15, IsRequired = true)]
    public int _EndRange;
    [ProtoMember(16, IsRequired = true)]
    public string _currentUser = string.Empty;
    [ProtoMember(17, IsRequired = true)]
    public DateTime _timeIn = new DateTime(0);
    [ProtoMember(18, IsRequired = true)]
    public int _pid;
    [ProtoMember(19, IsRequired = true)]
    public DateTime _lastReset = new DateTime(0);
    [ProtoMember(20, IsRequired = true)]
    public string _usec;
    [ProtoMember(21, IsRequired = true)]
    public string _name;
    [ProtoMember(22, IsRequired = true)]
    public string _fullCommand;
    [ProtoMember(23, IsRequired = true)]
    public bool _rangeMode = false;

    [ProtoMember(24, IsRequired = true)]
    public bool _blink = true; //blinking cursor?
    [ProtoMember(25, IsRequired = true)]
    public float _nextToggle = 0.0f;
    [ProtoMember(26, IsRequired = true)]
    public int _charLine = 91; //number of chars per line in output
    [ProtoMember(27, IsRequired = true)]
    public bool _delayedPrinting = false;
    [ProtoMember(28, IsRequired = true)]
    public bool _editing = true;
    [ProtoMember(29, IsRequired = true)]
    public bool _doing = false;
    [ProtoMember(30, IsRequired = true)]
    public string _line = "con0";
    [ProtoMember(31, IsRequired = true)]
    public string _ip;

    //telnet/tftp
    [ProtoMember(32, IsRequired = true, OverwriteList = true)]
    public List<Session> _sessions = new List<Session>();

    /// <summary>
    /// OverwriteList makes loading replace the initial four-entry array instead of appending to it,
    /// so index 0 stays the target device.
    /// </summary>
    [ProtoMember(33, IsRequired = true, OverwriteList = true)]
    public string[] _telnetInto = new string[] { string.Empty, string.Empty, string.Empty, string.Empty };
    [ProtoMember(34, IsRequired = true)]
    public string _tftpFilename = string.Empty;

    //password stuff.
    [ProtoMember(35, IsRequired = true)]
    public DateTime _consoleTimeout = DateTime.Now;

    /// <summary>
    /// Not serialized; it lists the keys addToInfo has written, and getValueFromInfo reads only
    /// keys found in it.
    /// </summary>
    List<string> _InfoKeys;
    /// <summary>
    /// A repeated key is logged and skipped, and a null value is neither written nor recorded, so a
    /// later getValueFromInfo for that key yields its default.
    /// </summary>
    private void addToInfo(System.Runtime.Serialization.SerializationInfo info, string key, object _o)
    {
        if (_InfoKeys.Contains(key))
        {
            Console.Log("Serialization: " + key + " already exsits. skipping...");
            return;
        }

        if (_o == null) return;

        _InfoKeys.Add(key);
        info.AddValue(key, _o, _o.GetType());
    }


    private bool getValueFromInfo<T>(System.Runtime.Serialization.SerializationInfo info, string key, out T _o, T _default)
    {
        _o = _default;
        if (_InfoKeys.Contains(key))
        {
            _o = (T)info.GetValue(key, typeof(T));
            return true;
        }
        return false;
    }

    public ConsoleCurrent() { }


    #region config stuff

    public void Save(string configFileName)
    {
        ConfigManager.save(this, configFileName, false);
    }

    public static ConsoleCurrent Load(string configFileName)
    {
        return ConfigManager.loadCC(configFileName);
    }

    public static void Delete(string configFileName)
    {
        ConfigManager.deleteConfig(configFileName);
    }

    /// <summary>
    /// Built from Console.deviceCon rather than this instance, so saveCon writes under whichever
    /// device that static names; "Router: R1" gives console_Router_R1.cjc, the name
    /// loadCon("Router: R1") reads.
    /// </summary>
    public static string _DefaultCon
    {
        get
        {
            return "console_" + Console.deviceCon.Replace(": ", "_") + ".cjc";
        }
    }

    public void saveCon()
    {
        Save(_DefaultCon);
    }

    public void loadCon(string deviceName)
    {
        // Replaces the static running console instead of filling this instance, so calling it on
        // any instance has the same effect.
        runningConsole = Load("console_" + deviceName.Replace(": ", "_") + ".cjc");
    }


    #endregion


    public string ShowSessions()
    {
        // The telnet check reads the running console, so while inside a telnet session no
        // connections are listed, whatever this instance holds.
        if (_sessions.Count < 1 || !string.IsNullOrEmpty(Console.telnetInto[0]))
        {
            return "% No connections open" + "\n";
        }

        string output = "Conn Host                Address             Byte  Idle Conn Name" + "\n";

        foreach (Session session in _sessions)
        {
            output += session.Info();
        }

        return output + "\n";
    }
}
