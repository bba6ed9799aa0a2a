/*
 * Base for tables of named items: it registers a shared set of column response formats and lets
 * callers mark a row, found by name, with a fixed value. Derived tables pass their own table key
 * and may add formats of their own after this constructor runs.
 */
using ETABSv1;

internal abstract class NamedItemTableBase : DatabaseTableBase
{
    public NamedItemTableBase(cSapModel model, string table) : base(model, table)
    { 
        ResponseFormat[StringTable.Lookup(41497)] = StringTable.Lookup(41518);
        ResponseFormat[StringTable.Lookup(41509)] = StringTable.Lookup(41531);
        ResponseFormat[StringTable.Lookup(41522)] = StringTable.Lookup(41564);
        ResponseFormat[StringTable.Lookup(41575)] = StringTable.Lookup(41595);
        ResponseFormat[StringTable.Lookup(41585)] = StringTable.Lookup(41630);
        ResponseFormat[StringTable.Lookup(41641)] = StringTable.Lookup(41652);
        ResponseFormat[StringTable.Lookup(41672)] = StringTable.Lookup(41685);
        ResponseFormat[StringTable.Lookup(41821)] = StringTable.Lookup(41839);
        ResponseFormat[StringTable.Lookup(41834)] = StringTable.Lookup(41853);
        ResponseFormat[StringTable.Lookup(42101)] = StringTable.Lookup(42120);
        ResponseFormat[StringTable.Lookup(42114)] = StringTable.Lookup(42135);
        ResponseFormat[StringTable.Lookup(42130)] = StringTable.Lookup(42149);
        ResponseFormat[StringTable.Lookup(42175)] = StringTable.Lookup(42188);
        ResponseFormat[StringTable.Lookup(42182)] = StringTable.Lookup(42200);
        ResponseFormat[StringTable.Lookup(42195)] = StringTable.Lookup(42211);
    }
    /// <summary>
    /// Loads with false, unlike the case writers, then looks for the row whose key column equals
    /// name and sets one column to a fixed value. It returns true only when such a row exists, and
    /// adds no row when the name is missing or the table is empty.
    /// </summary>
    internal bool TryWriteRow(string name)
    {
        EnsureLoaded(false);
        if (Rows.Count > 0)
        {
            TableRow row = FindRow(StringTable.Lookup(42238), name);
            if (row != null)
            {
                row[StringTable.Lookup(42233)] = StringTable.Lookup(42255);
                return true;
            }
        }
        return false;
    }
}
