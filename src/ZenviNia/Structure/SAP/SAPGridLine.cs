using System;
using ETABSv1;
using Rhino.Geometry;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// A grid line of a grid system (mAxisID, a SAPGridAxis): an X or Y line at an ordinate
    /// along the system's axes, or a general line between two points.
    /// </summary>
    public class SAPGridLine : StructGridLine
    {
        internal enum GRIDLINETYPE { G, X, Y }

        internal GRIDLINETYPE mGridLineType = GRIDLINETYPE.G;
        internal int mAxisID;
        internal double mOrdinate;

        public SAPGridLine() { }

        internal SAPGridLine(int id, string label, int axisID, GRIDLINETYPE type, double ordinate, Curve curve) : base(id, label, curve)
        {
            mAxisID = axisID;
            mGridLineType = type;
            mOrdinate = ordinate;
        }

        internal SAPGridLine(int id, string label, int axisID, Curve curve) : this(id, label, axisID, GRIDLINETYPE.G, 0, curve) { }

        /// <summary>
        /// Adds the line's row to the grid-lines table, lengths times scale; general lines give
        /// their ends in the grid system's plane.
        /// </summary>
        internal void WriteToTable(cSapModel model, double scale, SelectionTable table)
        {
            StructAxis axis = ProjectContext?.ModelRegistry.GridAxes[mAxisID];
            TableRow row = table.AddRow();
            row[StringTable.Lookup(53388)] = axis == null ? "" : axis.Name;
            row[StringTable.Lookup(53995)] = Name;
            if (mGridLineType != GRIDLINETYPE.G)
            {
                row["LineType"] = mGridLineType == GRIDLINETYPE.X ? "X (Cartesian)" : "Y (Cartesian)";
                row["Ordinate"] = (mOrdinate * scale).ToString(ggBasic.niDOT);
                return;
            }
            row["LineType"] = "General (Cartesian)";
            Plane p = axis == null || !axis.Axis.IsValid ? Plane.WorldXY : axis.Axis;
            Vector3d a = mCurve.PointAtStart - p.Origin, b = mCurve.PointAtEnd - p.Origin;
            row["X1"] = (a * p.XAxis * scale).ToString(ggBasic.niDOT);
            row["Y1"] = (a * p.YAxis * scale).ToString(ggBasic.niDOT);
            row["X2"] = (b * p.XAxis * scale).ToString(ggBasic.niDOT);
            row["Y2"] = (b * p.YAxis * scale).ToString(ggBasic.niDOT);
        }
    }
}
