/*
 * Marks named items in two name tables, then writes back and commits whichever tables hold rows.
 * ExportNames passes each name to both tables' TryWriteRow, which only edits rows that are already
 * present. FinalizeExport must run afterwards to write the tables and commit them in one call.
 */
using ETABSv1;
using System.Collections.Generic;

class TableSyncCoordinator
{
    internal FrameNameTable FrameNames;
    internal SectionNameTable SectionNames;
    public TableSyncCoordinator(cSapModel model)
    {
        SectionNames = new SectionNameTable(model);
        FrameNames = new FrameNameTable(model);
    }
    /// <summary>
    /// Each name is offered to both tables. A name that is not found in a table leaves that table
    /// unchanged.
    /// </summary>
    internal bool ExportNames(List<string> names)
    {
        foreach (string name in names)
        {
            FrameNames.TryWriteRow(name);
            SectionNames.TryWriteRow(name);
        }
        return true;
    }
    /// <summary>
    /// TryWriteRow adds no rows, so a table with any rows at all is written, whether or not a name
    /// matched it. Both flags are set before the test, the commit runs once on the frame table's
    /// model, and false comes back without a commit when both tables are empty.
    /// </summary>
    public bool FinalizeExport()
    {
        bool framesWritten = false;
        bool sectionsWritten = false;
        if (FrameNames.Rows.Count > 0)
        {
            framesWritten = true;
            FrameNames.WriteToDatabase(false);
        }
        if (SectionNames.Rows.Count > 0)
        {
            sectionsWritten = true;
            SectionNames.WriteToDatabase(false);
        }
        if (framesWritten | sectionsWritten)
            return DatabaseTableBase.CommitEditedTables(FrameNames.SapModel);
        return false;
    }
}

class FrameNameTable : NamedItemTableBase
{
    public FrameNameTable(cSapModel model) : base(model, StringTable.Lookup(42251))
    {
        ResponseFormat[StringTable.Lookup(42289)] = StringTable.Lookup(42315);
        ResponseFormat[StringTable.Lookup(42312)] = StringTable.Lookup(42306);
    }
}

class SectionNameTable : NamedItemTableBase
{
    public SectionNameTable(cSapModel model) : base(model, StringTable.Lookup(48939))
    {
        ResponseFormat[StringTable.Lookup(49016)] = StringTable.Lookup(49126);
    }
}
