using System;
using System.Net;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Runs Console.Command in Console.Mode. A dialog mode hands the line to its dialog; any other
/// mode parses it against the command database and calls the matched command's function. Execute
/// never echoes the line, because it is also called from code (setup, "do", output filters).
/// </summary>
public static class Commands
{
    /// <summary>
    /// What getPreviousMode returns when there is no mode above.
    /// </summary>
    public const string ModeInvalid = "notfound";

    /// <summary>
    /// Command-authoring mode: every feature counts as enabled.
    /// </summary>
    public static bool isAddMode { get; set; }

    public static bool Execute()
    {
        return Execute(string.Empty, null);
    }

    /// <summary>
    /// Runs command (or, when it is empty, the preset Console.Command) in mode (or, when it is
    /// null, Console.Mode). Returns true only when a valid database command was run.
    /// </summary>
    public static bool Execute(string command, string mode)
    {
        if (!string.IsNullOrEmpty(command))
        {
            Console.Command = command;
        }
        if (mode != null)
        {
            Console.Mode = mode;
        }
        string current = Console.Mode;

        // The pager takes Enter for one more line, a leading space for a page, anything else quits.
        if (current == "more")
        {
            if (Console.Command == string.Empty)
            {
                More.Return();
            }
            else if (Console.Command.StartsWith(" "))
            {
                More.Space();
            }
            else
            {
                More.Quit();
            }
            return false;
        }
        // A banner line keeps its spaces, they are part of the text.
        if (current == "banner")
        {
            SimHelper.BannerContinue();
            return false;
        }

        Console.Command = Console.Command.Trim();
        switch (current)
        {
            case "setup":
                if (SimulatorInfo.CurrentSimulator().isNXOS)
                {
                    Setup.Start();
                }
                else if (SimulatorInfo.CurrentSimulator().isIOS)
                {
                    SetupIOS.Start();
                }
                return false;
            case "login":
                Login.In();
                return false;
            case "erase":
                CommandFunctionManager.EraseConfirm(Console.Command);
                return false;
            case "reload":
                CommandFunctionManager.ReloadConfirm();
                return false;
            case "copy":
                Copy();
                return false;
            case "configure":
                SimHelper.Configure();
                return false;
        }
        // Login.Enable keeps the mode while it waits for the password.
        if (Console.Pass && (current == "user" || current == "exec"))
        {
            Login.Enable();
            return false;
        }

        // Placeholders count words by single spaces, so runs of spaces are collapsed.
        string line = string.Join(" ", Console.Command.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        if (line == string.Empty || line.StartsWith("!"))
        {
            return false;
        }
        if (current == "user" || current == "exec")
        {
            line = ExpandAlias(line);
        }
        Console.Command = line;
        Console.errorMarkerLength = -1;

        SimCommandObjectDerived sim = SQLManager.sharedSQLManager().processFullCommand(current, line);

        // A line unknown in a sub-mode is tried in the modes above it, and the first that knows it
        // becomes the mode, as IOS leaves the sub-mode for a parent command.
        if (!sim.isValidCommand())
        {
            for (string parent = getPreviousMode(current); parent != "exec" && parent != ModeInvalid; parent = getPreviousMode(parent))
            {
                SimCommandObjectDerived parentSim = SQLManager.sharedSQLManager().processFullCommand(parent, line);
                if (parentSim.isValidCommand())
                {
                    sim = parentSim;
                    Console.Mode = parent;
                    Console.rangeMode = false;
                    break;
                }
            }
        }

        if (!sim.isValidCommand())
        {
            PrintError(sim, line);
            return false;
        }

        SimCommandInfoObject info = sim.currentCommandInfo();
        // In an interface or line range every command runs once per member, with InterfaceNum
        // moved along. A command that leaves the mode, ends the range, picks another interface
        // or runs another line (do, an output filter: the nested parse replaces the input the
        // placeholders read) stops the repetition.
        if (Console.rangeMode && getPreviousMode(current) == "global")
        {
            string input = ResponseInterpreter.lastInputCommand;
            int start = Console.InterfaceNum;
            int end = Console.EndRange;
            bool completed = true;
            for (int i = start; i <= end; i++)
            {
                Console.InterfaceNum = i;
                Invoke(info);
                if (Console.Mode != current || !Console.rangeMode || Console.InterfaceNum != i || ResponseInterpreter.lastInputCommand != input)
                {
                    completed = false;
                    break;
                }
            }
            if (completed)
            {
                Console.InterfaceNum = start;
            }
        }
        else
        {
            Invoke(info);
        }

        // The copy dialogs cannot tell from their prompts which of them is running, so the line
        // that started the dialog is kept.
        if (Console.Mode == "copy" && current != "copy")
        {
            ConsoleCurrent.runningConsole._fullCommand = ResponseInterpreter.lastInputCommand;
        }
        return true;
    }

    /// <summary>
    /// The parameters are read again on every call, because their GET placeholders may read
    /// InterfaceNum. A failing command is logged, as Unity logs an exception, and the console goes
    /// on.
    /// </summary>
    private static void Invoke(SimCommandInfoObject info)
    {
        try
        {
            CommandFunctionManager.invokeMethod(info.function_name, info.getFunctionParametersValues());
        }
        catch (Exception e)
        {
            Console.Log(e.ToString());
        }
    }

    private static void PrintError(SimCommandObjectDerived sim, string line)
    {
        bool nxos = SimulatorInfo.CurrentSimulator().isNXOS;
        // After a filterable show the pipe row matches any word (SQL.sql_outputFilters); a word
        // that is not the pipe is invalid there, and the marker goes under it.
        bool notAPipe = sim.command == "|" && sim.searchCommand != "|";
        int valid = sim.validPortionOfCommand.Length - (notAPipe ? sim.searchCommand.Length + 1 : 0);
        string marker = new string(' ', Console.EchoedPrompt().Length + valid) + "^\n";

        // Words that this device's table rows do not cover are invalid here, not incomplete.
        if (!sim.doesCommandExist() || !sim.hasValidExpression() || sim.currentCommandInfo() == null || notAPipe)
        {
            Console.print(marker + (nxos ? "% Invalid command at '^' marker.\n" : "% Invalid input detected at '^' marker.\n"));
        }
        else if (sim.isAmbiguous())
        {
            Console.print(nxos ? marker + "% Ambiguous command at '^' marker.\n" : "% Ambiguous command:  \"" + line + "\"\n");
        }
        else if (sim.getErrorMessage() != null)
        {
            Console.print(sim.getErrorMessage());
        }
        else
        {
            Console.print(nxos ? marker + "% Incomplete command at '^' marker.\n" : "% Incomplete command.\n");
        }
    }

    /// <summary>
    /// Replaces a first word that names an alias with the alias's value, once.
    /// </summary>
    private static string ExpandAlias(string line)
    {
        string first = line.Split(' ')[0];
        foreach (string[] alias in RouterConfig.runningConfig.Alias)
        {
            if (string.Compare(first, alias[0], StringComparison.OrdinalIgnoreCase) == 0)
            {
                return alias[1] + line.Substring(first.Length);
            }
        }
        return line;
    }

    /// <summary>
    /// The answer to a copy prompt. IOS copy run start/start run end here after one answer; the
    /// TFTP dialogs are chosen by the source word of the command that opened them.
    /// </summary>
    private static void Copy()
    {
        string prompt = Console.Prompt();
        if (prompt == "Destination filename [startup-config]? ")
        {
            Console.print(prompt + Console.Command + "\n");
            RouterConfig.runningConfig.Save(RouterConfig.runningConfig.defaultPath);
            Console.print("Building configuration...\n[OK]\n");
            Console.Mode = Console.PMode;
        }
        else if (prompt == "Destination filename [running-config]? ")
        {
            Console.print(prompt + Console.Command + "\n");
            Console.Mode = Console.PMode;
        }
        else
        {
            char source = ConsoleCurrent.runningConsole._fullCommand.Split(' ')[1][0];
            if (source == 'f')
            {
                SimHelper.CopyFlashTftp();
            }
            else if (source == 't')
            {
                SimHelper.CopyTftpFlash();
            }
            else
            {
                SimHelper.CopyRunTftp();
            }
            if (Console.Mode != "copy" && Console.doing)
            {
                Console.Mode = Console.PMode;
            }
        }
        if (Console.Mode != "copy")
        {
            Console.doing = false;
        }
    }

    /// <summary>
    /// Developer diagnostics for internal faults; never on the terminal.
    /// </summary>
    public static void OutputError(string where, string message)
    {
        Debug.LogError(where + ": " + message);
    }

    /// <summary>
    /// The prefix length of a dotted mask, "255.255.255.0" gives 24; -1 for text that is not a
    /// contiguous IPv4 mask.
    /// </summary>
    public static int SubToSlash(string dottedMask)
    {
        IPAddress mask;
        if (!IPAddress.TryParse(dottedMask, out mask))
        {
            return -1;
        }
        byte[] b = mask.GetAddressBytes();
        uint bits = ((uint)b[0] << 24) | ((uint)b[1] << 16) | ((uint)b[2] << 8) | b[3];
        int slash = 0;
        while ((bits & 0x80000000) != 0)
        {
            slash++;
            bits <<= 1;
        }
        return bits == 0 ? slash : -1;
    }

    /// <summary>
    /// The NX-OS strong-password test: at least eight characters from at least three of lower
    /// case, upper case, digits and special characters, and no character three times in a row.
    /// A weak password is reported on the terminal, since the callers print nothing.
    /// </summary>
    public static bool SecurityCheck(string password)
    {
        string p = password ?? string.Empty;
        int classes = 0;
        foreach (string pattern in new string[] { Rex.Lowercase, Rex.Uppercase, Rex.Number, Rex.Special })
        {
            if (Regex.IsMatch(p, pattern))
            {
                classes++;
            }
        }
        if (p.Length >= 8 && classes >= 3 && !Regex.IsMatch(p, Rex.Consecutive))
        {
            return true;
        }
        Console.print("password is weak\nPassword should contain characters from at least three of the following classes: lower case letters, upper case letters, digits and special characters.\n");
        return false;
    }

    /// <summary>
    /// The mode that "exit" returns to. Every chain ends in ModeInvalid, which History's recall
    /// loops rely on: sub-modes (also the database's own, such as line or vlan) go to global,
    /// global to exec, and exec, user and the dialog modes have nothing above.
    /// </summary>
    public static string getPreviousMode(string mode)
    {
        switch (mode)
        {
            case "global":
                return "exec";
            case "exec":
            case "user":
            case "setup":
            case "login":
            case "more":
            case "erase":
            case "reload":
            case "copy":
            case "configure":
            case "banner":
                return ModeInvalid;
        }
        return "global";
    }
}
