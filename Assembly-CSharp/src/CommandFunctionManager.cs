using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using UnityEngine;
using System.Reflection;
//Implementation Class of the Command Function Manager
//Sets and processes all EmptyCommand Functions provided by
//attached or detached commands in a configuration file.
public class CommandFunctionManager
{
	private static CommandFunctionManager _sharedManager;

	//Shared instance used to invoke command functions by name
	public static CommandFunctionManager SharedManager()
	{
		if (_sharedManager == null)
		{
			_sharedManager = new CommandFunctionManager();
		}
		return _sharedManager;
	}

	//Functions that resolve GET statements in their own parameters
	public static bool willProcessGetLater(string functionName)
	{
		string laterFunctions = ",IfConsoleOut,IfGetElseError,ProcessCommandsAndOutputParameterTwo,";
		int position = laterFunctions.IndexOf("," + functionName + ",");
		return position >= 0;
	}

	//Resolves a GET statement if the input holds one
	public static string handleGETProcessing(string input)
	{
		if (ResponseInterpreter.shouldProcessGETRegex(input))
		{
			return ResponseInterpreter.processGETCommand(input);
		}
		return input;
	}

	//Calls a command function of this class by its name
	public static void invokeMethod(string methodName, object[] parameters)
	{
		Type managerType = Type.GetType("CommandFunctionManager");
		MethodInfo method = managerType.GetMethod(methodName);
		if (method != null)
		{
			method.Invoke(SharedManager(), ResponseInterpreter.changeParametersType(method, parameters));
		}
		else
		{
			Commands.OutputError("CommandFunctionManager.invokeMethod()", "invalid method: " + methodName);
		}
	}

    //A method to set commands whenever no delegate is available
    public void EmptyCommand() { }

    //A delegate function that displays a string of text
    public void ConsoleOut(string response) {
        More.Start(response);
    }
		
	public static void ConsoleOutputFilter(string commandInput)
	{
		// Everything before the last pipe is the inner command, so a pipe inside the inner command
		// stays with it.
		string secondCommand = commandInput.Substring(0,commandInput.LastIndexOf('|')).Trim();
		string filterCommandStartStringWithoutPipe = commandInput.Substring(commandInput.LastIndexOf('|')+1);
		string filterCommandThirdPartyString  = filterCommandStartStringWithoutPipe.Trim();
		// The filter keyword is the first word; a keyword with no pattern after it leaves no
		// arguments, and the output passes through unfiltered.
		string filterCommandStartString = filterCommandThirdPartyString.Split(' ')[0];
		
		string[] extraFilterArguments = filterCommandThirdPartyString.Substring(filterCommandStartString.Length).Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		
		//Now process inner command as normal
		bool componentMode = !Console.bufferOutput;
		Console.bufferOutput = true;
		Console.Command = secondCommand;
		// The inner command runs with bufferOutput forced on, so its text lands in the buffer and
		// not on screen.
		Commands.Execute(string.Empty, null); //Executes any preset command after .Command has been set.
		Console.bufferOutput = !componentMode;
		
		//inner command has been ran, get string
		string componentOutput = Console.getOuputBuffer();
		
		
		//now perform filter on the string
		List<string> extraFilterParameters = new List<string>{ "invalidfilter", "begin", "end", "section", "exclude", "include" };
		// Index 0 is a placeholder, so an unknown keyword (-1) or the placeholder itself fails the
		// check below and the output passes through unfiltered. An abbreviation ("inc") counts as
		// the last keyword it begins.
		int thirdStringFilterIndex = extraFilterParameters.FindLastIndex(p => p.StartsWith(filterCommandStartString));
		 	
		//check for ignore and match
		if ( extraFilterArguments.Length > 0 && thirdStringFilterIndex > 0 && thirdStringFilterIndex < 6 )
		{		
			int startLoop = 0;
			bool exFilterArgIgnoreCase = false;
			bool exFilterArgLiteral = false;
			
			// Scans every argument but the last for flags starting with "i" or "l"; the last
			// argument is always taken as the pattern.
			while( (exFilterArgIgnoreCase == false || exFilterArgLiteral == false) && startLoop < (extraFilterArguments.Length - 1) )
			{
				exFilterArgIgnoreCase = exFilterArgIgnoreCase || ( extraFilterArguments[startLoop].IndexOf("i", StringComparison.CurrentCultureIgnoreCase) == 0);
				exFilterArgLiteral = exFilterArgLiteral || ( extraFilterArguments[startLoop].IndexOf("l", StringComparison.CurrentCultureIgnoreCase) == 0);
				startLoop++;
			}
			
			componentOutput = SimHelper.pipeFilterBeginOrEnd( thirdStringFilterIndex , componentOutput , extraFilterArguments[ extraFilterArguments.Length - 1] , exFilterArgIgnoreCase );
		}
		
		More.Start(componentOutput);
		
	}
	//delegate if function
	//takes statment and if true selects string1, & if false string2
	//then outputs it.
	public void IfConsoleOut(String ifCommand, string thenR, string elseR){
		// An ifCommand that fails to parse as a boolean counts as false and selects the else
		// branch.
		bool outputVal = false;
		ifCommand = handleGETProcessing(ifCommand);
		if ( bool.TryParse(ifCommand, out outputVal) == true && outputVal == true ) {
			More.Start(handleGETProcessing(thenR));
		} else {
			More.Start(handleGETProcessing(elseR));
		}
	}
	//delegate if function
	public void IfProccessElseError(String ifCommand, string thenCOMMANDS, string elseError){
		bool outputVal = false;
		ifCommand = handleGETProcessing(ifCommand);
		if ( bool.TryParse(ifCommand, out outputVal) == true && outputVal == true ) {
				// SET runs before RUN, so a RUN in the same string sees values the SET has just
				// written.
				if ( ResponseInterpreter.shouldProcessSETRegex(thenCOMMANDS) )
				{
					ResponseInterpreter.processSETCommand( thenCOMMANDS );
				}
				if ( ResponseInterpreter.shouldProcessRUNRegex(thenCOMMANDS) )
				{
					ResponseInterpreter.processRUNCommand( thenCOMMANDS );
				}
		} else {
			Console.errorOut(handleGETProcessing(elseError));
		}
	}
	//delegate if function
	//takes statment and if true selects string1, & if false string2
	//then outputs it.
	public void IfGetElseError(String ifCommand, string thenGET, string elseError){
		bool outputVal = false;
		ifCommand = handleGETProcessing(ifCommand);
		if ( bool.TryParse(ifCommand, out outputVal) == true && outputVal == true ) {
			More.Start(handleGETProcessing(thenGET));
		} else {
			Console.errorOut(handleGETProcessing(elseError));
		}
	}
		
	//ProcessCommands is a method containing SETS and RUN's the single parameter, must be formatted like ResponseInterpreteration commands.
	public void ProcessCommandNoOutput(string setcommands){
		// At least one SET or RUN must be present; otherwise an error is reported and nothing
		// runs.
		if ( ResponseInterpreter.shouldProcessSETRegex(setcommands) || ResponseInterpreter.shouldProcessRUNRegex(setcommands) ) {
				if ( ResponseInterpreter.shouldProcessSETRegex(setcommands) )
				{
					ResponseInterpreter.processSETCommand( setcommands );
				}
				if ( ResponseInterpreter.shouldProcessRUNRegex(setcommands) )
				{
					ResponseInterpreter.processRUNCommand( setcommands );
				}
		} else {
			Commands.OutputError("CommandFunctionManager.ProcessCommandNoOutput()", "invalid set command");
		}
	}
	
	/// <summary>
	/// Commands run first, so GET statements in the output show the values they just set.
	/// </summary>
	public void ProcessCommandsAndOutputParameterTwo(string setcommands, string output){
		ProcessCommandNoOutput(setcommands);
		More.Start(handleGETProcessing(output));
	}
		
    //Used to attach a nested configuration setting to a main config setting.
    public void ToggleRouterFeature ( string firstParam, string lastParam ) {
        // Only a first word of "no" (any case) disables the feature; any other word enables it.
        bool val = firstParam.ToLower() !=  "no" ;
        SimCommandObjectDerived cmd;
        cmd = RouterConfig.runningConfig.getFeatureForByName(lastParam);
        if ( cmd == null ) {
            Commands.OutputError("CommandFunctionManager" , "Unable to access Feature Object "+@lastParam+".");
        } else {
            cmd.isEnabled = val;
        }

    }

    //Used to display generic response for commands not NXOS is available.
    public void Nothing()
	{
        // Stays silent while Setup.Step is 50.
        if (Setup.Step!=50)
		    Console.print("This command is not available in the simulator.\n");
	}

    //Used respond to exiting a configuration mode
    public void ExitMode (string mode_inUse)
    {
		// Inside a telnet session, leaving user or exec mode closes the session instead of
		// changing mode.
		if(!string.IsNullOrEmpty(Console.telnetInto[0]))
			if(Console.Mode == "user" || Console.Mode == "exec")
			{
				Topology.TelnetClose();
				return;
			}
		string newMode = Commands.getPreviousMode( mode_inUse );
        // With no previous mode left, the console returns to the login prompt.
        if (newMode == Commands.ModeInvalid )
        {
            Console.RequestLogin();
        }
        else
        {

            Console.Mode = newMode;
        }
    } //End ExitMode()

    public void ManageUsers (string username, string password, string role, bool no) {
        bool exists = false;

        // Every entry is scanned with no early exit, so the flag is set if any user has the name.
        foreach(UserPass existinguser in RouterConfig.runningConfig.Users)
        {
            //User already exists
            if (existinguser.Username == username) {exists = true;}
        }

        if(no == true)
        {
            if(exists == false)
            {
                More.Start("user:"+username+" not present\n");
            }
            else if(!string.IsNullOrEmpty(role))
            //remove role
            {
                foreach(UserPass existinguser in RouterConfig.runningConfig.Users)
                {
                    if (existinguser.Username == username)
                    {
                        if (existinguser.Role.Contains(role))
                        {
                            // A user always keeps at least one role; the last one cannot be
                            // removed.
                            if (existinguser.Role.Count>1)
                            {
                                existinguser.Role.Remove(role);
                            }
                            else
                            {
                                More.Start("cannot delete the last role of the user\n");
                            }
                        }
                        else
                        {
                            More.Start("user does not belong to role\n");
                        }
                    }
                }
            }
            else if (username == Console.CurrentUser)
            {
                More.Start("user "+username+" is currently logged in\n");
            }
            else
            {//remove user
                // The loop breaks straight after Remove, because going on enumerating a list that
                // has just changed would throw.
                foreach(UserPass existinguser in RouterConfig.runningConfig.Users)
                {
                    if (existinguser.Username==username)
                    {
                        RouterConfig.runningConfig.Users.Remove(existinguser);
                        break;
                    }
                }
            }
        }
        else
        {
            if(!exists)
            {
                if (String.IsNullOrEmpty(password))
                {
                    More.Start("warning: password for user:"+username+" not set. S/he may not be able to login\n");
                }
                if (string.IsNullOrEmpty(role))
                {
//                  Default Value for Role is 'network-operator'
                    role = "network-operator";
                }
                // With SecurePass on, a password that fails SecurityCheck means the user is not
                // created at all.
                if (RouterConfig.runningConfig.SecurePass)
                {
                    if (Commands.SecurityCheck(password))
                    {
                        RouterConfig.runningConfig.Users.Add(new UserPass(username,password,role));
                    }
                }
                else
                {
                    RouterConfig.runningConfig.Users.Add(new UserPass(username,password,role));
                }
            }
            else
            {//update user
                if(!String.IsNullOrEmpty(password))
                {//search for the existing user, update the password
                    foreach(UserPass existinguser in RouterConfig.runningConfig.Users)
                    {
                        if (existinguser.Username==username)
                        {
                            if (RouterConfig.runningConfig.SecurePass)
                            {
                                if (Commands.SecurityCheck(password))
                                {
                                    existinguser.Password=password;
                                }
                            }
                            else
                            {
                                existinguser.Password=password;
                            }
                        }
                    }
                }

                if(!String.IsNullOrEmpty(role))
                {
                    //search for the existing user, update the role
                    foreach(UserPass existinguser in RouterConfig.runningConfig.Users)
                    {
                        if (existinguser.Username==username)
                        {
                            bool roleexists = false;
                            //update rolelist
                            foreach(string existingrole in existinguser.Role)
                            {
                                if (existingrole==role)
                                {
                                    roleexists = true;
                                }
                            }
                            if(!roleexists)
                            {
                                existinguser.Role.Add(role);
                            }
                        }
                    }
                }

                // Naming an existing user with neither password nor role changes nothing and just
                // reports it.
                if(String.IsNullOrEmpty(password) && String.IsNullOrEmpty(role))
                {
                    More.Start("user "+username+" exists\n");
                }
            }
        }
    }//END Manage Users

	public void Ping(string wholeInput) {
				
		string chopOffPing = wholeInput;
		
		string[] inputSplit = wholeInput.Split(' ');
		
		//if a Pingable shortcut command was chosen, chop out the semantic "Ping" word 
		//(ex index would be 0).
		if(SimulatorInfo.CurrentSimulator().isNXOS){
			// On NX-OS the first word is "ping", so the target is the second word, after an
			// optional "ip".
			if(inputSplit.Length > 2 && inputSplit[1] == "ip")
				inputSplit = inputSplit.Where((word, i) => i != 1).ToArray();
			chopOffPing = inputSplit[1];
		}
				
		//Store PING optional args
		int pingCount = 5;
		string context = "default";
		int packetSize = 56;
		
		//check if extra parameters forwarded with ping
		if(inputSplit.Length > 2 && SimulatorInfo.CurrentSimulator().isNXOS){
	        //NXOS Documentation Format:
	        //ping { [ip] (ipaddress|hostname) | count (count_val|unlimited) vrf context packet-size (size) }
	        // An option keyword is read with the word after it, so the last word is never taken as
	        // a keyword.
	        for (int ix = 0; ix + 1 < inputSplit.Length; ix++) {
				// "count".StartsWith accepts any prefix of the keyword, so "c" or "cou" selects
				// count.
				if( "count".StartsWith(inputSplit[ix]) 
					&& (ix % 2 == 0 ) //even counter value specifies option
					&& "unlimited".StartsWith(inputSplit[ix+1], StringComparison.CurrentCultureIgnoreCase )) {
					// "unlimited" is modelled as a very large count, not a true endless loop.
					pingCount = 655350;
				} else if("count".StartsWith(inputSplit[ix]) 
					&& (ix % 2 == 0 ) //even counter value specifies option
					  ) {					
	        		// A value that does not parse as a number sets pingCount to 0, so no packets
	        		// are listed.
	        		int.TryParse(inputSplit[ix+1], out pingCount);	        		
				} 

				if ("vrf".StartsWith(inputSplit[ix]) 
					&& (ix % 2 == 0 ) //even counter value specifies option	        		
					) {
					if("management".StartsWith(inputSplit[ix+1], StringComparison.CurrentCultureIgnoreCase)) {
						context = "management";
					} else if ("default".StartsWith(inputSplit[ix+1], StringComparison.CurrentCultureIgnoreCase)) {
						context = "default";
					} else {	
						context = inputSplit[ix+1];
					}
				} 

				if ("packet-size".StartsWith(inputSplit[ix]) 
					&& (ix % 2 == 0 ) //even counter value specifies option	        		
					) {
	        		// As with count, a value that does not parse as a number sets packetSize to 0.
	        		int.TryParse(inputSplit[ix+1], out packetSize);
				} 
	        }	        
		}
		// Only "default" and "management" contexts are accepted, after prefix matching.
		if(context != "default" && context != "management") {
			Console.print("ping: bad context "+context);
			return;
		}
		IPAddress ip;

		if (!(System.Net.IPAddress.TryParse(chopOffPing, out ip)))
		{
			//If not a valid IP address check if a hostname instead
			if(SimulatorInfo.CurrentSimulator().isNXOS){
				Console.print("% Bad IP address\n");					
				return;
			}
			else if (RouterConfig.runningConfig.IsHostname(chopOffPing))
			{
				ip = RouterConfig.runningConfig.HostnameToIp(chopOffPing);
			}
			else
			{
				// When domain lookup is on, the printout mimics a DNS attempt with a 3 second
				// delay before the failure line.
				if ( RouterConfig.runningConfig._DomainLookup == true ) {
				Console.delayPrint(
					 "Translating \""+chopOffPing+"\"...domain server (255.255.255.255)\n\n",
				     new string[] { "Translating \""+chopOffPing+"\"...domain server (255.255.255.255)\n\n", "Translating \""+chopOffPing+"\"...domain server (255.255.255.255)\n\n"
                                   , "" },
				     "% Unknown command or computer name, or unable to find computer address\n\n",
				     3.0f,
		    		new string[] { "% Unknown command or computer name, or unable to find computer address\n\n" ,  "% Unknown command or computer name, or unable to find computer address\n\n"}
        				);
				} else 
				{
				Console.print("% Unknown command or computer name, or unable to find computer address\n\n");
				}
				return;
			}
		}
		
		// Lab reachability is checked only for the default context; PingCheck covers management.
		if((context == "default" && SimHelper.PingLabCheck(ip.ToString()))|| PingCheck(ip, context)){		
						
			System.Random rand = new System.Random();
			double randomLatency, latencySum, minVal, maxVal;
			double minRandVal = 1.0f;
			double maxRandVal = 9.0f;
			
			if(SimulatorInfo.CurrentSimulator().isNXOS){
				
				minRandVal = 0.2;
				maxRandVal = 5.0;				
			}
			
			// latencySum is used as a running sum of latencies, maxVal starts at the low bound, and
			// minVal starts at the high bound and tracks the minimum.
			latencySum = 0;
			maxVal = minRandVal;
			minVal =maxRandVal;
		
	        List<string> outputValues = new List<string>();
			for (int index = 0; index < pingCount; index++)
			{
	                	
				// Latency is uniform in [min, max); for IOS with NextDouble 0.5 that gives 0.5*8+1
				// = 5 ms.
				randomLatency = double.Parse( rand.NextDouble().ToString()) * (maxRandVal-minRandVal)+minRandVal;
				if( randomLatency < minVal )
				{
					minVal = randomLatency;
				}
				if( randomLatency > maxVal )
				{
					maxVal = randomLatency;
				}
				latencySum += randomLatency;	
				if(SimulatorInfo.CurrentSimulator().isNXOS){																							
					// Reported bytes are the data size plus the 8-byte ICMP header, so 56 becomes
					// 64.
					outputValues.Add((packetSize+8).ToString()+" bytes from "+ip+ ": icmp_seq="+ index +" ttl=254 time="+Math.Round(randomLatency,3).ToString() +" ms\n");
				}
				else{					
					outputValues.Add("!");
				}
	        }		
	        // The arguments go in as minimum, average and maximum in that order. With pingCount 0
	        // the average is a division by zero and comes out as NaN.
	        printPingResults(ip.ToString(), outputValues.ToArray(), packetSize, minVal, latencySum / pingCount, maxVal);
		}	
		else
		{
			List<string> outputValues = new List<string>();
			for (int index = 0; index < pingCount; index++)
			{
				if(SimulatorInfo.CurrentSimulator().isNXOS){
					outputValues.Add("Request "+index+" timed out\n"+
								     "ping: sendto "+ip+" "+(packetSize+8).ToString()+" chars, No route to host\n");					
				} else {
					outputValues.Add(".");
				}
	        }		
	        printPingResults(ip.ToString(), outputValues.ToArray(), packetSize);
		}
	}

	/// <summary>
	/// Builds the opening line, the final summary and one interim summary per packet, then hands
	/// them to delayPrint.
	/// </summary>
	private void printPingResults(string ip, string[] results, int packetSize = 56, double min = 0, double avg = 0, double max = 0) {
		if(string.IsNullOrEmpty(ip))
		{
			return;
		}

		int trueValue = 0;
		int resultsLenth = results.Length;
		List<string> completeResults = new List<string>();
		// The first entry is the summary for zero packets, so the override array is one longer
		// than results.
		completeResults.Add("\nSuccess rate is 0 percent (0/0)\n\n");
		for (int index = 0; index < results.Length; index++) {
		    if(results[index] == "!" || results[index].ToString().Contains("bytes from"))
			{
				trueValue++;
			} 
			// This is integer division, so the rate is 100 only when every packet so far succeeded
			// and 0 otherwise; for 3 of 4 it is 0.
			float checkVal = trueValue / (index+1) * 100;
		
			
			if(trueValue > 0) {
				double minVal = min;
				double avgVal = avg;
				double maxVal = max;
				// After a single reply the minimum stands for all three statistics.
				if(index == 0)
				{		avgVal = maxVal = minVal;
				}
				
				
				if(SimulatorInfo.CurrentSimulator().isNXOS){
					if(index == 1){
						avgVal = ((maxVal + minVal) / 2.0);
					}
					
					//NX-OS ping
					completeResults.Add("\n--- "+ip+" ping statistics ---\n"+(index+1)+" packets transmitted, "
										+ trueValue +" packets received, "+(Math.Round(100.0-checkVal,2))+"% packet loss\n"
										+ "round-trip min/avg/max = "+ (Math.Round(minVal,3))+"/"+(Math.Round(avgVal,3))
										+"/"+ (Math.Round(maxVal,3))+ " ms\n");
				}
				else{
					if(index == 1){
						avgVal = ((maxVal + minVal) / 2.0);
					}
				
					completeResults.Add("\nSuccess rate is "+ Math.Round(checkVal,0) +" percent ("+ trueValue +"/"+ (index + 1)+
										"), round-trip min/avg/max = "+ (Math.Round(minVal,0))+"/"+(Math.Round(avgVal,0))+"/"
										+ (Math.Round(maxVal,0))+ " ms\n\n");
				}
			}
			else
			{
				if(SimulatorInfo.CurrentSimulator().isNXOS){	
					//NX-OS ping			
					completeResults.Add("\n--- "+ip+" ping statistics ---\n"+(index+1)+" packets transmitted, "
										+ "0 packets recieved, 100.00% packet loss\n");
				}
				else{
					completeResults.Add("\nSuccess rate is 0 percent (0/"+(index+1)+")\n\n");
				}
			}
		}
				
		// Same integer division as above: a run that is partly successful reports 0 percent and
		// the short failure wording. A run of no packets reports 0 percent.
		float finalSuccessVal = resultsLenth > 0 ? trueValue / resultsLenth * 100 : 0;
		// The IOS opening line always says 5 packets of 100 bytes, whatever count and size were
		// used.
		string beginningResultString = "Type escape sequence to abort.\nSending 5, 100-byte ICMP Echos to "
		+ip+", timeout is 2 seconds:\n";
		string endingResultString = "\nSuccess rate is "+ Math.Round(finalSuccessVal,0) +" percent ("+ trueValue +"/"+ resultsLenth+
		"), round-trip min/avg/max = "+ (Math.Round(min,0))+"/"+(Math.Round(avg,0))+"/"+(Math.Round(max,0))+ " ms\n\n";
		if(finalSuccessVal == 0){
			endingResultString = "\nSuccess rate is "+ Math.Round(finalSuccessVal,0) +" percent ("+ trueValue +"/"+ resultsLenth+")\n\n";
		}
		
		if(SimulatorInfo.CurrentSimulator().isNXOS){
			beginningResultString = "PING "+ip+" ("+ip+"): "+packetSize+" data bytes\n";
			if(finalSuccessVal == 0){
				endingResultString = "\n--- "+ip+" ping statistics ---\n"+ resultsLenth +" packets transmitted, "
									 + "0 packets recieved, 100.00% packet loss\n";
			} else {
			endingResultString = "\n--- "+ip+" ping statistics ---\n"+ resultsLenth +" packets transmitted, "
								 + trueValue +" packets received, "+(Math.Round(100.0-finalSuccessVal,2))+"% packet loss\n"
								 + "round-trip min/avg/max = "+ (Math.Round(min,3)) +"/"+ (Math.Round(avg,3)) +"/"+ (Math.Round(max,3))+ " ms\n";
			}				
		}
		
		//Create Print Function
		Console.delayPrint(//Delay print function parameters
				beginningResultString,//Before Function Args				
				results,
				endingResultString, //After Function Args
				(finalSuccessVal == 0)?1.75f:0.05f,//OverrideDelay Args Time for string prints
				completeResults.ToArray());//Override Delay Array
	}

    //Only used in relation to ping to test validity of ipaddress.
    private bool PingCheck(IPAddress input, string vrf)
    {
        if(input.ToString() == "10.1.1.2") {
            if ("management"==vrf && !RouterConfig.runningConfig.Mgmt0.Shut && RouterConfig.runningConfig.Mgmt0.Ip != null && Regex.IsMatch(RouterConfig.runningConfig.Mgmt0.Ip.ToString() , Rex.Mgmt0IP ) && RouterConfig.runningConfig.Mgmt0.Subnet.ToString()=="255.255.255.0")
				return true;
        }
        return false;
    }

    //Used to set mode from exec to erase
    public void Erase()
    {
 		if (SimulatorInfo.CurrentSimulator().isIOS){
			Console.PromptSet = "Erasing the nvram filesystem will remove all configuration files! Continue? [confirm]";
		} else if (SimulatorInfo.CurrentSimulator().isNXOS){
			More.Start("Warning: This command will erase the startup-configuration.\n");
			Console.PromptSet = "Do you wish to proceed anyway? (y/n)  [n] ";
		}
        // Erase mode sends the next input line to EraseConfirm.
        Console.Mode = "erase";
    } //End Erase()

    //Used to resolve any erase mode prompts
    public static void EraseConfirm( string response )
    {
        // NX-OS erases on "y"; IOS [confirm] is accepted by an empty line. Both platforms then go
        // back to exec.
        if (SimulatorInfo.CurrentSimulator().isNXOS)
        {
            if (string.Compare(response, "y", StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                RouterConfig.runningConfig.writeErase();
            }
           
        }
        else if (string.IsNullOrEmpty(response))
        {
            RouterConfig.runningConfig.writeErase();
            Console.print("[OK]\nErase of nvram: complete\n");
        }
        
        Console.Mode = "exec";
    } //End EraseConfirm()

    //Used to set mode from exec+configt to reload
    public void DoReload()
    {
		// The step is reset on each reload, so an earlier reload that was abandoned does not skip
		// the save prompt.
		if (SimulatorInfo.CurrentSimulator().isIOS){
			Console.PromptSet = "System configuration has been modified. Save? [yes/no]: ";
			Console.Mode = "reload";     //Sets reload mode.
			reloadStep = 0;
		} else if (SimulatorInfo.CurrentSimulator().isNXOS) {
			Console.PromptSet = "Do you wish to save the running-configuration? (y/n)?  [n] ";
			Console.Mode = "reload";     //Sets reload mode.
			reloadStep = 0;
		}
    } //End Reload()

    //Used to resolve reload mode prompts
    public static int reloadStep = 0;
    public static void ReloadConfirm()
    {
        switch (reloadStep)
        {
            case 0://Prompts for reload save
                // NX-OS needs exactly "y"; IOS accepts any non-empty prefix of "yes".
                if ((SimulatorInfo.CurrentSimulator().isNXOS && (string.Compare(Console.Command, "y", StringComparison.CurrentCultureIgnoreCase) == 0)) || 
					(SimulatorInfo.CurrentSimulator().isIOS && ( "yes".StartsWith(Console.Command, StringComparison.CurrentCultureIgnoreCase)  && !(string.IsNullOrEmpty(Console.Command) )) ))
                {
                    // The configuration is saved before moving on, so the reboot below loads it
                    // back.
                    RouterConfig.runningConfig.Save( RouterConfig._DefaultPath );
					reloadStep = 1;
					if (SimulatorInfo.CurrentSimulator().isNXOS)
					{
						Console.PromptSet = "This command will reboot the system. (y/n)?  [n] ";
					} else if (SimulatorInfo.CurrentSimulator().isIOS){
						Console.PromptSet = "Proceed with reload? [confirm]";
					}
                }
                else if (SimulatorInfo.CurrentSimulator().isNXOS && ((string.Compare(Console.Command, "n", StringComparison.CurrentCultureIgnoreCase) == 0) || string.IsNullOrEmpty(Console.Command))  ||
						 (SimulatorInfo.CurrentSimulator().isIOS  && ("no".StartsWith(Console.Command, StringComparison.CurrentCultureIgnoreCase)  && !(string.IsNullOrEmpty(Console.Command)) )))
                {
					reloadStep = 1;
					if (SimulatorInfo.CurrentSimulator().isNXOS)
					{
						Console.PromptSet = "This command will reboot the system. (y/n)?  [n] ";
					} else if (SimulatorInfo.CurrentSimulator().isIOS){
						Console.PromptSet = "Proceed with reload? [confirm]";
					}										
                }
				else
				{
                    if(SimulatorInfo.CurrentSimulator().isIOS)
                    {
                        More.Start("% Please answer 'yes' or 'no'.\n\n");
					}
                        else if(SimulatorInfo.CurrentSimulator().isNXOS) { 
						
						More.Start("invalid input\n");
                    }        
                }
                break;
			case 1:
				// On IOS [confirm] is accepted by an empty line; any text cancels.
				if ((SimulatorInfo.CurrentSimulator().isNXOS && (string.Compare(Console.Command, "y", StringComparison.CurrentCultureIgnoreCase) == 0)) ||
				    (SimulatorInfo.CurrentSimulator().isIOS  &&  string.IsNullOrEmpty(Console.Command) ))
                {       
					reloadStep = 0;
					RouterConfig.runningConfig.Reset(RouterConfig.runningConfig._DeviceName, RouterConfig.runningConfig.getNetworkDeviceType());
					
					System.Random gen = new System.Random();
					Console.Mode = "global";
					Console.TimeIn = DateTime.Now;
					// The last reset time is set 6.5 days before the simulated boot.
					Console.LastReset = Console.TimeIn.AddDays(-6).AddHours(-12);
					Console.PID = gen.Next(4000,9999);
					// Usec is the current millisecond followed by three random digits padded with
					// zeros.
					Console.Usec = Console.TimeIn.Millisecond.ToString() + gen.Next(0,999).ToString("000");
					
					// With a saved configuration the device boots to login; without one it starts
					// fresh with VLAN 1, the alias and the admin user, then runs the setup dialog.
					if(ConfigManager.hasConfig( RouterConfig._DefaultPath ))
					{
						Console.Command = string.Empty;
						RouterConfig.runningConfig = RouterConfig.Load(RouterConfig._DefaultPath, false);
						if (SimulatorInfo.CurrentSimulator().isNXOS)
						{
							Console.ConOut += RouterConfig.runningConfig._Motd;
							Console.PromptSet = RouterConfig.runningConfig.Switchname + " login: ";
						}
						else if (SimulatorInfo.CurrentSimulator().isIOS)
						{
                            Console.print("\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n" + RouterConfig.runningConfig.Switchname + " con0 is now available\n\n\n\n\n\n" +
"Press RETURN to get started.\n\n\n\n");
							Console.PromptSet = string.Empty;
							Console.Pass = true;
						}
						Console.Mode = "login";
						
					} else {
						RouterConfig.runningConfig._Vlans.Add(new Vlan(1));
						RouterConfig.runningConfig.Alias.Add( new string[] {"alias", "show cli alias" } );
						Console.CurrentUser = "admin";
						Console.Mode = "setup";
						if (SimulatorInfo.CurrentSimulator().isIOS) {
							SetupIOS.Step = 0;
							SetupIOS.Start();
						} else if (SimulatorInfo.CurrentSimulator().isNXOS) {
							Setup.Step = 0;
							Setup.Start();
						}					
					}
				}
				else if ((SimulatorInfo.CurrentSimulator().isNXOS && ((string.Compare(Console.Command, "n", StringComparison.CurrentCultureIgnoreCase) == 0) ||
				        string.IsNullOrEmpty(Console.Command))) || 
				        (SimulatorInfo.CurrentSimulator().isIOS  && !string.IsNullOrEmpty(Console.Command) ))				
				{
					reloadStep = 0;
					Console.Mode = "exec";
				}
				else
				{
					More.Start("invalid input\n");
				}
				break;
        }
    }//End DoReload()

    //Creates NX-OS layout to "show module" command.
    //Used in attached command class.
    public void DoShowModule( string modulIndex) {
        // Only modules 1 and 6 have output; any other index prints nothing.
        if(modulIndex=="1")
        {
            Console.ConOut += "Mod  Ports  Module-Type                         Model              Status\n"+
                                "---  -----  ----------------------------------- ------------------ ----------\n"+
                                "1    8      10/100/1000 Mbps Ethernet Module    N7K-M148GT-11      ok\n"+
                                "\nMod  Sw              Hw\n"+
                                "---  --------------  ------\n"+
                                "1    6.1(3)          1.5\n"+
                                "\nMod  MAC-Address(es)                         Serial-Num\n"+
                                "---  --------------------------------------  ----------\n"+
                                "1    f8-66-f2-3e-0f-c4 to f8-66-f2-3e-0f-cd  JAF1429FFAS\n"+
                                "\nMod  Online Diag Status\n"+
                                "---  ------------------\n"+
                                "1    Pass\n"+
                                "\nChassis Ejector Support: Enabled\n"+
                                "Ejector Status:\n"+
                                "Top ejector CLOSE, Bottom ejector OPEN, Module HW does support ejector based shu\n"+
                                "tdown.\n";
        }
        else if(modulIndex=="6")
        {
            Console.ConOut += "Mod  Ports  Module-Type                         Model              Status\n"+
                                "---  -----  ----------------------------------- ------------------ ----------\n"+
                                "6    0      Supervisor module-1X                N7K-SUP1           active *\n"+
                                "\nMod  Sw              Hw\n"+
                                "---  --------------  ------\n"+
                                "6    6.1(3)          2.2\n"+
                                "\nMod  MAC-Address(es)                         Serial-Num\n"+
                                "---  --------------------------------------  ----------\n"+
                                "6    40-55-39-25-8c-18 to 40-55-39-25-8c-1f  JAF1530AGNN\n"+
                                "\nMod  Online Diag Status\n"+
                                "---  ------------------\n"+
                                "6    Pass\n"+
                                "\nChassis Ejector Support: Enabled\n"+
                                "Ejector Status:\n"+
                                "Top ejector CLOSE, Bottom ejector CLOSE, Module HW does support ejector based sh\n"+
                                "utdown.\n";
        }
    } //End DoShowModule(string)
}//End CommandFunctionManager class enclosure.
