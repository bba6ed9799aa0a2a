/*
 * Declares three table wrappers that only bind a table key and register response formats for some
 * of its columns. None of them has a write method of its own, so any row handling comes from
 * DatabaseTableBase.
 */
using ETABSv1;

/// <summary>
/// Registers eleven column formats; each of the other two classes in this file registers two.
/// </summary>
class AnalysisOptionsTable : DatabaseTableBase
{
    public AnalysisOptionsTable(cSapModel model) : base(model, StringTable.Lookup(44609))
    {
        ResponseFormat[StringTable.Lookup(44650)] = StringTable.Lookup(44671);
        ResponseFormat[StringTable.Lookup(44661)] = StringTable.Lookup(44703);
        ResponseFormat[StringTable.Lookup(44692)] = StringTable.Lookup(44733);
        ResponseFormat[StringTable.Lookup(44743)] = StringTable.Lookup(42934);
        ResponseFormat[StringTable.Lookup(42957)] = StringTable.Lookup(42971);
        ResponseFormat[StringTable.Lookup(42960)] = StringTable.Lookup(43005);
        ResponseFormat[StringTable.Lookup(38940)] = StringTable.Lookup(38945);
        ResponseFormat[StringTable.Lookup(39736)] = StringTable.Lookup(39745);
        ResponseFormat[StringTable.Lookup(39768)] = StringTable.Lookup(39780);
        ResponseFormat[StringTable.Lookup(39805)] = StringTable.Lookup(39792);
        ResponseFormat[StringTable.Lookup(39810)] = StringTable.Lookup(39824);
    }
}

class ProjectInfoTable : DatabaseTableBase
{
    public ProjectInfoTable(cSapModel model) : base(model, StringTable.Lookup(39842))
    {
        ResponseFormat[StringTable.Lookup(39882)] = StringTable.Lookup(39903);
        ResponseFormat[StringTable.Lookup(39891)] = StringTable.Lookup(39910);
    }
}

class ShellSectionTable : DatabaseTableBase
{
    public ShellSectionTable(cSapModel model) : base(model, StringTable.Lookup(39930))
    {
        ResponseFormat[StringTable.Lookup(39987)] = StringTable.Lookup(40028);
        ResponseFormat[StringTable.Lookup(40038)] = StringTable.Lookup(40068);
    }
}
