namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// The drawn outline of a cross section, placed at an insertion point.
    /// </summary>
    public interface IStructCrossSectGeom
    {
        System.Collections.Generic.List<Rhino.Geometry.Curve> GetSectCurves(InsertPoint ip, bool fillets);
        Rhino.Geometry.Curve GetOuterProfileCurve(InsertPoint ip, bool fillets);
    }
}
