/*
 * Serializable pair of strings: an alias name and its value.
 */
using UnityEngine;
using System;


[System.Serializable]
public class DeveloperConsoleAlias
{
    /// <summary>
    /// Both fields start empty rather than null.
    /// </summary>
    public string aliasName = string.Empty;
    public string aliasValue = string.Empty;
}
