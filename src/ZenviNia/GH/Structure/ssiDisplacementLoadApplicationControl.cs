/*
 * Builds a displacement load application control from a conjugate-or-monitored flag, a monitored
 * displacement magnitude, a node and a degree-of-freedom selection. The values are passed into
 * SAPDisplacementLoadApplicationControl, and the result is output wrapped in
 * GH_FullLoadApplicationControl. Unlike the allocating components, nothing is tracked or released
 * here.
 */
using Grasshopper.Kernel;
using Grasshopper;
using Rhino.Geometry;
using System;
using System.Drawing;
using ZenviNia.Structure;
using GH_IO.Serialization;

using Grasshopper.Kernel.Attributes;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class ssiDisplacementLoadApplicationControl : GH_Component
    {
        /// <summary>
        /// Category and subcategory come from valroLix, with "Solver" appended to the subcategory.
        /// </summary>
        public ssiDisplacementLoadApplicationControl()
          : base(valroLix.mPref + "Displacement Load Application Control", "ggDLAC", "Displacement Load Application Control", valroLix.mGHCat, valroLix.mGHSubCat+"Solver")
        { }

        public override GH_Exposure Exposure => GH_Exposure.secondary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Conjugate Displacement", "C", "Conjugate Displacement, Monitored if false", GH_ParamAccess.item, true);
            pManager.AddNumberParameter("Monitored Displacment Magnitude", "D", "Monitored Displacment Magnitude", GH_ParamAccess.item, 2.88);
            pManager.AddGeometryParameter("Node", "N", "Node", GH_ParamAccess.item);
            // Persistent data gives the DOF input a default GH_DOF, so it holds a value even when
            // unconnected.
            ssiDOF d = new ssiDOF(); d.SetPersistentData(new GH_DOF());
            pManager.AddParameter(d);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Displacment Load Application Control", "C", "Displacment Load Application Control", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Boolean ghC = null;
            GH_Number ghD = null;
            // The flag and the magnitude have registered defaults; the node has none and must be
            // connected.
            if (DA.GetData(0, ref ghC) && DA.GetData(1, ref ghD))
            {
                GH_Node ghN0 = null;
                if (DA.GetData(2, ref ghN0))
                {
                    GH_DOF ghDOF = null;
                    // The read result is not checked, and ghDOF.Value is used directly, relying on
                    // the persistent default.
                    DA.GetData(3, ref ghDOF);
                    SAPDisplacementLoadApplicationControl dlac = new SAPDisplacementLoadApplicationControl(ghC.Value, ghD.Value, ghN0.Value, ghDOF.Value);
                    DA.SetData(0, new GH_FullLoadApplicationControl(dlac));
                }
            }
        }
        public override bool Write(GH_IWriter writer)
        {
            // Only the base state is written.
            return base.Write(writer);
        }
        public override Guid ComponentGuid
        {
            // Saved definitions find this component by this GUID, so it must stay fixed.
            get { return new Guid("{6E736A39-E700-4244-9432-3CF1F9E18C90}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mBeamAtt; }
        }
    }
}
