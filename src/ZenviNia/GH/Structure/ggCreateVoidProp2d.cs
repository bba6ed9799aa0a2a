/*
 * Outputs a fixed 2D area property named Void, wrapped in GH_Struct2dProp, and takes no inputs;
 * each solve builds a new Struct2DProp from the same constant arguments.
 */
using System;
using System.Drawing;

using Rhino.Geometry;
using Grasshopper.Kernel;
using GH_IO.Serialization;

namespace ZenviNia.GH.Structure
{
    public class ggCreateVoidProp2d : valroLixCompStructureAttributes
    {
        public ggCreateVoidProp2d() : base(valroLix.mPref + "VoidProp", "ggVAP", "Create Void Area Prop") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        
        /// <summary>
        /// Releases each ID recorded in mExistData through valroLixUtil.release2dProp, empties the
        /// list, and then lets the base clear its own data.
        /// </summary>
        public override void ClearData()
        {
            for (int iI = 0; iI < mExistData.Count; iI++)
                valroLixUtil.release2dProp(mExistData[iI]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Void Property", "P", "Void Property", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // All the arguments are constants, so every solve yields an equivalent property;
            // nothing is added to mExistData here.
            ZenviNia.Structure.Props.Struct2DProp mPS = new ZenviNia.Structure.Props.Struct2DProp(-1, "Void", "", 0);
            DA.SetData(0, new GH_Struct2dProp(mPS));
        }
        public override Guid ComponentGuid { get { return new Guid("{DA9F3EDF-3E33-4B48-B63F-FA5CC7AB8FA2}"); } }
        protected override Bitmap Icon { get { return valroLix.mAddFE; } }
    }
}
