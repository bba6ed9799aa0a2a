/*
 * Turns four target-force iteration settings into a SAPTargetForceOptions and outputs it wrapped
 * in GH_TargetForceOptions. With no inputs wired it yields 10 iterations per stage, a 0.01
 * relative tolerance, an acceleration factor of 1, and no continuation when convergence fails.
 */
using System;
using GH_IO.Serialization;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
namespace ZenviNia.GH.Structure
{
    public class fensaNoTargetForceOptions : GH_Component
    {
        public fensaNoTargetForceOptions() : base(valroLix.mPref + "TargetForceOptions", "ggTFO", "Target Force Options", valroLix.mGHCat, valroLix.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure => GH_Exposure.secondary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("Maximum Iterations per Stage", "I", "Maximum Iterations per Stage", GH_ParamAccess.item, 10);
            pManager.AddNumberParameter("Convergence Tolerance (Relative)", "C", "Convergence Tolerance (Relative)", GH_ParamAccess.item, 0.01);
            pManager.AddNumberParameter("Acceleration Factor", "A", "Acceleration Factor", GH_ParamAccess.item, 1);
            pManager.AddBooleanParameter("Continue Analysis if No Convergence", "C", "Continue Analysis if No Convergence", GH_ParamAccess.item, false);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Target Force Options", "O", "Target Force Options", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Integer ghIterPS = null;
            GH_Number ghConvTol = null, ghAccel = null;
            GH_Boolean ghContIfNoConverge = null;
            // All four reads must succeed. The && chain stops at the first one that fails, and in
            // that case no output is set.
            if (DA.GetData(0, ref ghIterPS) && DA.GetData(1, ref ghConvTol) && DA.GetData(2, ref ghAccel) && DA.GetData(3, ref ghContIfNoConverge))
            {
                // The constructor takes the tolerance before the iteration count, which is the
                // reverse of the input order. Input 1 goes first and input 0 second, so with
                // defaults the call is (0.01, 10, 1, false).
                SAPTargetForceOptions opts = new SAPTargetForceOptions(ghConvTol.Value, ghIterPS.Value, ghAccel.Value, ghContIfNoConverge.Value);
                DA.SetData(0, new GH_TargetForceOptions(opts));
            }
        }
        public override bool Write(GH_IWriter writer) { return base.Write(writer); }
        public override Guid ComponentGuid => new Guid("{AAE95582-596E-4911-A5F4-66D817BE0353}");
        protected override System.Drawing.Bitmap Icon => valroLix.mBeamAtt;
    }
}
