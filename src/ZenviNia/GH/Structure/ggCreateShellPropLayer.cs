/*
 * Builds one shell material layer for a layered shell property from Grasshopper inputs and outputs
 * it wrapped in GH_ShellMaterialLayer. RegisterInputParams fixes the input order, and
 * SolveInstance reads the inputs back by those same indices, so the two methods must be edited
 * together. Name, distance, thickness and material must all be present for any output. Shell type,
 * integration points, angle, the direction flag and the three stress-component behaviours override
 * the layer's values only when data arrives. Lengths are scaled from CAD units before the layer is
 * built, and the material contributes only its name.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
  public class ggCreateShellPropLayer : ggCreateProp2dAbstract
  {
    public ggCreateShellPropLayer()
      : base(valroLix.mPref + "Create Shell Prop Material Layer", "ggSPML", "Create Shell Property material Layer")
    { }
    protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
    {
      pManager.AddTextParameter("Name", "N", "Name of Layer", GH_ParamAccess.item);
      pManager.AddNumberParameter("Distance", "D", "Distance", GH_ParamAccess.item);
      pManager.AddNumberParameter("Thickness", "t", "Thickness of 2D Property", GH_ParamAccess.item);
      // The enum names feed both the description text and the integer parameter set up by
      // setIntParameterWithEnum. pManager[3] must remain the index of the Shell Type input
      // registered just after this line, so inserting an input earlier shifts every hard-coded
      // index in this method.
      string[] names = Enum.GetNames(typeof(SapShellMaterialLayer.ShellType));
      pManager.AddIntegerParameter("Shell Type", "T", "Shell Type" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
      valroLixBasic.setIntParameterWithEnum(pManager[3] as Grasshopper.Kernel.Parameters.Param_Integer, names);

      pManager.AddIntegerParameter("IntegrationPoints", "P", "Number of integration points", GH_ParamAccess.item, 2);
      pManager.AddGenericParameter("Material", "M", "Material", GH_ParamAccess.item);
      pManager.AddNumberParameter("Material Angle", "A", "Material Angle", GH_ParamAccess.item, 0.0);
      pManager.AddBooleanParameter("Directional", "D", "Type is Direction if true", GH_ParamAccess.item, true);

      // One MaterialBehaviour name list serves S11, S22 and S12, which sit at indices 8, 9 and 10
      // and each default to 1.
      names = Enum.GetNames(typeof(SapShellMaterialLayer.MaterialBehaviour));
      pManager.AddIntegerParameter("S11", "S11", "S11 Material Behaviour " + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 1);
      valroLixBasic.setIntParameterWithEnum(pManager[8] as Grasshopper.Kernel.Parameters.Param_Integer, names);
      pManager.AddIntegerParameter("S22", "S22", "S22 Material Behaviour " + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 1);
      valroLixBasic.setIntParameterWithEnum(pManager[9] as Grasshopper.Kernel.Parameters.Param_Integer, names);
      pManager.AddIntegerParameter("S12", "S12", "S12 Material Behaviour "+ valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 1);
      valroLixBasic.setIntParameterWithEnum (pManager[10] as Grasshopper.Kernel.Parameters.Param_Integer, names);
  }

    protected override void SolveInstance(IGH_DataAccess DA)
    {
      try
      {
        string name = "";
        if (!DA.GetData(0, ref name))
          return;
        double distance = 0;
        double thickness = 0;
        // If either value is missing, the solve stops with no output. Because || short-circuits,
        // thickness is not read when distance is missing.
        if (!DA.GetData(1, ref distance) || !DA.GetData(2, ref thickness))
          return;

        // t is reused below for the S11, S22 and S12 integers. Each assignment sits inside its own
        // successful GetData, so a value left over from an earlier input is never applied.
        int t = 0;
        int np = 0;
        SapShellMaterialLayer.ShellType st = SapShellMaterialLayer.ShellType.Shell;
        if (DA.GetData(3, ref t))
        {
          // A C# cast from int to enum does not throw on out-of-range values.
          try { st = (SapShellMaterialLayer.ShellType)t; }
          catch { }
        }

        IGH_Goo matBase = null;
        if (!DA.GetData(5, ref matBase))
          return;
        string matName = "";
        // A wrapped structural material contributes its Name. Any other goo must cast to string,
        // so plain text such as "S355" becomes the material name directly.
        GH_StructMaterial gm = matBase as GH_StructMaterial;
        if (gm != null)
          matName = gm.Value.Name;
        else
        {
          if (!matBase.CastTo<string>(out matName))
          {
            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized Material");
            return;
          }
        }
        // Distance and thickness are multiplied by the CAD scale factor before construction, while
        // the material angle is passed on unscaled.
        double sc = GGRhino.GGRhino.mScaleFromCAD;
        SapShellMaterialLayer sl = new SapShellMaterialLayer(name, distance * sc, thickness * sc, matName);
        sl.Type = st;
        // The integration points input defaults to 2, so this normally overrides the layer's own
        // value.
        if (DA.GetData(4, ref np))
          sl.NumIntegrationPoints = np;

        double angle = 0;
        if (DA.GetData(6, ref angle))
          sl.MaterialAngle = angle;
        bool directional = true;
        if (DA.GetData(7, ref directional))
          sl.Directional = directional;

        if (DA.GetData(8, ref t))
        {
          try { sl.S11 = (SapShellMaterialLayer.MaterialBehaviour)t; } 
          catch { }
        }
        if (DA.GetData(9, ref t))
        {
          try { sl.S22 = (SapShellMaterialLayer.MaterialBehaviour)t; } 
          catch { }
        }
        if (DA.GetData(10, ref t))
        {
          try { sl.S12 = (SapShellMaterialLayer.MaterialBehaviour)t; } 
          catch { }
        }
        DA.SetData(0, new GH_ShellMaterialLayer(sl));
      }
      catch (Exception e)
      {
        // Any exception becomes an error on the component that includes its stack trace, and no
        // output is set.
        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, e.Message + " " + e.StackTrace);
      }
    }
    protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Shell Material Layer", "P", "Shell Property", GH_ParamAccess.item);
    }
    public override Guid ComponentGuid
    {
      get { return new Guid("798b371d-696e-4fa4-98eb-9bff891e4351"); }
    }
  }
}
