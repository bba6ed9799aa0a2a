/*
 * Writes frame hinge data into four tables: deformation hinge definitions, hinge assignments for
 * one frame, fiber hinge definitions and per-fiber data. Each writer calls EnsureLoaded(true) and
 * then adds rows without clearing, so calls accumulate. The fiber definition and fiber data
 * writers take the same hinge list and agree on which hinges lack fiber data, namely those with an
 * empty HingeData.
 */
using ZenviNia;
using ZenviNia.Structure.SAP;

using ETABSv1;
using System.Collections.Generic;

class FiberDeformationHingeTable : DatabaseTableBase
{
    public FiberDeformationHingeTable(cSapModel model) : base(model, StringTable.Lookup(45797))
    {
    }
    /// <summary>
    /// One row per hinge: its name, the DOF type text and the behaviour value as stored.
    /// </summary>
    public void WriteFiberDeformationHinges(List<SAPHingeDefinitionFiberDeformation> properties)
    {
        EnsureLoaded(true);
        foreach (SAPHingeDefinitionFiberDeformation hinge in properties)
        {
            TableRow data = AddRow();
            data[StringTable.Lookup(45836)] = hinge.Name;
            data[StringTable.Lookup(45826)] = hinge.DOFTypeString();
            data[StringTable.Lookup(45850)] = hinge.Behaviour;
        }
    }
}
class FrameHingeAssignTable : DatabaseTableBase
{
    public FrameHingeAssignTable(cSapModel model) : base(model, StringTable.Lookup(45841))
    {
        ResponseFormat[StringTable.Lookup(45894)] = StringTable.Lookup(45911);
        ResponseFormat[StringTable.Lookup(45931)] = StringTable.Lookup(45949);
        ResponseFormat[StringTable.Lookup(45960)] = StringTable.Lookup(45986);
        ResponseFormat[StringTable.Lookup(46793)] = StringTable.Lookup(46807);
    }
    /// <summary>
    /// Each assignment row repeats the frame's name, so one call covers every hinge assigned to a
    /// single frame. The location type is written by its enum name.
    /// </summary>
    public void WriteHingeAssignments(SAPFrame frame, List<SAPHingeAssign> properties, double scale)
    {
        EnsureLoaded(true);
        foreach (SAPHingeAssign hinge in properties)
        {
            TableRow data = AddRow();
            data[StringTable.Lookup(46831)] = frame.Name;
            data[StringTable.Lookup(46820)] = hinge.mHingeProp.Name.ToString();
            data[StringTable.Lookup(46840)] = hinge.mDistType.ToString();
            // An absolute location is multiplied by scale and goes in one column. Any other location
            // type is written unscaled and goes in a different column, so the column choice is the
            // opposite of the bracing tables.
            if (hinge.mDistType == eHingeLocationType.LocationAbsolute)
                data[StringTable.Lookup(46863)] = (hinge.mDistance * scale).ToString(ggBasic.ni);
            else
                data[StringTable.Lookup(46855)] = hinge.mDistance.ToString(ggBasic.ni);
        }
    }
}

class FiberHingeDefinitionTable : DatabaseTableBase
{
    public FiberHingeDefinitionTable(cSapModel model) : base(model, StringTable.Lookup(45173))
    {
    }
    public void WriteFiberHingeDefinitions(List<SAPHingeDefinitionFiber> properties, double scale)
    {
        EnsureLoaded(true);
        foreach (SAPHingeDefinitionFiber hinge in properties)
        {
            TableRow data = AddRow();
            data[StringTable.Lookup(45230)] = hinge.Name;
            // A hinge with no fiber data gets one value here and all others get the other value.
            // FiberHingeDataTable skips exactly those hinges with an empty HingeData.
            data[StringTable.Lookup(45325)] = hinge.HingeData.Count == 0 ? StringTable.Lookup(45377) : StringTable.Lookup(45369);
            data[StringTable.Lookup(45532)] = hinge.IsRelativeLength ? StringTable.Lookup(45602) : StringTable.Lookup(45553);
            // A relative length is written unscaled and an absolute one times scale, each in its
            // own column and formatted with ggBasic.niDOT. Example: with scale 1000, an absolute
            // length of 0.5 becomes 500 before formatting.
            if (hinge.IsRelativeLength)
                data[StringTable.Lookup(45663)] = hinge.HingeLength.ToString(ggBasic.niDOT);
            else
                data[StringTable.Lookup(45654)] = (hinge.HingeLength * scale).ToString(ggBasic.niDOT);
        }
    }
}

class FiberHingeDataTable : DatabaseTableBase
{
    public FiberHingeDataTable(cSapModel model) : base(model, StringTable.Lookup(45677))
    {
    }
    public void WriteFiberHingeData(List<SAPHingeDefinitionFiber> properties, double scale)
    {
        EnsureLoaded(true);
        foreach (SAPHingeDefinitionFiber hinge in properties)
        {
            if (hinge.HingeData.Count == 0)
                continue;
            // Fibers are numbered from 1 within each hinge, so the first fiber of every hinge is 1
            // again.
            int fiber = 1;
            foreach (SAPFiberHingeData data in hinge.HingeData)
            {
                TableRow dict = AddRow();
                dict[StringTable.Lookup(45701)] = hinge.Name;
                dict[StringTable.Lookup(45714)] = fiber.ToString();
                fiber++;
                // Area is written unscaled, while both coordinates are multiplied by scale.
                // Example: with scale 2, a Coord3 of 1.5 is written from 3.
                dict[StringTable.Lookup(45740)] = data.Area.ToString(ggBasic.niDOT);
                dict[StringTable.Lookup(45735)] = (data.Coord3 * scale).ToString(ggBasic.niDOT);
                dict[StringTable.Lookup(45728)] = (data.Coord2 * scale).ToString(ggBasic.niDOT);
                // The material column is left unset when Material is null or empty.
                if (!string.IsNullOrEmpty(data.Material))
                    dict[StringTable.Lookup(46067)] = data.Material;
            }
        }
    }
}
