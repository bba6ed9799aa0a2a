/*
 * Turns one modal eigen load case into rows of one table. The constructor registers each column's
 * response format. WriteEigenLoadCase emits one row per applied load, with the case-wide settings
 * on the first row only. A case with no applied loads still gets a single row carrying those
 * settings. No rows are cleared before writing, so successive calls add cases one after another.
 */
using ZenviNia;
using ZenviNia.Structure.SAP;

using ETABSv1;

class EigenLoadCaseTable : DatabaseTableBase
{
    public EigenLoadCaseTable(cSapModel model) : base(model, StringTable.Lookup(47853))
    {
        ResponseFormat[StringTable.Lookup(47896)] = StringTable.Lookup(47914);
        ResponseFormat[StringTable.Lookup(47908)] = StringTable.Lookup(47937);
        ResponseFormat[StringTable.Lookup(47957)] = StringTable.Lookup(47974);
        ResponseFormat[StringTable.Lookup(47995)] = StringTable.Lookup(48023);
        ResponseFormat[StringTable.Lookup(48046)] = StringTable.Lookup(48036);
        ResponseFormat[StringTable.Lookup(48059)] = StringTable.Lookup(48065);
        ResponseFormat[StringTable.Lookup(48105)] = StringTable.Lookup(48128);
        ResponseFormat[StringTable.Lookup(48151)] = StringTable.Lookup(48173);
        ResponseFormat[StringTable.Lookup(48164)] = StringTable.Lookup(48186);
        ResponseFormat[StringTable.Lookup(48177)] = StringTable.Lookup(48198);
        ResponseFormat[StringTable.Lookup(48220)] = StringTable.Lookup(48208);
        ResponseFormat[StringTable.Lookup(48229)] = StringTable.Lookup(48245);
        ResponseFormat[StringTable.Lookup(48259)] = StringTable.Lookup(48293);
        ResponseFormat[StringTable.Lookup(48311)] = StringTable.Lookup(48396);
        ResponseFormat[StringTable.Lookup(48385)] = StringTable.Lookup(48400);
    }
    public void WriteEigenLoadCase(SAPLoadCaseModalEigen lc, EditMode mode)
    {
        EnsureLoaded(true);
        // The stiffness type keeps its default and the stiffness case column stays empty unless a
        // stiffness case is set. When one is set, both switch to the alternate type and that
        // case's name.
        string stiffnessType = StringTable.Lookup(48420);
        string stiffnessCase = "";
        if (lc.mStiffnessCase != null)
        {
            stiffnessType = StringTable.Lookup(48433);
            stiffnessCase = lc.mStiffnessCase.Name;
        }
        bool first = true;
        // Each applied load becomes its own row; first records whether any row has been written
        // yet for this case.
        foreach (SAPModalCaseAppliedLoad ct in lc.mAppliedLoads)
        {
            string loadPattern = "";
            // The load pattern text depends on the load type. An acceleration load joins the type
            // name, a separator and the direction in switched axis notation. Load uses the pattern
            // name and Link uses a fixed value. Any other type leaves the column empty.
            if (ct.mLoadType == SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE.Accel)
                loadPattern = ct.mLoadType.ToString() + StringTable.Lookup(48450) + SAPResponseAnalysisAppliedLoad.SwitchAxisNotation(ct.mDirection);
            else if (ct.mLoadType == SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE.Load)
                loadPattern = ct.mLoadPattern;
            else if (ct.mLoadType == SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE.Link)
                loadPattern = StringTable.Lookup(48448);
            TableRow data = AddRow();
            data[StringTable.Lookup(48476)] = lc.Name;
            data[StringTable.Lookup(48471)] = ct.mLoadType.ToString();
            data[StringTable.Lookup(48494)] = loadPattern;
            // Fractional values are formatted with ggBasic.ni, while the integer mode counts below
            // use plain ToString.
            data[StringTable.Lookup(48485)] = ct.mDynamicParRatio.ToString(ggBasic.ni);
            // Booleans are written as one of two fixed strings, the same pair used for the
            // auto-shift flag below.
            data[StringTable.Lookup(48505)] = ct.mStaticCorrection ? StringTable.Lookup(48525) : StringTable.Lookup(48496);
            // Case-wide settings go on the first row only, and later rows of the same case leave
            // these columns unset. Example: three applied loads give three rows, and only the
            // first carries the mode counts, frequencies and tolerance.
            if (first)
            {
                data[StringTable.Lookup(48521)] = StringTable.Lookup(48515);
                data[StringTable.Lookup(48542)] = stiffnessType;
                data[StringTable.Lookup(48532)] = stiffnessCase;
                data[StringTable.Lookup(48553)] = lc.mMaxModes.ToString();
                data[StringTable.Lookup(48544)] = lc.mMinModes.ToString();
                data[StringTable.Lookup(48567)] = lc.mShiftFrequency.ToString(ggBasic.ni);
                data[StringTable.Lookup(48589)] = lc.mCutoffFrequency.ToString(ggBasic.ni);
                data[StringTable.Lookup(48578)] = lc.mConvergenceTolerance.ToString(ggBasic.ni);
                data[StringTable.Lookup(48602)] = lc.mAutoShift ? StringTable.Lookup(48525) : StringTable.Lookup(48496);
                data[StringTable.Lookup(48592)] = StringTable.Lookup(48613);
            }
            first = false;
        }
        if (first)//no applied loads
        {
            // This row repeats the whole first-row settings block with the load columns unset, so
            // a case without loads is still listed with its settings.
            TableRow data = AddRow();
            data[StringTable.Lookup(48476)] = lc.Name;
            data[StringTable.Lookup(48521)] = StringTable.Lookup(48515);
            data[StringTable.Lookup(48542)] = stiffnessType;
            data[StringTable.Lookup(48532)] = stiffnessCase;
            data[StringTable.Lookup(48553)] = lc.mMaxModes.ToString();
            data[StringTable.Lookup(48544)] = lc.mMinModes.ToString();
            data[StringTable.Lookup(48567)] = lc.mShiftFrequency.ToString(ggBasic.ni);
            data[StringTable.Lookup(48589)] = lc.mCutoffFrequency.ToString(ggBasic.ni);
            data[StringTable.Lookup(48578)] = lc.mConvergenceTolerance.ToString(ggBasic.ni);
            data[StringTable.Lookup(48602)] = lc.mAutoShift ? StringTable.Lookup(48525) : StringTable.Lookup(48496);
            data[StringTable.Lookup(48592)] = StringTable.Lookup(48613);
        }
    }
}
