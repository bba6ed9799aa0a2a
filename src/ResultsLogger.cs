/*
 * Keeps result lines in named groups: ResultGroupTable finds or creates a ResultGroup by
 * case-insensitive name, and each ResultGroup holds ResultLine entries ordered by SortKey, with at
 * most one line per key. AddToGroup takes a line from a file name to its group, while GetNames and
 * GetDisplayNames read the groups back in the order they were added.
 */
using ETABSv1;
using System;
using System.Collections.Generic;

internal class ResultGroupTable
{
    internal List<ResultGroup> Groups = new List<ResultGroup>();
    internal List<String> Labels = new List<string>(), Tags = new List<string>();
    internal String LastName = "";
    internal int LastIndex = -1;
    internal ResultGroupTable() { }

    internal List<String> GetNames()
    {
        List<String> ret = new List<string>();
        foreach (ResultGroup etr in Groups)
            ret.Add(etr.Name);
        return ret;
    }
    internal List<String> GetDisplayNames()
    {
        List<String> ret = new List<string>();
        foreach (ResultGroup etr in Groups)
        {
            ret.Add(etr.Name + ": " + etr.Description);
        }
        return ret;
    }
    /// <summary>
    /// When file differs from LastName (a case-sensitive compare), the group is found by
    /// case-insensitive name or created with the description "File:" plus the name. Otherwise the
    /// group at LastIndex is used.
    /// </summary>
    internal bool AddToGroup(ResultLine message, String file)
    {
        ResultGroup logFile = null;
        if (LastIndex > -1)
            logFile = Groups[LastIndex];
        if (String.Compare(LastName, file) != 0)
        {
            logFile = FindGroup(file);
            if (logFile == null)
            {
                logFile = new ResultGroup(file, "File:" + file);
                Groups.Add(logFile);
            }
        }
        logFile.InsertSorted(message);
        return true;
    }
    internal ResultGroup GetOrCreateGroup(String name, String description)
    {
        ResultGroup group = FindGroup(name);
        if (group == null)
        {
            group = new ResultGroup(name, description);
            Groups.Add(group);
        }
        return group;
    }
    internal ResultGroup FindGroup(String name)
    {
        foreach (ResultGroup etr in Groups)
            if (String.Compare(etr.Name, name, true) == 0)
                return etr;
        return null;
    }
}
internal class ResultGroup
{
    internal List<ResultLine> Lines;
    internal String Description = "";
    internal String Name = "";
    internal List<String> Aliases = new List<string>();
    internal List<String> Notes = new List<string>();

    internal ResultGroup(String name, String module)
    {
        Name = name;
        Description = module;
        Lines = new List<ResultLine>();
    }
    /// <summary>
    /// Scans from the end, so adding keys in rising order costs one comparison each. With keys
    /// [1,3,5], key 4 stops at 3 and is inserted at index 2, key 3 replaces the existing line, and
    /// key 0 falls through to index 0.
    /// </summary>
    internal bool InsertSorted(ResultLine message)
    {
        int i = Lines.Count - 1;
        while (i >= 0)
        {
            if (Lines[i].SortKey == message.SortKey)
            {
                Lines[i] = message;
                return true;
            }
            else if (Lines[i].SortKey < message.SortKey)
            {
                Lines.Insert(i + 1, message);
                return true;
            }
            else
                i--;
        }
        if(i < 0)
            Lines.Insert(0, message);
        return true;
    }
}
