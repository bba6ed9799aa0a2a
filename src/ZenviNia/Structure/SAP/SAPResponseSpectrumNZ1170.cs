/*
 * Holds an NZS 1170.5 spectrum's version and site subsoil class, and writes the class into one
 * table row that it adds through the base class's AddRow.
 */
namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// An NZS 1170.5 spectrum function for a site subsoil class.
    /// </summary>
    public class SAPResponseSpectrumNZ1170 : SAPResponseSpectrum
    {
        public enum Version { NZ1170_2004 }
        public enum SOIL { A, B, C, D, E }
        internal Version mVersion;
        internal SOIL mSoil;

        public SAPResponseSpectrumNZ1170(int id, string name, Version version, SOIL soil, int dampingPercent) : base(id, name, dampingPercent)
        {
            mVersion = version;
            mSoil = soil;
        }

        internal void ExportNZ1170(MappedPierTable table)
        {
            // The soil class goes in as its enum name, so class C is written as "C".
            AddRow(table, StringTable.Lookup(41877))[StringTable.Lookup(41847)] = mSoil.ToString();
        }
    }
}
