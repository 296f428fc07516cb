using System;
using System.Collections;
using System.Collections.Generic;

//Custom class for use with arrays send in the SortedList<string,string[]> class args.
class JaggedComparer : IComparer
{
    //compares the two jagged arrays.
    public int Compare(object x, object y)
    {
        // Both objects must be string arrays with at least one element; anything else throws.
        string[] left = (string[])x;
        string[] right = (string[])y;
        // Only the first element is compared, so arrays with the same first entry count as equal.
        return left[0].CompareTo( right[0] );
    }

}
