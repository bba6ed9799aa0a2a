/*
 * A Grasshopper component that turns a name into a pier label allocated by valroLixUtil and
 * outputs it wrapped in GH_PierLabel. Each allocated ID is appended to mExistData. ClearData walks
 * that list to release every label before the component recomputes, so allocation in SolveInstance
 * and release in ClearData have to stay paired.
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
    /// <summary>
    /// Creates a pier label through valroLixUtil and records its ID so it can be released in ClearData.
    /// </summary>
    public class ggCreatePierLabel : valroLixCompStructureAttributes
    {
        public ggCreatePierLabel()
          : base(valroLix.mPref + "CreatePierLabel", "ggP", "Create an Etabs Pier Label to be applied to Walls and Frame elements")
        { }
        public override GH_Exposure Exposure => GH_Exposure.quinary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Pier Label Name", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Pier Label", "P", "Pier Label", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string sName = "";
            // When no name is supplied, nothing is allocated or output and no ID enters
            // mExistData.
            if (DA.GetData(0, ref sName))
            {
                PierLabel pier = valroLixUtil.allocatePierLabel(sName);
                mExistData.Add(pier.ID);
                DA.SetData(0, new GH_PierLabel(pier));
            }
        }
        public override void ClearData()
        {
            // Labels are released before mExistData.Clear(); reversing these two steps would drop
            // the IDs and leave the labels allocated.
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releasePierLabel(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Adds nothing to the saved file beyond what the base class writes.
        /// </summary>
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }

        public override Guid ComponentGuid
        {
            // Grasshopper ties saved definitions to this GUID, so changing it orphans existing
            // instances of the component.
            get { return new Guid("{DD5F67AA-3871-457B-BE78-C2DFBF8C96D4}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mBeamAtt; }
        }
    }
}
