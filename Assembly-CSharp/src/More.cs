using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Pages long output: the first page is printed at once and the rest kept in buffer until Return,
/// Space or Quit.
/// </summary>
public class More
{
	private static string buffer;
	private static string originalMode;

	private static int _width = 80;
	public static int setWidth = 80;

	public static string Buffer
	{
		get 
		{
			return buffer;
		}
		set
		{
			buffer = value;
		}
	}
	
	public static int width
	{
		get 
		{
			return _width;
		}
		set
		{
			setWidth = value;
			_width = value;
		}
	}

	public static string lastLab = string.Empty;
	private static int lastOverflowCharLine = -1;
	private static string _lastOverflowOut = string.Empty;
	private static string _lastInput = null;

	/// <summary>
	/// Prints up to linesPerPage lines from buffer and returns true if text remains. A line longer
	/// than _width (0 wraps nothing) is cut into _width pieces, each extra piece counting as a line,
	/// so a page can run slightly past the limit.
	/// </summary>
	private static bool hasMoreAfterOutputLines(int linesPerPage = 24)
	{
		string msg = string.Empty;
		for (int i = 0; i < linesPerPage; i++)
		{
			if (string.IsNullOrEmpty(buffer))
				break;

			int pos = buffer.IndexOf("\n", StringComparison.OrdinalIgnoreCase);
			if (pos < 0) // If it can't find a \n, set pos to the length of the string
				pos = buffer.Length;
			else
				pos++; // Include the '\n' that we found

			// Take the substring from 0 to pos (a new line if it exists, or the entire thing if not)
			string line = buffer.Substring(0, pos);
			if (_width == 0 || line.TrimEnd('\n').Length <= _width)
				msg += line;
			else
			{
				bool first = true;
				string temp = line;
				while (temp.TrimEnd('\n').Length > _width)
				{
					if(!first)
						msg += "\n";
					first = false;
					msg += temp.Substring(0, _width);
					temp = temp.Remove(0, _width);
					i++;
				}
				if(!first)
					msg+="\n";
				msg += temp;
			}

			buffer = buffer.Remove(0, pos);
			if (string.IsNullOrEmpty(buffer))
			{
				Console.print(msg);
				return false;
			}
		}
		Console.print(msg);
		return !string.IsNullOrEmpty(buffer);
	}

	public More()
	{
	}
	
	public static void Start(string output)
	{
		if(Console.bufferOutput)
		{
			Console.print(output);
			return;
		}
		if (string.IsNullOrEmpty(output))
			return;
		//Add the first page of the buffered page to ConOut, and save the rest of it to Buffer
		if (output.LastIndexOf('\n') <= 0 && output.Length <= _width)
		{
			Console.print(output);
			return;
		} else
		{
			buffer = output;
		}
		// Saved so Return, Space and Quit can restore the mode left when "more" began.
		originalMode = Console.Mode;
		if (hasMoreAfterOutputLines())
		{
			Console.Mode = "more";
			Console.Pass = true;
		}
	}
	
	/// <summary>
	/// Width is swapped only for this call; setting width also overwrites setWidth, which is left
	/// at the temporary value's predecessor.
	/// </summary>
	public static void Start(string output, int terminalWidth)
	{
		int oldWidth = width;
		width = terminalWidth;
		Start(output);
		width = oldWidth;
	}

	/// <summary>
	/// Return advances one line, Space a full page; both leave "more" once buffer is empty.
	/// </summary>
	public static void Return()
	{
		if (!hasMoreAfterOutputLines(1))
		{
			// While doing is set the mode returns to PMode instead and doing is cleared.
			if(!Console.doing)
			{
				Console.Mode = originalMode;
			}
			else
			{
				Console.Mode = Console.PMode;
				Console.doing = false;
			}
			Console.Command = string.Empty;
			Console.Pass = false;
		}
	}

	public static void Space()
	{
		if (!hasMoreAfterOutputLines())
		{
			Console.Command = string.Empty;
			if(!Console.doing)
			{
				Console.Mode = originalMode;
			}
			else
			{
				Console.Mode = Console.PMode;
				Console.doing = false;
			}
			Console.Pass = false;
		}
	}

	public static void Quit()
	{
		Console.Command = string.Empty;
		if(!Console.doing)
		{
			Console.Mode = originalMode;
		}
		else
		{
			Console.Mode = Console.PMode;
			Console.doing = false;
		}
		Console.Pass = false;
	}

	private static double getKeyForInput(string input)
	{
		if ((input.TrimEnd('\n')).LastIndexOf('\n') > 0)
			return input.Length * input.Substring((input.TrimEnd('\n')).LastIndexOf('\n')).Length;
		else
			return input.Length * input.TrimEnd('\n').Length;
	}

	public static string Overflow(string input)
	{
		// Returns the cached result when the width, input text and label/top key are unchanged.
		if (!string.IsNullOrEmpty(_lastOverflowOut) && lastOverflowCharLine == Console.charLine && _lastInput == input && lastLab == Console.labSet + Console.top)
			return _lastOverflowOut;
		_lastInput = input;
		string conOut = string.Empty;
		while (!string.IsNullOrEmpty(input))
		{
			//Find the first \n. If we can't, then add the rest of the string
			int pos = input.IndexOf("\n", StringComparison.OrdinalIgnoreCase);
			if (pos < 0) // If it can't find a \n, set pos to the length of the string
				pos = input.Length;
			else
				pos++; // Include the '\n' that we found

			// Take the substring from 0 to pos (a new line if it exists, or the entire thing if not)
			string line = input.Substring(0, pos);
			// Wraps lines wider than charLine, adding a newline after every full-width piece.
			if (line.TrimEnd('\n').Length <= Console.charLine)
				conOut += line;
			else
			{
				string temp2 = line;
				while (temp2.Length > 0)
				{
					if (temp2.TrimEnd('\n').Length > Console.charLine)
					{
						conOut += temp2.Substring(0, Console.charLine) + "\n";
						temp2 = temp2.Remove(0, Console.charLine);
					}
					else
					{
						conOut += temp2;
						temp2 = string.Empty;
					}
				}
			}
			input = input.Remove(0, pos);
		}
		_lastOverflowOut = conOut;
		lastOverflowCharLine = Console.charLine;
		lastLab = Console.labSet + Console.top;
		return conOut;
	}
	public static void Tab()
	{
	}
	public static void Qmark()
	{
	}
}
