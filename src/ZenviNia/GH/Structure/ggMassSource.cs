/*
 * Builds a SAPMassSource from a name, a set of inclusion flags, diaphragm centroid-shift ratios
 * and optional weighted load patterns. It outputs the mass source and registers it through
 * valroLixUtil.allocateMassSource. The ID is kept in mExistData so ClearData can release each
 * registered mass source through valroLixUtil.releaseMassSource. Nothing is built unless a name is
 * supplied.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using Grasshopper.Kernel.Types;
using System.Drawing;
using Grasshopper.Kernel.Parameters;

namespace ZenviNia.GH.Structure
{
    public class ggMassSource : valroLixComp
    {
        public ggMassSource()
          : base(valroLix.mPref + "MassSource", "ggMS", "Create Mass Source", valroLix.mGHCat, valroLix.mGHSubCat + "Loads Assign")
        { }
        public override GH_Exposure Exposure => GH_Exposure.primary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Elem Mass", "M", "If this item is True then element self mass is included in the mass", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Mass Mass", "M", "If this item is True then assigned masses are included in the mass", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Lateral Mass", "L", "Include Lateral Mass", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Vertical Mass", "V", "Include Vertical Mass", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Lump Mass Story", "S", "Lump Lateral Mass at Stories", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Mass Centroid Adj", "C", "Toggle to allow the adjustment of Diaphragm Lateral. Ratios set below", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("Move X Ratio", "X", "The ratio of Diaphragm Width in X direction", GH_ParamAccess.item, 0.0);
            pManager.AddNumberParameter("Move Y Ratio", "Y", "The ratio of Diaphragm Width in Y direction", GH_ParamAccess.item, 0.0);
            pManager.AddGenericParameter("Struct Load Patterns", "P", "Struct Load Patterns", GH_ParamAccess.list);
            pManager.AddNumberParameter("Load Factors", "F", "Load Case Factors", GH_ParamAccess.list);
            pManager.AddBooleanParameter("Is Default", "D", "Set mass source as default for mass source for modal load cases. Only one can be nominated as default", GH_ParamAccess.item, false);
            // The load pattern and factor lists are optional; the flags have defaults.
            pManager[9].Optional = pManager[10].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("MassSource", "M", "Mass Source to be provided to SAP/Etabs Load Case", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            // These initial values matter only when a GetData call reads nothing. loadMass has no
            // input of its own: it starts false and becomes true only when load patterns are read.
            bool elemMass = true, massMass = true, loadMass = false, isDefault = false, lateralMass = true, verticalMass = false;
            bool lumpMass = true, centroidAdj = true;
            double moveX = 0, moveY = 0;
            List<SAPLoadPattern> loads = new List<SAPLoadPattern>();
            List<double> factors = new List<double>();
            if (DA.GetData(0, ref name) )
            {
                DA.GetData(1, ref elemMass);DA.GetData(2, ref massMass);
                DA.GetData(3, ref lateralMass);
                DA.GetData(4, ref verticalMass);DA.GetData(5, ref lumpMass);
                DA.GetData(6, ref centroidAdj); DA.GetData(7, ref moveX); DA.GetData(8, ref moveY);
                List<GH_LoadCase> ln = new List<GH_LoadCase>();
                // Load masses are included only when the pattern list is read, and the factor list
                // is read only in that case.
                if (DA.GetDataList<GH_LoadCase>(9, ln))
                {
                    loadMass = true;
                    List<double> lf = new List<double>();
                    DA.GetDataList<double>(10, lf);
                    loads = new List<SAPLoadPattern>(ln.Count);
                    factors = new List<double>(ln.Count);
                    // Factors pair with patterns by index; missing factors default to 1.0 and
                    // extra ones are dropped. For example, three patterns with factors [0.5] give
                    // factors [0.5, 1.0, 1.0].
                    for (int i = 0; i < ln.Count; i++)
                    {
                        loads.Add(ln[i].Value);
                        if (i < lf.Count)
                            factors.Add(lf[i]);
                        else
                            factors.Add(1.0);
                    }
                }
                DA.GetData(11, ref isDefault);
                // The pattern and factor lists passed here always have equal length, since both
                // are built in the same loop or both stay empty.
                SAPMassSource m = new SAPMassSource(name, elemMass, massMass, loadMass, isDefault, lateralMass, verticalMass, lumpMass, centroidAdj, moveX, moveY, loads, factors);
                GH_MassSource gm = new GH_MassSource(m);
                DA.SetData(0, gm);
                // Allocation comes after the output is set; the ID is then recorded so the next
                // ClearData releases this mass source.
                valroLixUtil.allocateMassSource(m, false);
                mExistData.Add(m.ID);
            }
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("{0AD8E926-E266-4B26-AF18-4C181951AB7F}"); }
        }

        protected override Bitmap Icon => ZenviNia.Properties.Resources.TributoryLoad;
        public override void ClearData()
        {
            // Each recorded mass source is released separately before the ID list is cleared.
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseMassSource(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
    }
}
