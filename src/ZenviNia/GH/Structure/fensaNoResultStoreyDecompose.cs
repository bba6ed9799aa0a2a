/*
 * Grasshopper component that splits one storey result set, holding forces, moments or drifts, into
 * separate outputs. The IDs and single text fields come out as lists. The location labels and
 * result vectors come out as trees, one branch per row of the set, with each branch path built
 * from the output's target path plus the row index. The max and min vectors are emitted as
 * one-item lists. Unlike the diaphragm version, it has no point output and scales nothing.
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

	public class fensaNoResultStoreyDecompose : GH_Component
    {
        public fensaNoResultStoreyDecompose() : base(valroLix.mPref + "DecomposeResultSetStorey", "ggRDStoreyR", "Decompose a Storey Force/Moment/Drift Resultant", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Set", "R", "Storey Results Set", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("IDs", "I", "Storey IDs", GH_ParamAccess.list);
            pManager.AddTextParameter("Case", "C", "Case", GH_ParamAccess.list);
            pManager.AddTextParameter("Result", "R", "Result", GH_ParamAccess.list);
            pManager.AddTextParameter("Unit", "U", "Unit", GH_ParamAccess.list);
            pManager.AddTextParameter("Step", "S", "Step if Applicable", GH_ParamAccess.list);
            pManager.AddTextParameter("Step Type", "T", "Step type if Applicable", GH_ParamAccess.list);
            pManager.AddTextParameter("Location", "L", "Location at which values are provided", GH_ParamAccess.tree);
            pManager.AddVectorParameter("Result Vector", "F", "Represents the vector of the result Force/moment/drift", GH_ParamAccess.tree);
            pManager.AddVectorParameter("Max", "Max", "Represents the maximum vector of the list of results", GH_ParamAccess.list);
            pManager.AddVectorParameter("Min", "Min", "Represents the minimum vector of the list of results", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ResultSetStorey resultA = null;
            // The component runs only when a result set is supplied; otherwise all outputs stay
            // unset.
            if (DA.GetData(0, ref resultA))
            {
                ResultSetStorey result = resultA.Value;
                // The storey IDs pass through unchanged. Outputs 1 to 5 each wrap a single string
                // in a one-item list.
                DA.SetDataList(0, result.mIDs);
                DA.SetDataList(1, new List<GH_String>() { new GH_String(result.mCase) });
                DA.SetDataList(2, new List<GH_String>() { new GH_String(result.mResult) });
                DA.SetDataList(3, new List<GH_String>() { new GH_String(result.mUnit) });
                DA.SetDataList(4, new List<GH_String>() { new GH_String(result.mStepID) });
                DA.SetDataList(5, new List<GH_String>() { new GH_String(result.mStepType) });
                GH_Structure<GH_String> names = new GH_Structure<GH_String>();
                // Branches are the target path extended by the row index. For example, a target of
                // {0} with two rows gives {0;0} and {0;1}.
                GH_Path path = DA.ParameterTargetPath(6);
                // Here each mLocations row is a list of text labels, and each label becomes one
                // item in its branch.
                for (int j = 0; j < result.mLocations.Count; j++)
                {
                    List<string> row = result.mLocations[j];
                    List<GH_String> point3 = new List<GH_String>(row.Count);
                    for (int i = 0; i < row.Count; i++)
                        point3.Add(new GH_String(row[i]));
                    names.AppendRange(point3, path.AppendElement(j));
                }
                DA.SetDataTree(6, names);

                GH_Structure<GH_Vector> location = new GH_Structure<GH_Vector>();
                // There is one vector branch per row of mResults, built independently of the
                // location rows, so the two trees line up only if both hold the same number of
                // rows.
                for (int j = 0; j < result.mResults.Count; j++)
                {
                    List<Vector3d> row = result.mResults[j];
                    List<GH_Vector> point3 = new List<GH_Vector>(row.Count);
                    for (int i = 0; i < row.Count; i++)
                        point3.Add(new GH_Vector(row[i]));
                    // The target path is re-read on each pass and extended by j, matching the
                    // label branches by index.
                    location.AppendRange(point3, DA.ParameterTargetPath(7).AppendElement(j));
                }
                DA.SetDataTree(7, location);
                // Max and Min are each a single vector wrapped in a one-item list.
                DA.SetDataList(8, new List<Vector3d>() { result.mMax });
                DA.SetDataList(9, new List<Vector3d>() { result.mMin });
            }
        }

        /// <summary>
        /// Only defers to the base class, so the component persists nothing of its own.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        /// <summary>
        /// This GUID identifies the component in saved definitions and must not change.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{2CC5EC07-D140-41FF-8BF8-012B3D6FA1F5}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
    }
}
