/*
 * Provides a Grasshopper component that builds a diaphragm constraint from a name, an optional
 * group of point objects, an optional group of area objects and a semi-rigid flag. SolveInstance
 * passes the groups' StructList values and the flag to valroLixUtil.allocateConstraint, records
 * the new constraint's ID in mExistData, and outputs it wrapped in GH_Diaphragm. ClearData hands
 * the whole ID list to valroLixUtil.releaseConstraint before a new solution.
 */
using Grasshopper.Kernel;

using System;
using System.Drawing;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.SAP;


namespace ZenviNia.GH.Structure
{
    public class ggCreateDiaphragmConstraint : valroLixCompStructureElement
    {
        public ggCreateDiaphragmConstraint() : base(valroLix.mPref + "Diaphragm", "ggCD", "Create a diaphragm") { }
        public override GH_Exposure Exposure => GH_Exposure.tertiary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item, "");
            pManager[0].Optional = true;
            pManager.AddGenericParameter("Group of Pts", "P", "Group of Etabs Point Objects to assign to Diaphragm", GH_ParamAccess.item);
            pManager[1].Optional = true;
            pManager.AddGenericParameter("Group of Areas", "A", "Group of Etabs Area Objects to assign to Diaphragm", GH_ParamAccess.item);
            pManager[2].Optional = true;
            pManager.AddBooleanParameter("Semi Rigid", "R", "This item is True if the diaphragm is to be semi-rigid, and False otherwise", GH_ParamAccess.item, false);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Diaphragm", "D", "Etabs Diaphragm", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            bool semiRigid = true;
            DA.GetData(0, ref name);
            GH_List ghlPts = new GH_List(), ghlAreas = new GH_List();
            DA.GetData(1, ref ghlPts);
            DA.GetData(2, ref ghlAreas);
            // A constraint is built when either group reference is non-null. The name falls back
            // to its registered empty-string default when unconnected.
            if (ghlPts != null || ghlAreas != null)
            {
                DA.GetData(3, ref semiRigid);

                // The result is narrowed with as to SAPConstraintDiaphragm, so the ID read that
                // follows depends on allocateConstraint returning that type for this request.
                SAPConstraintDiaphragm v = valroLixUtil.allocateConstraint(name, ghlPts.Value as StructList, ghlAreas.Value as StructList, semiRigid) as SAPConstraintDiaphragm;
                mExistData.Add(v.ID);
                DA.SetData(0, new GH_Diaphragm(v));
            }
        }
        public override void ClearData()
        {
            // Unlike the point-spring components, the whole ID list goes to releaseConstraint in
            // one call, and the list is emptied only afterwards.
            valroLixUtil.releaseConstraint(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid => new Guid("{89CA627B-F437-462B-B265-56E4AFF5BF78}");
        protected override Bitmap Icon => ZenviNia.Properties.Resources.Axis;
    }
}
