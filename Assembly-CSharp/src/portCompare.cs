/*
 * Orders port names by the number before the slash, then by the number after it, for use as a
 * sorted-collection comparer.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

//Custom class for use in SortedDictionary function calls
class portCompare: IComparer<string>
{
	public int Compare(string a, string b)
	{
		// For "Ethernet1/12", low is 1 and high is 12; a name with no digits beside a slash makes
		// int.Parse throw.
		int firstLow = int.Parse(Regex.Match(a.ToString(), @"\d+(?=/)").ToString());
		int firstHigh = int.Parse(Regex.Match(a.ToString(), @"(?<=/)\d+").ToString());
		int secondLow = int.Parse(Regex.Match(b.ToString(), @"\d+(?=/)").ToString());
		int secondHigh = int.Parse(Regex.Match(b.ToString(), @"(?<=/)\d+").ToString());	

		if (firstLow < secondLow)
		{
			return -1;
		}
		else if (firstLow > secondLow)
		{
			return 1;
		}
		else if (firstLow == secondLow)
		{
			if (firstHigh < secondHigh)
			{
				return -1;
			}
			else if (firstHigh > secondHigh)
			{
				return 1;
			}
			else 
				return 0;
		};

		return 99;
	}
}
