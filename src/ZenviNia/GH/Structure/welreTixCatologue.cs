/*
 * A hidden component with no inputs and one registered output. SolveInstance and ClearData have
 * empty bodies, so it produces no data.
 */
using Grasshopper.Kernel;
using System;
using System.Drawing;
using GH_IO.Serialization;
using System.Windows.Forms;
using Rhino.Geometry;
using ZenviNia.Structure;

using ZenviNia.Structure.Props;

using ZenviNia.Structure.SAP;
using Rhino;

namespace ZenviNia.GH.Structure
{
    public class welreTixCatologue : valroLixCompStructureElement
    {
        public welreTixCatologue() : base(valroLix.mPref + "Test Catologue", "ggStage", "Create a Stage for a Staged Construction Load Case. This is early work in progress so please contact support@structuretools.example if not behaving as intended or to implement further options") { }
        /// <summary>
        /// GH_Exposure.hidden keeps it off the toolbar, while saved definitions can still load it
        /// by GUID.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Stage", "S", "Stage", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
        }
        /// <summary>
        /// This override replaces the base ClearData without calling it.
        /// </summary>
        public override void ClearData()
        {
        }
        public override bool Write(GH_IWriter writer)
        {
            // Write adds nothing beyond what the base class writes.
            return base.Write(writer);
        }

        public override Guid ComponentGuid
        {
            // This GUID ties saved files to this class.
            get { return new Guid("{0830A25F-A7FA-45E0-A7E2-963E5D712087}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mCreateList; }
        }
    }
}
