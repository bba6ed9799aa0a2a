/*
 * Turns a group and a list of load patterns into one staged-construction load operation per
 * pattern. Scale factors pair with patterns by index. The Load if New flag chooses between two
 * operation types: one loads every object in the group, the other only objects added at the
 * current stage. Once group data arrives the output is a list, which is empty when no patterns are
 * supplied.
 */
using GH_IO.Serialization;
using Grasshopper.Kernel;
using System;
using System.Collections.Generic;

namespace ZenviNia.GH.Structure
{
  public class ggCreateStageOpLoad : valroLixCompStructureElement
  {
    public ggCreateStageOpLoad()
      : base(valroLix.mPref + "CreateStageOpLoad", "ggStOpLoad",
          "Create a Stage Operation which adds load patterns to a Staged Construction Load Case Stage")
    {
    }

    public override GH_Exposure Exposure
    {
      get { return GH_Exposure.septenary; }
    }

    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddGenericParameter("Group", "R", "Group of Objects to Assign Frame property at a particalur stage. This is set to none by default", GH_ParamAccess.item);
      pManager.AddGenericParameter("Load Patterns", "P", "Frame property to assign at given structural stage", GH_ParamAccess.list);
      pManager.AddNumberParameter("Scale Factors", "A", "Optional update age of property at stage", GH_ParamAccess.list);
      pManager.AddBooleanParameter("Load if New", "L", "True/False. Load Objects will apply the specified loading to all objects in the specified group, regardless of whether or not they were added in the current stage. Load Objects if New (True) will only load objects which are in the specified group and were added in the current stage.", GH_ParamAccess.item,false);
      // Scale Factors and Load if New are optional, and the flag also defaults to false.
      pManager[2].Optional = pManager[3].Optional = true;
    }

    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Stage Operations", "O", "Stage Operations which can be applied to a specific stage", GH_ParamAccess.list);
    }

    protected override void SolveInstance(IGH_DataAccess DA)
    {
      List<ZenviNia.Structure.SAP.SAPStageOperation> ops = new List<ZenviNia.Structure.SAP.SAPStageOperation>();
      GH_List grp = new GH_List();
      List<GH_LoadCase> lcs = new List<GH_LoadCase>();
      List<double> fs = new List<double>();
      bool bLoadIfNew = false;
      string grpName = "ALL";
      if (!DA.GetData(0, ref grp))
        return;
      grpName = "";
      // The group's Name is used as it is, and the initial "ALL" is overwritten here before any
      // use.
      grpName = grp.Value.Name;

      // When no patterns are supplied this block is skipped, and an empty list is still written to
      // the output.
      if (DA.GetDataList(1, lcs))
      {
        DA.GetDataList(2, fs);
        DA.GetData(3, ref bLoadIfNew);

        List<ZenviNia.Structure.SAP.SAPLoadPattern> plpats = new List<ZenviNia.Structure.SAP.SAPLoadPattern>(lcs.Count);
        List<double> pfs = new List<double>(lcs.Count);
        for (int i = 0; i < lcs.Count; i++)
        {
          plpats.Add(lcs[i].Value);
          // Missing scale factors default to 1 and extra factors are ignored. Patterns A, B, C
          // with factors 0.5 and 2 get 0.5, 2 and 1.
          if (i < fs.Count)
            pfs.Add(fs[i]);
          else
            pfs.Add(1);
        }
        for (int i = 0; i < plpats.Count; i++)
        {
          ZenviNia.Structure.SAP.SAPLoadPattern lp = plpats[i];
          ZenviNia.Structure.SAP.SAPStageOperation op = new ZenviNia.Structure.SAP.SAPStageOperation();
          // True yields LOADCLASSNEW and false yields LOADCLASS. Both target the group and carry
          // the pattern object with its paired factor.
          if (bLoadIfNew)
            op = new ZenviNia.Structure.SAP.SAPStageOperation(ZenviNia.Structure.SAP.SAPStageOperationType.LOADCLASSNEW, ZenviNia.Structure.SAP.SAPStageOperation.ObjectType.GROUP, grpName, ZenviNia.Structure.SAP.SAPStageOperation.LoadType.LOADPATTERN, lp, pfs[i]);
          else
          op = new ZenviNia.Structure.SAP.SAPStageOperation(ZenviNia.Structure.SAP.SAPStageOperationType.LOADCLASS, ZenviNia.Structure.SAP.SAPStageOperation.ObjectType.GROUP, grpName, ZenviNia.Structure.SAP.SAPStageOperation.LoadType.LOADPATTERN, lp, pfs[i]);
          ops.Add(op);
        }
      }
      // Each operation is wrapped for Grasshopper, and the output order matches the input pattern
      // order.
      DA.SetDataList(0, new List<GH_StructStageOperation>(ops.ConvertAll(x => new GH_StructStageOperation(x))));
    }

    public override void ClearData()
    {
    }

    public override bool Write(GH_IWriter writer)
    {
      return base.Write(writer);
    }

    public override Guid ComponentGuid
    {
      get { return new Guid("{AD194D01-E174-44EB-A982-3AEB9FF81B95}"); }
    }

    protected override System.Drawing.Bitmap Icon
    {
      get { return ZenviNia.GH.Structure.valroLix.mTribLoad; }
    }
  }
}
