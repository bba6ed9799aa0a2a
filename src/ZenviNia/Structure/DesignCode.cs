namespace ZenviNia.Structure
{
    /// <summary>
    /// Steel frame design codes of the analysis program, named so that StructDesign.adjust gives
    /// the program's name ('v' is '/', 'x' '-', '_' ' ' and 'z' ':').
    /// </summary>
    public enum DesignCode { AISCvASD01, AISCxLRFD99, AISC360x05vIBC2006, AISC360x10, AISC360x16, CSA_S16x09, CSA_S16x14, Eurocode_3x2005, AS_4100x1998, NZS_3404z1997 }
}
