/*
 * Packs ten nonlinear solver settings into a SAPNonLinearSolutionOptions and outputs it wrapped in
 * GH_NonLinearSolutionOptions. Every input has a default. With nothing wired, the output has 200
 * total steps, 50 null steps, 10 constant-stiffness and 40 Newton-Raphson iterations, and a 0.0001
 * convergence tolerance. It also has event stepping on with a 0.01 lumping tolerance, and 20 line
 * searches with a 0.1 acceptance tolerance and a 1.618 step factor.
 */
using System;
using GH_IO.Serialization;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
namespace ZenviNia.GH.Structure
{
    public class fensaNoNonLinearSolOptions : GH_Component
    {
        public fensaNoNonLinearSolOptions() : base(valroLix.mPref + "NonLinearSolutionControl", "ggNLSC", "Non Linear Solution Control", valroLix.mGHCat, valroLix.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure => GH_Exposure.tertiary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The defaults registered here are what a user gets without wiring anything, because
            // SolveInstance passes them to the options unchanged.
            pManager.AddIntegerParameter("Maximum Total Steps per Stage", "S", "Maximum Total Steps per Stage", GH_ParamAccess.item, 200);
            pManager.AddIntegerParameter("Maximum Null(Zero) Steps per Stage", "N", "Maximum Null(Zero) Steps per Stage", GH_ParamAccess.item, 50);
            pManager.AddIntegerParameter("Maximum Constant-Stiff Iterations per Step", "I", "Maximum Constant-Stiff Iterations per Step", GH_ParamAccess.item, 10);
            pManager.AddIntegerParameter("Maximum Newton-Raphson Iterations per Step", "N", "Maximum Newton-Raphson Iterations per Step", GH_ParamAccess.item, 40);
            pManager.AddNumberParameter("Iteration Convergence Tolerance (Relative)", "C", "Iteration Convergence Tolerance (Relative)", GH_ParamAccess.item, 0.0001);
            pManager.AddBooleanParameter("Use Event to Event Stepping", "E", "Use Event to Event Stepping", GH_ParamAccess.item, true);
            pManager.AddNumberParameter("Event Lumping Tolerance (Relative)", "L", "Event Lumping Tolerance (Relative)", GH_ParamAccess.item, 0.01);
            pManager.AddIntegerParameter("Maximum Line Searches per Iteration", "S", "Maximum Line Searches per Iteration", GH_ParamAccess.item, 20);
            pManager.AddNumberParameter("Line Search Acceptance Tolerance (Relative)", "L", "Line Search Acceptance (Relative)", GH_ParamAccess.item, 0.1);
            pManager.AddNumberParameter("Line Search Step Factor", "S", "Line Search Step Factor", GH_ParamAccess.item, 1.618);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("SolutionControl", "C", "SolutionControl", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Inputs are read as Grasshopper goo types and unwrapped through Value only after
            // every read has succeeded.
            GH_Integer ghMaxTotSteps = null, ghMaxNull = null, ghMaxConstIter = null, ghMaxNRIter = null, ghMaxLineSearches = null;
            GH_Number ghIterConvTol = null, ghEventLumpTol = null, ghAcceptanceTol = null, ghStep = null;
            GH_Boolean ghToEvents = null;
            // The reads are chained with &&, so the first input that yields no data stops the rest
            // and the component outputs nothing. The output only appears when all ten values are
            // present.
            if (DA.GetData(0, ref ghMaxTotSteps) && DA.GetData(1, ref ghMaxNull) && DA.GetData(2, ref ghMaxConstIter) && DA.GetData(3, ref ghMaxNRIter) && DA.GetData(4, ref ghIterConvTol) && DA.GetData(5, ref ghToEvents) && DA.GetData(6, ref ghEventLumpTol) && DA.GetData(7, ref ghMaxLineSearches) && DA.GetData(8, ref ghAcceptanceTol) && DA.GetData(9, ref ghStep))
            {
                // Constructor arguments follow input order 0 through 9, so inserting or reordering
                // an input means changing both the registration above and this argument list
                // together.
                GH_NonLinearSolutionOptions opts = new GH_NonLinearSolutionOptions(new SAPNonLinearSolutionOptions(ghMaxTotSteps.Value, ghMaxNull.Value, ghMaxConstIter.Value, ghMaxNRIter.Value, ghIterConvTol.Value, ghToEvents.Value, ghEventLumpTol.Value, ghMaxLineSearches.Value, ghAcceptanceTol.Value, ghStep.Value));
                DA.SetData(0, opts);
            }
        }
        /// <summary>
        /// Write only defers to the base component, so no extra state is stored with the document.
        /// </summary>
        public override bool Write(GH_IWriter writer) { return base.Write(writer); }
        public override Guid ComponentGuid => new Guid("{4173A9FB-3206-4BF9-92EB-AA5CAC8FAA2D}");
        protected override System.Drawing.Bitmap Icon => valroLix.mBeamAtt;
    }
}
