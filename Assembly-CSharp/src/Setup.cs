/*
 * Runs a first-time switch configuration dialog as a state machine. Each call to Start handles one
 * typed answer for the question that step points at: it echoes the answer, chooses the next
 * question through Console.PromptSet and moves step on. The admin password choices are applied at
 * once through Commands.Execute. Later answers become command lines held in setupCommands. At step
 * 47 those lines are listed with passwords masked, and at step 50 they are either run one by one
 * in global mode or discarded. All state is held in static fields, so the dialog's position and
 * partial answers such as addresses and user names carry from call to call until they are
 * overwritten.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;

public static class Setup {
	/// <summary>
	/// Index of the question the next answer belongs to. 0 shows the opening banner and 50 is the
	/// last question. Each case in Start sets it for the following call, and leaving it unchanged
	/// means the same question applies to the next input.
	/// </summary>
	private static int step = 0;
	/// <summary>
	/// Words of the latest command, split on single spaces; only the first word is used as the
	/// answer.
	/// </summary>
	private static String[] split = new string[1];
	private static string first;
	/// <summary>
	/// Key length parsed at step 33; it is reset to 0 at the end of that step whatever the outcome.
	/// </summary>
	private static int tempI = 0;
	/// <summary>
	/// Hold an address and a mask between the prompts that build one setting. The mgmt0,
	/// static-route and both CMP dialogs reuse the same pair, so each value only means something
	/// until the next dialog stores its own.
	/// </summary>
	private static IPAddress tempIP, tempSub;
	/// <summary>
	/// Commands gathered from the answers given after the admin account, kept in the order they
	/// were asked. Step 47 lists them and step 50 runs or discards them. Order matters because
	/// interface and vrf lines open a block that a later exit line closes.
	/// </summary>
	private static List<String> setupCommands = new List<String>();
	/// <summary>
	/// temp first holds the admin password between entry and confirmation and is cleared once the
	/// account is created; after that it holds the extra user's login ID. temp1 holds that user's
	/// password until the username line is queued.
	/// </summary>
	private static String temp = String.Empty, temp1 = String.Empty;
	/// <summary>
	/// tab tracks whether the listing at step 47 indents the next line. secure records the step 1
	/// choice and decides whether steps 2 and 7 call Commands.SecurityCheck.
	/// </summary>
	private static bool tab = true, secure;
	
	/// <summary>
	/// Lets other code read or move the dialog position; setting it to 0 makes the next Start show
	/// the banner again.
	/// </summary>
	public static int Step{
		get{return step;}
		set{step = value;}
	}

	/// <summary>
	/// Writes the current prompt and typed command with a trailing blank line through More.Start,
	/// the same echo most steps begin with, without touching step or the queue.
	/// </summary>
	public static void Return() {
		More.Start(Console.Prompt()+Console.Command+" \n\n");
	}

	/// <summary>
	/// Handles one answer per call. Each case echoes the prompt and answer, then checks the answer.
	/// On acceptance it sets Console.PromptSet to the next question and step to that question's
	/// number. On an answer it does not recognise it leaves step alone, so the same question
	/// applies again.
	/// </summary>
	public static void Start() {
		// Only the first space-separated word counts, so "yes please" is read as "yes". An empty
		// line splits to [""], so first is empty, which most questions take as their bracketed
		// default. A leading space also leaves first empty: " no" splits to ["", "no"].
		split = Console.Command.Split(' ');
		first = split[0];
    
	    // The mode is forced back to setup on every call, which undoes any exec or global mode
	    // left behind by an earlier step.
	    if(Console.Mode != "setup") {	
	      Console.Mode = "setup";
	    }

	    switch(step) {
	      // Step 0 ignores the answer. It makes sure a running configuration object exists, shows
	      // the admin banner and asks the first question.
	      case 0: 
	    	if(RouterConfig.runningConfig == null) {
	  			RouterConfig.runningConfig = new RouterConfig();
	      	}
	        More.Start("\t\t\t---- System Admin Account Setup ----\n\n");     
	        Console.PromptSet = "Do you want to enforce secure password standard (yes/no) [y]: ";
	        step = 1;     
	        break;
	      case 1:
	        More.Start(Console.Prompt()+Console.Command+"\n\n");	
	        // Comparisons use ordinary string equality, so they are case-sensitive: "Yes" or "Y"
	        // matches neither branch and the question repeats. Empty means the default [y].
	        if(first == "y" || first == "yes" || first == String.Empty) {          
	          // The strength-check setting is applied immediately rather than queued. The mode is
	          // switched to global for the single Commands.Execute and then restored, and the
	          // command text is cleared so it is not read as an answer.
	          Console.Mode = "global";
	          Console.Command = "password strength-check";
	          Commands.Execute();	
	          Console.Mode = "setup";
	          Console.Command = String.Empty; 
	          secure = true;         
	        } else if(first == "n" || first == "no") {          
	          Console.Mode = "global";
	          Console.Command = "no password strength-check";
	          Commands.Execute();	   
	          Console.Mode = "setup";  
	          Console.Command = String.Empty; 
	          secure = false;        
	        } else {	         
	          break;  
	        }
	        Console.PromptSet = "\tEnter the password for \"admin\": ";       
	        step = 2;
	        // Console.Pass stays true through steps 2 and 3 and is set false only once the
	        // password is confirmed.
	        Console.Pass = true;
	        break;	      
	      case 2:	       
	        More.Start(Console.Prompt()+" \n");
	        // An empty password is refused and step stays at 2. When secure is set, a password
	        // that fails Commands.SecurityCheck also leaves step at 2, and any message comes from
	        // that method.
	        if(first == String.Empty) {	          
	            More.Start("\tInvalid admin password. Please try again.\n\n");	      
	        } else if(!String.IsNullOrEmpty(first)) {	         
	          if(secure) {
	            if(!Commands.SecurityCheck(first)) {
	              break;
	            } 
	          }        
	          // Because first is only the first word, a password typed with spaces is cut at the
	          // first space; "ab cd" is stored as "ab".
	          temp = first;
	          Console.PromptSet = "\tConfirm the password for \"admin\": ";   
	          step = 3;
	        }
	        break;  
	      case 3:	 	        
	        More.Start(Console.Prompt()+" \n");
	        if(!String.IsNullOrEmpty(first)) {
	          // CompareTo returning 0 means an exact match with the stored password. An empty
	          // confirmation matches no branch, so step 3 is asked again.
	          if(first.CompareTo(temp) == 0) {	          
	            Console.Pass = false;
	            Console.Mode = "global";
	            // The admin account is created here through Commands.Execute and is not added to
	            // setupCommands, so it stays in effect even if the queued configuration is
	            // declined at step 50.
	            Console.Command = "username admin password "+temp+" role network-admin";
	            Commands.Execute();
	            Console.Mode = "setup";
	            Console.Command = String.Empty;
	            temp = String.Empty;	            
	            More.Start("\n\n         ---- Basic System Configuration Dialog ----\n\n" +
	                       "This setup utility will guide you through the basic configuration "+
	                       "of the system. Setup configures only enough connectivity for "+
	                       "management of the system.\n\n"+
	                       "*Note: setup is mainly used for configuring the system initially, "+
	                       "when no configuration is present. So setup always assumes system "+
	                       "defaults and not the current system configuration values.\n\n"+ 
	                       "Press Enter at anytime to skip a dialog. Use ctrl-c at anytime " +
	                       "to skip the remaining dialogs.\n\n");
	            Console.PromptSet = "Would you like to enter the basic configuration dialog (yes/no): ";
	            step = 4;
	          } else {
	            More.Start("\tadmin password confirmation failed. Please try again.\n\n");
	            Console.PromptSet = "\tEnter the password for \"admin\": ";
	            step = 2;
	          }              	          
	        }	       
	        break;
	      case 4:	     	        
	        More.Start(Console.Prompt()+Console.Command+"\n\n");
	        // Answering no sets the mode to exec and step to 1, ending the dialog with nothing
	        // queued. An empty or unrecognised answer keeps step 4, because this question has no
	        // default.
	        if(first == "n" || first == "no") {
	          step = 1;     
	          Console.Mode = "exec";     
	        } else if(first == "y" || first == "yes") {
	          More.Start("\n");
	          Console.PromptSet = "\tCreate another login account (yes/no) [n]: ";
	          step = 5;
	        }	      
	        break;
	      // Steps 5 to 9 can add one more login. An empty answer at step 6 or 7 abandons it and
	      // goes straight to the SNMP question, and nothing is queued until step 9 has the role.
	      case 5:
	        More.Start(Console.Prompt()+Console.Command+" \n\n");
	        if(first == "n" || first == "no" || first == String.Empty) {
	          Console.PromptSet = "\tConfigure read-only SNMP community string (yes/no) [n]: ";
	          step = 10;
	        } else if(first == "y" || first == "yes") {
	          Console.PromptSet = "\t\tEnter the user login ID: ";
	          step = 6;
	        }
	        break;
	      case 6:
	        More.Start(Console.Prompt()+Console.Command+"\n\n");
	        if(first == String.Empty) {	        
		        Console.PromptSet = "\tConfigure read-only SNMP community string (yes/no) [n]: ";
		        step = 10;
		        Console.Pass = false;
	        } else if(!String.IsNullOrEmpty(first)) {
	        	temp = first;
	          	Console.PromptSet = "\t\tEnter the password for \""+temp+"\": ";
	          	step = 7;
	          	Console.Pass = true;
	        }
	        break;
	      // When secure is set, the same strength check as for the admin password applies, and a
	      // failing password keeps step 7.
	      case 7:
	        More.Start(Console.Prompt()+" \n\n");
	        if(first == String.Empty) {	           
	          Console.Pass = false;
	          More.Start("\t\tWarning: Incomplete configuration (ignored).\n\n");
	          Console.PromptSet = "\tConfigure read-only SNMP community string (yes/no) [n]: ";
	          step =10;
	        } else if(!String.IsNullOrEmpty(first)) {	          
	          if(secure) {
	            if(!Commands.SecurityCheck(first)) {
	              break;
	            } 
	          }	         
	          temp1 = first;
	          Console.PromptSet = "\t\tConfirm the password for \""+temp+"\": ";     
	          step = 8;
	        }      
	        break;
	      case 8:       
	        More.Start(Console.Prompt()+" \n\n");         
	        if(!String.IsNullOrEmpty(first)) {	         
	          if(first.CompareTo(temp1) == 0) {	                   
	            Console.Pass = false;
	            More.Start("\n");
	            Console.PromptSet = "\t\tEnter the user role [network-operator]: ";	           
	            step = 9;
	          } else {
	            More.Start("\n\t\tUser password confirmation failed. Please try again.\n\n");
	            Console.PromptSet = "\t\tEnter the password for \""+temp+"\": ";          
	            step = 7;
	          }                    	        
	        }		        
	        break;
	      case 9:
	        More.Start(Console.Prompt()+Console.Command+" \n\n");
	        // An empty role falls back to network-operator, and any non-empty word is used as the
	        // role without a check. Either way the queued line carries the password in plain text;
	        // step 47 masks it when listing.
	        if(first == String.Empty) {	        
	          setupCommands.Add("username "+temp+" password "+temp1+" role network-operator");         
	          Console.PromptSet = "\tConfigure read-only SNMP community string (yes/no) [n]: ";
	          step = 10;
	        } else if(!String.IsNullOrEmpty(first)) {	         
	          setupCommands.Add("username "+temp+" password "+temp1+" role "+first);              
	          Console.PromptSet = "\tConfigure read-only SNMP community string (yes/no) [n]: ";
	          step = 10;
	        }      
	      	Console.Pass = false;
	        break;
	      // Steps 10 to 13 queue at most one read-only and one read-write community. At steps 12
	      // and 13 an empty string is not accepted and the prompt repeats. The string is taken as
	      // typed, so "public" queues "snmp-server community public ro".
	      case 10:	       
	        More.Start(Console.Prompt()+Console.Command+" \n\n");
	        if(first == "n" || first == "no" || first == String.Empty) {         
	          Console.PromptSet = "\tConfigure read-write SNMP community string (yes/no) [n]: ";
	          step = 11;
	        } else if(first == "y" || first == "yes") {
	          Console.PromptSet = "\t\tSNMP community string : ";
	          step = 12;
	        }
	        break;
	      case 11: 
	        More.Start(Console.Prompt()+Console.Command+" \n\n");
	        if(first == "n" || first == "no" || first == String.Empty) {	         
	          Console.PromptSet = "\tEnter the switch name: ";
	          step = 14;	        	      
	        } else if(first == "y" || first == "yes") {
	          Console.PromptSet = "\t\tSNMP community string : ";
	          step = 13;
	        }
	        break;
	      case 12:	       
	        More.Start(Console.Prompt()+Console.Command+" \n\n");
	        if(!String.IsNullOrEmpty(first)) {
	          setupCommands.Add("snmp-server community "+first+" ro");
	          Console.PromptSet = "\tConfigure read-write SNMP community string (yes/no) [n]: ";
	          step = 11;
	        }	       
        	break;	      
	      case 13:       
	        More.Start(Console.Prompt()+Console.Command+" \n\n");
	        if(!String.IsNullOrEmpty(first)) {	     
	          setupCommands.Add("snmp-server community "+first+" rw");
	          Console.PromptSet = "\tEnter the switch name : ";
	          step = 14;
	        }	        	
        	break;
	      // The switch name is optional. An empty answer queues nothing, but the dialog moves to
	      // step 15 either way.
	      case 14: 
	        More.Start(Console.Prompt()+Console.Command+" \n\n");
	        if(!String.IsNullOrEmpty(first)) {	         
	          setupCommands.Add("switchname "+first); 	          
	        }
	        Console.PromptSet = "\tEnable license grace period? (yes/no) [n]: ";
	        step =15;
	        break;	      
	      // An answer other than yes, no or empty queues nothing here but still moves on to step
	      // 16.
	      case 15: 
	        More.Start(Console.Prompt()+Console.Command+"\n\n");
	        if(first == "y" || first == "yes") {
	          setupCommands.Add("license grace-period");
	        } else if(first == "n" || first == "no" || first == String.Empty) {
	          setupCommands.Add("no license grace-period");
	        }
	        Console.PromptSet = "\tContinue with Out-of-band (mgmt0) management configuration? (yes/no) [y]: ";
	        step = 16;
	        break;
	      case 16: 
	        More.Start(Console.Prompt()+Console.Command+" \n\n");
	        if(first == "n" || first == "no") {
	          Console.PromptSet = "\tConfigure the default-gateway? (yes/no) [y]: ";
	          step = 19;
	        } else if(first == "y" || first == "yes" || first == String.Empty) {
	          Console.PromptSet = "\t\tMgmt0 IPv4 address : ";
	          step = 17;
	        }
	        break;     
	      case 17:
	        More.Start(Console.Prompt()+Console.Command+" \n");
	        if(first == String.Empty) {	       
	          Console.PromptSet = "\tConfigure the default-gateway? (yes/no) [y]: ";
	          step = 19;        
	          More.Start ("\n");        
	        } else if(!String.IsNullOrEmpty(first)) { 
	          IPAddress address; 
	          if(IPAddress.TryParse(first, out address) && address.ToString() == first) {           
	            tempIP = IPAddress.Parse(first);	         
	            More.Start ("\n");          
	            Console.PromptSet = "\t\tMgmt0 IPv4 netmask : ";
	            step = 18;             
	          } else {         
	            More.Start ("\t\tInvalid IPv4 format. Should be of form 'X.X.X.X', where each\n" +
	                        "\t\tletter corresponds to a decimal number between 0 and 255.\n");
	          }            
	        }          
	        break; 	    
	      case 18: 	        
	        More.Start(Console.Prompt()+Console.Command+" \n");
	        if(first == String.Empty) {	          
	            More.Start("\t\tWarning: Incomplete configuration (ignored).\n\n");
	            Console.PromptSet = "\tConfigure the default-gateway? (yes/no) [y]: ";
	            step = 19;
	        } else if(!String.IsNullOrEmpty(first)) {	         
	          IPAddress address;
	          if(IPAddress.TryParse(first, out address) && address.ToString() == first) {                      
	            if(Regex.IsMatch(first, Rex.Subnet)) {	              
	              setupCommands.Add("interface mgmt0");
	              setupCommands.Add("ip address "+tempIP+" "+first);
	              setupCommands.Add("no shutdown");
	              setupCommands.Add("exit");
	              More.Start("\n");
	              Console.PromptSet = "\tConfigure the default-gateway? (yes/no) [y]: ";	             
	              step = 19;
	            } else {
	              More.Start("\t\tInvalid subnet.\n");	
	            }                                            
	          } else {
	            More.Start("\t\tInvalid IPv4 format. Should be of form 'X.X.X.X', where each\n" +
	                       "\t\tletter corresponds to a decimal number between 0 and 255.\n");
	          }
	        } 
	        break;	     	     
	      case 19:       
	        More.Start(Console.Prompt()+Console.Command+" \n\n");
	        if(first == "n" || first == "no") {
	          Console.PromptSet = "\tConfigure advanced IP options? (yes/no) [n]: ";
	          step = 21;
	        } else if(first == "y" || first == "yes" || first == String.Empty) {
	          Console.PromptSet = "\t\tIPv4 address of the default-gateway : ";
	          step = 20;
	        }
	        break;
	      case 20:        
	        More.Start(Console.Prompt()+Console.Command+" \n");
	        if(first == String.Empty) {	         
	          Console.PromptSet = "\tConfigure advanced IP options? (yes/no) [n]: ";
	          step = 21;
	          More.Start("\n");
	        } else if(!String.IsNullOrEmpty(first)) {	         
	          IPAddress address;
	          if(IPAddress.TryParse(first, out address) && address.ToString() == first) {            
	            // The gateway is queued as a default route inside the management VRF block. That
	            // block is closed by exit, so later lines are no longer inside it.
	            setupCommands.Add("vrf context management");
	            setupCommands.Add("ip route 0.0.0.0/0 "+first);
	            setupCommands.Add("exit");	            
	            More.Start("\n");	            
	            Console.PromptSet = "\tConfigure advanced IP options? (yes/no) [n]: ";
	            step = 21;
	          } else {             
	              More.Start("\t\tInvalid IPv4 format. Should be of form 'X.X.X.X', where each\n" +
	                         "\t\tletter corresponds to a decimal number between 0 and 255.\n");
	          }          
	        }      
	        break;
	      // Declining the advanced options jumps straight to the telnet question at step 30,
	      // skipping the static route, DNS and domain name.
	      case 21:	        
	        More.Start(Console.Prompt()+Console.Command+" \n\n");
	        if(first == "y" || first == "yes") {
	          Console.PromptSet = "\tConfigure static route? (yes/no) [n]: ";
	          step = 22;
	        } else if(first == "n" || first == "no" || first == String.Empty) {
	          Console.PromptSet = "\tEnable the telnet service? (yes/no) [n]: ";
	          step = 30;
	        }
	        break;
	      case 22: 
	        More.Start(Console.Prompt()+Console.Command+" \n\n");
	        if(first == "y" || first == "yes") {
	          Console.PromptSet = "\t\tDestination prefix : ";
	          step = 23;
	        } else if(first == "n" || first == "no" || first == String.Empty) {
	          Console.PromptSet = "\tConfigure the DNS IPv4 address? (yes/no) [n]: ";
	          step = 26;
	        }
	        break;
	      case 23:        
	        More.Start(Console.Prompt()+Console.Command+" \n");
	        if(first == String.Empty) {	          
	          Console.PromptSet = "\tConfigure the DNS IPv4 address? (yes/no) [n]: ";
	          step = 26;          
	          More.Start("\n");         
	        } else if(!String.IsNullOrEmpty(first)) {
	          IPAddress address; 
	          if(IPAddress.TryParse(first, out address) && address.ToString() == first) {              
	            // tempIP is overwritten with the destination prefix, replacing the mgmt0 address,
	            // which by this point has already been queued if it was complete.
	            tempIP = IPAddress.Parse(first);            
	            More.Start("\n");					            
	            Console.PromptSet = "\t\tDestination prefix mask : ";
	            step = 24;            
	          } else {             
	            More.Start("\t\tInvalid IPv4 format. Should be of form 'X.X.X.X', where each\n" +
	                       "\t\tletter corresponds to a decimal number between 0 and 255.\n");
	          } 
	        } 
	        break;
	      case 24:        
	        More.Start(Console.Prompt()+Console.Command+" \n");
	        if(first == String.Empty) {	          
	          More.Start("\t\tWarning: Incomplete configuration (ignored).\n\n");
	          Console.PromptSet = "\tConfigure the DNS IPv4 address? (yes/no) [n]: ";
	          step = 26;	          
	        } else if(!String.IsNullOrEmpty(first)) {
	          IPAddress address;
	          if(IPAddress.TryParse(first, out address) && address.ToString() == first) {
	            // Only the mask is tested against Rex.Subnet here; tempIP is not compared with it.
	            if(Regex.IsMatch(first, Rex.Subnet)) {                      
	              tempSub = address;             
	              More.Start("\n");             
	              Console.PromptSet = "\t\tNext hop IPv4 address : ";
	              step = 25;
	            } else {
	              More.Start("\t\tInconsistent address and mask.\n");	 
	            }                              
	          } else {
	            More.Start("\t\tInvalid IPv4 format. Should be of form 'X.X.X.X', where each\n" +
	                       "\t\tletter corresponds to a decimal number between 0 and 255.\n");
	          } 
	        }  
	        break;
	      case 25:
	        More.Start(Console.Prompt()+Console.Command+" \n\n");
	        if(first == String.Empty) {	         
	          More.Start("\t\tWarning: Incomplete configuration (ignored).\n\n");
	          Console.PromptSet = "\tConfigure the DNS IPv4 address? (yes/no) [n]: ";
	          step = 26;
	        } else if(!String.IsNullOrEmpty(first)) {
	          IPAddress address;
	          if(IPAddress.TryParse(first, out address) && address.ToString() == first) {            
	            setupCommands.Add("ip route "+tempIP+" "+tempSub+" "+first);
	            Console.PromptSet = "\t\tConfigure the DNS IPv4 address? (yes/no) [n] : ";
	            step = 26;
	          } else {             
	            More.Start("\t\tInvalid IPv4 format. Should be of form 'X.X.X.X', where each\n" +
	                       "\t\tletter corresponds to a decimal number between 0 and 255.\n");
	          }           
	        }
	        break;
	      case 26:
	        More.Start(Console.Prompt()+Console.Command+" \n\n");
	        if(first == "y" || first == "yes") {
	          Console.PromptSet = "\t\tDNS IPv4 address 1: ";
	          step = 27;
	        } else if(first == "n" || first == "no" || first == String.Empty) {
	          Console.PromptSet = "\tConfigure the default domain name? (yes/no) [n]: ";
	          step = 28;
	        }
	        break;
	      // One DNS server is taken. After a valid address or an empty answer the dialog moves on
	      // to the domain-name question.
	      case 27: 
	        More.Start(Console.Prompt()+Console.Command+"\n\n");
	        if(first == String.Empty) {	         
	          Console.PromptSet = "\tConfigure the default domain name? (yes/no) [n]: ";
	          step = 28;
	        } else if(!String.IsNullOrEmpty(first)) {
	          IPAddress address;
	          if(IPAddress.TryParse(first, out address) && address.ToString() == first) {            
	            setupCommands.Add("ip name-server "+first);
	            More.Start("\n");
	            Console.PromptSet = "\t\tConfigure the default domain name? (yes/no) [n] : ";
	            step = 28;
	          } else {              	                
	            More.Start("\t\tInvalid IPv4 format. Should be of form 'X.X.X.X', where each\n" +
	                       "\t\tletter corresponds to a decimal number between 0 and 255.\n");
	          }            
	        }      
	        break;
	      case 28:        
	        More.Start(Console.Prompt()+Console.Command+"\n\n");
	        if(first == "y" || first == "yes") {
	          Console.PromptSet = "\t\tDefault domain name : ";
	          step = 29;
	        } else if(first == "n" || first == "no" || first == String.Empty) {
	          Console.PromptSet = "\tEnable the telnet service? (yes/no) [n]: ";
	          step = 30;
	        }
	        break;
	      // An empty domain name queues nothing but still advances to step 30.
	      case 29:		        
	        More.Start(Console.Prompt()+Console.Command+"\n\n");
	        if(!String.IsNullOrEmpty(first)) {	         
	          setupCommands.Add("ip domain-name "+first);
	        }		        
	        Console.PromptSet = "\tEnable the telnet service? (yes/no) [n]: ";
	        step = 30;	       
        	break;	   
	      case 30: 
	        More.Start(Console.Prompt()+Console.Command+" \n\n");
	        // Telnet gets an explicit enable or disable line either way. An empty answer takes the
	        // [n] default and queues "no feature telnet".
	        if(first == "n" || first == "no" || first == String.Empty) {
	          setupCommands.Add("no feature telnet");
	          Console.PromptSet = "\tEnable the ssh service? (yes/no) [y]: ";
	          step = 31;	        
	        } else if(first == "y" || first == "yes") {	      
	          setupCommands.Add("feature telnet");  
	          Console.PromptSet = "\tEnable the ssh service? (yes/no) [y]: ";
	          step = 31;
	        }
	        break;
	      // Declining ssh queues "no feature ssh" and skips the key questions. Accepting, or the
	      // empty default, leads to step 32, and "feature ssh" is queued only after a key line at
	      // step 32 or 33.
	      case 31: 
	        More.Start(Console.Prompt()+Console.Command+" \n\n");
	        if(first == "n" || first == "no") {
	          setupCommands.Add("no feature ssh");          
	          Console.PromptSet = "\tConfigure ntp server? (yes/no) [n]: ";
	          step = 34;
	        } else if(first == "y" || first == "yes" || first == String.Empty) {	
	          Console.PromptSet ="\t\tType of ssh key you would like to generate (dsa/rsa) [rsa]: ";
	          step = 32;
	        }
	        break;
	      case 32: 
	        More.Start(Console.Prompt()+Console.Command+" \n");
	        if(first == String.Empty) {	         
	          Console.PromptSet = "\t\tNumber of key bits? <1024 to 2048> [1024]: ";
	          step = 33;          
	        } else if(first == "dsa" || first == "rsa") {
	          if(first == "dsa") {
	            setupCommands.Add("ssh key dsa 1024 force");
	            setupCommands.Add("feature ssh");
	            More.Start("\t\tThe number of key bits for dsa have been set to 1024.\n");	            
	            step = 34;	             	            
	            Console.PromptSet = "\tConfigure ntp server (yes/no) [n]: ";
	          } else if(first == "rsa") {	            
	            Console.PromptSet = "\t\tNumber of key bits? <1024 to 2048> [1024]: ";
	            step = 33;
	          }	         
	          More.Start("\n");
	        } else { 	         
	          Console.PromptSet = "\t\tInvalid.\tType of ssh key you would like to generate (dsa/rsa) [rsa]: ";
	        }
	        break;
	      case 33: 
	        More.Start(Console.Prompt()+Console.Command+" \n");
	        // An empty answer queues a 1024-bit rsa key. Otherwise the number must parse, lie from
	        // 768 to 2048 inclusive and be a multiple of 8. For example, 1536 is accepted, 1030
	        // fails because 1030 % 8 is 6, and 4096 is out of range. Each failure prints its own
	        // message and keeps step 33.
	        if(first == String.Empty) {	          
	          setupCommands.Add("ssh key rsa 1024 force");
	          setupCommands.Add("feature ssh");	            
	          Console.PromptSet = "\tConfigure ntp server? (yes/no) [n]: ";
	          step = 34;
	          More.Start("\n");
	        } if(!String.IsNullOrEmpty(first)) {	       
	          if(int.TryParse(first, out tempI)) {              
	            if(tempI >= 768 && tempI <= 2048) {	
	              if(tempI%8 == 0) {  	             
	                setupCommands.Add("ssh key rsa "+tempI+" force");
	                setupCommands.Add("feature ssh");	            
	                Console.PromptSet = "\tConfigure ntp server? (yes/no) [n]: ";
	                step = 34;
	                More.Start("\n");		              
	              } else {	               
	                More.Start("\t\tThe number of key bits should be a multiple of eight.\n");
	              }             
	            } else {	                 	            
	              More.Start("\t\tThe number of key bits should be with in the limits specified.\n");
	            }          
	          } else {	         	          
	            More.Start("\t\tInvalid.\n");
	          }
	        }      
	        tempI = 0;
	        break;
	      case 34: 
	        More.Start(Console.Prompt()+Console.Command+" \n\n");
	        if(first == "n" || first == "no" || first == String.Empty) {	         
	          Console.PromptSet = "\tConfigure default interface layer (L3/L2) [L3]: ";	          
	          step =36;	        
	        } else if(first == "y" || first == "yes") {	          
	          Console.PromptSet = "\t\tNTP server IPv4 address : ";	          
	          step = 35;
	        }
	        break;
	      // The NTP server line binds the server to the management VRF. A bad address prints the
	      // format message and keeps step 35.
	      case 35:	     
	        More.Start(Console.Prompt()+Console.Command+" \n");
	        if(first == String.Empty) {
	          More.Start("\n");	         
	          Console.PromptSet = "\tConfigure default interface layer (L3/L2) [L3]: ";
	          step = 36;	          
	        } else if(!String.IsNullOrEmpty(first)) {	          
	          IPAddress address;
	          if(IPAddress.TryParse(first, out address) && address.ToString() == first) {	            
	            setupCommands.Add("ntp server "+first+" use-vrf management");
	            More.Start("\n");	            
	            Console.PromptSet = "\tConfigure default interface layer (L3/L2) [L3]: ";
	          	step = 36;
	          } else {	          
	            More.Start("\t\tInvalid IPv4 format. Should be of form 'X.X.X.X', where each\n" +
	                       "\t\tletter corresponds to a decimal number between 0 and 255.\n");
	          }
	        }	       
	        break;
	      // Only the exact words L3 and L2 are accepted, so "l3" repeats the question; empty means
	      // L3. Exactly one switchport default line is queued for an accepted answer.
	      case 36: 
	        More.Start(Console.Prompt()+Console.Command+" \n\n");
	        if(first == "L3" || first == String.Empty) {
	          setupCommands.Add("no system default switchport");
	          Console.PromptSet = "\tConfigure default switchport interface state (shut/noshut) [shut]: ";
	          step = 37;
	        } else if(first == "L2") {
	          setupCommands.Add("system default switchport");
	          Console.PromptSet = "\tConfigure default switchport interface state (shut/noshut) [shut]: ";
	          step = 37;
	        }		        
	        break;	 	      
	      // Empty or shut queues the shutdown default and noshut queues its negation; anything
	      // else repeats step 37.
	      case 37: 
	        More.Start(Console.Prompt()+Console.Command+" \n\n");
	        if(first == "noshut") {
	          setupCommands.Add("no system default switchport shutdown");
	          Console.PromptSet = "\tConfigure CoPP system profile (strict/moderate/lenient/dense/skip) [strict]: ";
	          step = 38;
	        } else if(first == "shut" || first == String.Empty) {
	          setupCommands.Add("system default switchport shutdown");
	          Console.PromptSet = "\tConfigure CoPP system profile (strict/moderate/lenient/dense/skip) [strict]: ";
	          step = 38;
	        }		        
	        break;
	      case 38: 
	        More.Start(Console.Prompt()+Console.Command+" \n\n");
	        // The four profile names queue a copp line, empty queues the strict default, and skip
	        // moves on without queuing one.
	        if(first == "strict" || first == "moderate" || first == "lenient" || first == "dense") {
	          setupCommands.Add("copp profile "+first);
	          Console.PromptSet = "\tConfigure CMP processor on current sup (slot 5)? (yes/no) [y]: "; 
	          step = 39;
	        } else if(first == "skip") {	         
	          Console.PromptSet = "\tConfigure CMP processor on current sup (slot 5)? (yes/no) [y]: ";	         
	          step = 39;
	        } else if(first == String.Empty) {
	          setupCommands.Add("copp profile strict");
	          Console.PromptSet = "\tConfigure CMP processor on current sup (slot 5)? (yes/no) [y]: ";
	          step = 39;
	        }
	        break;
	      // Steps 39 to 42 configure the CMP port on slot 5 and steps 43 to 46 the one on slot 6,
	      // each reusing tempIP and tempSub. Declining, or leaving the address empty, skips that
	      // slot.
	      case 39: 
	        More.Start(Console.Prompt()+Console.Command+"\n\n");
	        if(first == "y" || first == "yes" || first == String.Empty) {
	          Console.PromptSet = "\t\tcmp-mgmt IPv4 address : ";
	          step = 40;
	        } else if(first == "n" || first == "no") {
	          Console.PromptSet = "\tConfigure CMP processor on current sup (slot 6)? (yes/no) [y]: ";
	          step = 43;
	        }		        
	        break;
	      case 40: 
	        More.Start(Console.Prompt()+Console.Command+"\n\n");
	        if(first == String.Empty) {	          
	          Console.PromptSet = "\tConfigure CMP processor on current sup (slot 6)? (yes/no) [y]: ";
	          step = 43;	          
	        } else if(!String.IsNullOrEmpty(first)) {
	          IPAddress address;
	          if(IPAddress.TryParse(first, out address) && address.ToString() == first) {	           
	            tempIP = address;	            
	            More.Start("\n");	            
	            Console.PromptSet = "\t\tcmp-mgmt IPv4 netmask : ";
	            step = 41;
	          } else {	            
	            More.Start("\t\tInvalid IPv4 format. Should be of form 'X.X.X.X', where each\n" +
	                       "\t\tletter corresponds to a decimal number between 0 and 255.\n");
	          }
	        }	       
	        break;
	      case 41: 
	        More.Start(Console.Prompt()+Console.Command+"\n\n");
	        if(first == String.Empty) {	         
	          More.Start("\t\tWarning: Incomplete configuration (ignored).\n\n");
	          Console.PromptSet = "\tConfigure CMP processor on current sup (slot 6)? (yes/no) [y]: ";
	          step = 43;
	        } else if(!String.IsNullOrEmpty(first)) {
	          IPAddress address;
	          if(IPAddress.TryParse(first, out address) && address.ToString() == first) {			       	
	            if(Regex.IsMatch(first, Rex.Subnet)) {		                
	              tempSub = address;              
	              More.Start("\n");	              
	              Console.PromptSet = "\t\tIPv4 address of the default gateway : ";
	              step = 42;
	            } else {               
	              More.Start("\t\tInvalid subnet.\n");
	            }	                  
	          } else {	            	
	            More.Start("\t\tInvalid IPv4 format. Should be of form 'X.X.X.X', where each\n" +
	                       "\t\tletter corresponds to a decimal number between 0 and 255.\n");
	          }
	        }	       
	        break;
	      case 42:	        
	        More.Start(Console.Prompt()+Console.Command+"\n\n");
	        // The gateway is optional. An empty answer still queues the interface block with its
	        // address and mask, while a valid address adds an ip default-gateway line before exit.
	        // Nothing for the slot is queued unless both address and mask were valid.
	        if(first == String.Empty) {		          
	          setupCommands.Add("interface cmp-mgmt module 5");
	          setupCommands.Add("ip address "+tempIP+" "+tempSub);
	          setupCommands.Add("exit");	          
	          Console.PromptSet = "\tConfigure CMP processor on current sup (slot 6)? (yes/no) [y]: ";
	          step = 43;
	        } else if(!String.IsNullOrEmpty(first)) {
	          IPAddress address;
	          if(IPAddress.TryParse(first, out address) && address.ToString() == first) {            
	            setupCommands.Add("interface cmp-mgmt module 5");
	            setupCommands.Add("ip address "+tempIP+" "+tempSub);
	            setupCommands.Add("ip default-gateway "+first);
	            setupCommands.Add("exit");	            
	            Console.PromptSet = "\tConfigure CMP processor on current sup (slot 6)? (yes/no) [y]: ";
	            More.Start("\n");
	            step = 43;
	          } else {	            
	            More.Start("\t\tInvalid IPv4 format. Should be of form 'X.X.X.X', where each\n" +
	                       "\t\tletter corresponds to a decimal number between 0 and 255.\n");
	          }	    
	        }    	      
	        break;
	      case 43: 
	        More.Start(Console.Prompt()+Console.Command+"\n\n");
	        if(first == "y" || first == "yes" || first == String.Empty) {
	          Console.PromptSet = "\t\tcmp-mgmt IPv4 address : ";
	          step = 44;
	        } else if(first == "n" || first == "no") {
	          Console.PromptSet = "Would you like to edit the configuration? (yes/no) [n]: ";
	          step = 47;
	          // Step 47 needs no answer, so Start is called again at once to list the queue in the
	          // same pass. The nested call re-reads Console.Command, which still holds this
	          // answer, but step 47 does not use it.
	          Start();
	        }		        
	        break;
	      case 44:      
	        More.Start(Console.Prompt()+Console.Command+"\n\n");
	        if(first == String.Empty) {	         
	          Console.PromptSet = "Would you like to edit the configuration? (yes/no) [n]: ";
	          step = 47;
	          Start();	        
	        } else if(!String.IsNullOrEmpty(first)) {
	          IPAddress address;
	          if(IPAddress.TryParse(first, out address) && address.ToString() == first) {	            
	            tempIP = address;
	            Console.PromptSet = "\t\tcmp-mgmt IPv4 netmask : ";
	            step = 45;
	          } else {	            
	            More.Start("\t\tInvalid IPv4 format. Should be of form 'X.X.X.X', where each\n" +
	                       "\t\tletter corresponds to a decimal number between 0 and 255.\n");
	          }
	        }	        
	        break;
	      case 45:        
	        More.Start(Console.Prompt()+Console.Command+"\n\n");
	        if(first == String.Empty) {
	          More.Start("\t\tWarning: Incomplete configuration (ignored).\n\n");
	          Console.PromptSet = "Would you like to edit the configuration? (yes/no) [n]: ";	          
	          step = 47;	         
	          Start();
	        } else if(!String.IsNullOrEmpty(first)) {
	          IPAddress address;
	          if(IPAddress.TryParse(first, out address) && address.ToString() == first) {	           
	            if(Regex.IsMatch(first, Rex.Subnet)) {	            
	              tempSub = address;
	              Console.PromptSet = "\t\tIPv4 address of the default gateway : ";
	              step = 46;
	            } else {
	              More.Start("\t\tInvalid subnet.\n");
	            }		                  
	          } else {	            
	            More.Start("\t\tInvalid IPv4 format. Should be of form 'X.X.X.X', where each\n" +
	                       "\t\tletter corresponds to a decimal number between 0 and 255.\n");
	          }
	        }	       
	        break;	 
	      case 46:	        
	        More.Start(Console.Prompt()+Console.Command+"\n\n");
	        if(first == String.Empty) {	          
	          setupCommands.Add("interface cmp-mgmt module 6");
	          setupCommands.Add("ip address "+tempIP+" "+tempSub);
	          setupCommands.Add("exit");
	          Console.PromptSet = "Would you like to edit the configuration? (yes/no) [n]: ";	         
	          step = 47;
	          Start();
	        } else if(!String.IsNullOrEmpty(first)) {
	          IPAddress address;
	          if(IPAddress.TryParse(first, out address) && address.ToString() == first) {            
	            setupCommands.Add("interface cmp-mgmt module 6");
	            setupCommands.Add("ip address "+tempIP+" "+tempSub);
	            setupCommands.Add("ip default-gateway "+first);
	            setupCommands.Add("exit");
	            Console.PromptSet = "Would you like to edit the configuration? (yes/no) [n]: ";
	            More.Start("\n");
	            step = 47;
	            Start();
	          } else {             
	            More.Start("\t\tInvalid IPv4 format. Should be of form 'X.X.X.X', where each\n" +
	                       "\t\tletter corresponds to a decimal number between 0 and 255.\n");
	          }          
	        }	       
	        break;    	      
	      case 47:
	        // With nothing queued, setup ends at once and step returns to 0. The admin account
	        // from step 3 stays in effect.
	        if(setupCommands.Count == 0) {          
	          More.Start("\n\nExiting the basic config setup.\n\n");
	          Console.Mode = "exec";
	          Console.PromptSet = String.Empty;
	          step = 0;           
	        } else {	       
	          More.Start("The following configuration will be applied:\n");
	          foreach(String s in setupCommands) {
	            // Indenting is switched off by a line starting with interface or vrf before that
	            // line prints, and it stays off until an exit line has printed. Each block from
	            // its opening line through exit is therefore printed flush, and every other line
	            // gets a leading tab. tab keeps its value between runs.
	            if(s.StartsWith("interface", StringComparison.OrdinalIgnoreCase) || s.StartsWith("vrf", StringComparison.OrdinalIgnoreCase)) {
	              tab = false;
	            }
	            if(tab) {
	              More.Start("\t");
	            }
	            if(s == "exit") {
	              tab = true;
	            }
	            if(s.StartsWith("username", StringComparison.OrdinalIgnoreCase)) {
	              // For username lines, the text "<user-password>" is printed between the
	              // Rex.PassLeft and Rex.PassRight matches in place of the full line.
	              More.Start(Regex.Match(s, Rex.PassLeft)+"<user-password> "+Regex.Match(s, Rex.PassRight)+"\n");	              
	            } else {	              
	              More.Start(s+"\n");
	            }
	          }
	          More.Start("\n");
	          step = 48;
	          // Step 48 handles the reply to the edit question, which the step that came here had
	          // already set as the prompt.
	          Console.Command = String.Empty;
	        }
	        break;	      
	      case 48:
	        More.Start(Console.Prompt()+Console.Command+" \n\n");	        
	        // Yes and no both lead to the save question at step 50; yes only adds a notice first.
	        // Any other answer repeats step 48.
	        if(first == "y" || first == "yes") {
	          More.Start("Editing is not currently operational in this simulator. To edit, answer no to the next prompt and re-enter setup from the command line again.\n\n");
	          Console.PromptSet = "Use this configuration and save it? (yes/no) [y]: ";
	          step = 50;
	        } else if(first == "n" || first == "no" || first == String.Empty) {
	          Console.PromptSet = "Use this configuration and save it? (yes/no) [y]: ";
	          step = 50;
	        }
	        break;
	      case 49:	        
	        More.Start(Console.Prompt()+Console.Command+" \n\n");         
	        Console.PromptSet = "Use this configuration and save it? (yes/no) [y]: ";
	        step = 50;	       
	        break;
	      case 50:
	        More.Start(Console.Prompt()+Console.Command+" \n\n"); 	        
	        // Accepting runs every queued line in order through Commands.Execute in global mode,
	        // as steps 1 and 3 do for single commands. It then resets step to 0 and returns to
	        // exec mode. Declining discards the queue and sets step to 1.
	        if(first == "y" || first == "yes" || first == String.Empty) {          
	          Console.Mode = "global";
	          foreach(String s in setupCommands) {
	            Console.Command = s;
	            Commands.Execute(); 
	          }	          
	          // The queue is emptied after the apply, and when the configuration is declined, so the
	          // next setup run starts with nothing queued.
	          setupCommands.Clear();
	          Console.Command = String.Empty;
	          step = 0;
	          Console.Mode = "exec";	          
	        } else if(first == "n" || first == "no") {	          
	          setupCommands.Clear();
	          step = 1;
	          Console.Mode = "exec";	                  
	        }	        
	        break;
	      default: break;		
	    }	
	    // Every pass ends with the shared command text emptied, whichever branch ran, including
	    // the nested calls made from steps 43 to 46.
	    Console.Command = String.Empty;
	}
}
