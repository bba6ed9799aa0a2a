/*
 * Two components build concrete material parameter objects for the user-defined material
 * component. The first turns its inputs into a SapMaterialParamsConcrete: it converts MPa to Pa
 * and kN/m3 to N/m3, range-checks the Drucker-Prager angles, and optionally attaches
 * time-dependent data. That data comes from the second component, which packs humidity, shrinkage
 * start age and cement class into a SapMaterialParamsConcreteTimeDependendEC, and whose output is
 * meant for the first component's TimeDependent input. Both components read their inputs by the
 * indices fixed in RegisterInputParams.
 */
using System;
using Grasshopper.Kernel;
using System.Drawing;
using GH_IO.Serialization;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
  public class ggMaterialParametersConcrete : valroLixCompStructureAttributeMaterial
  {
    public ggMaterialParametersConcrete()
      : base(valroLix.mPref + "MaterialParamsConcrete", "ggMPC", "Generate Concrete Material Parameters for input into the user defined Material Component.")
    { }

    public override GH_Exposure Exposure
    {
      get { return GH_Exposure.secondary | GH_Exposure.obscure; }
    }

    protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
    {
      pManager.AddNumberParameter("Fc", "Fc", "The concrete compressive strength. MPa", GH_ParamAccess.item, 32.0);
      pManager.AddBooleanParameter("Set by Weight", "W", "Set the Material by Weight Desity, rather than Mass Density", GH_ParamAccess.item, false);
      pManager.AddNumberParameter("Weight", "W", "The Weight of the material kN/m3", GH_ParamAccess.item);
      pManager.AddBooleanParameter("Lightweight", "L", "If this item is True, the concrete is assumed to be lightweight concrete.", GH_ParamAccess.item, false);
      pManager.AddNumberParameter("Fcs Factor", "F", "The shear strength reduction factor for lightweight concrete.", GH_ParamAccess.item);
      string[] names = Enum.GetNames(typeof(SapMaterialParamsConcrete.ConcreteSSType));
      pManager.AddIntegerParameter("SS Curve Type", "SC", " stress-strain curve type: " + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 2);
      valroLixBasic.setIntParameterWithEnum(pManager[5] as Grasshopper.Kernel.Parameters.Param_Integer, names);
      pManager.AddNumberParameter("Strain at Fc", "S", "This item applies only to parametric stress-strain curves. It is the strain at the unconfined compressive strength.", GH_ParamAccess.item, 0.002219);
      pManager.AddNumberParameter("Strain Ultimate", "U", "This item applies only to parametric stress-strain curves. It is the ultimate unconfined strain capacity. This item must be larger than the StrainAtfc item.", GH_ParamAccess.item, 0.005);
      pManager.AddNumberParameter("Final Slope", "S", "This item applies only to parametric stress-strain curves. It is a multiplier on the material modulus of elasticity, E. This value multiplied times E gives the final slope on the compression side of the curve.", GH_ParamAccess.item, -1.0);
      pManager.AddNumberParameter("Friction Angle", "F", "The Drucker-Prager friction angle, 0 <= FrictionAngle < 90. [deg]", GH_ParamAccess.item);
      pManager.AddNumberParameter("Dilation Angle", "D", "The Drucker-Prager dilatational angle, 0 <= DilatationalAngle < 90. [deg]", GH_ParamAccess.item);
      pManager.AddGenericParameter("TimeDependent", "T", "Time Dependent Parameters", GH_ParamAccess.item);
      // Weight, Fcs factor, both angles and TimeDependent are optional. The remaining inputs all
      // carry defaults, so they normally always deliver a value.
      pManager[2].Optional = pManager[4].Optional = pManager[9].Optional = pManager[10].Optional = pManager[11].Optional = true;
    }
    protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Material Params", "M", "Structural Material Params. Wire into a User defined Material Component to Set Material Type", GH_ParamAccess.item);
    }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      double friction = 0;
      double dilation = 0;
      double fc = 30;
      double lwf = 0;
      bool lightweight = false;
      bool setByWeight = false;
      double weight = 0;
      DA.GetData(0, ref fc);
      DA.GetData(1, ref setByWeight);
      DA.GetData(3, ref lightweight);
      // Strength is converted from MPa to Pa before construction, so the default 32 becomes 3.2e7.
      // setByWeight goes to the constructor and also gates the weight input below.
      SapMaterialParamsConcrete smpc = new SapMaterialParamsConcrete(fc * Math.Pow(10, 6), lightweight, setByWeight);
      // Weight is read only when setByWeight is true, and it is converted so that 25 kN/m3 is
      // stored as 25000. Without weight data, mWeight is not assigned here.
      if (setByWeight && DA.GetData(2, ref weight))
        smpc.mWeight = weight * 1000;
      if (DA.GetData(4, ref lwf))
        smpc.mFcsFactor = lwf;
      int csst = 0;
      // The integer is cast straight to ConcreteSSType, so it must correspond to an enum value.
      // The input defaults to 2.
      DA.GetData(5, ref csst);
      try
      {
        smpc.mConcreteSSType = (SapMaterialParamsConcrete.ConcreteSSType)csst;
      }
      catch (Exception)
      { }
      // These three inputs read directly into smpc's fields through ref. Each has a default, so
      // the parametric curve values normally come from the inputs.
      DA.GetData(6, ref smpc.mStrainAtfc);
      DA.GetData(7, ref smpc.mStrainUltimate);
      DA.GetData(8, ref smpc.mFinalSlope);
      // An angle outside 0 to 90 reports an error, but the solve continues: the field is left
      // unassigned and output is still produced. For example, 95 is rejected, while 0 and 90 both
      // pass.
      if (DA.GetData(9, ref friction))
      {
        if (friction > 90 || friction < 0)
          AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "XXX Friction Angle to be within 0 and 90 Degs");
        else
          smpc.mFrictionAngle = friction;
      }
      if (DA.GetData(10, ref dilation))
      {
        if (dilation > 90 || dilation < 0)
          AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "XXX Dilation Angle to be within 0 and 90 Degs");
        else
          smpc.mDilationAngle = dilation;
      }
      // Time-dependent data is attached only when the optional input yields a
      // GH_MaterialParamsTimeDependent, such as the output of
      // ggMaterialParametersConcreteTimeDependentEC.
      GH_MaterialParamsTimeDependent gmptd = null;
      if (DA.GetData(11, ref gmptd))
        smpc.mTimeDependent = gmptd.Value;

      GH_MaterialParams gmp = new GH_MaterialParams(smpc);
      DA.SetData(0, gmp);
    }

    /// <summary>
    /// Defers entirely to the base serialization, so this component writes no state of its own.
    /// </summary>
    public override bool Write(GH_IWriter writer)
    {
      return base.Write(writer);
    }
    public override Guid ComponentGuid
    {
      get { return new Guid("{76744222-9474-4E19-AA43-96EA1318F24C}"); }
    }

    protected override System.Drawing.Bitmap Icon
    {
      get { return ZenviNia.Properties.Resources.rhMaterial; }
    }
  }
  /// <summary>
  /// Produces the EC2 time-dependent block that the concrete component accepts at its TimeDependent
  /// input.
  /// </summary>
  public class ggMaterialParametersConcreteTimeDependentEC : valroLixCompStructureAttributeMaterial
  {
    public ggMaterialParametersConcreteTimeDependentEC()
      : base(valroLix.mPref + "MaterialConcreteTimeEC2", "ggMCTDEC2", "Generate Concrete Material Time Dependent Parameters for EC2.")
    { }

    public override GH_Exposure Exposure
    {
      get { return GH_Exposure.secondary | GH_Exposure.obscure; }
    }

    protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
    {
      // Humidity is a percentage from 0 to 100 and shrinkage start age is in days. Both are passed
      // to the constructor unconverted.
      pManager.AddNumberParameter("Humidity", "H", "Relative Humidity % 0 to 100", GH_ParamAccess.item, 50.0);
      pManager.AddNumberParameter("Shrinkage", "S", "Shrinkage start age (days)", GH_ParamAccess.item, 0.0);
      string[] names = Enum.GetNames(typeof(SapMaterialParamsConcreteTimeDependendEC.CementClass));
      pManager.AddIntegerParameter("Cement Class", "C", "Cement Class : " + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
      valroLixBasic.setIntParameterWithEnum(pManager[2] as Grasshopper.Kernel.Parameters.Param_Integer, names);
    }
    protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("MatTimeParams", "P", "Concrete Material Time Dependendant Params. Wire into Concrete Material Parameters component", GH_ParamAccess.item);
    }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      double humidity = 0, shrinkage = 0;
      int cc = 0;
      // Starts at enum value 0, which matches the Cement Class input default.
      SapMaterialParamsConcreteTimeDependendEC.CementClass cementClass = 0;
      DA.GetData(0, ref humidity);
      DA.GetData(1, ref shrinkage);
      DA.GetData(2, ref cc);
      try
      {
        // The cement class arrives as an integer matched against the enum names listed in the
        // input description.
        cementClass = (SapMaterialParamsConcreteTimeDependendEC.CementClass)cc;
      }
      catch { }
      // The humidity, shrinkage and cement class values go into a single constructor call, and the
      // result is wrapped for the concrete component's TimeDependent input.
      GH_MaterialParamsTimeDependent gmptd = new GH_MaterialParamsTimeDependent(new SapMaterialParamsConcreteTimeDependendEC(humidity, shrinkage, cementClass));
      DA.SetData(0, gmptd);
    }

    /// <summary>
    /// Also relies on base serialization alone, because no inputs are cached on this component.
    /// </summary>
    public override bool Write(GH_IWriter writer)
    {
      return base.Write(writer);
    }
    public override Guid ComponentGuid
    {
      get { return new Guid("{C62764D8-F240-41D6-BA1D-7105E3B1E0E0}"); }
    }

    protected override System.Drawing.Bitmap Icon
    {
      get { return ZenviNia.Properties.Resources.rhMaterial; }
    }
  }
}
