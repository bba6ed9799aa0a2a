/*
 * Wraps the model's database tables as rows of string fields that are read from the program,
 * edited in memory and written back. DatabaseTableBase reads a table's column definitions and
 * records through GetAllFieldsInTable and GetTableForEditingArray into mAllFields and Rows. It
 * offers row lookup, insertion and filtering, then flattens Rows into one array for
 * SetTableForEditingArray and can apply the edits. DisplayTable reads display tables after
 * choosing which load cases and combinations they cover. The subclasses fix each table's name and
 * ResponseFormat entries, and the baking methods follow one order: load, add or change rows, then
 * write with apply set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ETABSv1;
using ZenviNia;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure.SAP.DatabaseTables
{
    public static class SAPTableUtils
    {
        /// <summary>
        /// Maps a flag to one of two fixed lookup strings, the first for true.
        /// </summary>
        public static string GetYesNo(bool boolean) => boolean ? StringTable.Lookup(20469) : StringTable.Lookup(20472);
    }
}

/// <summary>
/// In-memory copy of one editable database table: mAllFields holds its column definitions and Rows
/// its records, each a TableRow keyed by field name. SapModel, TableKey and FieldsKeyList are used
/// here without being declared, so they come from ModelHelper. Callers load the table, change Rows,
/// then call WriteToDatabase.
/// </summary>
internal class DatabaseTableBase : ModelHelper
{
    /// <summary>
    /// Set once a load has returned at least the column definitions; EnsureLoaded reads it to skip
    /// further loads.
    /// </summary>
    private bool mHasBeenWritten;
    internal string[] PendingNames = new string[0];
    public string TableName = "";
    /// <summary>
    /// Copying constructor: only TableName is copied here, and the rest is handed to ModelHelper's
    /// own copying constructor.
    /// </summary>
    public DatabaseTableBase(DatabaseTableBase owner) : base(owner) { TableName = owner.TableName; }
    /// <summary>
    /// The given name is passed twice to the base, and TableName starts empty.
    /// </summary>
    public DatabaseTableBase(ETABSv1.cSapModel sm, string name) : base(sm, name, name) { TableName = "";}
    public enum EditMode { Add, Unique, Replace }
    /// <summary>
    /// Loading comes before clearing, so with clear set the column definitions stay while the
    /// loaded rows are dropped, leaving an empty table with known columns.
    /// </summary>
    public void ReloadTables(bool clear) { LoadRowsFromDatabase(); if (clear) ClearRows(); }
    /// <summary>
    /// Appends to mAllFields and Rows without clearing them first. mHasBeenWritten is set only
    /// when one of the two calls succeeds, so EnsureLoaded keeps retrying until a load works.
    /// </summary>
    internal void LoadRowsFromDatabase()
    {
        string[] fieldNames = Array.Empty<string>();
        string[] tableNames = Array.Empty<string>(), fields = Array.Empty<string>();
        int NumberRecords = 0;
        string[] FieldName = Array.Empty<string>(), Description = Array.Empty<string>(), defaultVal = Array.Empty<string>(), options = Array.Empty<string>();
        bool[] importable = Array.Empty<bool>();
        // Fetches the column definitions. Both branches below read defaultVal, options and
        // importable by index, but only the fallback branch reads FieldName.
        int ret = SapModel.DatabaseTables.GetAllFieldsInTable(TableKey, ref FieldsKeyList, ref NumberRecords, ref FieldName, ref Description, ref defaultVal, ref options, ref importable);
        int NumberTables = 0;
        // Fetches all records as one flat array, fields, holding NumberTables records of
        // tableNames.Length values each, record after record. TableName is passed as the second
        // argument.
        int ret2 = SapModel.DatabaseTables.GetTableForEditingArray(TableKey, TableName, ref FieldsKeyList, ref tableNames, ref NumberTables, ref fields);

        // An empty column name makes the header unusable; ret2 is forced to 1 so control falls
        // through to the definitions-only branch.
        foreach (string s in tableNames)
        {
            if (String.IsNullOrEmpty(s))
            {
                ret2 = 1;
                break;
            }
        }
        if (ret2 == 0)
        {
            NumberRecords = tableNames.Length;
            for(int i = 0; i < tableNames.Length; i++)
            {
                string fieldName = tableNames[i];
                // The column's position i is also the definition's last argument.
                FieldDefinition f = new FieldDefinition("", fieldName, defaultVal[i], options[i], importable[i], i);
                mAllFields.Add(f);
            }
            // Each record occupies a block of tableNames.Length values. With 3 columns, record 1
            // (count = 1) starts at index 3, and its third value is at 3 + 2 = 5.
            for (int count = 0; count < NumberTables; count++)
            {
                TableRow record = new TableRow(this);
                Rows.Add(record);
                int numRecordsT = count * tableNames.Length;
                for (int j = 0; j < NumberRecords; j++)
                {
                    string keyName = tableNames[j];
                    if (String.IsNullOrEmpty(keyName))
                        continue;
                    int fieldValueIndex = numRecordsT + j;
                    string fieldValue = fields[fieldValueIndex];
                    record[keyName] = fieldValue;
                }
            }
            mHasBeenWritten = true;
        }
        else
        {
            // When the record read fails but the definitions read works, only the columns are
            // added and Rows is left as it was; this still counts as loaded.
            if (ret == 0)
            {
                // Definitions with an empty name are skipped, but i still advances, so each kept
                // definition keeps its position in the program's list.
                for (int i = 0; i < FieldName.Length; i++)
                {
                    string fieldName = FieldName[i];
                    if (string.IsNullOrEmpty(fieldName))
                        continue;
                    FieldDefinition f = new FieldDefinition("", fieldName, defaultVal[i], options[i], importable[i], i);
                    mAllFields.Add(f);
                }
                mHasBeenWritten = true;
            }
        }
    }
    /// <summary>
    /// True only for a non-null, non-empty array with no null or empty entry.
    /// </summary>
    private bool VerifyFieldNames(string[] tableNames)
    {
        if (tableNames == null)
            return false;
        if(tableNames.Length == 0)
            return false;

        foreach (string s in tableNames)
        {
            if (s == null)
                return false;
            if (String.IsNullOrEmpty(s))
                return false;
        }
        return true;
    }
    /// <summary>
    /// forced is passed on as the clear flag, so a first forced load keeps the columns but leaves
    /// Rows empty; once a load has worked, later calls do nothing.
    /// </summary>
    internal void EnsureLoaded(bool forced)
    {
        if (!mHasBeenWritten)
            ReloadTables(forced);
    }
    /// <summary>
    /// Returns the first row whose value under id equals value by string.Compare, which is
    /// case-sensitive. Rows without that key are skipped, and null is returned when nothing
    /// matches.
    /// </summary>
    public TableRow FindRow(string id, string value)
    {
        foreach (TableRow record in Rows)
        {
            string res;
            if (!record.TryGetValueWithKey(id, out res))
                continue;
            if (string.Compare(value, res) == 0)
                return record;
        }
        return null;
    }
    /// <summary>
    /// The id value is written either way, so a row created here is appended at the end already
    /// carrying its key.
    /// </summary>
    public TableRow FindOrAddRow(string id, string value)
    {
        TableRow record = FindRow(id, value);
        if (record == null)
            record = AddRow();
        record[id] = value;
        return record;
    }
    /// <summary>
    /// index follows List.Insert rules: from 0 to Rows.Count, where Rows.Count appends.
    /// </summary>
    internal TableRow InsertRow(int index)
    {
        TableRow record = new TableRow(this);
        Rows.Insert(index, record);
        return record;
    }
    internal TableRow AddRow()
    {
        TableRow record = new TableRow(this);
        Rows.Add(record);
        return record;
    }
    /// <summary>
    /// Walks from the end so that RemoveAt doesn't shift rows not yet visited. Rows whose value is
    /// in values are kept, as are rows that lack the field. A null field changes nothing.
    /// </summary>
    internal void KeepRowsIn(FieldDefinition field, HashSet<string> values)
    {
        if (field == null)
            return;
        for(int i = Rows.Count - 1; i >= 0; i--)
        {
            if(!Rows[i].TryGetValueWithKey(field.Name, out string val))
                continue;
            else if (!values.Contains(val))
                Rows.RemoveAt(i);
        }
    }
    /// <summary>
    /// Counterpart of KeepRowsIn: removes rows whose value is in values, keeps rows lacking the
    /// field and walks backwards for the same reason.
    /// </summary>
    internal void RemoveRowsIn(FieldDefinition field, HashSet<string> values)
    {
        if (field == null)
            return;
        for (int i = Rows.Count - 1; i >= 0; i--)
        {
            if (!Rows[i].TryGetValueWithKey(field.Name, out string val))
                continue;
            else if (values.Contains(val))
                Rows.RemoveAt(i);
        }
    }
    internal void ClearRows()
    {
        int count = Rows.Count;
        // count is taken before the loop because Rows shrinks with each removal of the head
        // row.
        for (int i = 0; i < count; i++)
            RemoveRowAt(0);
    }
    internal void RemoveRowAt(int index)
    {
        Rows.RemoveAt(index);
    }
    /// <summary>
    /// Writes Rows without applying them to the model.
    /// </summary>
    internal bool WriteTables() => WriteToDatabase(false);
    /// <summary>
    /// Flattens Rows record by record in mAllFields order, the same layout LoadRowsFromDatabase
    /// reads, and a row missing a field sends an empty string. With 2 rows and fields A, B, C the
    /// array is A1, B1, C1, A2, B2, C2. Returns false without calling the program when there are no
    /// rows or no columns.
    /// </summary>
    internal bool WriteToDatabase(bool apply)
    {
        int n = Rows.Count;
        if (n == 0)
            return false;
        TableRow first = Rows.First();
        List<string> keys = mAllFields.ConvertAll(x => x.Name);
        if (keys.Count == 0)
            return false;
        List<string> values = new List<string>();
        foreach (TableRow record in Rows)
        {
            foreach(string s in keys)
            {
                if (record.TryGetValueWithKey(s, out string val))
                    values.Add(val);
                else
                    values.Add("");
            }
        }
        // Copied into locals because the API takes these by ref.
        int key = FieldsKeyList;
        string[] fs = values.ToArray();
        string[] keyss = keys.ToArray();
        int recordCount = Rows.Count;
        SapModel.DatabaseTables.SetTableForEditingArray(TableKey, ref key, ref keyss, recordCount, ref fs);

        // With apply set, the edits are committed at once through CommitEditedTables; otherwise
        // only SetTableForEditingArray has been called.
        if (apply)
            CommitEditedTables(SapModel);
        return true;
    }
    /// <summary>
    /// Applies the tables edited on sm and returns true when ApplyEditedTables returns 0; the
    /// counts and text it fills in are discarded.
    /// </summary>
    internal static bool CommitEditedTables(ETABSv1.cSapModel sm)
    {
        int nfe = 0, nw = 0, nen = 0, ret = 0;
        string fname = "";
        return !Convert.ToBoolean(sm.DatabaseTables.ApplyEditedTables(true, ref nfe, ref nw, ref nen, ref ret, ref fname));
    }
}
/// <summary>
/// Read-only view of a display table. Columns come from LoadFields and rows from
/// GetTableForDisplayArray, limited to the load cases and combinations named in ReadDisplayRows.
/// </summary>
internal class DisplayTable : ModelHelper
{
    /// <summary>
    /// Set to the first field name passed to ReadDisplayRows.
    /// </summary>
    internal string ActiveName;
    internal string DisplayTableName = "";
    /// <summary>
    /// Copying constructor that also carries over the display name and the active name.
    /// </summary>
    public DisplayTable(DisplayTable owner) : base(owner) { DisplayTableName = owner.DisplayTableName; ActiveName = owner.ActiveName; }
    public DisplayTable(ETABSv1.cSapModel sm, string name) : base(sm, name, name) { DisplayTableName = ""; }
    public DisplayTable(ETABSv1.cSapModel sm, string name, string fileName) : base(sm, name, fileName) { DisplayTableName = ""; }
    /// <summary>
    /// The table's field definitions, as the program gives them, that its rows are read by.
    /// </summary>
    private void LoadFields()
    {
        int n = 0;
        string[] keys = Array.Empty<string>(), names = Array.Empty<string>(), desc = Array.Empty<string>(), units = Array.Empty<string>();
        bool[] importable = Array.Empty<bool>();
        if (SapModel.DatabaseTables.GetAllFieldsInTable(TableKey, ref FieldsKeyList, ref n, ref keys, ref names, ref desc, ref units, ref importable) == 0)
            for (int i = 0; i < keys.Length; i++)
                if (!string.IsNullOrEmpty(keys[i]))
                    mAllFields.Add(new FieldDefinition("", keys[i], desc[i], units[i], importable[i], i));
    }
    /// <summary>
    /// Selects one name for display: value true puts it among the load combinations and false among
    /// the load cases, with the file-import check off.
    /// </summary>
    public void SetSelectedItem(string field, bool value) => ReadDisplayRows(new List<string>(), new List<string>() { field }, new List<bool>() { value }, false);
    public void ReadDisplayRows(List<string> loadpatterns, List<string> fieldNames, List<bool> displayValues, bool importFromFile)
    {
        string[] fieldNamesT = Array.Empty<string>();
        string[] tableNames = Array.Empty<string>();
        string[] values = Array.Empty<string>();
        int NumRecords = 0;

        // Columns are fetched once, and later calls reuse mAllFields.
        if (mAllFields.Count == 0)
            LoadFields();
        if (fieldNames.Count > 0)
            ActiveName = fieldNames[0];

        List<string> PositiveDisplayFields = new List<string>(), NegativeDisplayFields = new List<string>();
        // displayValues is read in step with fieldNames, so it needs at least as many entries.
        for (int count = 0; count < fieldNames.Count; count++)
        {
            if (displayValues[count])
                NegativeDisplayFields.Add(fieldNames[count]);
            else
                PositiveDisplayFields.Add(fieldNames[count]);
        }
        if (PositiveDisplayFields.Count > 0 || NegativeDisplayFields.Count > 0)
        {
            // Load pattern selection is set to a single empty name. An empty case or combination
            // list is sent the same way, as a one-element array holding an empty string.
            string[] emptyField = new string[] { "" };
            int error = SapModel.DatabaseTables.SetLoadPatternsSelectedForDisplay(ref emptyField);
            string[] PositiveField = PositiveDisplayFields.Count > 0 ? PositiveDisplayFields.ToArray() : new string[] { "" };
            error = SapModel.DatabaseTables.SetLoadCasesSelectedForDisplay(ref PositiveField);
            string[] negativeField = NegativeDisplayFields.Count > 0 ? NegativeDisplayFields.ToArray() : new string[] { "" };
            error = SapModel.DatabaseTables.SetLoadCombinationsSelectedForDisplay(ref negativeField);
        }
        int NumberTables = 0;
        int ret = SapModel.DatabaseTables.GetTableForDisplayArray(TableKey, ref fieldNamesT, DisplayTableName, ref FieldsKeyList, ref tableNames, ref NumberTables, ref values);
        ClearTable();
        NumRecords = tableNames.Length;
        List<FieldDefinition> fields = new List<FieldDefinition>();

        // Maps each returned column to its definition by case-insensitive name. Empty or unknown
        // headers get a null slot, so index j still lines up with the value array.
        for (int i = 0; i < NumRecords; i++)
        {
            string fieldName = tableNames[i];
            if (string.IsNullOrEmpty(fieldName))
                fields.Add(null);
            else
            {
                FieldDefinition fieldFound = mAllFields.Where(x => string.Compare(x.Name, fieldName, true) == 0).FirstOrDefault();
                fields.Add(fieldFound);
            }
        }
        // When the read fails, no rows are added.
        if (ret == 0)
        {
            for (int count = 0; count < NumberTables; count++)
            {
                bool unableToImportLoadPattern = false;
                TableRow record = new TableRow(this);
                for (int j = 0; j < NumRecords; j++)
                {
                    // Same flat layout as the editing read: record count starts at count *
                    // NumRecords.
                    int numRecordsT = count * NumRecords;
                    int fieldValueIndex = numRecordsT + j;
                    // When importing from a file, the first column is tested by checkLoadCombo,
                    // and a match drops the whole record.
                    if (importFromFile && j == 0)
                    {
                        unableToImportLoadPattern = checkLoadCombo(values[fieldValueIndex]);
                        if (unableToImportLoadPattern)
                            break;
                    }
                    FieldDefinition field = fields[j];
                    if (field != null)
                    {
                        string fieldValue = values[fieldValueIndex];
                        record[field.Name] = fieldValue;
                    }
                }
                // continue skips Rows.Add, so the partly filled record is dropped.
                if (unableToImportLoadPattern)
                    continue;

                Rows.Add(record);
            }
        }
    }

    /// <summary>
    /// True when v equals either of two fixed lookup strings, ignoring case.
    /// </summary>
    private bool checkLoadCombo(string v)
    {
        bool found = false;
        if (string.Compare(v, StringTable.Lookup(16397), true) == 0)
            return true;
        if(string.Compare(v, StringTable.Lookup(16417), true) == 0) { return true; }
        return found;
    }
}
/// <summary>
/// Editable table whose name is a fixed lookup string, with no extra behaviour.
/// </summary>
internal class DefaultTable : DatabaseTableBase
{
    public DefaultTable(ETABSv1.cSapModel sm) : base(sm, StringTable.Lookup(16858)) {}
}
/// <summary>
/// Editable table whose name is a fixed lookup string, with no extra behaviour.
/// </summary>
internal class SelectionTable : DatabaseTableBase
{
    public SelectionTable(ETABSv1.cSapModel sm) : base(sm, StringTable.Lookup(16393)) { }
}
/// <summary>
/// Base for tables that share thirteen ResponseFormat entries. They are set in this constructor,
/// before any subclass constructor body adds its own.
/// </summary>
internal abstract class MappedTableBase : DatabaseTableBase
{
    internal MappedTableBase(ETABSv1.cSapModel sm, string name) : base(sm, name)
    {
        ResponseFormat[StringTable.Lookup(16443)] = StringTable.Lookup(16462);
        ResponseFormat[StringTable.Lookup(16455)] = StringTable.Lookup(16448);
        ResponseFormat[StringTable.Lookup(16475)] = StringTable.Lookup(16490);
        ResponseFormat[StringTable.Lookup(16480)] = StringTable.Lookup(16527);
        ResponseFormat[StringTable.Lookup(16516)] = StringTable.Lookup(16541);
        ResponseFormat[StringTable.Lookup(16536)] = StringTable.Lookup(16551);
        ResponseFormat[StringTable.Lookup(16573)] = StringTable.Lookup(16588);
        ResponseFormat[StringTable.Lookup(16577)] = StringTable.Lookup(16599);
        ResponseFormat[StringTable.Lookup(16622)] = StringTable.Lookup(16612);
        ResponseFormat[StringTable.Lookup(16635)] = StringTable.Lookup(16654);
        ResponseFormat[StringTable.Lookup(16645)] = StringTable.Lookup(16657);
        ResponseFormat[StringTable.Lookup(16679)] = StringTable.Lookup(16690);
        ResponseFormat[StringTable.Lookup(16714)] = StringTable.Lookup(16722);
    }
}
internal class MappedSectionTable : MappedTableBase
{
    public MappedSectionTable(ETABSv1.cSapModel sm) : base(sm, StringTable.Lookup(16744)) { }
}
internal class MappedLoadTable : MappedTableBase
{
    public MappedLoadTable(ETABSv1.cSapModel sm) : base(sm, StringTable.Lookup(17424)) { }
}
internal class MappedAreaTable : MappedTableBase
{
    public MappedAreaTable(ETABSv1.cSapModel sm) : base(sm, StringTable.Lookup(17695)) { }
}
/// <summary>
/// Adds four entries on top of the shared thirteen.
/// </summary>
internal class MappedSpringTable : MappedTableBase
{
    public MappedSpringTable(ETABSv1.cSapModel sm) : base(sm, StringTable.Lookup(17734))
    {
        ResponseFormat[StringTable.Lookup(17838)] = StringTable.Lookup(17826);
        ResponseFormat[StringTable.Lookup(17847)] = StringTable.Lookup(17840);
        ResponseFormat[StringTable.Lookup(17857)] = StringTable.Lookup(17891);
        ResponseFormat[StringTable.Lookup(17913)] = StringTable.Lookup(17928);
    }
}
internal class MappedGroupTable : MappedTableBase
{
    public MappedGroupTable(ETABSv1.cSapModel sm) : base(sm, StringTable.Lookup(17950)) { }
}
/// <summary>
/// Adds eleven entries on top of the shared thirteen.
/// </summary>
internal class MappedJointTable : MappedTableBase
{
    public MappedJointTable(ETABSv1.cSapModel sm) : base(sm, StringTable.Lookup(18012))
    {
        ResponseFormat[StringTable.Lookup(18068)] = StringTable.Lookup(18084);
        ResponseFormat[StringTable.Lookup(18107)] = StringTable.Lookup(18123);
        ResponseFormat[StringTable.Lookup(18115)] = StringTable.Lookup(18130);
        ResponseFormat[StringTable.Lookup(18152)] = StringTable.Lookup(18172);
        ResponseFormat[StringTable.Lookup(18161)] = StringTable.Lookup(18177);
        ResponseFormat[StringTable.Lookup(18199)] = StringTable.Lookup(18214);
        ResponseFormat[StringTable.Lookup(18238)] = StringTable.Lookup(18227);
        ResponseFormat[StringTable.Lookup(18249)] = StringTable.Lookup(18264);
        ResponseFormat[StringTable.Lookup(18256)] = StringTable.Lookup(18275);
        ResponseFormat[StringTable.Lookup(18303)] = StringTable.Lookup(18292);
        ResponseFormat[StringTable.Lookup(18314)] = StringTable.Lookup(18330);
    }
}
internal class MappedCaseTable : MappedTableBase
{
    public MappedCaseTable(ETABSv1.cSapModel sm) : base(sm, StringTable.Lookup(16954)) { }
}
/// <summary>
/// Adds three entries on top of the shared thirteen.
/// </summary>
internal class MappedStoryTable : MappedTableBase
{
    public MappedStoryTable(ETABSv1.cSapModel sm) : base(sm, StringTable.Lookup(17022))
    {
        ResponseFormat[StringTable.Lookup(17142)] = StringTable.Lookup(17157);
        ResponseFormat[StringTable.Lookup(17178)] = StringTable.Lookup(17198);
        ResponseFormat[StringTable.Lookup(17187)] = StringTable.Lookup(17203);
    }
}
/// <summary>
/// Derives straight from DatabaseTableBase, so it has only its own two ResponseFormat entries, not
/// the shared set.
/// </summary>
internal class BasicLoadTable : DatabaseTableBase
{
    public BasicLoadTable(ETABSv1.cSapModel sm) : base(sm, StringTable.Lookup(17258))
    {
        ResponseFormat[StringTable.Lookup(17338)] = StringTable.Lookup(17359);
        ResponseFormat[StringTable.Lookup(17349)] = StringTable.Lookup(17370);
    }
    /// <summary>
    /// True when the program of that version offers this table for editing, so that its rows
    /// can be read before they are edited.
    /// </summary>
    internal bool ensureUnits(double version)
    {
        // Both parts must hold: a failed lookup yields false before the set is read.
        return TryGetPointNames(SapModel, version, out HashSet<string> keys) && keys.Contains(TableKey);
    }
}
internal class BasicMassTable : DatabaseTableBase
{
    public BasicMassTable(ETABSv1.cSapModel sm) : base(sm, StringTable.Lookup(17499)) { }
}
internal class BasicGridTable : DatabaseTableBase
{
    public BasicGridTable(ETABSv1.cSapModel sm) : base(sm, StringTable.Lookup(17538)) { }
}
/// <summary>
/// Derives straight from DatabaseTableBase and sets only these four ResponseFormat entries.
/// </summary>
internal class BasicPipeTable : DatabaseTableBase
{
    public BasicPipeTable(ETABSv1.cSapModel sm) : base(sm, StringTable.Lookup(47266))
    {
        ResponseFormat[StringTable.Lookup(47340)] = StringTable.Lookup(47329);
        ResponseFormat[StringTable.Lookup(47352)] = StringTable.Lookup(47374);
        ResponseFormat[StringTable.Lookup(47365)] = StringTable.Lookup(47380);
        ResponseFormat[StringTable.Lookup(47402)] = StringTable.Lookup(47417);
    }
}
internal class AreaAutoMeshTable : DatabaseTableBase
{
    public AreaAutoMeshTable(ETABSv1.cSapModel sm) : base(sm, StringTable.Lookup(47437)) { }
    /// <summary>
    /// Appends one row for the area's automatic wall meshing. It holds the unique name, the grid
    /// and restraint flags each as one of two fixed strings, and both division counts as plain
    /// integers.
    /// </summary>
    internal void AddAutoMeshRow(SAPArea area)
    {
        TableRow record = AddRow();
        record[StringTable.Lookup(47459)] = area.UniqueName;
        SAPArea.AutoMeshWall autoMesh = area.mAutoMesh;
        record[StringTable.Lookup(47497)] = autoMesh.UseGrid ? StringTable.Lookup(47533) : StringTable.Lookup(47518);
        record[StringTable.Lookup(47520)] = autoMesh.NumVertical.ToString();
        record[StringTable.Lookup(47581)] = autoMesh.NumHorizontal.ToString();
        record[StringTable.Lookup(47597)] = autoMesh.AddRestraints ? StringTable.Lookup(47747) : StringTable.Lookup(47701);
    }
}
internal class BasicSpringTable : DatabaseTableBase
{
    public BasicSpringTable(ETABSv1.cSapModel sm) : base(sm, StringTable.Lookup(47775)) { }
}
internal class AreaEdgeReleaseTable : DatabaseTableBase
{
    public AreaEdgeReleaseTable(ETABSv1.cSapModel sm) : base(sm, StringTable.Lookup(17111)) { }
    /// <summary>
    /// Adds one row per released edge for every release in area.EdgeReleases. Each of the five
    /// release flags becomes one of two fixed strings.
    /// </summary>
    internal void AddEdgeReleaseRows(SAPArea area)
    {
        foreach (SAPArea.AreaEdgeRelease release in area.EdgeReleases)
        {
            List<int> EdgeList = release.Edges;
            // An empty edge list stands for every edge, numbered from 1 to area.mNodes.Length. One
            // row is added per edge.
            if (EdgeList.Count == 0)
                EdgeList = Enumerable.Range(1, area.mNodes.Length).ToList();
            foreach (int edge in EdgeList)
            {
                TableRow record = AddRow();
                record[StringTable.Lookup(45415)] = area.UniqueName;
                record[StringTable.Lookup(45470)] = edge.ToString();
                record[StringTable.Lookup(45482)] = release.ReleasedInPlaneShear ? StringTable.Lookup(46122) : StringTable.Lookup(45473);
                record[StringTable.Lookup(46166)] = release.ReleasedInPlaneDirectForce ? StringTable.Lookup(46122) : StringTable.Lookup(45473);
                record[StringTable.Lookup(46350)] = release.ReleasedOutOfPlaneShear ? StringTable.Lookup(46122) : StringTable.Lookup(45473);
                record[StringTable.Lookup(46395)] = release.ReleasedBending ? StringTable.Lookup(46122) : StringTable.Lookup(45473);
                record[StringTable.Lookup(41553)] = release.ReleasedTwisting ? StringTable.Lookup(46122) : StringTable.Lookup(45473);
                // A spring value is written only when nonzero. A zero leaves the cell unset, so
                // WriteToDatabase sends an empty string for it.
                if (release.SpringInPlaneShear != 0)
                    record[StringTable.Lookup(41618)] = release.SpringInPlaneShear.ToString(ggBasic.niDOT);
                if (release.SpringInPlaneDirectForce != 0)
                    record[StringTable.Lookup(41705)] = release.SpringInPlaneDirectForce.ToString(ggBasic.niDOT);
                if (release.SpringOutOfPlaneShear != 0)
                    record[StringTable.Lookup(41727)] = release.SpringOutOfPlaneShear.ToString(ggBasic.niDOT);
                if (release.SpringBending != 0)
                    record[StringTable.Lookup(41717)] = release.SpringBending.ToString(ggBasic.niDOT);
                if (release.SpringTwisting != 0)
                    record[StringTable.Lookup(41740)] = release.SpringTwisting.ToString(ggBasic.niDOT);
            }
        }
    }
}
/// <summary>
/// Common base for the tables that bake model objects; it adds nothing to DatabaseTableBase.
/// </summary>
internal abstract class BakedSectionTableBase : DatabaseTableBase
{
    public BakedSectionTableBase(ETABSv1.cSapModel sm, string name) : base(sm, name) { }
}
internal class FilledPipeTable : BakedSectionTableBase
{
    public FilledPipeTable(ETABSv1.cSapModel sm) : base(sm, StringTable.Lookup(18324)) { }
    /// <summary>
    /// Reads the current table first, so the columns WriteToDatabase needs are in mAllFields and
    /// existing rows are sent back with the new ones. Then one row is added per pipe, and
    /// everything is written and applied.
    /// </summary>
    internal void BakeFilledPipes(List<SapSectFilledPipe> pipes, StructureAnalysisModel.BakeOptions options)
    {
        LoadRowsFromDatabase();
        foreach(SapSectFilledPipe fps in pipes)
        {
            TableRow record = AddRow();
            StructureModel m = fps.ProjectContext;
            record[StringTable.Lookup(18397)] = fps.Name;
            // Materials are looked up by the section's stored IDs in the registry of that
            // section's own model, so both IDs must exist there.
            record[StringTable.Lookup(43676)] = m.ModelRegistry.Materials[fps.mMaterialID].Name;
            record[StringTable.Lookup(43819)] = StringTable.Lookup(43830);
            // Dimensions are scaled by options.lengthScale before formatting; a diameter of 0.3
            // with a scale of 1000 is written as 300.
            record[StringTable.Lookup(44960)] = (fps.Pipe.d * options.lengthScale).ToString(ggBasic.ni);
            record[StringTable.Lookup(44989)] = (fps.Pipe.t * options.lengthScale).ToString(ggBasic.ni);
            record[StringTable.Lookup(44986)] = m.ModelRegistry.Materials[fps.mFillMaterialID].Name;
        }
        WriteToDatabase(true);
    }
}
internal class FilledTubeTable : BakedSectionTableBase
{
    public FilledTubeTable(ETABSv1.cSapModel sm) : base(sm, StringTable.Lookup(45006)) { }
    /// <summary>
    /// Same load, add, then write-and-apply order as BakeFilledPipes, with one row per tube and its
    /// five dimensions scaled by options.lengthScale.
    /// </summary>
    internal void BakeFilledTubes(List<SapSectFilledTube> fts, StructureAnalysisModel.BakeOptions options)
    {
        LoadRowsFromDatabase();
        foreach (SapSectFilledTube fpt in fts)
        {
            TableRow record = AddRow();
            StructureModel m = fpt.ProjectContext;
            record[StringTable.Lookup(45041)] = fpt.Name;
            record[StringTable.Lookup(40970)] = m.ModelRegistry.Materials[fpt.mMaterialID].Name;
            record[StringTable.Lookup(40961)] = StringTable.Lookup(40984);
            record[StringTable.Lookup(40981)] = (fpt.Tube.h * options.lengthScale).ToString(ggBasic.ni);
            record[StringTable.Lookup(40978)] = (fpt.Tube.b * options.lengthScale).ToString(ggBasic.ni);
            record[StringTable.Lookup(41007)] = (fpt.Tube.tw * options.lengthScale).ToString(ggBasic.ni);
            record[StringTable.Lookup(40998)] = (fpt.Tube.tf * options.lengthScale).ToString(ggBasic.ni);
            record[StringTable.Lookup(40995)] = (fpt.Tube.r * options.lengthScale).ToString(ggBasic.ni);
            record[StringTable.Lookup(41017)] = m.ModelRegistry.Materials[fpt.mFillMaterialID].Name;
        }
        WriteToDatabase(true);
    }
}
internal class OneWayShellTable : BakedSectionTableBase
{
    public OneWayShellTable(ETABSv1.cSapModel sm) : base(sm, StringTable.Lookup(41009)) { }
    /// <summary>
    /// Changes only rows already read from the program. A flagged shell with no row under its
    /// unique name is skipped, not added, and nothing is written when no row changed.
    /// </summary>
    internal void MarkOneWayShells(List<SAPShell> shells, StructureAnalysisModel.BakeOptions options)
    {
        LoadRowsFromDatabase();
        bool hasAuto = false;
        foreach (SAPShell shell in shells)
        {
            if (!shell.mMembraneOneWayLoading)
                continue;
            TableRow record = FindRow(StringTable.Lookup(41101), shell.UniqueName);
            if (record == null)
                continue;
            record[StringTable.Lookup(41096)] = StringTable.Lookup(41109);
            hasAuto = true;
        }
        if (!hasAuto)
            return;
        WriteToDatabase(true);
    }
}
internal class DeckShellTable : BakedSectionTableBase
{
    public DeckShellTable(ETABSv1.cSapModel sm) : base(sm, StringTable.Lookup(41105)) { }
    /// <summary>
    /// Sets the material and deck material on the existing row of each shell, found by unique name.
    /// Shells with no row are skipped, and the table is written only if a row changed. Unlike
    /// MarkOneWayShells, every shell in the list is considered.
    /// </summary>
    internal void FillDeckShells(List<SAPShell> shells, StructureAnalysisModel.BakeOptions options)
    {
        LoadRowsFromDatabase();
        bool hasAuto = false;
        foreach (SAPShell shell in shells)
        {
            StructureModel d = shell.ProjectContext;
            TableRow record = FindRow(StringTable.Lookup(41143), shell.UniqueName);
            if (record == null)
                continue;
            record[StringTable.Lookup(41138)] = d.ModelRegistry.Materials[shell.mMaterialID].Name;
            record[StringTable.Lookup(41158)] = shell.mDeckProfile.DeckMaterial;
            hasAuto = true;
        }
        if (!hasAuto)
            return;
        WriteToDatabase(true);
    }
}
internal class GridPlaneTable : BakedSectionTableBase
{
    public GridPlaneTable(ETABSv1.cSapModel sm) : base(sm, StringTable.Lookup(41178)) { }
    /// <summary>
    /// Adds one row per grid plane, with the elevation scaled by options.lengthScale and the
    /// visibility flag as one of two fixed strings, then writes and applies.
    /// </summary>
    internal void BakeGridPlanes(List<StructGridPlane> grids, StructureAnalysisModel.BakeOptions options)
    {
        LoadRowsFromDatabase();
        double conv = options.lengthScale;
        foreach (StructGridPlane grid in grids)
        {
            TableRow record = AddRow();
            record[StringTable.Lookup(41206)] = grid.Name;
            double sp = grid.mElevation * conv;
            record[StringTable.Lookup(41201)] = sp.ToString(ggBasic.niDOT);
            record[StringTable.Lookup(41231)] = grid.mVisible ? StringTable.Lookup(41219) : StringTable.Lookup(41222);
        }
        WriteToDatabase(true);
    }
}
/// <summary>
/// Derives straight from DatabaseTableBase, so only these five entries are set and the shared set
/// of MappedTableBase is absent.
/// </summary>
internal class MappedFrameTable : DatabaseTableBase
{
    public MappedFrameTable(ETABSv1.cSapModel sm) : base(sm, StringTable.Lookup(41247))
    {
        ResponseFormat[StringTable.Lookup(41285)] = StringTable.Lookup(41303);
        ResponseFormat[StringTable.Lookup(41326)] = StringTable.Lookup(41314);
        ResponseFormat[StringTable.Lookup(41371)] = StringTable.Lookup(41381);
        ResponseFormat[StringTable.Lookup(41401)] = StringTable.Lookup(41421);
        ResponseFormat[StringTable.Lookup(41730)] = StringTable.Lookup(41748);
    }
}
/// <summary>
/// Derives straight from DatabaseTableBase and sets only these two ResponseFormat entries.
/// </summary>
internal class MappedPierTable : DatabaseTableBase
{
    public MappedPierTable(ETABSv1.cSapModel sm) : base(sm, StringTable.Lookup(41770))
    {
        ResponseFormat[StringTable.Lookup(41847)] = StringTable.Lookup(41887);
        ResponseFormat[StringTable.Lookup(41877)] = StringTable.Lookup(41895);
    }
}
/// <summary>
/// Derives straight from DatabaseTableBase and sets a single ResponseFormat entry.
/// </summary>
internal class MappedSpandrelTable : DatabaseTableBase
{
    public MappedSpandrelTable(ETABSv1.cSapModel sm) : base(sm, StringTable.Lookup(41917))
    {
        ResponseFormat[StringTable.Lookup(42013)] = StringTable.Lookup(42084);
    }
}
