/*
 * Builds a wall automesh setting from vertical and horizontal element counts and a restraints
 * flag. The Restraints read decides whether any object is made at all. The counts are used only
 * when both arrive and at least one of them is positive.
 */
using GH_IO.Serialization;
using Grasshopper.Kernel;
using System;
using System.Drawing;
using SAP = ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
  public class ggWallAutoMesh : valroLixCompStructureAttributes
  {
    public ggWallAutoMesh() : base(valroLix.mPref + "WallAutoMesh", "ggWAM", "Create Wall AutoMesh")
    {
    }

    public override GH_Exposure Exposure
    {
      get { return GH_Exposure.quarternary; }
    }

    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddIntegerParameter("Vertical", "V", "Number of vertical elements, zero or less to disable", GH_ParamAccess.item);
      pManager.AddIntegerParameter("Horizontal", "H", "Number of horizontal elements, zero or less to disable", GH_ParamAccess.item);
      pManager.AddBooleanParameter("Restraints", "R", "Restraints", GH_ParamAccess.item, false);
    }

    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("AutoMesh", "A", "Area AutoMesh", GH_ParamAccess.item);
    }

    protected override void SolveInstance(IGH_DataAccess DA)
    {
      SAP.SAPArea.AutoMeshWall am = null;
      int vert = 0, hoz = 0;
      bool autoMesh = false;
      // Restraints defaults to false, so this read normally succeeds. If it fails, am stays null
      // and a wrapper holding null is output.
      if (DA.GetData(2, ref autoMesh))
      {
        // Counts of 0 and -1 fail the positivity test and fall back to the constructor that takes
        // only the flag. Counts of 0 and 4 pass, since one positive count is enough.
        if (DA.GetData(0, ref vert) && DA.GetData(1, ref hoz) && (vert > 0 || hoz > 0))
          am = new SAP.SAPArea.AutoMeshWall(vert, hoz, autoMesh);
        else
          am = new SAP.SAPArea.AutoMeshWall(autoMesh);
      }
      DA.SetData(0, new GH_AutoMeshWall(am));
    }

    public override bool Write(GH_IWriter writer)
    {
      return base.Write(writer);
    }

    public override Guid ComponentGuid
    {
      get { return new Guid("{62b1eb1d-f135-461d-85d1-2fc49f65bd0c}"); }
    }

    protected override System.Drawing.Bitmap Icon
    {
      get { return valroLix.mBeamAtt; }
    }
  }
}
