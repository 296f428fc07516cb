using System;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;


using UnityEngine;
using ProtoBuf;

using SimpleSQL;
using ClassExtensions;

[ProtoContract]
public class SimCommandInfoObject
{
	public SimCommandInfoObject()
	{
		id = -1;
		version = "100";
		worksInDemo = true;
		deviceSupport = "router|switch";
	}

	//******************************
	//Simple Tables notes: IGNORE NEEDED for things like STATIC VARS!
	[Ignore]
	private static string demoFunctionName = "Nothing";
	
	/// <summary>
	/// protobuf-net only serializes instance members, so the ProtoMember attribute on this static
	/// field has no effect.
	/// </summary>
	[ProtoMember(11, IsRequired = true)]
	[Ignore]
	public static char functionParameterDelimiter = '|';
	
	[Ignore]
	private static string demoFunctionParameters; //A quick way to set new command parameters if we need them for demo users! like $buffer or other.
	
	
	//******************************
	[PrimaryKey, AutoIncrement]

	[ProtoMember(1,IsRequired=true)]
	public int id {
		get;
		set;
	}
	
	[ProtoMember(2,IsRequired=true)]
	public string version {
		get;
		set;
	}
	
	[ProtoMember(3,IsRequired=true)]
	public string command_trail {
		get;
		set;
	}
	
	[ProtoMember(4,IsRequired=true)]
	public string description {
		get;
		set;
	}
	
	//IE
	//router|switch
	[ProtoMember(5,IsRequired=true)]
	public string deviceSupport {
		get;
		set;
	}
	
	[ProtoMember(6,IsRequired=true)]
	public string function_name {
		get {
			// An empty name returns null before the demo check, so a command with no function
			// stays inert in the demo version as well.
			if (string.IsNullOrEmpty(_function_name)) {
				return null;
			}
			// In the demo version, unsupported commands are redirected to demoFunctionName and
			// their real function is hidden.
			if (SimulatorInfo.isDemoVersion && !worksInDemo) {
				return SimCommandInfoObject.demoFunctionName;
			}
			return _function_name;
		}
		set {
			_function_name = value;
		}
	}
	
	[ProtoMember(7,IsRequired=true)]
	public string function_parameters {
		get; set; 
	}
	
	[ProtoMember(8,IsRequired=true)]
	public string extra {
		get;
		set;
	}
	
	[ProtoMember(9, IsRequired = true)] //FOR the Demo to simulate a warning if not supported!
	public bool worksInDemo {
		get {
			return (_worksInDemo);
		}
		set {
			_worksInDemo = value;
		}
	}
	
	[ProtoMember(10, IsRequired = true)]
	[Ignore]
	public string original_full_command {
		get;
		set;
	}
	
	//*****//
	[Ignore]
	private string _function_name;
	[Ignore]
	private bool _worksInDemo;
	
	
	[Ignore]
	private Dictionary<string,string> _extraDictionary;
	
	//*****************************************************

	public string getExtraData(string key)
	{
		if (extra == null || extra == string.Empty) {
			return null;
		}
		

		// The dictionary is built once from "key:value|key:value". Changing extra afterwards does
		// not rebuild it. An entry splits at its first colon, so a value may hold colons; one with
		// no colon is skipped, and for a duplicate key the first value wins.
		if (_extraDictionary == null) {
			_extraDictionary = new Dictionary<string, string>();
			
			string[] pairStrings = extra.Split('|');
			foreach(string pairString in pairStrings)
			{
				string[] kv = pairString.Split(new char[] { ':' }, 2);
				if (kv.Length == 2 && !_extraDictionary.ContainsKey(kv[0])) {
					_extraDictionary.Add(kv[0],kv[1]);
				}		
			}
		}

		if (_extraDictionary.ContainsKey(key)) {
			return SimHelper.CleanInput(_extraDictionary[key]);
		}
		return null;
	}
	
	public string[] getFunctionParametersValues()
	{
		if (string.IsNullOrEmpty(this.function_parameters)) {
			return null;
		}
		
		if (SimulatorInfo.isDemoVersion && !worksInDemo) {
			return (SimCommandInfoObject.demoFunctionParameters != null)? SimCommandInfoObject.demoFunctionParameters.Split(functionParameterDelimiter):null;
		}
	
		
		// Placeholders are resolved here unless the function manager defers GET processing to its
		// own call.
		if (!CommandFunctionManager.willProcessGetLater(function_name) && ResponseInterpreter.shouldProcessGETRegex(this.function_parameters)) {
			string[] returnParams = this.function_parameters.Split(functionParameterDelimiter);
		
			//added in 0.77 for correctly number processed parameters in $buffer and other.
			for(int i = 0; i < returnParams.Length; i++)
			{
				// Each piece is evaluated separately, so the delimiter never splits a
				// placeholder's output.
				if (ResponseInterpreter.shouldProcessGETRegex(returnParams[i]))
				{
					returnParams[i] = ResponseInterpreter.processGETCommand(returnParams[i]);
				}
			}
		
			return returnParams;
		}
		return this.function_parameters.Split(functionParameterDelimiter);
	}
	
	//DEVICE SUPPORT FUNCTIONS!
	public bool commandSupportsDevice(string device)
	{
		// This is a substring test, so any text containing "router" counts as supporting "router".
		return (!string.IsNullOrEmpty(this.deviceSupport) && this.deviceSupport.Contains(device));
	}
	
	public bool commandSupportsRouter()
	{
		return commandSupportsDevice("router");
	}
	
	public bool commandSupportsSwitch()
	{
		return commandSupportsDevice("switch");
	}

	public override string ToString()
	{
		return "<CommandInfoObject - ("+command_trail+"): description: "+this.description+", function: "+function_name+", parameters: "+function_parameters+">";
	}
}
