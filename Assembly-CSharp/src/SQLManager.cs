using System;
using UnityEngine;
using System.Collections.Generic;
using ClassExtensions;
using SimpleSQL;

public class SQLManager : MonoBehaviour
{

    private static SQLManager _sharedSQLManager;


    public SimpleSQLManager dbManager;

    /// <summary>
    /// Found once by GameObject name and then cached. Returns null and reports an error when the
    /// object has no SQLManager component.
    /// </summary>
    public static SQLManager sharedSQLManager()
    {
        if (_sharedSQLManager == null)
        {
            GameObject _SQLManagerGo = GameObject.Find("SQLManager");
            _sharedSQLManager = _SQLManagerGo.GetComponent<SQLManager>();
        }
        if (_sharedSQLManager == null)
        {
            Commands.OutputError("SQLManager", "Unable to locate SQLManager.");
            return null;
        }
        return _sharedSQLManager;
    }

    private void output(string t)
    {
        Console.print(t);
    }

    public string getWorkingDBPath()
    {
        return Application.persistentDataPath + "/" + dbManager.workingName;
    }



    #region Queries

    public List<SimCommandObjectDerived> possibleCommandsForSimCommand(SimCommandObjectDerived parent, bool includeExpressions = true)
    {
        return possibleCommandsForMode(parent.searchMode, parent.currentCommandTrail, includeExpressions, parent.isFeatureParentCommand(false), parent != null && parent.currentCommandInfo() != null ? parent.currentCommandInfo().extra : string.Empty);
    }
    public List<SimCommandObjectDerived> possibleCommandsForMode(string mode, string currentCMDTrail = "", bool includeExpressions = true, bool searchFeature = false, string parentCommandInfoExtra = "")
    {
        string rawCurrentCommandTrail = currentCMDTrail;

        // An empty trail means the search starts at the root. The root id is used for linking and
        // the mode name as the trail prefix.
        if (currentCMDTrail == string.Empty)
        {
            currentCMDTrail = SQL.COMMAND_START_ID;
            rawCurrentCommandTrail = mode;
        }

        List<SimCommandObjectDerived> _results;
        if (searchFeature)
        {
            // Parameter order follows the placeholders: parent extra, enabled features, trail
            // prefix with "_" appended, mode pattern, then linked-trail pattern.
            _results = new List<SimCommandObjectDerived>(dbManager.Query<SimCommandObjectDerived>(SQL.sql_cmd_modes_feature, parentCommandInfoExtra, RouterConfig.runningConfig.getEnabledFeatureString(), rawCurrentCommandTrail + "_", "%" + mode + "%", "%," + currentCMDTrail + ",%"));
        }
        else
        {
            _results = new List<SimCommandObjectDerived>(dbManager.Query<SimCommandObjectDerived>(SQL.sql_cmd_modes_concat, parentCommandInfoExtra, RouterConfig.runningConfig.getEnabledFeatureString(), rawCurrentCommandTrail + "_", "%" + mode + "%", "%," + currentCMDTrail + ",%"));
        }
        // cleanResults returns null on an empty list, so callers must handle null.
        _results = cleanResults(_results);


        if (_results != null)
        {
            if (!includeExpressions)
            {
                //remove the expressions.
                _results = _results.FindAll(obj => !obj.isExpression);
            }

            foreach (SimCommandObjectDerived simObj in _results)
            {
                simObj.searchCommand = string.Empty;
                simObj.searchMode = mode;
                simObj.searchCommandTrail = currentCMDTrail;
                simObj.setCommandTrail(currentCMDTrail);
            }
        }

        return _results;
    }


    //This is used by the RouterInput class to intensivly search the database for possible commands.
    public SimCommandObjectDerived processFullCommand(string mode, string fullCommand)
    {
        return processFullCommand(mode, fullCommand, true, true);
    }
    public SimCommandObjectDerived processFullCommand(string mode, string fullCommand, bool tryTrailing)
    {
        return processFullCommand(mode, fullCommand, tryTrailing, true);
    }
    public SimCommandObjectDerived processFullCommand(string mode, string fullCommand, bool tryTrailing, bool beprecise)
    {
        ResponseInterpreter.lastInputCommand = fullCommand;

        if (fullCommand == string.Empty)
        {
            return null;
        }

        string[] commandArray = fullCommand.Split(' ');
        int position = -1;  //used to parse command pieces with previous command objects.
        SimCommandObjectDerived simObj = null;

        //loop through and 
        string validPortionString = string.Empty;
        string acCommandString = string.Empty;
        int _i = 0;
        foreach (string command in commandArray)
        {
            _i++;
            if (command != string.Empty)
            {
                SimCommandObjectDerived simObjB = simObj;
                string nxtCmdTrl = simObj == null ? SQL.COMMAND_START_ID : simObj.currentCommandTrail;

                //See if this is a valid command given the previous command objects.
                simObj = processSingleCommand(mode, command, simObjB, false);

                //deal with: y1730 - "show ip ospf e" should not show "show ip ospf environment tunnel"
                //every other parent command that did not allow this behavior now does, due to the change below. 012314
                //  with the "== 0" added to (simObj == null || simObj.totalMatches == 0 -- this will check other commands that have a expression child,
                // but are not matched. (with numbers..)
                if (simObj == null || simObj.totalMatches == 0)
                {
                    //cehck to see if previous parent supports no-space syntax.
                    if (simObjB != null && simObjB.extraDataIsTrue("ChildExpSupportsNoSpaces") && tryTrailing)
                    {

                        // For input like "fa0" or "1-3" when the parent allows children without
                        // spaces, the trailing number is split off and the whole line is parsed
                        // again with the space put back.
                        if (SimHelper.checkRegex(command, Rex.validTrailingNumber) || SimHelper.checkRegex(command, Rex.trailingNumberDash) || SimHelper.checkRegex(command, Rex.trailingDashNumber))
                        {
                            try
                            {
                                string _tn = SimHelper.resultForRegex(command, Rex.trailingNumber);
                                string _cInt = command.Substring(0, command.LastIndexOf(_tn));
                                // For example "1-3" becomes "1 - 3", so the dash ends up as its
                                // own token.
                                string _iNum = _tn.Replace("-", " - ");

                                string newCmd = _cInt.TrimEnd() + " " + _iNum;
                                newCmd = newCmd.Trim();
                                if (command == newCmd)
                                {
                                    // No need to keep trying, set the simObj
                                    simObj = processSingleCommand(mode, command, simObjB, true);
                                }
                                else
                                {
                                    string oFC_wo_T = fullCommand.Replace(command, newCmd);

                                    // Spaces out a bare leading dash so " -5" becomes " - 5".
                                    if (oFC_wo_T.Contains(" -") && !oFC_wo_T.Contains(" - ")) oFC_wo_T = oFC_wo_T.Replace(" -", " - ");
                                    // tryTrailing false prevents endless recursion on the rebuilt
                                    // line.
                                    SimCommandObjectDerived simObjA = processFullCommand(mode, oFC_wo_T, false);

                                    if (simObjA.totalMatches == 0)
                                    {
                                        //Reset the simObj and continue below.
                                        simObj = processSingleCommand(mode, command, simObjB, true);
                                    }
                                    else
                                    {
                                        return simObjA;
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                simObj = processSingleCommand(mode, command, simObjB, true);
                            }
                        }
                        else
                        {
                            simObj = processSingleCommand(mode, command, simObjB, true);
                        }
                    }
                    else
                    {
                        simObj = processSingleCommand(mode, command, simObjB, true);
                    }
                }

                // Every piece except the last is narrowed to its precise command. The last piece
                // is narrowed only when beprecise is set, so partial last words stay ambiguous.
                if (simObj != null && (beprecise || _i < commandArray.Length))
                {
                    //better get some clever stuff here. Like >= 20 for clock %20 hh:min
                    simObj = simObj.getPreciseCommand();
                }
                // A miss becomes a placeholder with zero matches, so the fields below and the
                // callers never see null.
                if (simObj == null)
                {
                    simObj = new SimCommandObjectDerived();
                    simObj.totalMatches = 0;
                }
                //return at the command that triggered something.
                simObj.original_full_command = fullCommand;

                //this will build the valid portion of command if it was exact.
                if (simObj.totalMatches == 1 && simObj.hasValidExpression())
                {
                    validPortionString += command + " ";
                }
                simObj.validPortionOfCommand = validPortionString;


                //build the auto-completed command (skip expression-command names 
                //so they do not get added to the command)
                if (simObj.isExpression)
                {
                    acCommandString += command + " ";
                }
                else
                {
                    acCommandString += simObj.command + " ";
                }
                simObj.autoCompletedCommand = acCommandString;



                //if we did a multi-search and get an ambiguity, return immediatly so the parser can determine which command was ambiguous.
                // Or we have an expression and it matched
                // Or we have an unmatched expression
                if (simObj.isAmbiguous() || !simObj.hasValidExpression() || (simObj.isExpression && simObj.expressionConsumesRemainder()))
                {
                    ResponseInterpreter.lastInputCommand = fullCommand;
                    return simObj;
                }
            }
        }
        ResponseInterpreter.lastInputCommand = fullCommand;
        return simObj;
    }

    /// <summary>
    /// Find Simulator Commands for a single piece of a command bassed on a mode && previous command
    /// </summary>
    /// <param name="mode">Configuration mode the command is valid for</param>
    /// <param name="command">A SIMPLE command with zero spaces - Probably only one term.</param>
    /// <param name="parent">The previous command in the chain, used to verify a trailling trail</param> 
    /// <returns>The single matched results, null if no results. Handles count appropiatly).</returns>
    private SimCommandObjectDerived processSingleCommand(string mode, string command, SimCommandObjectDerived parent, bool couldBeExpression = true, bool exactCommand = false)
    {
        string nxtCmdTrl = parent == null ? SQL.COMMAND_START_ID : parent.currentCommandTrail;
        return processSingleCommand(mode, command, nxtCmdTrl, couldBeExpression, exactCommand, false, parent != null && parent.currentCommandInfo() != null ? parent.currentCommandInfo().extra : string.Empty);
    }
    private SimCommandObjectDerived processSingleCommand(string mode, string command, string currentCMDTrail = "", bool couldBeExpression = true, bool exactCommand = false, bool findAny = false, string parentComandInfoExtra = "")
    {
        string rawCurrentCommandTrail = currentCMDTrail;

        // "-1" marks the root. The trail prefix then becomes the mode name.
        if (currentCMDTrail == SQL.COMMAND_START_ID)
        {
            rawCurrentCommandTrail = mode;
        }
        List<SimCommandObjectDerived> _results;
        if (findAny)
        {
            _results = new List<SimCommandObjectDerived>(dbManager.Query<SimCommandObjectDerived>(SQL.sql_cmd_pr_any_kind, command, "%," + SQL.COMMAND_START_ID + ",%", currentCMDTrail == SQL.COMMAND_START_ID));
        }
        else
        {
            // Unless exactCommand is set, a "%" is appended so a prefix such as "sh" matches
            // "show".
            _results = new List<SimCommandObjectDerived>(dbManager.Query<SimCommandObjectDerived>(couldBeExpression ? SQL.sql_cmd_pr_wExpr : SQL.sql_cmd_pr, parentComandInfoExtra, RouterConfig.runningConfig.getEnabledFeatureString(), rawCurrentCommandTrail + "_", "%" + mode + "%", command + (exactCommand ? string.Empty : "%"), "%," + currentCMDTrail + ",%"));
        }


        SimCommandObjectDerived _result = null;
        if (_results != null && _results.Count > 0)
        {
            _result = _results[0];

            //Set the search variables appropriatly
            _result.searchCommand = command;
            _result.searchMode = mode;
            _result.searchCommandTrail = currentCMDTrail;
            _result.setCommandTrail(currentCMDTrail);
        }

        return _result;
    }


    public List<SimCommandObjectDerived> cleanResults(List<SimCommandObjectDerived> results)
    {
        int i = 0;
        // Removes rows with empty command text in place. The index is advanced only when nothing
        // is removed.
        while (i < results.Count)
        {
            SimCommandObjectDerived x = results[i];
            if (!string.IsNullOrEmpty(x.command))
            {
                ++i;
                continue;
            }
            results.RemoveAt(i);
        }

        // Returns null instead of an empty list.
        return results != null && results.Count > 0 ? results : null;
    }

    //Give a single piece of a command, find the ambiguities
    public List<SimCommandObjectDerived> getCommandAmbiguities(string mode, string command, string currentCMDTrail = "", bool couldBeExpression = true, bool exactCommand = false, string parentObjectInfoExtra = "")
    {
        string rawCurrentCommandTrail = currentCMDTrail;

        if (currentCMDTrail == SQL.COMMAND_START_ID)
        {
            rawCurrentCommandTrail = mode;
        }

        List<SimCommandObjectDerived> _results;
        if (couldBeExpression)
        {
            _results = new List<SimCommandObjectDerived>(dbManager.Query<SimCommandObjectDerived>(SQL.sql_cmd_pr_AMB, parentObjectInfoExtra, RouterConfig.runningConfig.getEnabledFeatureString(), rawCurrentCommandTrail + "_", "%" + mode + "%", command + (exactCommand ? string.Empty : "%"), "%," + currentCMDTrail + ",%"));
        }
        else
        {
            _results = new List<SimCommandObjectDerived>(dbManager.Query<SimCommandObjectDerived>(SQL.sql_cmd_AMB, parentObjectInfoExtra, RouterConfig.runningConfig.getEnabledFeatureString(), rawCurrentCommandTrail + "_", "%" + mode + "%", command + (exactCommand ? string.Empty : "%"), "%," + currentCMDTrail + ",%"));
        }
        _results = cleanResults(_results);
        if (_results != null)
        {
            foreach (SimCommandObjectDerived simObj in _results)
            {
                //per instruction for autocomplete to not show total matches. Till the workflow is worked out
                simObj.totalMatches = 1;
                //Set the search variables appropriatly
                simObj.searchCommand = command;
                simObj.searchMode = mode;
                simObj.searchCommandTrail = currentCMDTrail;
                simObj.setCommandTrail(currentCMDTrail);
            }

        }

        return _results;
    }

    //provided a commandoTrail, get the Command info for that trail and device type
    public SimCommandInfoObject getAssocaitedCommandInfo(string commandTrail)
    {
        List<SimCommandInfoObject> results;

        // Only the IOS query also filters by device type.
        if (SimulatorInfo.CurrentSimulator().isNXOS)
        {
            results = dbManager.Query<SimCommandInfoObject>(SQL.sql_cmd_function_NX, commandTrail, RouterConfig.runningConfig.getCommandInforExtraRequiredString());
        }
        else
        {
            results = dbManager.Query<SimCommandInfoObject>(SQL.sql_cmd_function_IOS, commandTrail, RouterConfig.runningConfig.getCommandInforExtraRequiredString(), Console.getDeviceType());
        }


        SimCommandInfoObject _result = null;
        if (results != null && results.Count > 0)
        {
            _result = results[0];
        }


        return _result;
    }

    public List<SimCommandInfoObject> getAllCommandInfoObjects()
    {
        List<SimCommandInfoObject> _results = dbManager.Query<SimCommandInfoObject>(SQL.sql_cmd_function_ALL);

        return _results;
    }


    public SimCommandObjectDerived getSimCommandObjectByid(int id)
    {
        List<SimCommandObjectDerived> results = new List<SimCommandObjectDerived>(dbManager.Query<SimCommandObjectDerived>(SQL.sql_cmd_obj_by_id, id));

        results = cleanResults(results);

        if (results != null && results.Count > 0)
        {
            return results[0];
        }
        return null;
    }

    public static List<SimCommandObjectDerived> getValidAliasCommands(List<StringArray> aliases, string consoleMode, string consoleCommand)
    {
        List<SimCommandObjectDerived> simArray = new List<SimCommandObjectDerived>();
        // Returns null for no aliases and an empty list when no alias matches the prefix.
        if (aliases == null || aliases.Count == 0) return null;
        foreach (string[] splitAlias in aliases)
        {
            string aliasName = splitAlias[0];

            if (splitAlias[0].ToString().StartsWith(consoleCommand))
            {
                SimCommandObjectDerived newSimObj = new SimCommandObjectDerived();
                newSimObj.command = aliasName;
                newSimObj.descriptionOverride = "aliased to '" + splitAlias[1] + "'";
                simArray.Add(newSimObj);
            }
        }
        return simArray;
    }

    public List<SimCommandObjectDerived> getAllRouterFeatures()
    {
        return new List<SimCommandObjectDerived>(dbManager.Query<SimCommandObjectDerived>(SQL.sql_cmd_features));
    }

    public int getFeatureCount()
    {
        bool suc;
        int result = dbManager.QueryFirstRecord<int>(out suc, SQL.sql_cmd_featureCount);
        return suc ? result : 0;
    }

    public SimulatorInfo getSimulatorInfo()
    {
        bool suc;
        SimulatorInfo result = dbManager.QueryFirstRecord<SimulatorInfo>(out suc, SQL.sql_cmd_simulator);
        return suc ? result : null;
    }



    #endregion



    #region Adding to the db

    private SimCommandObjectDerived addSingleCommandPiece(string mode, string command, string currentCMDTrail = "")
    {
        if (currentCMDTrail == string.Empty)
        {
            currentCMDTrail = SQL.COMMAND_START_ID;
        }

        //See if this is a valid command given the previous command objects.
        // One row a word where the table can: a word may have a first-word row (its modes, linked
        // at the root) and a row for later positions (ALL modes). The row of this position's kind
        // is reused, since linking the other would make the word a first word in every mode, or
        // give a first word a new mode; a word without a row of that kind gets one.
        SimCommandObjectDerived sim_Command = processSingleCommand(string.Empty, command, currentCMDTrail, false, true, true, string.Empty);

        if (sim_Command != null && sim_Command.command != null)
        {
            sim_Command.searchMode = mode;
            sim_Command.setCommandTrail(currentCMDTrail);

            if (sim_Command.valid_modes.Contains(mode) && sim_Command.linkedCommandTrails.Contains("," + currentCMDTrail + ","))
            {
                //already added, just use the sim_Command
                return sim_Command;
            }
            else
            {
                if (sim_Command.valid_modes.Contains(mode))
                {
                    // Adds a comma if the trail list does not end with one, so the new entry stays
                    // comma-delimited.
                    if (sim_Command.linkedCommandTrails.LastIndexOf(',') != sim_Command.linkedCommandTrails.Length - 1)
                    {
                        sim_Command.linkedCommandTrails += ",";
                    }
                    sim_Command.linkedCommandTrails += currentCMDTrail + (",");
                }
                else
                {
                    //otherwise
                    if (sim_Command.linkedCommandTrails.Contains("," + currentCMDTrail + ","))
                    {
                        sim_Command.valid_modes += "," + mode;
                    }
                    else
                    {
                        sim_Command.valid_modes += "," + mode;
                        if (sim_Command.linkedCommandTrails.LastIndexOf(',') != sim_Command.linkedCommandTrails.Length - 1)
                        {
                            sim_Command.linkedCommandTrails += ",";
                        }
                        sim_Command.linkedCommandTrails += currentCMDTrail + (",");
                    }
                }
                int SQLstatus = dbManager.UpdateTable(sim_Command, typeof(SimCommandObject));
                return sim_Command;
            }
        }
        else
        {
            int SQLstatus = dbManager.Execute(SQL.sql_cmd_insert, mode, command, "," + currentCMDTrail + ",");

            //requery so we can set the searchCommandTrail correctly.
            sim_Command = processSingleCommand(mode, command, currentCMDTrail, false, true);
            return sim_Command;
        }
    }


    public bool addFullCommand(string mode, string fullCommand)
    {
        if (fullCommand == string.Empty) return false;

        string[] commandArray = fullCommand.Split(' ');
        int position = -1;  //positio is not really used, except to prevent a null MemberInfo.
        SimCommandObjectDerived simObj = null;

        //loop through and add                                                                                           
        string validPortionString = string.Empty;
        string acCommandString = string.Empty;
        foreach (string command in commandArray)
        {
            if (command != string.Empty)
            {
                // Each word is linked under the trail of the previous word, so the whole path is
                // learned in order.
                simObj = addSingleCommandPiece(mode, command, simObj == null ? SQL.COMMAND_START_ID : simObj.currentCommandTrail);
                if (simObj == null || simObj.command == null)
                {
                    return false;
                }
                simObj.original_full_command = fullCommand;

                if (simObj.totalMatches == 1)
                {
                    validPortionString += command + " ";
                }
                simObj.validPortionOfCommand = validPortionString;


                //build the auto-completed command (skip expression-command names 
                //so they do not get added to the command)
                if (simObj.isExpression)
                {
                    acCommandString += command + " ";
                }
                else
                {
                    acCommandString += simObj.command + " ";
                }
                simObj.autoCompletedCommand = acCommandString;
            }
        }
        return true;
    }

    public SimCommandObjectDerived[] getAllCommandObjects(string mode, string fullCommand)
    {
        if (fullCommand == string.Empty) return null;

        string[] commandArray = fullCommand.Split(' ');
        SimCommandObjectDerived[] returnArray = new SimCommandObjectDerived[commandArray.Length];
        int q = 0;
        int position = -1;  //positio is not really used, except to prevent a null MemberInfo.

        //loop through and add                                                                                           
        string validPortionString = string.Empty;
        string acCommandString = string.Empty;
        foreach (string command in commandArray)
        {
            // The previous slot stays null for an empty token, so a word after a double space is
            // looked up from the root.
            SimCommandObjectDerived aPresentObj = q > 0 ? returnArray[q - 1] : null;
            if (command != string.Empty)
            {
                aPresentObj = processSingleCommand(mode, command, aPresentObj, false, true);

                if (aPresentObj == null || aPresentObj.command == null) { Debug.Log("invalid portion of command: " + command); return null; }
                aPresentObj.original_full_command = fullCommand;

                if (aPresentObj.totalMatches == 1)
                {
                    validPortionString += command + " ";
                }
                aPresentObj.validPortionOfCommand = validPortionString;


                //build the auto-completed command (skip expression-command names 
                //so they do not get added to the command)
                if (aPresentObj.isExpression)
                {
                    acCommandString += command + " ";
                }
                else
                {
                    acCommandString += aPresentObj.command + " ";
                }
                aPresentObj.autoCompletedCommand = acCommandString;


                returnArray[q] = aPresentObj;
            }
            q++;

        }
        return returnArray;
    }

    public int UpdateTable(System.Object newObject)
    {
        return dbManager.UpdateTable(newObject);
    }

    public int Insert(System.Object newObject)
    {
        return dbManager.Insert(newObject);
    }
    #endregion
}
