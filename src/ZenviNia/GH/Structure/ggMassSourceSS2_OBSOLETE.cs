/*
 * Builds a named SAP mass source from self-mass and assigned-mass flags, an optional list of load
 * patterns with factors, and a default flag. The mass source is output and then registered through
 * valroLixUtil.allocateMassSource. Its ID is kept in mExistData so that ClearData can release each
 * registered source with valroLixUtil.releaseMassSource. Without a name nothing is built.
 */
using Grasshopper.Kernel;
using System;
using System.Collections.Generic;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class ggMassSourceSS2_OBSOLETE : valroLixComp
    {
        public ggMassSourceSS2_OBSOLETE() : base(valroLix.mPref + "MassSource", "ggMS", "Create Mass Source", valroLix.mGHCat, valroLix.mGHSubCat + "Loads Assign") { }

        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Elem Mass", "M", "If this item is True then element self mass is included in the mass", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Mass Mass", "M", "If this item is True then assigned masses are included in the mass", GH_ParamAccess.item, true);
            pManager.AddGenericParameter("Struct Load Patterns", "P", "Struct Load Patterns", GH_ParamAccess.list);
            pManager.AddNumberParameter("Load Factors", "F", "Load Case Factors", GH_ParamAccess.list);
            pManager.AddBooleanParameter("Is Default", "D", "Set mass source as default for mass source for modal load cases. Only one can be nominated as default", GH_ParamAccess.item, false);
            // Patterns and factors are optional; without patterns the mass source is built with
            // empty lists.
            pManager[3].Optional = pManager[4].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("MassSource", "M", "Mass Source to be provided to SAP/Etabs Load Case", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            bool elemMass = true, massMass = true, included = false, isDefault = false;
            List<SAPLoadPattern> lst = new List<SAPLoadPattern>();
            List<double> f = new List<double>();
            if (DA.GetData(0, ref name))
            {
                DA.GetData(1, ref elemMass);
                DA.GetData(2, ref massMass);
                List<GH_LoadCase> lcs = new List<GH_LoadCase>();
                if (DA.GetDataList(3, lcs))
                {
                    // included is true only when a pattern list was received; otherwise it stays
                    // false.
                    included = true;
                    List<double> fact = new List<double>();
                    DA.GetDataList(4, fact);
                    lst = new List<SAPLoadPattern>(lcs.Count);
                    f = new List<double>(lcs.Count);
                    // Each pattern takes the factor at the same index, or 1 when the factor list
                    // is shorter, and extra factors are ignored. For three patterns and factors
                    // 1.0 and 0.3, f becomes 1.0, 0.3, 1.
                    for (int i = 0; i < lcs.Count; i++)
                    {
                        lst.Add(lcs[i].Value);
                        if (i < fact.Count)
                            f.Add(fact[i]);
                        else
                            f.Add(1);
                    }
                }
                DA.GetData(5, ref isDefault);
                SAPMassSource ms = new SAPMassSource(name, elemMass, massMass, included, isDefault, lst,f);
                GH_MassSource gms = new GH_MassSource(ms);
                DA.SetData(0, gms);
                valroLixUtil.allocateMassSource(ms, false);
                // The ID is recorded right after registration so that ClearData can release this
                // source.
                mExistData.Add(ms.ID);
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{C0638662-6F67-47C1-B48B-0A0372016829}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseMassSource(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
    }
}
