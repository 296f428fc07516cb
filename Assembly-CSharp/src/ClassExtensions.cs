/*
 * Two comparers for sorting. vlanCompare orders Vlan objects by ascending Index, and aclCompare
 * orders AccessList objects by Name, so either one can be passed to a List sort.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

/// <summary>
/// used only for VLAN compare.
/// </summary>
class vlanCompare : IComparer<Vlan>
{
    public int Compare(Vlan a, Vlan b)
    {
        if (a.Index < b.Index)
        {
            return -1;
        }
        if (a.Index > b.Index)
        {
            return 1;
        }
        if (a.Index == b.Index)
        {
            return 0;
        }
        return 99;
    }
}

class aclCompare : IComparer<AccessList>
{
    public int Compare(AccessList a, AccessList b)
    {
        // String.Compare without options is culture-sensitive, and it orders a null Name before
        // any non-null one.
        if (String.Compare(a.Name, b.Name) < 0)
        {
            return -1;
        }
        if (String.Compare(a.Name, b.Name) > 0)
        {
            return 1;
        }
        return 0;
    }
}
