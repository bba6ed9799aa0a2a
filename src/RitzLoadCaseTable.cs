/*
 * Turns one modal Ritz load case into table rows, one per applied load, using the same scheme as
 * the eigen case writer. Case-wide settings go on the first row only, and a case with no applied
 * loads gets a single settings row. No rows are cleared first, so repeated calls add cases in
 * turn.
 */
using ZenviNia;
using ZenviNia.Structure.SAP;

using ETABSv1;

class RitzLoadCaseTable : DatabaseTableBase
{
    public RitzLoadCaseTable(cSapModel model) : base(model, StringTable.Lookup(48761))
    {
        ResponseFormat[StringTable.Lookup(48801)] = StringTable.Lookup(48878);
        ResponseFormat[StringTable.Lookup(48872)] = StringTable.Lookup(48889);
        ResponseFormat[StringTable.Lookup(48911)] = StringTable.Lookup(48896);
        ResponseFormat[StringTable.Lookup(48917)] = StringTable.Lookup(49090);
        ResponseFormat[StringTable.Lookup(49113)] = StringTable.Lookup(49135);
        ResponseFormat[StringTable.Lookup(43235)] = StringTable.Lookup(43318);
        ResponseFormat[StringTable.Lookup(43340)] = StringTable.Lookup(43359);
        ResponseFormat[StringTable.Lookup(43848)] = StringTable.Lookup(43870);
        ResponseFormat[StringTable.Lookup(43861)] = StringTable.Lookup(43883);
        ResponseFormat[StringTable.Lookup(43928)] = StringTable.Lookup(43948);
        ResponseFormat[StringTable.Lookup(43937)] = StringTable.Lookup(43952);
    }
    public void WriteRitzLoadCase(SAPLoadCaseModalRitz lc, EditMode mode)
    {
        EnsureLoaded(true);
        // Stiffness type keeps its default and the case column stays empty unless a stiffness case
        // is set. When one is set, both take the alternate type and that case's name.
        string stiffnessType = StringTable.Lookup(43972);
        string stiffnessCase = "";
        if (lc.mStiffnessCase != null)
        {
            stiffnessType = StringTable.Lookup(43996);
            stiffnessCase = lc.mStiffnessCase.Name;
        }
        bool first = true;
        foreach (SAPModalCaseAppliedLoad ct in lc.mAppliedLoads)
        {
            string loadPattern = "";
            // An acceleration load joins the type name, a separator and the direction in switched
            // notation. Load uses the pattern name and Link a fixed value. Other types leave the
            // column empty.
            if (ct.mLoadType == SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE.Accel)
                loadPattern = ct.mLoadType.ToString() + StringTable.Lookup(44013) + SAPResponseAnalysisAppliedLoad.SwitchAxisNotation(ct.mDirection);
            else if (ct.mLoadType == SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE.Load)
                loadPattern = ct.mLoadPattern;
            else if (ct.mLoadType == SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE.Link)
                loadPattern = StringTable.Lookup(44011);
            TableRow data = AddRow();
            data[StringTable.Lookup(44007)] = lc.Name;
            data[StringTable.Lookup(44267)] = ct.mLoadType.ToString();
            data[StringTable.Lookup(44496)] = loadPattern;
            // Every row also carries the load's maximum cycle count, written with plain ToString.
            data[StringTable.Lookup(44519)] = ct.mMaximumCycles.ToString();
            // As in the eigen table, this ratio is formatted with ggBasic.ni.
            data[StringTable.Lookup(44541)] = ct.mDynamicParRatio.ToString(ggBasic.ni);
            // Only the first row of a case gets the settings: a fixed value, the stiffness type
            // and case, and the max and min mode counts. Unlike eigen cases, there are no
            // frequency, tolerance or shift columns.
            if (first)
            {
                data[StringTable.Lookup(44529)] = StringTable.Lookup(44555);
                data[StringTable.Lookup(44550)] = stiffnessType;
                data[StringTable.Lookup(44572)] = stiffnessCase;
                data[StringTable.Lookup(44561)] = lc.mMaxModes.ToString();
                data[StringTable.Lookup(44584)] = lc.mMinModes.ToString();
                data[StringTable.Lookup(44607)] = StringTable.Lookup(44596);
            }
            first = false;
        }
        // first still being true means the loop ran zero times. This row then gives the case its
        // name and settings, with the load columns left unset.
        if (first)
        {
            TableRow data = AddRow();
            data[StringTable.Lookup(44007)] = lc.Name;
            data[StringTable.Lookup(44529)] = StringTable.Lookup(44555);
            data[StringTable.Lookup(44550)] = stiffnessType;
            data[StringTable.Lookup(44572)] = stiffnessCase;
            data[StringTable.Lookup(44561)] = lc.mMaxModes.ToString();
            data[StringTable.Lookup(44584)] = lc.mMinModes.ToString();
            data[StringTable.Lookup(44607)] = StringTable.Lookup(44596);
        }
    }
}
