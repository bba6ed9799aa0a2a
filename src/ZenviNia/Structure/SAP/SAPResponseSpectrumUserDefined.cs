using System.Collections.Generic;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// A spectrum function given as period and value pairs.
    /// </summary>
    public class SAPResponseSpectrumUserDefined : SAPResponseSpectrum
    {
        internal List<double> mPeriods, mValues;

        public SAPResponseSpectrumUserDefined(int id, string name, List<double> periods, List<double> values, int dampingPercent) : base(id, name, dampingPercent)
        {
            mPeriods = periods;
            mValues = values;
        }

        /// <summary>
        /// One row per pair; pairs beyond the shorter list are left out.
        /// </summary>
        internal void ExportFunctionItems(MappedSpandrelTable table)
        {
            for (int i = 0; i < mPeriods.Count && i < mValues.Count; i++)
            {
                TableRow row = AddRow(table, StringTable.Lookup(42013));
                row["Period"] = mPeriods[i].ToString(ggBasic.niDOT);
                row["Value"] = mValues[i].ToString(ggBasic.niDOT);
            }
        }
    }
}
