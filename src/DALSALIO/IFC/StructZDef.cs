namespace ZenviNia.IFC
{
    /// <summary>
    /// Profile of a Z section: depth mZ, web thickness mT, flange reach mHTee (the section is
    /// 2 (mHTee - mT/2) wide), torsion constant mIt, top and bottom flange thickness mFt and mFb
    /// (read into StructZProperties).
    /// </summary>
    internal class StructZDef : IfcProfileDef
    {
        internal double mZ, mHTee, mT, mIt, mFt, mFb;
    }
}
