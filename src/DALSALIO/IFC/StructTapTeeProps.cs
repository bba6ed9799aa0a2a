namespace ZenviNia.IFC
{
    /// <summary>
    /// Profile of a tee: overall depth and width, web and flange thickness (read into
    /// StructTapTeeProperties).
    /// </summary>
    internal class StructTapTeeProps : IfcProfileDef
    {
        internal double mOverallDepth, mOverallWidth, mWebThickness, mFlangeThickness;
    }
}
