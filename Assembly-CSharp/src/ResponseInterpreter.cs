using System;
using System.Net;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using System.Reflection;

using System.Linq;
using System.Collections;

using UnityEngine;
using ClassExtensions;

using System.Diagnostics;

//****//
public class ResponseInterpreter
{

	public ResponseInterpreter() { }

	//****//
	//Setup REGEX Operators/////***************************************************
	//----------------------------------------////
	
	private static string REGEX_PATTERN_GENERAL = @"\:((\$|FOREACH)*(\(*(\w)+(\-|\(|\)|\[|\]|\""|\?|\s|\:|\,|\+|\=|\.|/|\:\.|\:\=)*))+";
	
	private static string REGEX_PATTERN_GET = @"\[\!GET"+REGEX_PATTERN_GENERAL+@"\!\]"; //For [!GET:EVERYTHING!]
	
	private static string REGEX_PATTERN_SET = @"\[\!SET"+REGEX_PATTERN_GENERAL+@"\!\]"; //For [!SET:EVERYTHING!]
	
	private static string REGEX_PATTERN_RUN = @"\[\!RUN"+REGEX_PATTERN_GENERAL+@"\!\]"; //For [!RUN:EVERYTHING!]
	
	//----------------------------------------////
	
	private static string REGEX_PATTERN_QUICKVARS = @"\$((\w)+(\-|\[|\])*)+"; //For $input_ _(WHERE the underscore is any character)
	
	/// <summary>
	/// Matches the first parenthesised argument list in a part. The argument string is later split
	/// on commas, so commas inside a quoted argument split it too.
	/// </summary>
	private static string REGEX_PATTERN_PARAMS = @"\(((\$|\"")*(\(*(\w)+(\-|\(|\)|\[|\]|\""|\?|\s|\:|/|\,|\+|\.)*))+\)"; //For even paranthesis, everything after it is ignored.(  )
	
	private static string REGEX_PATTERN_MEMBER = @"(\w)+";
	
	private static string REGEX_PATTERN_MEMBER_FUNCTION = @"(\w)+\(\)";
	
	private static string REGEX_PATTERN_MEMBER_FUNCTION_WPARAMS = REGEX_PATTERN_MEMBER+REGEX_PATTERN_PARAMS;//For members with parameters.
	
	//****//
	
	public static string lastInputCommand
	{
		get;
		set;
	}
	
	//*************************************////
	//RUN FUNCTIONS ///******************/////////
	
	
	public static bool shouldProcessGETRegex(string data)
	{
		// Callers use this as a cheap gate before processGETCommand. A null or empty template
		// never matches.
		return (data!=null && data!=String.Empty && Regex.IsMatch(data,REGEX_PATTERN_GET));
	}
	public static bool shouldProcessRUNRegex(string data)
	{
		return (data!=null && data!=String.Empty && Regex.IsMatch(data,REGEX_PATTERN_RUN));
	}
	public static bool shouldProcessSETRegex(string data)
	{
		return (data!=null && data!=String.Empty && Regex.IsMatch(data,REGEX_PATTERN_SET));
	}
	
	//*************************************////
	//COMMAND TREE FUNCTIONS ///******************/////////
	
	//MAIN METHODS ///******************//
	public static string processGETCommand(string inputS) //Searches the input, target expression is [!-- --!] everything in between are the commands
	{
	
		// The placeholders are matched after CleanInput, so Replace below works on the cleaned
		// text and not on the caller's original string.
		inputS = SimHelper.CleanInput(inputS);
		
		//////GET Regex
		
		string[] GETRegexes = getRegexPlaceholders(inputS, REGEX_PATTERN_GET);
			
		foreach(string CMD in GETRegexes)
		{
			// Replace substitutes every copy of the same placeholder at once. A repeated
			// placeholder is therefore evaluated again, but the later passes find nothing left to
			// replace.
			inputS =  inputS.Replace(CMD,processIndividualGETCommand(CMD));	
		}
	
		////*********************////
		return inputS;
	}
	
	//---------------------------------------------
	
	public static void processSETCommand(string inputS) //Searches the input, target expression is [!-- --!] everything in between are the commands
	{
	
		inputS = SimHelper.CleanInput(inputS);
		
		//////SET Regex
		
		string[] SETRegexes = getRegexPlaceholders(inputS, REGEX_PATTERN_SET);
			
		foreach(string CMD in SETRegexes)
		{
			processIndividualSETCommand(CMD);	
		}
	
		////*********************////
	}
	
	//----------------------------------------------
	public static void processRUNCommand(string inputS) //Searches the input, target expression is [!-- --!] everything in between are the commands
	{
	
		inputS = SimHelper.CleanInput(inputS);
		
		//////RUN Regex
		
		string[] RUNRegexes = getRegexPlaceholders(inputS, REGEX_PATTERN_RUN);
			
		foreach(string CMD in RUNRegexes)
		{
			// RUN placeholders go through the GET evaluator for its side effects, and the returned
			// text is thrown away.
			processIndividualGETCommand(CMD);
		}
	
		////*********************////
	}

	//---------------------------------------------
	
	//The main process for Each command
	private static string processIndividualGETCommand(string originalCommand) //Main function for command to parse
	{
		try {
			Match m = Regex.Match(originalCommand,REGEX_PATTERN_GENERAL);
			// Substring(1) drops the leading colon that REGEX_PATTERN_GENERAL always matches
			// first. For "[!GET:$input[1]!]" this leaves "$input[1]".
			string commandOnly = m.Value.Substring(1);
	
			PPVAR newVAR = null;
			
			//--------............PROCESS
			PPForeach newFOREACHPARTS = getFOREACHData(commandOnly);
			if (newFOREACHPARTS != null) {
				if (newFOREACHPARTS.member == null && newFOREACHPARTS.toValue != null) {
					newVAR = newFOREACHPARTS.toValue;
				}
				// A FOREACH returns the concatenated results from each element, or an empty
				// string. It never falls through to the plain variable path.
				return getResultForPPForeach(newFOREACHPARTS);
			} else {
				//NOT A FOREACH
				
				//Now lets create the variable base structure.
				newVAR = new PPVAR(commandOnly);
				if (newVAR != null) {
					
					newVAR = processPPVARGET(newVAR);
					
					if (newVAR != null && newVAR.varResult != null) {
						return newVAR.varResult.ToString();
					}
				}
			}
		} catch (Exception ex) {
			UnityEngine.Debug.LogError("[INVALID PLACEHOLDER] : Error Parsing Command: "+originalCommand+"\n\nDetails:\n"+ex.ToString());
			return "[INVALID PLACEHOLDER]";
		}
		
		UnityEngine.Debug.Log("[INVALID PLACEHOLDER] :  process individual command reached end (may be harmless if set does not return anything).");
		// Reached when evaluation succeeds but yields a null result, for example a void method.
		// The placeholder text is replaced by the marker.
		return "[INVALID PLACEHOLDER]";
	}
	
	private static string processIndividualSETCommand(string originalCommand) //Main function for command to parse
	{
		try {
			Match m = Regex.Match(originalCommand,REGEX_PATTERN_GENERAL);
			string commandOnly = m.Value.Substring(1);
	
			PPVAR newVARTO = null; //The variable we set to
			PPVAR newVARFROM = null; //the value we set to;
			
			//--------............PROCESS
			PPForeach newFOREACHPARTS = getFOREACHData(commandOnly);
			if (newFOREACHPARTS != null) {
				PPVAR forVAR = getObjectForPPVar(newFOREACHPARTS.forVar);
				if (newFOREACHPARTS.member == null && newFOREACHPARTS.toValue != null && forVAR != null && forVAR.varResult is IEnumerable) {
					// "FOREACH(list):.member=value" sets the member on each element of the list.
					string[] command = newFOREACHPARTS.toValue.varcommand.Split('=');
					foreach(object op in (IEnumerable)forVAR.varResult)
					{
						PPVAR elementVAR = new PPVAR("ignore."+command[0]);
						elementVAR.varObject = op;
						if (command.Length != 2 || !processPPVARSET(elementVAR,new PPVAR(command[1]))) {
							return "[INVALID SETCOMMAND]";
						}
					}
				}
				
			} else {
				//NOT A FOREACH
				
				if (MyExtensions.Contains(commandOnly, '=')) //IS A SET COMMAND
				{
					// The command must contain exactly one '=', so "a=b=c" and a string literal
					// holding '=' are both rejected.
					string[] command = commandOnly.Split('=');
					
					if (command.Length != 2) {
						Console.Log("Error Parsing Command: "+originalCommand+"\nError: Variable Length != 2.\nNear:"+commandOnly);
						return "[INVALID SETCOMMAND]";
					}
				
					newVARTO = new PPVAR(command[0]); //The left one
					newVARFROM = new PPVAR(command[1]); //The right one
				} else {
					// With no '=', the command is only run for its side effects through the GET
					// path, and the returned text is ignored.
					processIndividualGETCommand("[!GET:"+commandOnly+"!]"); //This is just a precaution for checking for foreach commands AND for processing the command if it is there.
				}
			}
			
			if (newVARTO != null && newVARFROM != null) {
				bool _isGood = processPPVARSET(newVARTO,newVARFROM);	
				
				if (!_isGood) {
					return "[INVALID SETCOMMAND]";
				}
			}
		} catch (Exception ex) {
			Console.Log("Error Parsing Command: "+originalCommand+"\n\nDetails:\n"+ex.ToString());
			return "[INVALID SETCOMMAND]";
		}
		//*************************************//
		return null;
	}
	
	//FUNCTIONS FOR GETTING VARIBLES /******************************/////////////////

	private static string[] getRegexPlaceholders(string data, string pattern)
	{
		// Returns the matched texts in input order, or null when there are no matches.
		MatchCollection MC = Regex.Matches(data,pattern);
		
		if (MC.Count > 0) {
			string[] retRegexes = new string[MC.Count];
			int index = 0;
			foreach(Match m in MC)
			{
				retRegexes[index] = m.Value;
				index++;
			}
			return retRegexes;
		}
		return null;
	}
	
	private static PPVAR processPPVARGET(PPVAR ppvarGET) //The object where we get from. This function should run the getDataForObjects and from there try to return it! This is the main function!!
	{
		try {
		
			
			// A command beginning with '$' reads words of lastInputCommand and never goes through
			// reflection.
			if (ppvarGET.varcommand.IndexOf('$') == 0) //A quick variable like $input[1]_
			{
				ppvarGET.needsProcessing = false;
				ppvarGET.varResult = getValueForQuickRegex(ppvarGET.varcommand);
				return ppvarGET;
			}
			
			ppvarGET = getObjectForPPVar(ppvarGET);
			
			return ppvarGET;
		} catch (Exception ex) {
			Console.Log(ex.ToString());
		}
		return null;
	}
	
	//*************************************////////////////
	//REFLECTION FUNCTIONS ///******************/////////
	private static PPVAR processPartForPPVAR(string part, PPVAR ppvar, bool runMember = true)
	{
		// A hard-coded shortcut for members that reflection lookup would not resolve. A non-null
		// result skips the member search entirely.
		object newVarObject = getObjectFromTypeAndMemeberString(ppvar.varObject,ppvar.varType,part);
		if (newVarObject == null) {
			string[] parts = part.Split('(');
			
			string partMemberName = parts[0];
			
			string parameters = null;
			// The arguments are evaluated one by one before the member is chosen, and only their
			// count is used to pick a method overload.
			if (Regex.IsMatch(part, REGEX_PATTERN_PARAMS))
			{
				parameters = Regex.Match(part, REGEX_PATTERN_PARAMS).Value;
			}
			
			object[] newparameters = null;
			
			if (parameters != null) {
				parameters = parameters.Substring(1,parameters.Length-2);
			
				newparameters = ProcessParameters(parameters.Split(','));
			}
			
			//Find the MemberInfo if possible.
			MemberInfo[] members = ppvar.varType.GetMember(partMemberName);
			
			// A varMember left over from an earlier part is dropped, so a part naming no member of
			// varType is reported below. A candidate replaces the one taken only if it is the first
			// member seen or is declared on varType exactly.
			ppvar.varMember = null;
			bool firstLoop = true;
			
			if (members.Length > 0) {
				
				try {	
					foreach(MemberInfo member in members) //We want to get the member which is for our specific type and has our parameters if we are asking for a function
					{
				
						if (member.MemberType == MemberTypes.Method) {
							MethodInfo mi = (MethodInfo)member;
						
							int myLength = mi.GetParameters().Length;
							if (((newparameters == null && 0 == myLength) || (newparameters != null && newparameters.Length == myLength))) {
								if (ppvar.varMember == null || member.DeclaringType == ppvar.varType || firstLoop) {
									ppvar.varMember = member;
								}
						
							}
						
						} else if (member.MemberType == MemberTypes.Property) {
							PropertyInfo pi = (PropertyInfo)member;
						
							if (ppvar.varMember == null || pi.DeclaringType == ppvar.varType || firstLoop) {
								ppvar.varMember = member;
							}
						} else {
							if (ppvar.varMember == null || firstLoop) {
								ppvar.varMember = member;
							}	
						}
						firstLoop = false;
					}
		
				} catch (Exception) {
					//Default
					ppvar.varMember = members[0];
				}
				// If no overload matches the argument count, the method falls back to the first
				// member returned by GetMember.
				if (ppvar.varMember == null) {
					ppvar.varMember = members[0];
				}
			}
			
			if (ppvar.varMember == null) {
				UnityEngine.Debug.LogError("[INVALID PLACEHOLDER] : Error Parsing Command: "+ppvar.varcommand+"\nError: varMember == null.\nNear:"+part);
					
				ppvar.varResult = "[INVALID PLACEHOLDER]";
				ppvar.needsProcessing = (ppvar.varResult == null);
					
				return ppvar;
			}
			
			if (runMember) {
				newVarObject = runMemeberForObject(ppvar,newparameters);
			}
		}
		
		//If it isn't a MemberOnly result, just set it.
		if (newVarObject != null) {
		
			// Primitive and string results end the chain as a final result. Any other object
			// becomes the receiver for the next dotted part.
			if (newVarObject is MemberInfo) {
				ppvar.varMember = (MemberInfo)newVarObject;
			} else if (newVarObject is String || newVarObject is short || newVarObject is int || newVarObject is long || newVarObject is double || newVarObject is IntPtr ) {
				ppvar.varResult = newVarObject.ToString();
				ppvar.needsProcessing = (ppvar.varResult == null);
			} else {
				ppvar.varObject = newVarObject;
				ppvar.varType = ppvar.varObject.GetType();
			}
		} else {
			// A null result from a member that was actually invoked stops the whole chain. A null
			// with runMember off just keeps the resolved member.
			if (runMember) {
				Console.Log("Possible Error Command: \""+ppvar.varcommand+"\". Possible Error: recieved null for: \""+part+"\".\n\nDetails:\n");
				return null;
			}
		}
		
		//----.....
		
		return ppvar;
	
	}
	
	//------#####//
	//process for SET
	//For setting variables only here.
	private static bool processPPVARSET(PPVAR ppvarSET, PPVAR ppvarGET) //The object where we get from. This function should run the getDataForObjects and from there try to return it! This is the main function!!
	{
		if (ppvarGET != null && ppvarGET.needsProcessing) {
			ppvarGET = processPPVARGET(ppvarGET);
		}
		if (ppvarGET == null) {
			return false;
		}
		
		List<string> splitSET = splitCommand(ppvarSET.varcommand);
		
		if (splitSET.Count > 0) {
			// The SET target's first segment is resolved with Type.GetType only, so the short
			// names mapped in getTypeForString do not apply here. A target that already holds its
			// object (a FOREACH element) takes that object's type.
			ppvarSET.varType = (ppvarSET.varObject == null)? Type.GetType(splitSET[0]):ppvarSET.varObject.GetType();
		} else {
			return false;
		}
	
		for (int i = 1; i < splitSET.Count; i++) {
		
			string part = splitSET[i];
			
			bool lastpart = (i+1 == splitSET.Count);
			
			// Intermediate parts are invoked to walk down to the owner object. The last part is
			// only resolved, so the value can be assigned to it instead of read from it.
			ppvarSET = processPartForPPVAR(part,ppvarSET,!lastpart);
			
			if (lastpart) {
				
				//Redo it but not run it if it is a MemberFunction!
				ppvarSET = processPartForPPVAR(part,ppvarSET,false);
				
				runMemeberForObject(ppvarSET,new object[] { ppvarGET.varResult },true);
				return true;
			}
		}
		return true;
	}
	
	//#####//
	//CHANGE PARAMETER TO TYPE AS NEEDED //***********
	
	
	public static object[] changeParametersType(MethodInfo myMethod, object[] parameters)
	{
		if (parameters == null) {
			// With no arguments given, each parameter gets its declared default. For a parameter
			// with no default this is DBNull, and Invoke then throws.
			object[] output = new object[myMethod.GetParameters().Length];

			//Cast the Parameters if neccesary
			int k = 0;
			foreach (ParameterInfo param in myMethod.GetParameters()) //This is for a memberInfo.Methodworky
			{
				output[k] = param.DefaultValue;
				k++;
			}
			return output;
		}
			
		int newLength = myMethod.GetParameters().Length;
			
		// The output array is sized by the arguments passed but filled by the method's parameters,
		// so the two counts must match. processPartForPPVAR ensures this when it picks a method by
		// argument count.
		object[] newObject = new object[parameters.Length];
		
			//Cast the Parameters if neccesary
			int i = 0;
			foreach (ParameterInfo param in myMethod.GetParameters()) //This is for a memberInfo.Methodworky
			{
				if (param.ParameterType != parameters[i].GetType()) {
					newObject[i] = ConvertObjectType(parameters[i],param.ParameterType);
				} else {
					newObject[i] = parameters[i];
				}
				i++;
			}
		return newObject;
	}
	
	//****************************//
	private static object ConvertObjectType(object inO, Type toType)
	{
		try {
			// Convert.ChangeType cannot make an IPAddress, so addresses are parsed from their
			// text.
			if (toType == typeof(System.Net.IPAddress)) {
				return System.Net.IPAddress.Parse(inO.ToString());
			}
			return Convert.ChangeType(inO,toType);
		} catch (Exception) {}
		
		// If conversion fails, the value is passed through unchanged and the later Invoke or
		// SetValue reports the mismatch.
		return inO;
	}
	//**********************************************************************************
	
	//***** Running the reflection code for set and the get for member!
	private static object runMemeberForObject(PPVAR myvar, object[] param, bool shouldSet = false)
	{
		try {
			object newValue = (shouldSet)? param[0]:null;
			if (myvar.varMember != null) {
				
				if (myvar.varMember.MemberType == MemberTypes.Method) {
					MethodInfo myMethod = (MethodInfo)myvar.varMember;
					
					param = changeParametersType(myMethod,param);
					
					//Now its time to invoke the member method!
					object invoke = myMethod.Invoke((myvar.varObject == null)? myvar.varType:myvar.varObject, param);
					if (!shouldSet) //if its not intended to set then return the value.
					{
						return invoke;
					}
				} else if (myvar.varMember.MemberType == MemberTypes.Field) {
					
					FieldInfo myField = (FieldInfo)myvar.varMember;
					
					
					if (shouldSet) {
						// Fields are set with the raw value and no type conversion, unlike
						// properties.
						myField.SetValue((myvar.varObject == null)? myvar.varType:myvar.varObject,param[0]);
					} else {
						return myField.GetValue((myvar.varObject == null)? myvar.varType:myvar.varObject);
					}
				} else if (myvar.varMember.MemberType == MemberTypes.Property) {
					PropertyInfo myProperty = (PropertyInfo)myvar.varMember;
					//Now its time to invoke the member method!
					if (shouldSet) {
						myProperty.SetValue((myvar.varObject == null)? myvar.varType:myvar.varObject,ConvertObjectType(newValue,myProperty.PropertyType),null);
					} else {
						return myProperty.GetValue((myvar.varObject == null)? myvar.varType:myvar.varObject,null);
					}
				}
			}
		} catch (Exception e) {
			Console.Log("ResponseInterpreter.cs: "+e.Message);
		}
		
		return null;
	}
	//*************************************************//
	
	//FUNCTIONS FOR COMMAND STRING SPLITTING *******************************///////////////
	
	private static string getValueForQuickRegex(string part) //This function is for "Quick" regexs.
	{
		// The words are split on single spaces, so double spaces produce empty entries that still
		// count as positions.
		string[] inputSplit = (lastInputCommand != null)? lastInputCommand.Split(' '):null;
		
		
		string returnS = part;
		int useNumber = -1;
		
		if (part.ToLower() == "$input") {
			return lastInputCommand;
		}
		
		if (Regex.IsMatch(part,"\\[(l|L)\\]")) {
			// "[l]" picks the last word. For "show ip route" the index is 2, so the result is
			// "route".
			useNumber = inputSplit.Length-1;
		} else if (Regex.IsMatch(part,"\\[(f|F)\\]")) {
			useNumber = 0;
		} else if (Regex.IsMatch(part,"\\[((f|F|L|l)(\\-))\\d+\\]")) {//The minus regex
			// Substring(7) assumes the prefix "$input[" is exactly seven characters long. For
			// "$input[l-1]" this yields "l-1", which on the input above resolves to index 1, "ip".
			string[] newNB = part.Substring(7,part.Length-8).Split('-');
			
			if (newNB.Length == 2) {
				if (newNB[0].ToString().ToLower() == "f") {
					useNumber = 0;
				} else {
					useNumber = inputSplit.Length-1;
				}
				useNumber -= Convert.ToInt32(newNB[1].ToString());
			} else {
				return null;
			}
		} else if (Regex.IsMatch(part,"\\[((f|F|L|l)(\\+))\\d+\\]")) { //The plus regex
			string[] newNB = part.Substring(7,part.Length-8).Split('+');
			
			if (newNB.Length == 2) {
				if (newNB[0].ToString().ToLower() == "f") {
					useNumber = 0;
				} else {
					useNumber = inputSplit.Length-1;
				}
				useNumber += Convert.ToInt32(newNB[1].ToString());
			} else {	
				return null;
			}
		} else if (Regex.IsMatch(part,"\\[\\d+((\\+)(r|R))\\]")) { //All the rest of the text $buffer[1+R]$
			// "$input[1+R]" joins word 1 through the last word. For "show ip route" that gives "ip
			// route".
			string[] newNB = part.Substring(7,part.Length-8).Split('+');
			
			if (newNB.Length == 2) {
				
				useNumber = Convert.ToInt32(newNB[0].ToString());
				string returnString = string.Empty;
				
				for (int i = useNumber; i < inputSplit.Length; i++) {
					returnString += inputSplit[i]+" ";
				}
				return returnString.Trim();
			}
			return null;
		} else { //simple number
			useNumber = Convert.ToInt32(Regex.Match(part,"\\d+").Value);
		}
		
		// An index out of range, or no previous input, gives an empty string rather than null.
		if ((inputSplit != null) && (useNumber >= 0 && inputSplit.Length > useNumber)) {
			returnS = inputSplit[useNumber];
		} else {
			returnS = string.Empty;
		}
		
		return (returnS);
	}
	
	private static PPVAR[] convertStringParams(string[] parameters) //Converts string parameters into their actual types
	{
		if (parameters == null || parameters.Length == 0) {
			return null;
		}
	
		PPVAR[] returnListPPVAR = new PPVAR[parameters.Length]; 
		
		for (int i = 0; i < parameters.Length; i++) {
			returnListPPVAR[i] = new PPVAR(parameters[i]);
		}
		
		return returnListPPVAR;
	}
	
	private static object[] ProcessParameters(object[] param) //Get value for $test$hi$test_ in (1) { (a) {test(a+$test_+"hi")} almost reached max
	{
		if (param != null && param.Length > 0) {
			// Every argument becomes its string form, so the real types are restored later by
			// changeParametersType.
			object[] converted = new string[param.Length];
			int index = 0;
			foreach (string paramP in param) {
				PPVAR newppvar = new PPVAR(paramP);
				if (newppvar.needsProcessing) {
					newppvar = processPPVARGET(newppvar);	
				}
				converted[index] = newppvar.varResult.ToString();
				index++;
			}
			return converted;
		}
		return null;
	}
	
	private static PPMemberFunction getMemberFunctionInfoFunctionCommand(string part)
	{
		try {
			PPMemberFunction info = new PPMemberFunction();
			info.original = part;
			
			string[] parts = part.Split('(');

			info.memberfunction = parts[0];
			
			if (Regex.IsMatch(part, REGEX_PATTERN_PARAMS))
			{
				string parameters = Regex.Match(part, REGEX_PATTERN_PARAMS).Value;
			
				parameters = parameters.Substring(1,parameters.Length-2);
			
				info.parameters = convertStringParams(parameters.Split(','));
			}

			return info;
		} catch {
		}
		return null;
	}
	
	
	private static PPForeach getFOREACHData(string part)
	{
		bool haveForeach = part.Contains("FOREACH");
		
		if (haveForeach) {
			// Substring(8) skips "FOREACH" plus the one character after it. The command is
			// expected to be shaped like "FOREACH(list):.member" or "FOREACH(list):.x=value".
			part = part.Substring(8,part.Length-8);
			
			string[] toPartX = part.Split(':');
			if (toPartX.Length == 2) {
				string toPart = toPartX[0];
				// Drops the closing character of the collection expression before it is stored as
				// forVar.
				toPart = toPart.Substring(0,toPart.Length-1);
				
				PPForeach newPPForeach = new PPForeach();
				newPPForeach.forVar = new PPVAR(toPart);
				
				string lastPartA = toPartX[1].ToString();
				
				if (!MyExtensions.Contains(lastPartA, '='))
				{
					// Removes the leading '.' in front of the per-element member call.
					lastPartA = lastPartA.Substring(1);
					newPPForeach.member = getMemberFunctionInfoFunctionCommand(lastPartA); //take out the "."	
				} else {
					newPPForeach.toValue = new PPVAR(lastPartA.Substring(1)); //take out the "."
				}
				
				return newPPForeach;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Short names used in templates map to concrete types. Note that "SimCommandObject" resolves
	/// to the derived class. Any other name must be a name that Type.GetType can resolve.
	/// </summary>
	private static Type getTypeForString(string typeName)
	{
		if (typeName == "RouterConfig") {
			return typeof(RouterConfig);
		}
		if (typeName == "ResponseInterpreter") {
			return typeof(ResponseInterpreter);
		}
		if (typeName == "SimHelper") {
			return typeof(SimHelper);
		}
		if (typeName == "SimCommandObject") {
			return typeof(SimCommandObjectDerived);
		}
		if (typeName == "SimCommandInfoObject") {
			return typeof(SimCommandInfoObject);
		}
		if (typeName == "SimulatorInfo") {
			return typeof(SimulatorInfo);
		}
		if (typeName == "SQLManager") {
			return typeof(SQLManager);
		}
		if (typeName == "CommandFunctionManager") {
			return typeof(CommandFunctionManager);
		}
		if (typeName == "Commands") {
			return typeof(Commands);
		}
		if (typeName == "Console") {
			return typeof(Console);
		}
		if (typeName == "Ethernet") {
			return typeof(Ethernet);
		}
		if (typeName == "UserPass") {
			return typeof(UserPass);
		}
		return Type.GetType(typeName);
	}

	private static object getObjectFromTypeAndMemeberString(object obj, Type type, string memberName)
	{
		
		if (type == typeof(RouterConfig) && memberName == "runningConfig") {
			return RouterConfig.runningConfig;
		}
	
		return null;
	}
	
	private static List<string> splitCommand(string command, char splitBy = '.')
	{
		return SimHelper.splitString(command,splitBy,'(',')');
	}
	
	private static PPVAR getResultForAddSub(PPVAR ppvar, char addSub = '+')
	{
		
		if (addSub != '+' && addSub != '-') {
			return null;
		}
		
		// The split skips characters inside parentheses, so "a(1-2)" is not treated as a
		// subtraction.
		List<string> splitTypes = splitCommand(ppvar.varcommand,addSub);
	
		if (splitTypes.Count <= 1) {
			return null;
		}

		PPVAR handle = processPPVARGET(new PPVAR(splitTypes[0]));

		for (int i = 1; i < splitTypes.Count; i++) {
		
			PPVAR handleAdd = processPPVARGET(new PPVAR(splitTypes[i]));
			
			if (handle.varResult == null || handleAdd.varResult == null) {
				return null;
			}
			
			// Any string operand makes '+' a concatenation. For example, 2 plus "x" gives "2x".
			if (handle.varResult.GetType() == typeof(string) || handleAdd.varResult.GetType() == typeof(string)) {
				if (addSub == '-') {
					throw new System.InvalidOperationException("Operator `-\' cannot be applied to operands of type `string\' and `string\'");
				}
				handle.varResult = handle.varResult.ToString()+handleAdd.varResult.ToString(); // += always goes to a string.
			} else if (handle.varResult.GetType() == typeof(double) || handleAdd.varResult.GetType() == typeof(double)) {
				if (addSub == '-') {
					handle.varResult = Convert.ToDouble(handle.varResult) - Convert.ToDouble(handleAdd.varResult);
				} else {
					handle.varResult = Convert.ToDouble(handle.varResult) + Convert.ToDouble(handleAdd.varResult);
				}
			} else if (handle.varResult.GetType() == typeof(int) || handleAdd.varResult.GetType() == typeof(int)) {
				if (addSub == '-') {
					handle.varResult = Convert.ToInt32(handle.varResult) - Convert.ToInt32(handleAdd.varResult);
				} else {
					handle.varResult = Convert.ToInt32(handle.varResult) + Convert.ToInt32(handleAdd.varResult);
				}
			} else {
				throw new System.InvalidOperationException("getResultForAddSub: Unsupported type");
			}
		}
		
		ppvar.varResult = handle.varResult;
		ppvar.needsProcessing = (ppvar.varResult == null);

		return ppvar;
	}
	
	private static PPVAR getObjectForPPVar(PPVAR ppvar)
	{
		// '+' is tried before '-', so "a-b+c" splits at '+' first into "a-b" and "c". The left
		// side is then evaluated with '-', which gives (a-b)+c.
		PPVAR newPPVarS = getResultForAddSub(ppvar,'+');
		if (newPPVarS != null) {
			return newPPVarS;
		}
		
		newPPVarS = getResultForAddSub(ppvar,'-');
		if (newPPVarS != null) {
			return newPPVarS;
		}
		
		List<string> splitTypes = splitCommand(ppvar.varcommand);
		
		if (ppvar.varType == null && splitTypes.Count > 0) {
			ppvar.varType = getTypeForString(splitTypes[0].ToString());
		} else if (ppvar.varType == null) {
			UnityEngine.Debug.LogError("[INVALID PLACEHOLDER] : Error Parsing Command: "+ppvar.varcommand+"\nError: command cannot pieces = 0.");
			ppvar.varResult = "[INVALID PLACEHOLDER]";
			ppvar.needsProcessing = (ppvar.varResult == null);
			return ppvar;
		}
		
		for (int i = 1; i < splitTypes.Count; i++) {
			
			string part = splitTypes[i];
			
			if (ppvar == null) {
				return null;
			}
			ppvar = processPartForPPVAR(part,ppvar,true);
		}
		
		// When the last part leaves an object rather than a primitive, that object is used as the
		// result.
		if (ppvar != null && ppvar.varResult == null && ppvar.varObject != null) {
			ppvar.varResult = ppvar.varObject;
		}
		
		if (ppvar != null) {
			ppvar.needsProcessing = (ppvar.varResult == null);
		}
		
		return ppvar;
	}
	
	
	
	private static string getResultForPPForeach(PPForeach fparts)
	{
		fparts.forVar = getObjectForPPVar(fparts.forVar);
		
		if (fparts.forVar != null && fparts.forVar.varResult != null && fparts.member != null) {
			
			if (fparts.forVar.varResult is IEnumerable) {
			
				PPVAR runVar = fparts.forVar;
				// The "ignore." prefix fills the type slot, so the loop that starts at index 1
				// applies the member to each element. The same PPVAR is reused, so every iteration
				// must reset varResult, varObject and varType.
				runVar.varcommand = "ignore."+fparts.member.original;
				string retString = string.Empty;
				foreach(object op in (IEnumerable)fparts.forVar.varResult)
				{
					runVar.varResult = null;
					runVar.varObject = op;
					runVar.varType = runVar.varObject.GetType();
					runVar = getObjectForPPVar(runVar);
					if (runVar.varResult != null) {
						retString+=runVar.varResult.ToString();
					}
				}
				if (retString != string.Empty) {
					return retString;
				}
			} else {
				UnityEngine.Debug.LogError("[INVALID PLACEHOLDER] : Error Parsing Command: "+fparts.forVar.varcommand+"\nError: Cannot have varResult = null OR member = null");
				return "[INVALID PLACEHOLDER]";
			}
		}
	
		return string.Empty;
	}
}

//****************///////*************************///////////////////////////
//PPVAR CLASS/////////*******************//////////////
public class PPForeach {
	public PPVAR forVar;
	public PPMemberFunction member;
	public PPVAR toValue;
}
public class PPMemberFunction {
	public string original;
	public string memberfunction;
	public PPVAR[] parameters;
	
}

public class PPVAR
{
	public string varcommand;
	public object varResult;
	
	public Type varType;
	public object varObject;
	
	public MemberInfo varMember;
	
	public bool needsProcessing = true; //This one determines in processPPVARGET whether to run the operators or whether it has already done it.
	
	public PPVAR(string command)
	{
		varcommand = command.Trim();

		//CheckString for conversions
		if (SimHelper.CountCharsInString(varcommand,'\"') == 2 && varcommand.IndexOf('\"') == 0 && varcommand.IndexOf('\"',1) + 1 == varcommand.Length) {
			varResult = varcommand.Substring(1,varcommand.Length-2);
			needsProcessing = false;
		} else if (varcommand.Contains(".") || varcommand.Contains("$") || varcommand.Contains("(") || varcommand.Contains("["))
		{
			//left for processing
		} else if (varcommand.ToString().Trim().ToLower() == "true") {
			varResult = true;
			needsProcessing = (varResult == null);
		} else if (varcommand.ToString().Trim().ToLower() == "false") {
			varResult = false;
			needsProcessing = (varResult == null);
		} else {
		
			int conversion;
			
			//convert the commandS					
			if (Int32.TryParse(varcommand, out conversion)) {
				//force the Int32
				varResult = conversion;
				needsProcessing = (varResult == null);
			}
		}
	}
}
