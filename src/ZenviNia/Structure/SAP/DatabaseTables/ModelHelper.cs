using System;
using System.Collections.Generic;
using ETABSv1;

/// <summary>
/// Base of the wrappers of the analysis program's interactive database tables: the table key,
/// the field definitions the program reports, the rows held in memory and the column headers
/// each table declares.
/// </summary>
internal abstract class ModelHelper
{
    internal cSapModel SapModel;
    /// <summary>Key of the table in the program.</summary>
    internal string TableKey;
    /// <summary>Name given with the key: the table's name, or the file a display table reads.</summary>
    internal string Name;
    /// <summary>Table version the program reports with the fields; sent back with the rows.</summary>
    internal int FieldsKeyList;
    internal List<FieldDefinition> mAllFields = new List<FieldDefinition>();
    internal List<TableRow> Rows = new List<TableRow>();
    /// <summary>Field key to column header, as each table declares them.</summary>
    internal Dictionary<string, string> ResponseFormat = new Dictionary<string, string>();

    protected ModelHelper(cSapModel model, string tableKey, string name)
    {
        SapModel = model;
        TableKey = tableKey;
        Name = name;
    }

    /// <summary>A wrapper of the same table with the owner's fields and headers, and no rows.</summary>
    protected ModelHelper(ModelHelper owner) : this(owner.SapModel, owner.TableKey, owner.Name)
    {
        FieldsKeyList = owner.FieldsKeyList;
        mAllFields.AddRange(owner.mAllFields);
        foreach (KeyValuePair<string, string> kv in owner.ResponseFormat)
            ResponseFormat[kv.Key] = kv.Value;
    }

    /// <summary>The field of that name (any case), or null.</summary>
    internal FieldDefinition GetField(string name)
    {
        return mAllFields.Find(f => string.Compare(f.Name, name, true) == 0);
    }

    internal void ClearTable()
    {
        Rows.Clear();
    }

    /// <summary>
    /// The keys of the tables the program offers (the tables that may be written). Programs
    /// before version 23 have no editable tables: false, and keys is empty.
    /// </summary>
    internal static bool TryGetPointNames(cSapModel model, double version, out HashSet<string> keys)
    {
        keys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        if (version < 23.0)
            return false;
        int n = 0;
        string[] tableKeys = new string[0], tableNames = new string[0];
        int[] importTypes = new int[0];
        if (model.DatabaseTables.GetAvailableTables(ref n, ref tableKeys, ref tableNames, ref importTypes) != 0)
            return false;
        keys.UnionWith(tableKeys);
        return true;
    }
}
