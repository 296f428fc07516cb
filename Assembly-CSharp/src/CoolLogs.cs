/*
 * Writes indented entries to the Unity debug log using one shared static tab depth, which
 * startLevel raises and endLevel lowers so nested START/END banners and Log lines indent together.
 */
using UnityEngine;
using ClassExtensions;

public class CoolLogs : MonoBehaviour
{

    public static int tabLevel = 0;

    public static string getPad()
    {
        return string.Empty.PadLeft(tabLevel, '\t');
    }

    public static void Log(string l, bool usePad = true)
    {
        if (usePad)
        {
            Debug.Log(getPad() + l);
        }
        else
        {
            Debug.Log(l);
        }
    }

    public static void startLevel(string l)
    {
        tabLevel++;
        string startStr = getPad() + "**************************\n";
        startStr = startStr + getPad() + "START: " + l;
        startStr = startStr + getPad() + "\n**************************";
        Log(startStr, false);
    }

    /// <summary>
    /// Prints at the depth its startLevel used, then lowers it; without a matching startLevel the
    /// depth drops below zero and PadLeft throws.
    /// </summary>
    public static void endLevel(string l)
    {
        string startStr = getPad() + "**************************\n";
        startStr = startStr + getPad() + "END: " + l;
        startStr = startStr + getPad() + "\n**************************";
        Log(startStr, false);
        tabLevel--;
    }
}
