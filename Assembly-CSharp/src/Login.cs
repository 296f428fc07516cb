/*
 * Runs the login and enable password dialogs as a static state machine that is called once for
 * each submitted command. The static state is 0 on first entry and 1 while a password is awaited;
 * username, password and attempts carry over between calls, and Console.Pass is true while input
 * is a password. Behaviour branches on the simulator flavour flags isNXOS and isIOS. In the isIOS
 * case it also branches on whether telnetInto[0] is empty (local line) or set (telnet session,
 * using telnetRunningConfig and vty line telnetInto[1]).
 */
using System;

public class Login
{
	/// <summary>
	/// username and password are captured from Console.Command by In and matched by Check.
	/// </summary>
	private static string username;
	private static string password;
	/// <summary>
	/// attempts is reset each time state 0 is entered; the third failed password ends the prompt.
	/// </summary>
	private static int attempts;
	
	/// <summary>
	/// In and Enable share this state, so a dialog left at 1 carries over into the next call of
	/// either; the State setter lets other code reset it.
	/// </summary>
	private static int state = 0;
	public static int State
	{
		set {state = value;}
	}
	
	public Login(){}

	public static void In()
	{
		if(SimulatorInfo.CurrentSimulator().isNXOS)
		{
			if(state == 0)
			{
				// An empty entry only redraws the prompt and MOTD; otherwise the first
				// space-separated word becomes the username and the prompt switches to the
				// password.
				if(Console.Command == string.Empty)
				{
					Console.ConOut += Console.Prompt() + "\n" + RouterConfig.runningConfig._Motd + "\n";
				}
				else
				{
					username = Console.Command.Split(' ')[0];
					state = 1;
					Console.Pass = true;
					Console.ConOut += Console.Prompt()+Console.Command+"\n";
					Console.PromptSet = "password: ";
					Console.Command = string.Empty;
				}
			}
			else if(state == 1)
			{
				// Only the first word of the entry is used. Success and failure both return to
				// state 0, so a failed login starts again at the username prompt.
				password = Console.Command.Split(' ')[0];
				if(Check())
				{
					Console.ConOut += Console.Prompt() + "\nCisco Nexus Operating System (NX-OS) Software\nTAC support: http://www.cisco.com/tac\nCopyright (c) 2002-2013, Cisco Systems, Inc. All rights reserved.\nThe copyrights to certain works contained in this software are\nowned by other third parties and used and distributed under\nlicense. Certain components of this software are licensed under\nthe GNU General Public License (GPL) version 2.0 or the GNU\nLesser General Public License (LGPL) Version 2.1. A copy of each\nsuch license is available at\nhttp://www.opensource.org/licenses/gpl-2.0.php and\nhttp://www.opensource.org/licenses/lgpl-2.1.php\n";
					Console.Mode = "exec";
					Console.Pass = false;
					Console.CurrentUser = username;
					// Random.Next excludes its upper bound, so PID falls in 4000 to 9998.
					Console.PID = (new Random()).Next(4000, 9999);
				}
				else
				{
					Console.ConOut += Console.Prompt() + "\nLogin incorrect\n\nUser Access Verification\n";
					Console.PromptSet = RouterConfig.runningConfig.Switchname + " login: ";
					Console.Pass = false;
				}
				state = 0;
				Console.Command = string.Empty;
			}
		}
		else if(SimulatorInfo.CurrentSimulator().isIOS)
		{
			// An empty telnetInto[0] means a local console or vty session rather than a telnet
			// target.
			if(string.IsNullOrEmpty(Console.telnetInto[0]))
			{
				if(state == 0)
				{
					attempts = 0;
					// The password prompt is skipped for con0 when it has no password and Login is
					// off, or for a vty line with no password and Login on. The vty number comes
					// from stripping leading 'v', 't', 'y' characters, so "vty3" gives 3.
					if((Console.line == "con0" && string.IsNullOrEmpty(RouterConfig.runningConfig.getLine(0,"con").Password) && !RouterConfig.runningConfig.getLine(0,"con").Login) || (Console.line.StartsWith("vty") && string.IsNullOrEmpty(RouterConfig.runningConfig.getLine(int.Parse(Console.line.TrimStart(new char[]{'v','t','y'})),"vty").Password) && RouterConfig.runningConfig.getLine(int.Parse(Console.line.TrimStart(new char[]{'v','t','y'})),"vty").Login))
					{
						Console.print(RouterConfig.runningConfig._Motd+"\n");
						Console.Mode = "user";
						Console.Pass = false;
						Console.Command = string.Empty;
					}
					else
					{
						Console.print(RouterConfig.runningConfig._Motd+RouterConfig.runningConfig._LoginBanner+"\n");
						Console.PromptSet = "Password: ";
						state = 1;
						Console.Pass = true;
						Console.Command = string.Empty;
					}
				}
				else if(state == 1)
				{
					// Plain string equality against the same line's stored password.
					if((Console.line == "con0" && Console.Command == RouterConfig.runningConfig.getLine(0,"con").Password) || (Console.line.StartsWith("vty") && Console.Command == RouterConfig.runningConfig.getLine(int.Parse(Console.line.TrimStart(new char[]{'v','t','y'})),"vty").Password))
					{
						Console.ConOut+=Console.Prompt()+"\n";
						Console.Mode = "user";
						Console.Pass = false;
						Console.Command = string.Empty;
						state = 0;
					}
					else
					{
						Console.ConOut+=Console.Prompt()+"\n";
						Console.Command = string.Empty;
						// The third failure resets state. On a console line it prints the "now
						// available" screen and clears the prompt; on a vty line it closes the
						// telnet session. This choice reads ConsoleCurrent.runningConsole._line,
						// not Console.line.
						if(++attempts >= 3)
						{
							state = 0;
							if(ConsoleCurrent.runningConsole._line.StartsWith("con"))
							{
								Console.print("\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n"+RouterConfig.runningConfig.Switchname+" con0 is now available\n\n\n\n\n\nPress RETURN to get started.\n\n\n\n");
								Console.PromptSet = string.Empty;
							}
							else if(ConsoleCurrent.runningConsole._line.StartsWith("vty"))
							{
								Topology.TelnetClose();
							}
						}
					}
				}
			}
			else
			{
				if(state == 0)
				{
					attempts = 0;
					// For telnet sessions only the target vty line's Login flag decides; with
					// login off the user goes straight to user mode.
					if(!RouterConfig.telnetRunningConfig.getLine(int.Parse(Console.telnetInto[1]),"vty").Login)
					{
						Console.print(RouterConfig.telnetRunningConfig._Motd+"\n");
						Console.Mode = "user";
						Console.Pass = false;
						Console.Command = string.Empty;
					}
					else
					{
						Console.print(RouterConfig.telnetRunningConfig._Motd+RouterConfig.telnetRunningConfig._LoginBanner+"\n");
						Console.PromptSet = "Password: ";
						state = 1;
						Console.Pass = true;
						Console.Command = string.Empty;
					}
				}
				else if(state == 1)
				{
					if(Console.Command == RouterConfig.telnetRunningConfig.getLine(int.Parse(Console.telnetInto[1]),"vty").Password)
					{
						Console.ConOut+=Console.Prompt()+"\n";
						Console.Mode = "user";
						Console.Pass = false;
						Console.Command = string.Empty;
						state = 0;
					}
					else
					{
						Console.ConOut+=Console.Prompt()+"\n";
						Console.Command = string.Empty;
						// After three wrong passwords over telnet, the session is closed with "%
						// Bad passwords".
						if(++attempts >= 3)
						{
							state = 0;
							Console.Pass = false;
							Console.print("% Bad passwords\n");
							Topology.TelnetClose();
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns true when either flavour handled the call and false when neither flag is set.
	/// </summary>
	public static bool Enable()
	{
		if(SimulatorInfo.CurrentSimulator().isNXOS)
		{
			if(state == 0)
			{
				attempts = 0;
				// With neither an enable secret nor an enable password, exec mode is granted at
				// once.
				if(string.IsNullOrEmpty(RouterConfig.runningConfig._EnableSecret) && string.IsNullOrEmpty(RouterConfig.runningConfig._EnablePassword))
				{
					Console.Mode = "exec";
					Console.Pass = false;
					Console.Command = string.Empty;
				}
				else
				{
					Console.PromptSet = "Password: ";
					state = 1;
					Console.Pass = true;
					Console.Command = string.Empty;
				}
			}
			else if(state == 1)
			{
				// A matching secret is accepted; the enable password counts only when no secret is
				// set. "Password:" is printed after each entry whatever the outcome.
				if(Console.Command == RouterConfig.runningConfig._EnableSecret || (string.IsNullOrEmpty(RouterConfig.runningConfig._EnableSecret) && Console.Command == RouterConfig.runningConfig._EnablePassword))
				{
					Console.Mode = "exec";
					Console.Pass = false;
					Console.Command = string.Empty;
					state = 0;
					Console.print("Password:\n");
				}
				else
				{
					Console.Command = string.Empty;
					Console.print("Password:\n");
					if(++attempts >= 3)
					{
						Console.print("% Bad secrets\n\n");
						Console.Mode = "user";
						Console.Pass = false;
						state = 0;
					}
				}
			}
			return true;
		}
		if(SimulatorInfo.CurrentSimulator().isIOS)
		{
			if(state == 0)
			{
				attempts = 0;
				// A console line with no enable credentials goes straight to exec. A vty line with
				// no enable credentials and no con 0 password is refused with "% No password set"
				// and stays in user mode.
				if(ConsoleCurrent.runningConsole._line.StartsWith("con") && string.IsNullOrEmpty(RouterConfig.runningConfig._EnableSecret) && string.IsNullOrEmpty(RouterConfig.runningConfig._EnablePassword))
				{
					Console.Mode = "exec";
					Console.Pass = false;
					Console.Command = string.Empty;
				}
				else if(ConsoleCurrent.runningConsole._line.StartsWith("vty") && string.IsNullOrEmpty(RouterConfig.runningConfig.getLine(0,"con").Password) && string.IsNullOrEmpty(RouterConfig.runningConfig._EnableSecret) && string.IsNullOrEmpty(RouterConfig.runningConfig._EnablePassword))
				{
					Console.print("% No password set\n");
					Console.Mode = "user";
					Console.Command = string.Empty;
					Console.PromptSet = string.Empty;
				}
				else
				{
					Console.PromptSet = "Password: ";
					state = 1;
					Console.Pass = true;
					Console.Command = string.Empty;
				}
			}
			else if(state == 1)
			{
				// The third alternative lets a vty session with no enable credentials use the con
				// 0 password instead.
				if(Console.Command == RouterConfig.runningConfig._EnableSecret || (string.IsNullOrEmpty(RouterConfig.runningConfig._EnableSecret) && Console.Command == RouterConfig.runningConfig._EnablePassword)
				   || (ConsoleCurrent.runningConsole._line.StartsWith("vty") && string.IsNullOrEmpty(RouterConfig.runningConfig._EnablePassword) && string.IsNullOrEmpty(RouterConfig.runningConfig._EnableSecret) && Console.Command == RouterConfig.runningConfig.getLine(0,"con").Password))
				{
					Console.Mode = "exec";
					Console.Pass = false;
					Console.Command = string.Empty;
					state = 0;
					Console.print("Password:\n");
				}
				else
				{
					Console.Command = string.Empty;
					Console.print("Password:\n");
					// After three failures the mode drops to user. The message names secrets if a
					// secret exists, passwords otherwise, and nothing if neither is set.
					if(++attempts >= 3)
					{
						Console.Mode = "user";
						Console.Pass = false;
						state = 0;
						if(!string.IsNullOrEmpty(RouterConfig.runningConfig._EnableSecret))
							Console.print("% Bad secrets\n\n");
						else if(!string.IsNullOrEmpty(RouterConfig.runningConfig._EnablePassword))
							Console.print("% Bad passwords\n\n");
					}
				}
			}
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// A linear scan of runningConfig.Users that needs both fields to match the values captured by
	/// In.
	/// </summary>
	public static bool Check()
	{
		foreach(UserPass j in RouterConfig.runningConfig.Users)
		{
			if(j.Username == username && j.Password == password)
				return true;
		}
		return false;
	}
}
