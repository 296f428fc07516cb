/*
 * Extends a command record with the transient state of parsing one typed command: the match count,
 * the search inputs, and an underscore-joined trail of the command ids navigated so far. Most of
 * these fields are protobuf members that also carry SimpleSQL.Ignore. currentCommandInfo fetches
 * the info record for the trail from SQLManager and caches it; description, function and
 * error-message checks read from that record. Per-command settings come from the pipe-separated
 * extra field, which is parsed once into a cached dictionary. Expression commands such as
 * <A.B.C.D> or <1-10> check the typed value recursively in isValidValueforExpression, and
 * getPreciseCommand relies on that to choose one candidate among ambiguous matches.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class SimCommandObjectDerived : SimCommandObject
{
    /// <summary>
    /// STATE_* values back _currentEnabled, where STATE_UNKOWN means the default has not been read
    /// yet. INSTANCE_STATE_* values are stored per instance in _Instance_States.
    /// </summary>
    public const int STATE_UNKOWN = 1;
    public const int STATE_ENABLED = 2;
    public const int STATE_DISABLED = 3;
    public const int INSTANCE_STATE_NOT_RUNNING = 0;
    public const int INSTANCE_STATE_RUNNING = 1;

    public SimCommandObjectDerived()
    {
        quantity = 0;
    }

    /// <summary>
    /// Number of rows the search matched: 0 means no such command, 1 means unique, and more than 1
    /// means ambiguous.
    /// </summary>
    [ProtoMember(1, IsRequired = true)]
    public int totalMatches { get; set; }

    // non persistant (but needed for command ambiguity listing)
    [ProtoMember(2, IsRequired = true)]
    [SimpleSQL.Ignore]
    public string searchMode { get; set; }

    // non persistant (but needed for command ambiguity listing)
    [ProtoMember(3, IsRequired = true)]
    [SimpleSQL.Ignore]
    public string searchCommand { get; set; }

    // non persistant (but needed for command ambiguity listing)
    [ProtoMember(4, IsRequired = true)]
    [SimpleSQL.Ignore]
    public string searchCommandTrail { get; set; }

    [ProtoMember(5, IsRequired = true)]
    [SimpleSQL.Ignore]
    // useful for identifying which mode command (trail) combination was executed. this command trail is chaged as a command
    // (or valid sequence of commands) is navigated
    public string currentCommandTrail { get; set; }

    /// <summary>
    /// The whole line as typed. commandPartAtIndex splits it on single spaces, and
    /// currentCommandInfo copies it onto the info record.
    /// </summary>
    [ProtoMember(6, IsRequired = true)]
    [SimpleSQL.Ignore]
    public string original_full_command { get; set; }

    [ProtoMember(7, IsRequired = true)]
    [SimpleSQL.Ignore]
    public string validPortionOfCommand { get; set; }

    [ProtoMember(8, IsRequired = true)]
    [SimpleSQL.Ignore]
    public string autoCompletedCommand { get; set; }

    // useful for feature commands, where the description is a name based on instanceId
    [ProtoMember(9, IsRequired = true)]
    [SimpleSQL.Ignore]
    public string descriptionOverride { get; set; }

    public bool doesCommandExist()
    {
        return (totalMatches >= 1);
    }

    public bool isAmbiguous()
    {
        // isExpressionAmbiguous always returns false, so in practice only totalMatches > 1 counts.
        return (totalMatches > 1 || (isExpression && isExpressionAmbiguous()));
    }

    public bool isValidCommand()
    {
        // Requires exactly one match, an info record with a non-empty function name and, for
        // expressions, a typed value that fits the pattern.
        return (!string.IsNullOrEmpty(command) &&
                totalMatches == 1 &&
                hasVaildFunction() &&
                hasValidExpression());
    }

    public int commandID()
    {
        return id;
    }

    public string commandPartLast()
    {
        // Splitting on single spaces keeps empty parts, so "show  ip" gives three parts ("show",
        // "", "ip"), and the last one, "ip", is returned. original_full_command must not be null.
        return commandPartAtIndex(original_full_command.Trim().Split(' ').Length - 1);
    }

    public string commandPartAtIndex(int i)
    {
        string[] ary = original_full_command.Trim().Split(' ');
        // An index past the end returns null; a negative index passes this check and throws.
        if (i < ary.Length)
            return ary[i];
        return null;
    }

    [ProtoMember(10, IsRequired = true)]
    [SimpleSQL.Ignore]
    public int previousCommandID { get; set; }

    [SimpleSQL.Ignore]
    public int quantity
    {
        get
        {
            // Re-read from extra on every call. Convert.ToInt32 of null is 0, so a missing entry
            // means zero instances, and a non-numeric entry throws. The setter discards all
            // assignments.
            return Convert.ToInt32(getExtraData("quantity"));
        }
        set
        {
        }
    }

    [SimpleSQL.Ignore]
    public string name
    {
        get
        {
            string n = getExtraData("alias");

            // Falls back to the command text when extra has no alias.
            return n == null ? command : n;
        }
    }

    [SimpleSQL.Ignore]
    public string fullname
    {
        get
        {
            string n = getExtraData("fullname");

            return n == null ? command : n;
        }
    }

    [ProtoMember(11, IsRequired = true)]
    [SimpleSQL.Ignore]
    public bool isEnabled
    {
        get
        {
            // On first read, defaultState decides the state, and only the exact text "enabled"
            // counts as on. After that first read, or after any set, the stored state wins.
            string initialState = getExtraData("defaultState");
            if (_currentEnabled == STATE_UNKOWN)
                _currentEnabled = ((initialState == "enabled") ? STATE_ENABLED : STATE_DISABLED);
            return (_currentEnabled == STATE_ENABLED);
        }
        set
        {
            _currentEnabled = (value ? STATE_ENABLED : STATE_DISABLED);
        }
    }

    [SimpleSQL.Ignore]
    private int _currentEnabled = STATE_UNKOWN;

    public string getNameForConfig()
    {
        string n = getExtraData("alias");

        return n == null ? command : n;
    }

    /// <summary>
    /// Filled on the first non-null lookup. A null result is not cached, so later calls retry, and
    /// a cached record is kept even if currentCommandTrail changes later.
    /// </summary>
    [SimpleSQL.Ignore]
    private SimCommandInfoObject _commandInfoObject = null;

    public virtual SimCommandInfoObject currentCommandInfo()
    {
        if (_commandInfoObject == null)
        {
            if (SQLManager.sharedSQLManager() == null)
                return null;
            _commandInfoObject =
                SQLManager.sharedSQLManager().
                    getAssocaitedCommandInfo(
                    getCommandTrailForInfo());
        }
        // Refreshed on every call, so the shared info record carries this object's current typed
        // line.
        if (_commandInfoObject != null)
            _commandInfoObject.original_full_command = original_full_command;

        return _commandInfoObject;
    }

    public virtual bool hasVaildFunction()
    {
        SimCommandInfoObject info = currentCommandInfo();
        return (info != null && info.function_name != null && info.function_name != string.Empty);
    }

    public bool isFeatureParentCommand(bool checkPrevious = false)
    {
        // With checkPrevious, this strips every "_id" from the trail and tests whether the label
        // before it is 34. For example, "enable_34_7" with id 7 becomes "enable_34", which yields
        // "34" and returns true. Without checkPrevious, only this object's own id is compared with
        // 34.
        string lastLabel = currentCommandTrail.Replace("_" + id, string.Empty);
        int li = lastLabel.LastIndexOf('_');
        // li > 0 means an earlier segment exists. With no underscore, the whole remaining string
        // is compared.
        if (li > 0)
            lastLabel = lastLabel.Substring(li + 1);
        return ((checkPrevious && (lastLabel != null && lastLabel == "34")) ||
                (!checkPrevious && id == 34));
    }

    public string getCommandTrailForInfo()
    {
        if (currentCommandTrail == null)
            return null;

        string trail = currentCommandTrail;
        // Features under parent 34 swap their own id for "_feature" so that they all share one
        // info record; for example, "conf_34_7" becomes "conf_34_feature".
        if (isFeatureObject() && isFeatureParentCommand(true))
            trail = trail.Replace("_" + id, "_feature");

        return trail;
    }

    /// <summary>
    /// Outputfilter commands restart the trail as "Outputfilter_id". An empty or start trail begins
    /// from searchMode; otherwise the id is appended. For example, mode "exec" with id 12 gives
    /// "exec_12", and a child with id 5 then gives "exec_12_5".
    /// </summary>
    public void setCommandTrail(string cmdTrail = "")
    {
        string idAsString = id.ToString();

        if (linkedCommandTrails == ",Outputfilter,")
            cmdTrail = "Outputfilter_" + idAsString;
        else if (cmdTrail == string.Empty || cmdTrail == SQL.COMMAND_START_ID)
            cmdTrail = searchMode + "_" + idAsString;
        else
            cmdTrail += "_" + idAsString;
        currentCommandTrail = cmdTrail;
    }

    public virtual bool isFeatureObject()
    {
        return isFeature;
    }

    public virtual string getCommandDescription()
    {
        // A non-empty override always wins over the info record.
        if (!string.IsNullOrEmpty(descriptionOverride))
            return descriptionOverride;

        SimCommandInfoObject info = currentCommandInfo();
        if (info == null)
            return null;

        string format = info.description;
        // Every "$name" is replaced with name, so "Configure $name" with alias eth0 becomes
        // "Configure eth0".
        if (format != null && format.Contains("$"))
            format = format.Replace("$name", name);
        return format;
    }

    public List<SimCommandObjectDerived> getAmbiguities()
    {
        // Re-runs the search from the saved searchMode, searchCommand and searchCommandTrail,
        // which must be set by the original search.
        return SQLManager.sharedSQLManager().getCommandAmbiguities(
            searchMode,
            searchCommand,
            searchCommandTrail);
    }

    public List<SimCommandObjectDerived> getNextCommands(bool includeExpressions = true)
    {
        return SQLManager.sharedSQLManager().possibleCommandsForSimCommand(this, includeExpressions);
    }

    [SimpleSQL.Ignore]
    private Dictionary<string, string> _extraDictionary = null;

    /// <summary>
    /// Parses extra such as "alias:foo|quantity:2" once into the cache. Each pair splits on its
    /// first colon only, so "time:10:30" maps time to "10:30". Parts without a colon are skipped, a
    /// repeated key makes Dictionary.Add throw, and later changes to extra are not seen.
    /// </summary>
    public string getExtraData(string key)
    {
        if (extra == null || extra == string.Empty)
            return null;

        if (_extraDictionary == null)
        {
            _extraDictionary = new Dictionary<string, string>();

            string[] pairStrings = extra.Split('|');
            foreach (string pairString in pairStrings)
            {
                string[] kv = pairString.Split(new char[] { ':' }, 2);
                if (kv.Length == 2)
                    _extraDictionary.Add(kv[0], kv[1]);
            }
        }

        if (_extraDictionary.ContainsKey(key))
            return _extraDictionary[key];
        return null;
    }

    public bool extraDataIsTrue(string key)
    {
        string val = getExtraData(key);

        // Only the exact, case-sensitive text "true" counts.
        return val != null && string.CompareOrdinal(val, "true") == 0;
    }

    public string getErrorMessage()
    {
        if (currentCommandInfo() == null)
            return null;

        // The info record's ErrorMessage takes priority over this object's own. With no info
        // record, null is returned even if this object's extra has a message.
        string erm = currentCommandInfo().getExtraData("ErrorMessage");
        if (string.IsNullOrEmpty(erm))
            erm = getExtraData("ErrorMessage");

        if (!string.IsNullOrEmpty(erm))
            return erm;

        return null;
    }

    public override string ToString()
    {
        // Features render one fixed-width row per instance: fullname padded to 22, a 1-based
        // instance number padded to 10, then the state; quantity 0 gives an empty string.
        if (isFeatureObject())
        {
            string retString = string.Empty;
            for (int i = 0; i < quantity; i++)
            {
                retString += (fullname.PadRight(22, ' ') +
                              (i + 1).ToString().PadRight(10, ' ') +
                              (isEnabled ? ("enabled" + (getState(i) == INSTANCE_STATE_NOT_RUNNING ? " (not-running)" : string.Empty)) : "disabled")) + "\n";
            }
            return retString;
        }

        return ("<CommandObject - (" + command + "): " +
               "id: " + id + "," +
               "valid_modes: " + valid_modes + ", " +
               "linkedCommandTrails: " + linkedCommandTrails + ", " +
               "totalMatches: " + totalMatches + ">");
    }

    public string ConfigCommand(string showEnabledOnly = "false")
    {
        // Any value whose first letter is 't' in any case, such as "True", means enabled features
        // only.
        bool eo = showEnabledOnly.ToLower().IndexOf('t') == 0;

        if (isFeatureObject())
            if (!eo || isEnabled)
                return (isEnabled ? "" : "no ") + "feature " + command + "\n";
        return string.Empty;
    }

    [ProtoMember(12, IsRequired = true)]
    [SimpleSQL.Ignore]
    public int[] _Instance_States;

    public int getState(int instanceId)
    {
        // Ids at or above quantity read as not running; negative ids pass this check and throw.
        if (instanceId < quantity)
        {
            if (_Instance_States == null)
                _Instance_States = new int[quantity];
            return _Instance_States[instanceId];
        }
        else
            return INSTANCE_STATE_NOT_RUNNING;
    }

    public void setState(int instanceId, int state)
    {
        // Writes to ids at or above quantity are dropped without effect.
        if (instanceId < quantity)
        {
            if (_Instance_States == null)
                _Instance_States = new int[quantity];

            _Instance_States[instanceId] = state;
        }
    }

    public static List<SimCommandObjectDerived> getAllRouterFeatures()
    {
        return SQLManager.sharedSQLManager().getAllRouterFeatures();
    }

    // FOR EXPRESSIION TYPES
    public bool expressionConsumesRemainder()
    {
        // These expressions take the rest of the input line as their value.
        return (command == "<LINE>" || command == "LINE");
    }

    private bool isValidValueforExpression(string expression, string _value)
    {
        // expression :: is a pattern used to qualify the entered value, such as an expression in a command that has a custom entry into it, e.g. an IP/HOSTNAME or int range.
        //               Expressions should always be surrounded with < and > and have no spaces, e.g <IP> and <0-655536>
        // value :: value is entered side of the qualifying expression that is being tested as a vaild value, e.g. 1.1.1.1 or 100.  Values should qualify as the expression, according to their rules.

        if (string.IsNullOrEmpty(_value))
            return false;

        string[] subExpressions = _value.Split('/');
        int lhsInt = -1, rhsInt = -1;

        if (!int.TryParse(subExpressions[0], out lhsInt))
            lhsInt = -1;
        if (subExpressions.Length >= 2 && !int.TryParse(subExpressions[1], out rhsInt))
            rhsInt = -1;

        if (expression == "<0>")
        {
            // Accepts only exactly 0, with no numeric '/' part.
            return (lhsInt == 0 && rhsInt == -1);
        }

        if (expression == "WORD" || expression == "<WORD>")
        {
            return true;
        }

        if (expression == "LINE" || expression == "<LINE>")
        {
            return true;
        }

        if (expression == "<A.B.C.D/LEN>" || expression == "A.B.C.D/LEN")
        {
            // isValidIP receives the whole value including "/LEN", and the prefix length must be
            // 0..32.
            return (SimHelper.isValidIP(_value) &&
                    rhsInt >= 0 && rhsInt <= 32);
        }

        if (expression == "<A.B.C.D>" || expression == "A.B.C.D")
        {
            // A plain address must not carry a numeric '/' part.
            return (SimHelper.isValidIP(_value) &&
                    rhsInt == -1);
        }

        if (expression == "<HH:MM:SS>" || expression == "<hh:mm:ss>")
        {
            try
            {
                // DateTime.Parse accepts any date or time it can read, not only the HH:MM:SS form.
                DateTime.Parse(_value);
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        if (expression == "<MONTH>")
        {
            // Needs at least three letters of a month prefix, in any case: "dec" passes and "de"
            // fails.
            if (_value.Length < 3)
                return false;
            string[] monthNames = { "January","February","March","April","May","June","July","August","September","October","November","December" };
            foreach (string m in monthNames)
                if (m.StartsWith(_value, System.StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }

        if (expression == "X:X:X:X::X/<0-128>")
        {
            System.Net.IPAddress n;
            if (System.Net.IPAddress.TryParse(_value.Split('/')[0], out n) && _value.Contains(":") && System.Text.RegularExpressions.Regex.IsMatch(_value, Rex.ipv6Slash))
                return true;
            else
                return false;
        }

        // The expression is split on '/' by SimHelper.splitString. With 2 or 3 parts, the value
        // needs the same number of '/' parts, and each pair is checked recursively.
        List<string> subExprs = SimHelper.splitString(expression, '/', '<', '>');
        if (subExprs.Count == 2 || subExprs.Count == 3)
        {
            int idx = 0;
            bool result = true;
            if (subExprs.Count != subExpressions.Length)
                return false;

            foreach (string sEx in subExprs)
            {
                string theValue = subExpressions[idx];

                // if the subExpression contains more "dots", split again
                if (sEx.Contains(".") && theValue.Contains("."))
                {
                    int idxdot = 0;
                    List<string> dotSubExprs = SimHelper.splitString(sEx, '.', '<', '>');
                    string[] dotSubValues = theValue.Split('.');
                    if (dotSubExprs.Count != dotSubValues.Length)
                        return false;

                    foreach (string subsEx in dotSubExprs)
                    {
                        string dotSubValue = dotSubValues[idxdot];
                        result = result && isValidValueforExpression(subsEx, dotSubValue);
                        idxdot++;
                    }
                }
                else
                {
                    result = result && isValidValueforExpression(sEx, theValue);
                }
                idx++;
            }

            return result;
        }

        // vaildate a number range: <2-5>
        if (expression.Contains("/") == false &&
            expression.IndexOf('<') == 0 &&
            expression.Contains("-") &&
            expression.LastIndexOf('>') == expression.Length - 1)
        {
            // Strips the angle brackets and requires a lhs-rhs bound. For example, "<1-10>"
            // accepts "7" but rejects "11" and "7/1". A bound with a minus sign splits into more
            // than two parts and falls through to false.
            string rem = expression.Substring(1, expression.Length - 2);
            string[] ary = rem.Split('-');
            if (ary.Length == 2)
            {
                long lhs = -1, rhs = -1;
                if (long.TryParse(ary[0], out lhs) && long.TryParse(ary[1], out rhs))
                {
                    return (rhsInt == -1 &&
                        lhsInt >= lhs && lhsInt <= rhs);
                }
            }
        }

        // if nothing has happened, it's not kosher man.
        return false;
    }

    public bool hasValidExpression()
    {
        if (isExpression)
        {
            // For expressions, command holds the pattern and searchCommand holds the typed word.
            return isValidValueforExpression(command, searchCommand);
        }
        return true;
    }

    public bool isExpressionAmbiguous()
    {
        return false;
    }

    public bool isInputValidForExpression(string input)
    {
        return true;
    }

    public SimCommandObjectDerived getPreciseCommand()
    {
        SimCommandObjectDerived retObj = this;
        // When ambiguous, candidates without an info record are dropped first. Among the rest, the
        // single candidate that is either a valid expression or an exact text match is chosen.
        // Failing that, the first candidate is used if all are expressions or only one remains;
        // otherwise this object is returned. For example, "sh" matching show and shutdown returns
        // this object.
        if (retObj.isAmbiguous())
        {
            List<SimCommandObjectDerived> choices = retObj.getAmbiguities();
            if (choices == null)
                return retObj;

            choices = choices.FindAll(obj => { return (obj.currentCommandInfo() != null); });

            SimCommandObjectDerived vaildExpression = null;
            SimCommandObjectDerived firstObject = null;
            bool allExpressions = true;

            foreach (SimCommandObjectDerived obj in choices)
            {
                if (firstObject == null)
                    firstObject = obj;
                allExpressions = obj.isExpression && allExpressions;
                if ((obj.isExpression && (obj.hasValidExpression())) ||
                     obj.command == obj.searchCommand)
                {
                    if (vaildExpression != null)
                    {
                        // A second hit means the input is still ambiguous, so the choice is
                        // cleared and the fallback rules apply. The break also stops
                        // allExpressions from seeing later candidates.
                        vaildExpression = null;
                        break;
                    }
                    vaildExpression = obj;
                }
            }

            if (vaildExpression != null)
                retObj = vaildExpression;
            else if (firstObject != null && (allExpressions || choices.Count == 1))
                retObj = firstObject;
        }

        return retObj;
    }
}
