namespace ZenviNia.IFC
{
    /// <summary>
    /// Profile of a solid trapezoid: depth mDepth, width mWidth at the top and mWidth2 at the
    /// bottom (read into StructTaperProperties).
    /// </summary>
    internal class StructTaperProps : IfcProfileDef
    {
        internal double mWidth, mWidth2, mDepth;
    }
}
