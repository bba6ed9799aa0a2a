/*
 * Collects eleven boolean flags into one group options object. Every input has a default, and all
 * eleven reads must succeed in order. The first read that fails stops the chain, and no output is
 * set. The flags are passed to SAPListOptions by position, so the registration order must stay
 * aligned with the constructor's argument order.
 */
using GH_IO.Serialization;
using Grasshopper.Kernel;
using System;
using System.Drawing;

namespace ZenviNia.GH.Structure
{
  public class ggGroupOptions : valroLixCompStructureElement
  {
    /// <summary>
    /// This text is appended to the descriptions of the inputs marked as unsupported in ETABS. It
    /// starts with a period and a space so it reads as a separate sentence.
    /// </summary>
    string etabswarning = ". Not supported in ETABS";
    public ggGroupOptions() : base(valroLix.mPref + "Group Options", "ggGO", "Group Options")
    {
    }

    public override GH_Exposure Exposure
    {
      get { return GH_Exposure.septenary; }
    }

    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      // SolveInstance reads inputs by index, so inserting or reordering a parameter here shifts
      // every flag passed on.
      pManager.AddBooleanParameter("Selection", "S", "Specified for Selection", GH_ParamAccess.item, true);
      pManager.AddBooleanParameter("Section Cut", "C", "Specified for Section Cut", GH_ParamAccess.item, true);
      pManager.AddBooleanParameter("Steel Design", "S", "Specified for Steel Design", GH_ParamAccess.item, true);
      pManager.AddBooleanParameter("Concrete Design", "C", "Specified for Concrete Design", GH_ParamAccess.item, true);
      pManager.AddBooleanParameter("Aluminum Design", "A", "Specified for Aluminum Design"+etabswarning, GH_ParamAccess.item, true);
      pManager.AddBooleanParameter("Cold Formed Design", "C", "Specified for Cold Formed Design"+etabswarning, GH_ParamAccess.item, true);
      pManager.AddBooleanParameter("Static NL Active Stage", "C", "Specified for Static NL Active Stage", GH_ParamAccess.item, true);
      pManager.AddBooleanParameter("Bridge Response Output", "B", "Specified for Bridge Response Output" + etabswarning, GH_ParamAccess.item, true);
      pManager.AddBooleanParameter("Auto Seismic Output", "S", "Specified for Auto Seismic Output", GH_ParamAccess.item, false);
      pManager.AddBooleanParameter("Auto Wind Output", "W", "Specified for Auto Wind Output", GH_ParamAccess.item, false);
      pManager.AddBooleanParameter("Mass and Weight", "M", "Specified for Auto Mass and Weight", GH_ParamAccess.item, true);
    }

    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Group Options", "G", "Group Options", GH_ParamAccess.item);
    }

    protected override void SolveInstance(IGH_DataAccess DA)
    {
      // The reads fill GH_Boolean wrappers, and .Value is used only after every GetData has
      // returned true.
      Grasshopper.Kernel.Types.GH_Boolean b1 = null;
      Grasshopper.Kernel.Types.GH_Boolean b2 = null;
      Grasshopper.Kernel.Types.GH_Boolean b3 = null;
      Grasshopper.Kernel.Types.GH_Boolean b4 = null;
      Grasshopper.Kernel.Types.GH_Boolean b5 = null;
      Grasshopper.Kernel.Types.GH_Boolean b6 = null;
      Grasshopper.Kernel.Types.GH_Boolean b7 = null;
      Grasshopper.Kernel.Types.GH_Boolean b8 = null;
      Grasshopper.Kernel.Types.GH_Boolean b9 = null;
      Grasshopper.Kernel.Types.GH_Boolean b10 = null;
      Grasshopper.Kernel.Types.GH_Boolean b11 = null;
      // The && chain short-circuits. If input 3 has no data, inputs 4 through 10 are not read, and
      // the component outputs nothing.
      if (DA.GetData(0, ref b1) && DA.GetData(1, ref b2) && DA.GetData(2, ref b3) && DA.GetData(3, ref b4) && DA.GetData(4, ref b5) && DA.GetData(5, ref b6) && DA.GetData(6, ref b7) && DA.GetData(7, ref b8) && DA.GetData(8, ref b9) && DA.GetData(9, ref b10) && DA.GetData(10, ref b11))
      {
        // b1 through b11 map to Selection through Mass and Weight, in registration order.
        GH_GroupOptions c = new GH_GroupOptions(new ZenviNia.Structure.StructLists.SAPListOptions(b1.Value, b2.Value, b3.Value, b4.Value, b5.Value, b6.Value, b7.Value, b8.Value, b9.Value, b10.Value, b11.Value));
        DA.SetData(0, c);
      }
    }

    public override bool Write(GH_IWriter writer)
    {
      return base.Write(writer);
    }

    public override Guid ComponentGuid
    {
      get { return new Guid("{7A0F812B-D7A9-49EA-A168-C257AD831EC2}"); }
    }

    protected override System.Drawing.Bitmap Icon
    {
      get { return valroLix.mCreateList; }
    }
  }
}
