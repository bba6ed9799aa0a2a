/*
 * Grasshopper component that splits one diaphragm result set into separate outputs. The scalar
 * text fields come out as single-item lists. Storey names, result vectors and mass centre points
 * come out as trees with one branch per row of the set. The mass centre points are scaled by the
 * CAD scale factor, while the result vectors and the max and min are passed through unscaled. It
 * works from a single set per solve and keeps no state between solves.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using GH_IO.Serialization;
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure
{
    public class fensaNoResultDiaphragmDecompose : GH_Component
    {
        public fensaNoResultDiaphragmDecompose() : base(valroLix.mPref + "DecomposeResultSetDiaphragm", "ggRDMD", "Decompose Diaphragm Result", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Set", "R", "Storey Forces Results Set", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Diaghragm ID", "D", "ID of the Diaghragm", GH_ParamAccess.list);
            pManager.AddTextParameter("Case", "C", "Case", GH_ParamAccess.list);
            pManager.AddTextParameter("Result", "R", "Result", GH_ParamAccess.list);
            pManager.AddTextParameter("Unit", "U", "Unit", GH_ParamAccess.list);
            pManager.AddTextParameter("Step", "S", "Step if Applicable", GH_ParamAccess.list);
            pManager.AddTextParameter("Step Type", "T", "Step type if Applicable", GH_ParamAccess.list);
            pManager.AddTextParameter("Storey", "S", "Name of Storey associated with the diaphragm", GH_ParamAccess.list);
            pManager.AddVectorParameter("Result Vector", "V", "Unit", GH_ParamAccess.list);
            pManager.AddPointParameter("Mass Centre", "P", "Point of Mass Centre. The Z value of the P will be provided as the storey height", GH_ParamAccess.list);
            pManager.AddVectorParameter("Max", "Max", "Maximum Value from result set", GH_ParamAccess.item);
            pManager.AddVectorParameter("Min", "Min", "Minimum Value from result set", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // The component runs only when a result set arrives. With no input, it leaves every
            // output unset.
            GH_ResultSetDiaphragm resultA = null;
            if (DA.GetData(0, ref resultA))
            {
                ResultSetDiaphragm result = resultA.Value;
                // The diaphragm IDs are passed straight through. Outputs 1 to 5 wrap each single
                // string in a one-item list.
                DA.SetDataList(0, result.mIDs);
                DA.SetDataList(1, new List<GH_String>() { new GH_String(result.mCase) });
                DA.SetDataList(2, new List<GH_String>() { new GH_String(result.mResult) });
                DA.SetDataList(3, new List<GH_String>() { new GH_String(result.mUnit) });
                DA.SetDataList(4, new List<GH_String>() { new GH_String(result.mStepID) });
                DA.SetDataList(5, new List<GH_String>() { new GH_String(result.mStepType) });
                GH_Structure<GH_String> names = new GH_Structure<GH_String>();
                // Each branch path is the output's target path extended by the row index. For
                // example, a target of {0} gives branches {0;0}, {0;1} and so on.
                GH_Path path = DA.ParameterTargetPath(6);
                // The branch count follows mLocations, so mStories must hold at least as many rows
                // as mLocations. Each branch then pairs with the mass centre branch of the same
                // index.
                for (int j = 0; j < result.mLocations.Count; j++)
                {
                    List<string> row = result.mStories[j];
                    List<GH_String> point3 = new List<GH_String>(row.Count);
                    for (int i = 0; i < row.Count; i++)
                        point3.Add(new GH_String(row[i]));
                    names.AppendRange(point3, path.AppendElement(j));
                }
                DA.SetDataTree(6, names);

                GH_Structure<GH_Vector> location = new GH_Structure<GH_Vector>();
                // There is one vector branch per row of mResults, and its length is independent of
                // the location rows.
                for (int j = 0; j < result.mResults.Count; j++)
                {
                    List<Vector3d> row = result.mResults[j];
                    List<GH_Vector> point3 = new List<GH_Vector>(row.Count);
                    for (int i = 0; i < row.Count; i++)
                        point3.Add(new GH_Vector(row[i]));
                    // The target path is fetched on each pass, and each branch is its path
                    // extended by j.
                    location.AppendRange(point3, DA.ParameterTargetPath(7).AppendElement(j));
                }
                DA.SetDataTree(7, location);
                GH_Structure<GH_Point> points = new GH_Structure<GH_Point>();
                path = DA.ParameterTargetPath(8);
                for (int j = 0; j < result.mLocations.Count; j++)
                {
                    List<Point3d> row = result.mLocations[j];
                    List<GH_Point> point3 = new List<GH_Point>(row.Count);
                    for (int i = 0; i < row.Count; i++)
                        point3.Add(new GH_Point(row[i] * GGRhino.GGRhino.mScaleToCAD));
                    points.AppendRange(point3, path.AppendElement(j));
                }
                DA.SetDataTree(8, points);
                // Max and Min are registered with item access but set as one-item lists, so each
                // yields exactly one vector.
                DA.SetDataList(9, new List<Vector3d>() { result.mMax });
                DA.SetDataList(10, new List<Vector3d>() { result.mMin });
            }
        }

        /// <summary>
        /// Only defers to the base class, so nothing extra is saved.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        /// <summary>
        /// This GUID identifies the component in saved definitions and must stay fixed.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{86E17194-EF64-4408-AB7D-3A4C370DECD4}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
    }
}
