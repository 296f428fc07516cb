using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static façade of the device terminal. The per-device members read and write
/// ConsoleCurrent.runningConsole, which Topology replaces whenever the device changes, so it is
/// read again on every access and never cached.
/// </summary>
public static class Console
{
    #region per-device state (ConsoleCurrent.runningConsole)

    /// <summary>
    /// The input line. While a line is dispatched it still holds that line, because the command's
    /// own code reads it.
    /// </summary>
    public static string Command
    {
        get { return ConsoleCurrent.runningConsole._command; }
        set { ConsoleCurrent.runningConsole._command = value; }
    }

    /// <summary>
    /// The scroll-back text of this device's terminal. A host shows what is appended to it.
    /// </summary>
    public static string ConOut
    {
        get { return ConsoleCurrent.runningConsole._conOut; }
        set
        {
            ConsoleCurrent.runningConsole._conOut = value;
            ConsoleCurrent.runningConsole._conOutHasChanged = true;
        }
    }

    public static string Mode
    {
        get { return ConsoleCurrent.runningConsole._mode; }
        set { ConsoleCurrent.runningConsole._mode = value; }
    }

    public static string PMode
    {
        get { return ConsoleCurrent.runningConsole._PMode; }
        set { ConsoleCurrent.runningConsole._PMode = value; }
    }

    /// <summary>
    /// The literal prompt of the dialog modes and of a pending password.
    /// </summary>
    public static string PromptSet
    {
        get { return ConsoleCurrent.runningConsole._prompt; }
        set { ConsoleCurrent.runningConsole._prompt = value; }
    }

    /// <summary>
    /// Masked input: the typed line is neither shown nor echoed, and in user or exec mode it is
    /// the answer to the enable password.
    /// </summary>
    public static bool Pass
    {
        get { return ConsoleCurrent.runningConsole._pass; }
        set { ConsoleCurrent.runningConsole._pass = value; }
    }

    public static bool doing
    {
        get { return ConsoleCurrent.runningConsole._doing; }
        set { ConsoleCurrent.runningConsole._doing = value; }
    }

    public static int InterfaceNum
    {
        get { return ConsoleCurrent.runningConsole._interfaceNum; }
        set { ConsoleCurrent.runningConsole._interfaceNum = value; }
    }

    public static string IntNum
    {
        get { return ConsoleCurrent.runningConsole._intNum; }
        set { ConsoleCurrent.runningConsole._intNum = value; }
    }

    public static int EndRange
    {
        get { return ConsoleCurrent.runningConsole._EndRange; }
        set { ConsoleCurrent.runningConsole._EndRange = value; }
    }

    public static bool rangeMode
    {
        get { return ConsoleCurrent.runningConsole._rangeMode; }
        set { ConsoleCurrent.runningConsole._rangeMode = value; }
    }

    public static string CurrentUser
    {
        get { return ConsoleCurrent.runningConsole._currentUser; }
        set { ConsoleCurrent.runningConsole._currentUser = value; }
    }

    public static DateTime TimeIn
    {
        get { return ConsoleCurrent.runningConsole._timeIn; }
        set { ConsoleCurrent.runningConsole._timeIn = value; }
    }

    public static DateTime LastReset
    {
        get { return ConsoleCurrent.runningConsole._lastReset; }
        set { ConsoleCurrent.runningConsole._lastReset = value; }
    }

    public static int PID
    {
        get { return ConsoleCurrent.runningConsole._pid; }
        set { ConsoleCurrent.runningConsole._pid = value; }
    }

    public static string Usec
    {
        get { return ConsoleCurrent.runningConsole._usec; }
        set { ConsoleCurrent.runningConsole._usec = value; }
    }

    public static string Name
    {
        get { return ConsoleCurrent.runningConsole._name; }
        set { ConsoleCurrent.runningConsole._name = value; }
    }

    public static int charLine
    {
        get { return ConsoleCurrent.runningConsole._charLine; }
        set { ConsoleCurrent.runningConsole._charLine = value; }
    }

    public static string line
    {
        get { return ConsoleCurrent.runningConsole._line; }
        set { ConsoleCurrent.runningConsole._line = value; }
    }

    /// <summary>
    /// Target device, vty number, target mode and the caller's mode to return to. Read directly,
    /// not through telnetConsoleOrRunning, whose getter reads this.
    /// </summary>
    public static string[] telnetInto
    {
        get { return ConsoleCurrent.runningConsole._telnetInto; }
        set { ConsoleCurrent.runningConsole._telnetInto = value; }
    }

    public static string tftpFilename
    {
        get { return ConsoleCurrent.runningConsole._tftpFilename; }
        set { ConsoleCurrent.runningConsole._tftpFilename = value; }
    }

    #endregion

    #region plain statics

    /// <summary>
    /// Survives the replacement of runningConsole, because ConsoleCurrent._DefaultCon names the
    /// new console's file after it.
    /// </summary>
    public static string deviceCon { get; set; } = string.Empty;
    public static string device { get; set; }
    public static bool Active { get; set; }
    /// <summary>
    /// While true, print writes into the output buffer instead of ConOut.
    /// </summary>
    public static bool bufferOutput { get; set; }
    /// <summary>
    /// Column of the "^" under the command line, or -1 for no marker.
    /// </summary>
    public static int errorMarkerLength { get; set; } = -1;
    public static string labSet { get; set; } = string.Empty;
    public static string top { get; set; } = string.Empty;

    private static string outputBuffer = string.Empty;

    #endregion

    #region output

    public static void print(string text)
    {
        if (bufferOutput)
        {
            outputBuffer += text;
        }
        else
        {
            ConOut += text;
        }
    }

    /// <summary>
    /// Returns the text printed while bufferOutput was on and empties the buffer, so a nested
    /// filter only sees what the inner one printed back.
    /// </summary>
    public static string getOuputBuffer()
    {
        string text = outputBuffer;
        outputBuffer = string.Empty;
        return text;
    }

    /// <summary>
    /// Prints before, each part and after. The pieces are printed at once, so there is never a
    /// pending print to abort and the delay and abort summaries are not used.
    /// </summary>
    public static void delayPrint(string before, string[] parts, string after)
    {
        print(before + string.Concat(parts) + after);
    }

    public static void delayPrint(string before, string[] parts, string after, float delaySeconds)
    {
        delayPrint(before, parts, after);
    }

    public static void delayPrint(string before, string[] parts, string after, float delaySeconds, string[] abortSummaries)
    {
        delayPrint(before, parts, after);
    }

    /// <summary>
    /// Nothing is ever pending, because delayPrint prints at once.
    /// </summary>
    public static void clearDelayedPrints()
    {
        ConsoleCurrent.runningConsole._delayedPrinting = false;
    }

    /// <summary>
    /// The else-branch output of the If... command functions: the "^" marker set by a port
    /// validator, if any, then the message.
    /// </summary>
    public static void errorOut(string message)
    {
        if (errorMarkerLength >= 0)
        {
            print(new string(' ', errorMarkerLength) + "^\n");
        }
        print(message);
        errorMarkerLength = -1;
    }

    /// <summary>
    /// Diagnostics for developers, never shown on the terminal.
    /// </summary>
    public static void Log(string message)
    {
        Debug.Log(message);
    }

    #endregion

    #region prompt

    /// <summary>
    /// The prompt exactly as shown before the typed text. Dialog modes and a pending password show
    /// PromptSet; the CLI modes are built from the hostname of the running config, which follows a
    /// telnet session. IOS prompts have no trailing space, NX-OS prompts have one.
    /// </summary>
    public static string Prompt()
    {
        string mode = Mode;
        switch (mode)
        {
            case "setup":
            case "login":
            case "erase":
            case "reload":
            case "copy":
            case "configure":
                return PromptSet;
            case "more":
                return " --More-- ";
            case "banner":
                return string.Empty;
        }
        if (Pass)
        {
            return PromptSet;
        }

        bool nxos = SimulatorInfo.CurrentSimulator().isNXOS;
        string host = RouterConfig.runningConfig.Switchname;
        string end = nxos ? "# " : "#";
        switch (mode)
        {
            case "user":
                return host + ">";
            case "exec":
                return host + end;
            case "global":
                return host + "(config)" + end;
            case "ethernet":
                return host + (rangeMode && !nxos ? "(config-if-range)" : "(config-if)") + end;
            case "serial":
            case "tunnel":
            case "svi":
            case "mgmt":
                return host + "(config-if)" + end;
            case "serial-subint":
            case "subif":
                return host + "(config-subif)" + end;
            case "rip":
            case "eigrp":
            case "ospf":
                return host + "(config-router)" + end;
            case "ospfv3":
            case "eigrpv6":
                return host + (nxos ? "(config-router)" : "(config-rtr)") + end;
        }
        return host + "(config-" + mode + ")" + end;
    }

    /// <summary>
    /// Set by SimHelper.doExec while it runs its line: the prompt that line was typed at and "do ".
    /// </summary>
    public static string doPrompt;

    /// <summary>
    /// What stood before the command on its echoed line, where error markers are measured from.
    /// </summary>
    public static string EchoedPrompt()
    {
        return doPrompt ?? Prompt();
    }

    #endregion

    #region input

    /// <summary>
    /// Runs the line in Command as the Enter key does: echoes it where the transcript shows it,
    /// executes it, records a valid command in History and clears the input.
    /// </summary>
    public static void Enter()
    {
        string typed = Command;
        string mode = Mode;

        // The escape sequence (Ctrl-Shift-6, then x) suspends a telnet session.
        if (typed.Contains("\u001e") && !string.IsNullOrEmpty(telnetInto[0]))
        {
            Command = typed.Substring(0, typed.IndexOf('\u001e'));
            Topology.TelnetSwitchback();
            return;
        }

        // The dialogs of these modes, and the password prompts, echo the answer themselves.
        if (!Pass && mode != "setup" && mode != "login" && mode != "copy" && mode != "banner" && mode != "more")
        {
            print(Prompt() + typed + "\n");
            if (typed.EndsWith("?") && mode != "erase" && mode != "reload" && mode != "configure")
            {
                Help(typed.Substring(0, typed.Length - 1));
                return;
            }
        }
        if (Commands.Execute())
        {
            History.Add(mode, string.Join(" ", typed.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)));
        }
        Command = string.Empty;
    }

    /// <summary>
    /// The "?" key. Right after a word it lists the words that begin so; after a space, or on an
    /// empty line, it lists the words that may come next with their descriptions, and <cr> when
    /// the line is already a command. The line stays in Command for more typing.
    /// </summary>
    public static void Help(string typed)
    {
        SQLManager sql = SQLManager.sharedSQLManager();
        string line = string.Join(" ", typed.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        SimCommandObjectDerived sim = line.Length == 0 ? null : sql.processFullCommand(Mode, line, true, typed.EndsWith(" "));
        // In user and exec mode a first word may also name an alias (Commands.ExpandAlias); the
        // built-in "alias" stands for the NX-OS show cli alias, which IOS lacks.
        List<SimCommandObjectDerived> aliases = new List<SimCommandObjectDerived>();
        if ((Mode == "user" || Mode == "exec") && !line.Contains(" ") && (sim == null || !typed.EndsWith(" ")))
        {
            aliases = SQLManager.getValidAliasCommands(RouterConfig.runningConfig.Alias, Mode, line) ?? aliases;
            aliases.RemoveAll(alias => alias.command == "alias" && SimulatorInfo.CurrentSimulator().isIOS);
        }
        List<SimCommandObjectDerived> words;
        if (sim == null)
        {
            words = sql.possibleCommandsForMode(Mode);
        }
        else if ((!sim.doesCommandExist() || !sim.hasValidExpression() || (typed.EndsWith(" ") && sim.isAmbiguous())) && aliases.Count == 0)
        {
            print("% Unrecognized command\n");
            Command = typed;
            return;
        }
        else
        {
            words = typed.EndsWith(" ") ? sim.getNextCommands() : sim.getAmbiguities();
        }
        words = words ?? new List<SimCommandObjectDerived>();
        // A word whose command this device does not support has no info row here.
        words.RemoveAll(word => word.currentCommandInfo() == null);
        words.AddRange(aliases);
        words.Sort((a, b) => string.Compare(a.command, b.command, StringComparison.OrdinalIgnoreCase));

        int width = 0;
        foreach (SimCommandObjectDerived word in words)
        {
            width = Math.Max(width, word.command.Length);
        }
        if (sim != null && !typed.EndsWith(" "))
        {
            string[] cells = new string[words.Count];
            for (int i = 0; i < cells.Length; i++)
            {
                cells[i] = words[i].command.PadRight(width + 2);
            }
            print(cells.Length == 0 ? string.Empty : string.Concat(SimHelper.OrderArray(cells, SimHelper.RowsToColumns(cells.Length, width + 2))).TrimEnd() + "\n");
        }
        else
        {
            foreach (SimCommandObjectDerived word in words)
            {
                print("  " + word.command.PadRight(width) + "  " + word.getCommandDescription() + "\n");
            }
            if (sim != null && sim.isValidCommand())
            {
                print("  <cr>\n");
            }
        }
        print("\n");
        Command = typed;
    }

    /// <summary>
    /// Runs the multi-line text in Command now, one line per Enter. A long output is paged to the
    /// end after each line, so it cannot swallow the next line. A last fragment without a line
    /// break stays in Command as unfinished input.
    /// </summary>
    public static void forceProcessPasted()
    {
        string text = Command.Replace("\r", string.Empty);
        int last = text.LastIndexOf('\n');
        if (last < 0)
        {
            return;
        }
        List<string> lines = new List<string>(text.Substring(0, last).Split('\n'));
        foreach (string pasted in lines)
        {
            Command = pasted;
            Enter();
            while (Mode == "more")
            {
                More.Space();
            }
        }
        Command = text.Substring(last + 1);
    }

    /// <summary>
    /// Back to the login prompt, the same way a device boots with a saved configuration.
    /// </summary>
    public static void RequestLogin()
    {
        Login.State = 0;
        Command = string.Empty;
        if (SimulatorInfo.CurrentSimulator().isIOS)
        {
            print("\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n" + RouterConfig.runningConfig.Switchname + " con0 is now available\n\n\n\n\n\nPress RETURN to get started.\n\n\n\n");
            PromptSet = string.Empty;
            Pass = true;
        }
        else if (SimulatorInfo.CurrentSimulator().isNXOS)
        {
            print(RouterConfig.runningConfig._Motd + "\n");
            PromptSet = RouterConfig.runningConfig.Switchname + " login: ";
        }
        Mode = "login";
    }

    #endregion

    #region device and interfaces

    /// <summary>
    /// The device type matched against a command info row's deviceSupport ("router|switch").
    /// </summary>
    public static string getDeviceType()
    {
        RouterConfig.NetworkDeviceType type = RouterConfig.runningConfig.getNetworkDeviceType();
        if (type == RouterConfig.NetworkDeviceType.Switch)
        {
            return "switch";
        }
        if (type == RouterConfig.NetworkDeviceType.PC)
        {
            return "pc";
        }
        return "router";
    }

    public static int InterfaceIndexFromString(string slotPort)
    {
        return InterfaceIndexFromString(slotPort, Topology.ConnectionTypeFastEthernet, RouterConfig.runningConfig);
    }

    public static int InterfaceIndexFromString(string slotPort, string type)
    {
        return InterfaceIndexFromString(slotPort, type, RouterConfig.runningConfig);
    }

    /// <summary>
    /// The index that getE (or getGE for GigabitEthernet) takes for the port "slot/port", or -1 if
    /// the device has no such port. Where getE or getGE count from 1, so does the result.
    /// </summary>
    public static int InterfaceIndexFromString(string slotPort, string type, RouterConfig cfg)
    {
        string port = SimHelper.thinChasisPort(slotPort);
        bool gig = type == Topology.ConnectionTypeGigEthernet;
        List<Ethernet> list = gig ? cfg.GE : cfg.E;
        bool fromOne = SimulatorInfo.CurrentSimulator().isNXOS || (gig ? cfg.getNetworkDeviceType() == RouterConfig.NetworkDeviceType.Switch : cfg._DeviceName.StartsWith("Switch: "));

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].Slot + "/" + list[i].Port == port)
            {
                return fromOne ? i + 1 : i;
            }
        }
        return -1;
    }

    public static bool setInterfaceNumber(string slotPort)
    {
        return setInterfaceNumber(slotPort, Topology.ConnectionTypeFastEthernet);
    }

    /// <summary>
    /// Moves InterfaceNum to the port; false, and InterfaceNum unchanged, for a port the device
    /// does not have.
    /// </summary>
    public static bool setInterfaceNumber(string slotPort, string type)
    {
        int index = InterfaceIndexFromString(slotPort, type);
        if (index < 0)
        {
            return false;
        }
        InterfaceNum = index;
        return true;
    }

    #endregion
}
