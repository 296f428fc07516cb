using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using ClassExtensions;

//Command line interface history 
[ProtoContract]
public class History
{
    #region Protobuf serializable
    /// <summary>
    /// Each entry is mode, command, sequence number, time of day.
    /// </summary>
    [ProtoMember(1, IsRequired=true, OverwriteList=true)]
    public List<StringArray> list;

    /// <summary>
    /// Sequence counter only grows, including across removals, so numbers stay unique within one
    /// history.
    /// </summary>
    [ProtoMember(4, IsRequired=true)]
    public int historyCount;

    /// <summary>
    /// Index 1 means the live line is being edited; each Up step raises it to point one entry
    /// further back.
    /// </summary>
    [ProtoMember(2, IsRequired=true)]
    public int index = 1;

    [ProtoMember(3, IsRequired=true)]
    public string storedCommand = string.Empty;

    [ProtoMember(5, IsRequired=true)]
    public int maxHistory = 10;

    public History()
    {
        list = new List<StringArray>();
        historyCount = 0;
    }
    #endregion

    /// <summary>
    /// One history per running configuration, keyed by its unique identifier and created on first
    /// use.
    /// </summary>
    private static Dictionary<string, History> histories = null;

    public static History getCurrentHistory()
    {
        if (histories == null)
        {
            histories = new Dictionary<string, History>();
        }
        
        if (histories.ContainsKey(RouterConfig.forcedRunningConfig.UniquIdentifier))
        {
            return histories[RouterConfig.forcedRunningConfig.UniquIdentifier];
        }

        History temp = new History();

        histories.Add(RouterConfig.forcedRunningConfig.UniquIdentifier, temp);

        return temp;
    }

    #region Getters and Setters
    /// <summary>
    /// Returns or set the history.
    /// </summary>
    /// <value>The list.</value>
    public static List<StringArray> List
    {
        set { getCurrentHistory().list = value; }
        get { return getCurrentHistory().list; }
    }

    /// <summary>
    /// Returns or set the history index.
    /// </summary>
    /// <value>The index.</value>
    public static int Index
    {
        set { getCurrentHistory().index = value; }
        get { return getCurrentHistory().index; }
    }

    public static int MaxHistory
    {
        set
        {
            getCurrentHistory().maxHistory = value;
            getCurrentHistory()._ChangeSize();
        }
        get { return getCurrentHistory().maxHistory;}
    }

    #endregion

    #region public functions

    /// <summary>
    /// Adds the specified mode and command to the history. Only used if a valid command is entered.
    /// </summary>
    /// <param name="mode">Mode.</param>
    /// <param name="command">Command.</param>
    public static void Add(string mode, string command)
    {
        getCurrentHistory()._Add(mode, command);
    }

    /// <summary>
    /// Modifies the command line to the next command.
    /// </summary>
    public static void Up()
    {
        getCurrentHistory()._Up();
    }

    /// <summary>
    /// Modifies the command line to the previous command of the history.
    /// </summary>
    public static void Down()
    {
        getCurrentHistory()._Down();
    }

    /// <summary>
    /// Returns the simulated output of the 'Show CliHistory' command.
    /// </summary>
    /// <returns>The full history.</returns>
    public static string ShowCliHistory()
    {
        return getCurrentHistory()._ShowCliHistory();
    }

    /// <summary>
    /// Set the history to empty
    /// </summary>
    public static void Clear()
    {
        getCurrentHistory()._Clear();
    }

    /// <summary>
    /// Reduce commands on all modes to obtain a final History with only max commands for each mode.
    /// </summary>
    public static void ChangeSize()
    {
        getCurrentHistory()._ChangeSize();
    }

    #endregion

    #region temp functions


    /// <summary>
    /// Adds the specified mode and command to the history. Only used if a valid command is entered.
    /// </summary>
    /// <param name="mode">Mode.</param>
    /// <param name="command">Command.</param>
    public void _Add(string mode, string command)
    {
        string date;

        DateTime now = RouterConfig.forcedRunningConfig.Now();

        TimeSpan ts = now.TimeOfDay;

        date = ts.ToString();
        // Drops fractional seconds, if the time of day has any.
        date = date.Split('.')[0];

        if (command != string.Empty && list.Count == 0)
        {
            list.Add(new string[] { mode, command, (historyCount++).ToString(), date });
        }
        else if (command != string.Empty && command != list[list.Count - 1][1])
        {
            list.Add(new string[] { mode, command, (historyCount++).ToString(), date });
        }
        // On IOS each mode keeps at most maxHistory entries; the oldest of that mode is removed,
        // one per add.
        if (SimulatorInfo.CurrentSimulator().isIOS)
        {
            int total = 0;
            int firstNumber = -1;
            foreach (string[] c in list)
            {
                if (c[0] == mode)
                {
                    total++;
                    if (firstNumber == -1)
                    {
                        firstNumber = int.Parse(c[2]);
                    }
                }
            }
            if (total > maxHistory)
            {
                foreach (StringArray c in list)
                {
                    if (c[2] == firstNumber.ToString())
                    {
                        list.Remove(c);
                        break;
                    }
                }
            }
        }

        // Any add resets recall so the next Up starts from the newest entry.
        index = 1;
        storedCommand = string.Empty;

    }

    /// <summary>
    /// Modifies the command line to the next command.
    /// </summary>
    public void _Up()
    {
        List<string> modes = new List<string>();
        string mode = Console.Mode;

        // Collects the current mode and every parent mode, so recall also offers commands from
        // enclosing modes.
        do
        {
            modes.Add(mode);
            mode = Commands.getPreviousMode(mode);
        } while (mode != Commands.ModeInvalid);

        if (index == 1)
        {
            // Saves the unfinished line so Down can restore it when recall returns past the newest
            // entry.
            storedCommand = Console.Command;
        }
        // Index moves only when an older entry of these modes is shown.
        int i = index;
        while (list.Count - i >= 0 && !modes.Contains(list[list.Count - i][0]))
        {
            i++;
        }
        if (list.Count - i >= 0)
        {
            Console.Command = list[list.Count - i][1];
            index = i + 1;
        }
    }


    /// <summary>
    /// Modifies the command line to the previous command of the history.
    /// </summary>
    public void _Down()
    {
        List<string> modes = new List<string>();
        string mode = Console.Mode;

        do
        {
            modes.Add(mode);
            mode = Commands.getPreviousMode(mode);
        } while (mode != Commands.ModeInvalid);

        // Index is one past the last shown entry, so the entry after it sits at Count - index + 2.
        while (index > 2 && !modes.Contains(list[list.Count - index + 2][0]))
        {
            index--;
        }
        if (index == 2)
        {
            Console.Command = storedCommand;
            index--;
        }
        else if (list.Count - index + 1 < list.Count)
        {
            Console.Command = list[list.Count - index + 2][1];
            index--;
        }
    }

    /// <summary>
    /// Returns the simulated output of the 'Show CliHistory' command.
    /// </summary>
    /// <returns>The full history.</returns>
    public string _ShowCliHistory()
    {
        String commandList = string.Empty;

        foreach (string[] val in list)
        {
            if (SimulatorInfo.CurrentSimulator().isNXOS)
            {
                // NXOS lists all modes with numbers padded to the width of the last one, e.g.
                // historyCount 12 gives width 2.
                commandList += val[2].PadLeft((historyCount - 1).ToString().Length) + " " + val[3] + "   " + val[1] + "\n";
            }
            else if (SimulatorInfo.CurrentSimulator().isIOS && val[0] == Console.Mode)
            {
                commandList += "  " + val[1] + "\n";
            }
        }
        return commandList;
    }

    /// <summary>
    /// Set the history to empty
    /// </summary>
    public void _Clear()
    {
        // Goes through the static setter, so it clears the current device's history, not
        // necessarily this instance; historyCount is kept.
        List = new List<StringArray>();
    }

    /// <summary>
    /// Reduce commands on all modes to obtain a final History with only max commands for each mode.
    /// </summary>
    public void _ChangeSize()
    {
        // Counts entries per mode, then trims each mode by removing its earliest entries until it
        // fits maxHistory.
        List<StringArray> counts = new List<StringArray>();
        bool found = false;

        foreach (string[] c in list)
        {
            foreach (string[] d in counts)
            {
                if (d[0] == c[0])
                {
                    d[1] = (int.Parse(d[1]) + 1).ToString();
                    found = true;
                }
            }
            if (!found)
            {
                counts.Add(new string[] { c[0], "1" });
            }
            found = false;
        }

        foreach (string[] c in counts)
        {
            while (int.Parse(c[1]) > this.maxHistory)
            {
                foreach (StringArray d in list)
                {
                    if (d[0] == c[0])
                    {
                        list.Remove(d);
                        c[1] = (int.Parse(c[1]) - 1).ToString();
                        break;
                    }
                }
            }
        }
    }
    #endregion
}
