/*
 * Runs a console setup dialog as a step-driven state machine: each call to Start reads the first
 * word of Console.Command, acts on the current step, sets the next prompt and step, then clears
 * the command. Steps 0 to 2 offer the basic dialog and fall back to user mode. Steps 47 to 50 list
 * the queued setupCommands with username passwords masked, then on a yes replay each one through
 * Commands.Execute in global mode. All state is static, so it carries over between calls.
 */
using System;
using System.Net;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public static class SetupIOS
{
	/// <summary>
	/// After a "no", step goes back to 1 rather than 0, so the next run repeats the question
	/// without the banner.
	/// </summary>
	static int step = 0;
	static List<string> setupCommands = new List<string>();
	static string temp = string.Empty;
	static string temp1 = string.Empty;
	/// <summary>
	/// While true, listed lines are indented. An interface or vrf line prints flush and turns
	/// indenting off until an "exit" line.
	/// </summary>
	static bool tab = true;
	static string[] split;
	static string first;
	static int tempI;
	static IPAddress tempIP;
	static IPAddress tempSub;
	
	public static int Step
	{
		get
		{
			return step;
		}
		set
		{
			step = value;
		}
	}
	
	static public void Return()
	{
		More.Start(Console.Prompt() + Console.Command + " \n\n");
	}
	
	static public void Start()
	{
		split = new string[1];
		// An empty command splits to a single empty string, so first is "" and is never null.
		split = Console.Command.Split(' ');
		first = split[0];
		
		if(Console.Mode != "setup")
			Console.Mode = "setup";
		
		switch(step){
		case 0:
			More.Start("\t\t\t---- System Admin Account Setup ----\n\n");
			Console.PromptSet = "Would you like to enter the basic configuration dialog (yes/no): ";
			step++;
			break;
		
		case 1:
			More.Start(Console.Prompt() + Console.Command + "\n\n");
			
			// Any other answer leaves step unchanged, so the same question is asked again.
			if(first == "n" || first == "no"){
				Console.Mode = "user";
				step = 1;
			}
			else if(first == "y" || first == "yes"){
				More.Start("\n");
				Console.PromptSet = "Setup dialog is not yet implemented. Press RETURN to continue to user mode. ";
				step = step + 1;
			}
			break;
			
		case 2:
			Console.Mode = "user";
			step = 1;
			break;
		
		//exit setup
		case 47:
			// With nothing queued, the listing and confirmation are skipped and setup returns to
			// exec at step 0.
			if(setupCommands.Count == 0){
				More.Start("\n\nExiting the basic config setup.\n\n");
				Console.Mode = "exec";
				Console.PromptSet = string.Empty;
				step = 0;
				break;
			}
			
			More.Start("The following configuration will be applied:\n");
			foreach(string s in setupCommands){
				//start interfaces and vrf as a seperate read
				if(s.StartsWith("interface", StringComparison.OrdinalIgnoreCase) || s.StartsWith("vrf", StringComparison.OrdinalIgnoreCase)){
					tab = false;
				}
				//anything nested
				if(tab){
					More.Start("\t");
				}
				//if exiting, stop nesting
				if(s == "exit"){
					tab = true;
				}
				if(s.StartsWith("username", StringComparison.OrdinalIgnoreCase)){
					// The text between the PassLeft and PassRight matches is shown as a
					// placeholder, so the password is not printed.
					More.Start(Regex.Match(s, Rex.PassLeft) + "<user-password> " + Regex.Match(s, Rex.PassRight) + "\n");
				}
				else{
					More.Start(s + "\n");
				}
			}
			More.Start("\n");
			Console.Command = string.Empty;
			step++;
			break;
			
		case 48:
			More.Start(Console.Prompt() + Console.Command + " \n\n");
			
			if(first == "y" || first == "yes"){
				More.Start("Editing is not currently operational in this simulator. To edit, answer no to the next prompt and re-enter setup from the command line again.\n\n");
				Console.PromptSet = "Use this configuration and save it? (yes/no) [y]: ";
				step = 50;
			}
			else if(first == "n" || first == "no" || first == string.Empty){
				Console.PromptSet = "Use this configuration and save it? (yes/no) [y]: ";
				step = 50;
			}
			break;
			
		//Edit Mode
		case 49:
			More.Start(Console.Prompt() + Console.Command + " \n\n");
			Console.PromptSet = "Use this configuration and save it? (yes/no) [y]: ";
			step = 50;
			break;
			
		case 50:
			More.Start(Console.Prompt() + Console.Command + " \n\n");
			
			// An empty answer takes the [y] default. Mode is global while each queued line runs as
			// a command, and the queue is then cleared.
			if(first == "y" || first == "yes" || first == string.Empty){
				Console.Mode = "global";
				foreach(string s in setupCommands){
					Console.Command = s;
					Commands.Execute(string.Empty, null);
				}
				setupCommands.Clear();
				Console.Command = string.Empty;
				step = 0;
				Console.Mode = "exec";
			}
			else if(first == "n" || first == "no"){
				Console.Mode = "exec";
				step = 1;
			}
			break;
		
		default:
			break;
		}
		
		// Clearing here means stale input is never read on the next call.
		Console.Command = string.Empty;
	}
}
