/*
 * Builds one staged-construction operation that assigns a frame section property to a named group.
 * SolveInstance reads the group first, then the property, then the optional age, and emits a
 * single wrapped operation. If no group data arrives, nothing is output. An empty group name or a
 * missing property instead yields an operation from the parameterless constructor.
 */
using GH_IO.Serialization;
using Grasshopper.Kernel;
using System;

namespace ZenviNia.GH.Structure
{
  public class ggCreateStageOpChangeFrameProp : valroLixCompStructureElement
  {
    public ggCreateStageOpChangeFrameProp()
      : base(valroLix.mPref + "CreateStageOpChangeFrameProp", "ggStOpFP",
          "Create a Stage Operation which adds or removes objects from a for a Staged Construction Load Case Stage")
    {
    }

    public override GH_Exposure Exposure
    {
      get { return GH_Exposure.septenary; }
    }

    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddGenericParameter("Group", "R", "Group of Objects to Assign Frame property at a particalur stage. This is set to none by default", GH_ParamAccess.item);
      pManager.AddGenericParameter("Frame Prop", "P", "Frame property to assign at given structural stage", GH_ParamAccess.item);
      pManager.AddNumberParameter("Age", "A", "Optional update age of property at stage", GH_ParamAccess.item);
      // Only Age is optional, so Group and Frame Prop must both have data before the component
      // runs.
      pManager[2].Optional = true;
    }

    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Stage Operations", "O", "Stage Operations which can be applied to a specific stage", GH_ParamAccess.item);
    }

    protected override void SolveInstance(IGH_DataAccess DA)
    {
      ZenviNia.Structure.SAP.SAPStageOperation op = new ZenviNia.Structure.SAP.SAPStageOperation();
      GH_List grp = new GH_List();
      double age = 0;
      string grpName = "";
      // Without group data the output stays unset for this iteration, and the later inputs are not
      // read.
      if (!DA.GetData(0, ref grp))
        return;

      grpName = "";
      grpName = grp.Value.Name;
      // An empty or null group name still emits an operation from the parameterless constructor,
      // so the output is filled rather than left empty.
      if (string.IsNullOrEmpty(grpName))
      {
        DA.SetData(0, new GH_StructStageOperation(op));
        return;
      }
      GH_StructPropSec prop = new GH_StructPropSec();
      if (!DA.GetData(1, ref prop))
      {
        DA.SetData(0, new GH_StructStageOperation(op));
        return;
      }
      // Supplying Age selects FRAMEPROPADD and passes that age. Leaving it unconnected selects
      // PROPFRAMECHANGE, with age still 0. For example, Age 28 gives FRAMEPROPADD with age 28.
      if(DA.GetData(2, ref age))
        op = new ZenviNia.Structure.SAP.SAPStageOperation(ZenviNia.Structure.SAP.SAPStageOperationType.FRAMEPROPADD, ZenviNia.Structure.SAP.SAPStageOperation.ObjectType.GROUP, grpName, ZenviNia.Structure.SAP.SAPStageOperation.ObjectType.PROPERTYFRAME, prop.Value.Name, age);
      else
        op = new ZenviNia.Structure.SAP.SAPStageOperation(ZenviNia.Structure.SAP.SAPStageOperationType.PROPFRAMECHANGE, ZenviNia.Structure.SAP.SAPStageOperation.ObjectType.GROUP, grpName, ZenviNia.Structure.SAP.SAPStageOperation.ObjectType.PROPERTYFRAME, prop.Value.Name, age);

      DA.SetData(0, new GH_StructStageOperation(op));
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
      get { return new Guid("{36D30FE3-B3DF-4BC7-BB97-8739C6419E5C}"); }
    }

    protected override System.Drawing.Bitmap Icon
    {
      get { return ZenviNia.GH.Structure.valroLix.mBeamAtt; }
    }
  }
}
