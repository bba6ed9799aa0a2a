namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Geometric nonlinearity of a nonlinear case; the value is the code the analysis program takes.
    /// </summary>
    public enum SAPGeometricNonLinearity { None = 0, PDelta = 1, PDeltaLargeDisp = 2 }
}
