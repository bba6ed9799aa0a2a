namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// A spectrum function of the analysis program, written into its function table by the
    /// subclass; mDampingPercent is its damping ratio in percent, 0 leaving the table's value.
    /// </summary>
    public abstract class SAPResponseSpectrum : StructLoads.ResponseSpectra
    {
        internal int mDampingPercent;

        protected SAPResponseSpectrum(int id, string name, int dampingPercent) : base(id, name)
        {
            mDampingPercent = dampingPercent;
        }

        /// <summary>
        /// A row of table named after the function, with the damping ratio under dampKey when set.
        /// </summary>
        internal TableRow AddRow(DatabaseTableBase table, string dampKey)
        {
            TableRow row = table.AddRow();
            row["Name"] = Name;
            if (mDampingPercent > 0)
                row[dampKey] = (mDampingPercent / 100.0).ToString(ggBasic.niDOT);
            return row;
        }
    }
}
