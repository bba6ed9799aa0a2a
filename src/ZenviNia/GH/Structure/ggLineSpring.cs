/*
 * Builds a line spring property from a name, four stiffness values, two nonlinear options and a
 * load unit. Stiffness values are converted with unit factors before they are stored. During
 * registration the option and unit integers are tied to enum names, so the listed choices match
 * the enum values. Nothing is output until a name is given. The three translational stiffnesses
 * are multiplied by a force-per-length factor, and the rotational stiffness is divided by a force
 * factor from the same unit family.
 */
using GH_IO.Serialization;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using System;
using System.Drawing;
using SAP = ZenviNia.Structure.SAP;
using UI = ZenviNia.Units;

namespace ZenviNia.GH.Structure
{
  public class ggLineSpring : valroLixCompStructureAttributePoint
  {
    public ggLineSpring() : base(valroLix.mPref + "LineSpringProp", "ggLS", "Create Line Spring Prop, Units consistent with SAP application")
    {
    }

    public override Grasshopper.Kernel.GH_Exposure Exposure
    {
      get { return GH_Exposure.tertiary; }
    }

    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddTextParameter("Name", "N", "Name of Line Spring Prop. Each Prop should have a Unique Name", GH_ParamAccess.item);
      pManager.AddNumberParameter("Stifness U1", "U1", "The spring stiffness per unit length in the local 1 direction [F/L2]", GH_ParamAccess.item, 0);
      pManager.AddNumberParameter("Stifness U2", "U2", "The spring stiffness per unit length in the local 2 direction [F/L2]", GH_ParamAccess.item, 0);
      pManager.AddNumberParameter("Stifness U3", "U3", "The spring stiffness per unit length in the local 3 direction [F/L2]", GH_ParamAccess.item, 0);
      pManager.AddNumberParameter("Stifness R1", "R1", "The rotational spring stiffness about local 1 [F/rad]", GH_ParamAccess.item, 0);
      // These names are reused for both nonlinear options. Their integers are cast straight to
      // SIMPLESPRINGTYPE, so the listed names and the enum order must stay matched.
      string[] n = Enum.GetNames(typeof(SAP.SAPSpring.SIMPLESPRINGTYPE));
      pManager.AddIntegerParameter("Non Linear Opt 2", "T2", "Nonlinear option for the local 2 direction: " + valroLixBasic.summarizeEnum(n), GH_ParamAccess.item, 0);
      valroLixBasic.setIntParameterWithEnum(pManager[5] as Param_Integer, n);
      pManager.AddIntegerParameter("Non Linear Opt 3", "T3", "Nonlinear option for the local 3 direction: " + valroLixBasic.summarizeEnum(n), GH_ParamAccess.item, 0);
      valroLixBasic.setIntParameterWithEnum(pManager[6] as Param_Integer, n);
      // The default unit follows the active Rhino document: kip per inch when it is imperial,
      // newton per metre otherwise.
      UI.ForcePerLength defFPL = isActiveRhinoImperial() ? UI.ForcePerLength.KipPerInch : UI.ForcePerLength.NewtonPerMetre;
      n = Enum.GetNames(typeof(UI.ForcePerLength));
      pManager.AddIntegerParameter("Load Units", "U", "Load Unit" + valroLixBasic.summarizeEnum(n), GH_ParamAccess.item, (int)defFPL);
      valroLixBasic.setIntParameterWithEnum(pManager[7] as Param_Integer, n);
      pManager.AddTextParameter("Notes", "N", "The notes, if any, assigned to the property", GH_ParamAccess.item);
      // Only Notes is optional, and every other input either needs data or has a default.
      pManager[8].Optional = true;
    }

    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Line Spring", "S", "Line Support Spring", GH_ParamAccess.item);
    }

    protected override void SolveInstance(IGH_DataAccess DA)
    {
      double ku1 = 0, ku2 = 0, ku3 = 0, kut = 0;
      string name = "", notes = "";
      // Without a name the output is left unset.
      if (DA.GetData(0, ref name))
      {
        DA.GetData(1, ref ku1); DA.GetData(2, ref ku2);
        DA.GetData(3, ref ku3); DA.GetData(4, ref kut);
        SAP.SAPSpring.SIMPLESPRINGTYPE nl2 = SAP.SAPSpring.SIMPLESPRINGTYPE.TENSION_COMPRESSION, nl3 = SAP.SAPSpring.SIMPLESPRINGTYPE.TENSION_COMPRESSION; int nl = 0;
        // The variable nl is shared by both options. Input 6 defaults to 0, so it normally
        // overwrites nl before the second cast.
        DA.GetData(5, ref nl);
        try { nl2 = (SAP.SAPSpring.SIMPLESPRINGTYPE)nl; } catch (Exception) { }
        DA.GetData(6, ref nl);
        try { nl3 = (SAP.SAPSpring.SIMPLESPRINGTYPE)nl; } catch (Exception) { }
        UI.ForcePerLength fpl = UI.ForcePerLength.NewtonPerMetre;
        double unitFactor = 1, unitLFactor = 1; int iu = 0;
        // If no unit arrives, both factors stay 1 and the stiffnesses pass through unscaled.
        if (DA.GetData(7, ref iu))
        {
          try { fpl = (UI.ForcePerLength)iu; } catch (Exception) { }
          // An integer outside the enum's defined values fails this check, which leaves both
          // factors at 1.
          if (Enum.IsDefined(typeof(UI.ForcePerLength), fpl))
          {
            unitFactor = UI.getForcePerLengthUnitFactor(fpl);
            // The rotational stiffness R1 is divided by the force factor of the unit's family: N
            // for N_PER_M, KN for KN_PER_M, KIP for the kip units and LBF for the pound units.
            if (fpl == UI.ForcePerLength.NewtonPerMetre)
              unitLFactor = UI.getForceUnitFactor(UI.Force.N);
            else if (fpl == UI.ForcePerLength.KiloNewtonPerMetre)
              unitLFactor = UI.getForceUnitFactor(UI.Force.kN);
            else if (fpl == UI.ForcePerLength.KipPerFoot || fpl == UI.ForcePerLength.KipPerInch)
              unitLFactor = UI.getForceUnitFactor(UI.Force.kip);
            else if (fpl == UI.ForcePerLength.PoundsPerInch || fpl == UI.ForcePerLength.PoundsPerFoot)
              unitLFactor = UI.getForceUnitFactor(UI.Force.lbf);
          }
        }
        DA.GetData(8, ref notes);
        // U1 to U3 are multiplied by unitFactor and R1 is divided by unitLFactor. With both
        // factors at 1, inputs of 100, 0, 0 and 5 pass through as 100, 0, 0 and 5.
        SAP.SAPLineSpring value = new SAP.SAPLineSpring(name, ku1 * unitFactor, ku2 * unitFactor, ku3 * unitFactor, kut / unitLFactor, nl2, nl3, notes);
        DA.SetData(0, new GH_LineSupport(value));
      }
    }

    public override bool IsBakeCapable { get { return false; } }

    public override Guid ComponentGuid
    {
      get { return new Guid("{3F8BEF61-5B9C-4089-9203-A7018897E843}"); }
    }

    protected override System.Drawing.Bitmap Icon
    {
      get { return valroLix.mNodeSupport; }
    }
  }
}
