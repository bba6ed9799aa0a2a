namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// A Eurocode 8 spectrum function; its parameters are the program's defaults for the code.
    /// </summary>
    public class SAPResponseSpectrumEuroCode8 : SAPResponseSpectrum
    {
        public enum CODE { EC8_1994, EC8_2004 }
        internal CODE mCode;

        public SAPResponseSpectrumEuroCode8(int id, string name, CODE code, int dampingPercent) : base(id, name, dampingPercent)
        {
            mCode = code;
        }

        internal void ExportEuroCode8(MappedFrameTable table)
        {
            AddRow(table, StringTable.Lookup(41730));
        }
    }
}
