/*
 * Splits a group back into its name, its nodes and its frame members. The name is output for any
 * group. The point and frame lists are filled only when the group's value is a StructList, whose
 * GetObjects fills three caller-supplied lists.
 */
using Grasshopper.Kernel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenviNia.GH.Structure
{
  public class ggDecomposeGroup : GH_Component, valroLixDecomposeComponent
  {
    public ggDecomposeGroup() : base(valroLix.mPref + "DecomposeGroup", "ggDecomposeGroup", "Decompose Group", valroLix.mGHCat, valroLix.mGHSubCat + "Elem")
    {
    }

    public override GH_Exposure Exposure
    {
      get { return GH_Exposure.septenary; }
    }

    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddGenericParameter("Group", "G", "SAP Group", GH_ParamAccess.item);
    }

    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Name", "N", "Name", GH_ParamAccess.item);
      pManager.AddGeometryParameter("Points", "P", "Points", GH_ParamAccess.list);
      pManager.AddGeometryParameter("Frames", "F", "Frame Objects", GH_ParamAccess.list);
    }

    protected override void SolveInstance(IGH_DataAccess DA)
    {
      GH_List gg = null;
      if(DA.GetData(0, ref gg))
      { 
        // The name is set before the type check, so a group of another kind still reports its name
        // while the list outputs stay empty.
        DA.SetData(0, gg.Value.Name);
        ZenviNia.Structure.StructLists.StructList g = gg.Value as ZenviNia.Structure.StructLists.StructList;
        if (g != null)
        {
          List<ZenviNia.Structure.StructNode> nodes = new List<ZenviNia.Structure.StructNode>();
          List<ZenviNia.Structure.SAP.SAPFrame> frames = new List<ZenviNia.Structure.SAP.SAPFrame>();
          List<ZenviNia.Structure.Elements.IStructFiniteElement> fels = new List<ZenviNia.Structure.Elements.IStructFiniteElement>();
          // The finite-element list is also filled, but it has no output parameter, so those
          // elements are not passed on.
          g.GetObjects(nodes, frames, fels);
          // Nodes and frames are each wrapped one by one for output, keeping the order that
          // GetObjects produced.
          DA.SetDataList(1, nodes.Select(x => new GH_Node(x)));
          DA.SetDataList(2, frames.Select(x => new GH_Beam(x)));
        }
      }
    }

    public override bool Write(GH_IO.Serialization.GH_IWriter writer)
    {
      return base.Write(writer);
    }

    public override Guid ComponentGuid
    {
      get { return new Guid("130f957c-3e5e-4198-9813-df6270dc8d79"); }
    }

    protected override System.Drawing.Bitmap Icon
    {
      get { return ZenviNia.GH.Structure.valroLix.mCreateList; }
    }
  }
}
