using System;
using ETABSv1;
using Rhino.Geometry;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// A grid system: its plane (origin and rotation about Z) and the storeys its bubbles span
    /// (both null: all storeys).
    /// </summary>
    public class SAPGridAxis : StructAxis
    {
        internal BuildingStory mLowerStory, mUpperStory;

        public SAPGridAxis() { }

        internal SAPGridAxis(int id, string name, STRUCTAXISTYPE type, Plane plane, BuildingStory lower, BuildingStory upper) : base(id, name, type, plane)
        {
            mLowerStory = lower;
            mUpperStory = upper;
        }

        /// <summary>Adds the system's row to the grid-systems table, lengths times scale.</summary>
        internal void WriteToTable(cSapModel model, double scale, DefaultTable table)
        {
            Plane p = mPlane.IsValid ? mPlane : Plane.WorldXY;
            TableRow row = table.AddRow();
            row[StringTable.Lookup(53388)] = Name;
            row["Type"] = "Cartesian";
            row["Ux"] = (p.OriginX * scale).ToString(ggBasic.niDOT);
            row["Uy"] = (p.OriginY * scale).ToString(ggBasic.niDOT);
            row["Rz"] = (Math.Atan2(p.XAxis.Y, p.XAxis.X) * 180 / Math.PI).ToString(ggBasic.niDOT);
            bool user = mLowerStory != null && mUpperStory != null;
            row["StoryRange"] = user ? "User" : "Default";
            if (user)
            {
                row["BotStory"] = mLowerStory.Name;
                row["TopStory"] = mUpperStory.Name;
            }
        }
    }
}
