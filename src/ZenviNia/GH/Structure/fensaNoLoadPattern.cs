/*
 * Builds a named load pattern from a name, an integer load-type index and a self-weight
 * multiplier, then outputs it wrapped as GH_LoadCase and registers it with
 * valroLixUtil.allocateLoadCase. Each solve adds the pattern's ID to mExistData. ClearData later
 * passes every recorded ID to valroLixUtil.releaseLoadCase before the component recomputes, so
 * allocation in SolveInstance and release in ClearData work as a pair.
 */
using System;

using Grasshopper.Kernel;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    public class fensaNoLoadPattern : valroLixComp
    {
        /// <summary>
        /// Label and nickname for the output parameter; with "Load" prepended they give the output
        /// name "LoadPattern" and the nickname "P".
        /// </summary>
        internal static string mName = "Pattern";
        internal static string mAbrev = "P";
        public fensaNoLoadPattern()
          : base(valroLix.mPref + "LoadPattern", "ggLP", "Create Load Pattern", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        {
        }
        public override GH_Exposure Exposure => GH_Exposure.primary;
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            string[] names = Enum.GetNames(typeof(SAPLoadPattern.LOADTYPE));
            pManager.AddIntegerParameter("Composition", "C", "Composition" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 7);
            // The enum names are bound to input 1 by its position, so this index must stay in step
            // with where the Composition input is registered.
            valroLixBasic.setIntParameterWithEnum(pManager[1] as Grasshopper.Kernel.Parameters.Param_Integer, names);
            pManager.AddNumberParameter("Self Weight Multiplier", "W", "Self Weight Multiplier", GH_ParamAccess.item, 0);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Load" + mName, mAbrev, "Structural Load " + mName, GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string sName = "";
            // Nothing is output unless a name is read; when the other inputs give no value the
            // load type stays DEAD and the multiplier stays zero.
            if (DA.GetData(0, ref sName))
            {
                int nId = 0;
                SAPLoadPattern.LOADTYPE loadtype = SAPLoadPattern.LOADTYPE.DEAD;
                int nLoadType = 0;
                if (DA.GetData(1, ref nLoadType))
                    try
                    {
                        loadtype = (SAPLoadPattern.LOADTYPE)(nLoadType);
                    }
                    catch (Exception)
                    {
                    }
                double dSelfWeightMultipier=0;
                DA.GetData(2, ref dSelfWeightMultipier);
                // nId is always zero here; the ID recorded below is read from lc after
                // allocateLoadCase has been called with it.
                SAPLoadPattern lc = new SAPLoadPattern(nId, sName, loadtype, dSelfWeightMultipier);
                GH_LoadCase ghlc = new GH_LoadCase(lc);
                DA.SetData(0, ghlc);
                valroLixUtil.allocateLoadCase(lc);
                // Recording the ID is what lets ClearData hand this pattern back to
                // releaseLoadCase when the solution is cleared.
                mExistData.Add(lc.ID);
            }
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("34db15dd-d0db-4b45-b0b3-bdfe9cf4e3bc"); }
        }
        protected override System.Drawing.Bitmap Icon => Properties.Resources.TributoryLoad;

        public override void ClearData()
        {
            // Releases every ID collected since the last clear, then empties the list so a later
            // clear does not release the same IDs a second time.
            for (int i=0;i<mExistData.Count; i++)
                valroLixUtil.releaseLoadCase(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
    }
}
