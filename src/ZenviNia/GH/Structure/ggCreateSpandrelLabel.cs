/*
 * A Grasshopper component that allocates a spandrel label from a name and a multi-story flag
 * through valroLixUtil and outputs it as GH_SpandrelLabel. The ID goes into mExistData. ClearData
 * walks that list to release each label before the base clears, so allocations here and releases
 * there stay paired.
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
    /// Creates a spandrel label through valroLixUtil and tracks its ID so the label can be released
    /// when the component's data is cleared.
    /// </summary>
    public class ggCreateSpandrelLabel : valroLixCompStructureAttributes
    {
        public ggCreateSpandrelLabel()
          : base(valroLix.mPref + "CreateSpandrelLabel", "ggSP", "Create an Etabs Spandrel Label to be applied to Walls and Frame elements")
        { }
        public override GH_Exposure Exposure => GH_Exposure.quinary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Spandrel Label Name", GH_ParamAccess.item);
            // The flag defaults to false, so an unconnected input passes false.
            pManager.AddBooleanParameter("Is Multi Story", "S", "Whether the Spandrel Label spans multiple story levels", GH_ParamAccess.item, false);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Spandrel Label", "S", "Spandrel Label", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string sName = "";
            bool multiStory = false;
            // Nothing is allocated or tracked when the name is missing.
            if (DA.GetData(0, ref sName))
            {
                // The read result is ignored, so the default or initial false stands if no flag
                // arrives.
                DA.GetData(1, ref multiStory);
                SpandrelLabel sl = valroLixUtil.allocateSpandrelLabel(sName, multiStory);
                mExistData.Add(sl.ID);
                DA.SetData(0, new GH_SpandrelLabel(sl)); 
            }
        }
        public override void ClearData()
        {
            // Labels are released before the list is emptied; otherwise their IDs would be lost.
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseSpandrelLabel(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Only the base state is written.
        /// </summary>
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }

        public override Guid ComponentGuid
        {
            // Saved definitions find this component by this GUID, so it must stay fixed.
            get { return new Guid("{59992112-29EB-49DA-BC76-F9B86AF37D64}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mBeamAtt; }
        }
    }
}
