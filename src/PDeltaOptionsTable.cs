/*
 * Writes the P-Delta options as rows of one table, first clearing any rows it held. The chosen
 * method decides the layout. A non-iterative mass option gives one row, iterative loads give one
 * row per load pattern, and any other method gives one row with a different method value.
 */
using ZenviNia;
using ZenviNia.Structure.SAP;

using ETABSv1;

class PDeltaOptionsTable : DatabaseTableBase
{
    public PDeltaOptionsTable(cSapModel model) : base(model, StringTable.Lookup(47985))
    {
        ResponseFormat[StringTable.Lookup(48078)] = StringTable.Lookup(48085);
        ResponseFormat[StringTable.Lookup(48118)] = StringTable.Lookup(48269);
        ResponseFormat[StringTable.Lookup(48279)] = StringTable.Lookup(48444);
    }
    public void WritePDeltaOptions(SAPModelPDeltaOptions options, double scale)
    {
        ClearRows();
        switch (options.mAutomationMethod)
        {
            case SAPModelPDeltaOptions.PDELTAOPTS.Non_Iterative_Mass:
                AddRow()[StringTable.Lookup(41264)] = StringTable.Lookup(41335);
                break;
            case SAPModelPDeltaOptions.PDELTAOPTS.Iterative_Loads:
                // Load patterns and scale factors are paired by index, so mScaleFactors needs at
                // least as many entries as mLoadPatterns. The tolerance and method go on the first
                // row only. With no load patterns, no row is written at all.
                for (int i = 0; i < options.mLoadPatterns.Count; i++)
                {
                    TableRow data = AddRow();
                    data[StringTable.Lookup(41411)] = options.mLoadPatterns[i];
                    data[StringTable.Lookup(41431)] = options.mScaleFactors[i].ToString(ggBasic.ni);
                    if (i == 0)
                    {
                        data[StringTable.Lookup(41451)] = options.mConvergenceTolerance.ToString(ggBasic.ni);
                        data[StringTable.Lookup(41264)] = StringTable.Lookup(41441);
                    }
                }
                break; 
            default:
                AddRow()[StringTable.Lookup(41264)] = StringTable.Lookup(41480);
                break;
        }
    }

}
