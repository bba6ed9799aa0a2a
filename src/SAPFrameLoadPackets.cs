/*
 * Writes per-frame assignments, one row per call, to four tables: single and dual lateral bracing,
 * rigid zone factor and auto mesh settings. None of these writers calls EnsureLoaded or ClearRows,
 * so rows build up across calls. Absolute lengths are multiplied by scale and relative values are
 * written as stored.
 */
using ZenviNia;
using ZenviNia.Structure.SAP;

using ETABSv1;

class FrameLateralBracingTable : DatabaseTableBase
{
    public FrameLateralBracingTable(cSapModel model) : base(model, StringTable.Lookup(45080))
    {
    }
    internal void WriteLateralBracing(SAPFrame frame, SAPFrameLateralBracing value, double scale)
    {
        TableRow data = AddRow();
        data[StringTable.Lookup(45108)] = frame.Name;
        // The location text is one value for TOP, another for BOTTOM, and a third for any other
        // location.
        data[StringTable.Lookup(45139)] = value.Location == SAPFrameLateralBracing.BraceLocation.TOP ? StringTable.Lookup(45125) : value.Location == SAPFrameLateralBracing.BraceLocation.BOTTOM ? StringTable.Lookup(45121) : StringTable.Lookup(45129);
        // The distance type value and the column the distance goes into share a key. A relative
        // distance goes unscaled into the relative column, and an absolute one goes times scale
        // into the other. Example: scale 1000 with an absolute mDistance1 of 0.25 gives 250.
        data[StringTable.Lookup(45166)] = value.RelativeDistance ? StringTable.Lookup(45181) : StringTable.Lookup(45157);
        if (value.RelativeDistance)
            data[StringTable.Lookup(45181)] = value.mDistance1.ToString(ggBasic.ni); 
        else
            data[StringTable.Lookup(45157)] = (value.mDistance1 * scale).ToString(ggBasic.ni);            
    }
}
class FrameRigidZoneTable : DatabaseTableBase
{
    public FrameRigidZoneTable(cSapModel model) : base(model, StringTable.Lookup(45247))
    {
    }
    internal void WriteRigidZone(SAPFrame frame)
    {
        TableRow data = AddRow();
        data[StringTable.Lookup(45265)] = frame.Name;
        // The second column gets the same fixed value on every row.
        data[StringTable.Lookup(45286)] = StringTable.Lookup(45308);
        // The factor is formatted with ggBasic.ni.
        data[StringTable.Lookup(45303)] = frame.EndOffsets.RigidZoneFactor.ToString(ggBasic.ni);
    }
}
class FrameAutoMeshTable : DatabaseTableBase
{
    public FrameAutoMeshTable(cSapModel model) : base(model, StringTable.Lookup(45317))
    {
    }
    internal void WriteAutoMesh(SAPFrame frame)
    {
        TableRow data = AddRow();
        data[StringTable.Lookup(45388)] = frame.Name;
        SAPFrame.AutoMesh a = frame.mAutoMesh;
        // The first flag column always gets the same fixed value; the other flags are chosen per
        // setting from the same pair of strings.
        data[StringTable.Lookup(45396)] = StringTable.Lookup(45419);
        data[StringTable.Lookup(45436)] = a.MeshAtPoints ? StringTable.Lookup(45419) : StringTable.Lookup(45502);
        data[StringTable.Lookup(45499)] = a.MeshAtLines ? StringTable.Lookup(45419) : StringTable.Lookup(45502);
        // Segment count and max length each get a flag column set by whether the value is above
        // zero, plus the value itself; zero or below picks the other string. MaxLength is written
        // unscaled.
        data[StringTable.Lookup(45510)] = a.SegmentCount > 0 ? StringTable.Lookup(45419) : StringTable.Lookup(45502);
        data[StringTable.Lookup(45521)] = a.SegmentCount.ToString();
        data[StringTable.Lookup(45541)] = a.MaxLength > 0 ? StringTable.Lookup(45419) : StringTable.Lookup(45502);
        data[StringTable.Lookup(45563)] = a.MaxLength.ToString(ggBasic.niDOT);
    }
}
class FrameLateralBracingDualTable : DatabaseTableBase
{
    public FrameLateralBracingDualTable(cSapModel model) : base(model, StringTable.Lookup(45576))
    {
    }
    internal void WriteDualLateralBracing(SAPFrame frame, SAPFrameLateralBracing value, double scale)
    {
        TableRow data = AddRow();
        data[StringTable.Lookup(45625)] = frame.Name;
        data[StringTable.Lookup(45706)] = value.Location == SAPFrameLateralBracing.BraceLocation.TOP ? StringTable.Lookup(45642) : value.Location == SAPFrameLateralBracing.BraceLocation.BOTTOM ? StringTable.Lookup(45638) : StringTable.Lookup(45646);
        data[StringTable.Lookup(45723)] = value.RelativeDistance ? StringTable.Lookup(45745) : StringTable.Lookup(45753);
        // Both distances follow the same choice. Relative values go unscaled into one pair of
        // columns, and absolute ones go times scale into a different pair, so only one pair is set
        // on any row.
        if (value.RelativeDistance)
        {
            data[StringTable.Lookup(45769)] = value.mDistance1.ToString(ggBasic.ni);
            data[StringTable.Lookup(45760)] = value.mDistance2.ToString(ggBasic.ni);
        }
        else
        {
            data[StringTable.Lookup(45783)] = (value.mDistance1 * scale).ToString(ggBasic.ni);
            data[StringTable.Lookup(45806)] = (value.mDistance2 * scale).ToString(ggBasic.ni);
        }
    }
}
