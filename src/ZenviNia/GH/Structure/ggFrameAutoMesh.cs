/*
 * Packs frame automesh settings into one wrapped SAPFrame.AutoMesh value. Each input is read over
 * a local default and no read failure causes an early exit, so a value is always produced.
 */
using GH_IO.Serialization;
using Grasshopper.Kernel;
using System;
using System.Drawing;

namespace ZenviNia.GH.Structure
{
  public class ggFrameAutoMesh : valroLixCompStructureAttributes
  {
    public ggFrameAutoMesh() : base(valroLix.mPref + "FrameAutoMesh", "ggFAM", "Create Frame AutoMesh")
    {
    }

    public override GH_Exposure Exposure
    {
      get { return GH_Exposure.quarternary; }
    }

    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddBooleanParameter("Points", "P", "Automatically Mesh at Points", GH_ParamAccess.item, true);
      pManager.AddBooleanParameter("Lines", "L", "Automatically Mesh at Lines", GH_ParamAccess.item, true);
      pManager.AddIntegerParameter("NumSegs", "S", "Number of Segments, zero or less to disable", GH_ParamAccess.item);
      pManager.AddNumberParameter("Max Length", "M", "Maximum Length, zero or less to disable", GH_ParamAccess.item);
      // Segment count and maximum length are optional, and with nothing connected they keep the
      // local defaults 3 and 0.
      pManager[2].Optional = pManager[3].Optional = true;
    }

    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("AutoMesh", "A", "Frame AutoMesh", GH_ParamAccess.item);
    }

    protected override void SolveInstance(IGH_DataAccess DA)
    {
      bool auto = true, mp = true;
      // The Points and Lines inputs default to true, so these reads normally succeed.
      DA.GetData(0, ref auto);
      DA.GetData(1, ref mp);
      // The value 3 stays when input 2 is empty. According to the input description, zero or less
      // disables segment-based meshing.
      int numSegs = 3; DA.GetData(2, ref numSegs);
      double maxLength = 0; DA.GetData(3, ref maxLength);
      // The maximum length is multiplied by this scale before it is stored. For example, 2.5 with
      // a scale of 1000 becomes 2500, while 0 stays 0.
      double scale = ZenviNia.GGRhino.GGRhino.mScaleFromCAD;

      DA.SetData(0, new GH_AutoMesh(new ZenviNia.Structure.SAP.SAPFrame.AutoMesh(auto, mp, numSegs, maxLength * scale)));
    }

    public override bool Write(GH_IWriter writer)
    {
      return base.Write(writer);
    }

    public override Guid ComponentGuid
    {
      get { return new Guid("{043A34A8-9CA7-4226-B204-D11FF43D2EF1}"); }
    }

    protected override System.Drawing.Bitmap Icon
    {
      get { return valroLix.mBeamAtt; }
    }
  }
}
