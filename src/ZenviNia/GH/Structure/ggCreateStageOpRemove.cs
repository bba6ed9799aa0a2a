/*
 * Produces a staged-construction operation that removes a named group at a stage. If the group has
 * no name, the output is a wrapper holding null rather than an operation. If no group data arrives
 * at all, nothing is output.
 */
using GH_IO.Serialization;
using Grasshopper.Kernel;
using System;

namespace ZenviNia.GH.Structure
{
  public class ggCreateStageOpRemove : valroLixCompStructureElement
  {
    public ggCreateStageOpRemove()
      : base(valroLix.mPref + "CreateStageOpRemove", "ggStOpRem",
          "Create a Stage Operation which removes objects from a Staged Construction Load Case Stage")
    {
    }

    public override GH_Exposure Exposure
    {
      get { return GH_Exposure.septenary; }
    }

    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddGenericParameter("Group", "R", "Group of Objects to Remove at particalur stage. This is set to none by default", GH_ParamAccess.item);
    }

    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Stage Operations", "O", "Stage Operations which can be applied to a specific stage", GH_ParamAccess.item);
    }

    protected override void SolveInstance(IGH_DataAccess DA)
    {
      ZenviNia.Structure.SAP.SAPStageOperation op = null;
      GH_List grp = null;
      string grpName = "";
      // Without group data nothing is written to the output.
      if (!DA.GetData(0, ref grp))
        return;

      grpName = "";
      grpName = grp.Value.Name;
      if (!string.IsNullOrEmpty(grpName))
      {
        op = new ZenviNia.Structure.SAP.SAPStageOperation(ZenviNia.Structure.SAP.SAPStageOperationType.REMOVE, ZenviNia.Structure.SAP.SAPStageOperation.ObjectType.GROUP, grpName, 0);
      }
      // This runs for both named and unnamed groups, and op is still null in the unnamed case.
      DA.SetData(0, new GH_StructStageOperation(op));
    }

    public override bool Write(GH_IWriter writer)
    {
      return base.Write(writer);
    }

    public override Guid ComponentGuid
    {
      get { return new Guid("{F061456E-7B32-44D1-897A-6B2978CE042F}"); }
    }

    protected override System.Drawing.Bitmap Icon
    {
      get { return ZenviNia.GH.Structure.valroLix.mAddBeam;  }
    }
  }
}
