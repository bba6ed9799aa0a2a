/*
 * Builds a shear stud property from stud diameter, height and tensile strength in a chosen stress
 * unit, for the deck property component. The lengths are multiplied by mScaleFromCAD and the
 * strength by the reciprocal of the unit's pressure factor. The resulting SAPShearStudProp is
 * output wrapped as GH_ShearStudProp.
 */
using System;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using System.Windows.Forms;
using Rhino.Geometry;
using ZenviNia.Structure.SAP;
using ZenviNia.GGRhino;
using ZenviNia.Structure.Props;
using Structure = ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
	public class ggCreateShearStudProp : valroLixCompStructureAttributes
	{
		public ggCreateShearStudProp()
			: base(valroLix.mPref + "CreateShearStudProp", "ggSSP", "Create ShearStudProp for Deck Property")
		{
		}
		public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			// Length defaults are multiplied by mScaleToCAD here and scaled back with
			// mScaleFromCAD in SolveInstance.
			double scale = GGRhino.GGRhino.mScaleToCAD;
			pManager.AddNumberParameter("Stud Dia", "D", "Stud Diamerter", GH_ParamAccess.item, 0.019 * scale);
			pManager.AddNumberParameter("Stud Height", "H", "Stud Height", GH_ParamAccess.item, 0.12 * scale);
			pManager.AddNumberParameter("Tensile Strength", "Fu", "Tensile Strength of Stud [F/L2]", GH_ParamAccess.item, 450);
			string[] iNames = Enum.GetNames(typeof(Units.Stress));
			// The unit defaults to MPa, so the default Fu of 450 is read as MPa unless the unit
			// input is changed.
			pManager.AddIntegerParameter("Strength Unit", "U", "Weight Unit:", GH_ParamAccess.item, (int)Units.Stress.MPa);
			valroLixBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, iNames);
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Shear Stud", "P", "Deck Profile", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			double diameter = 0.019;
			double height = 0.1524;
			double strength = 448.16;
			DA.GetData(0, ref diameter);
			DA.GetData(1, ref height);
			DA.GetData(2, ref strength);
			Units.Stress u = Units.Stress.MPa;
			int j = (int)u;
			DA.GetData(3, ref j);
			try { u = (Units.Stress)j; }
			catch (Exception) { }
			// With Pa the strength is used as given; any other unit divides it by that unit's
			// pressure factor before it is stored.
			double fromFactor = 1;
			if (u != Units.Stress.Pa)
				fromFactor = 1 / Units.GetPressureUnitFactor(u);
			double factor = GGRhino.GGRhino.mScaleFromCAD;
			SAPShearStudProp ssp = new SAPShearStudProp(diameter*factor, height*factor, strength*fromFactor);
			DA.SetData(0, new GH_ShearStudProp(ssp));
		}
		public override Guid ComponentGuid { get { return new Guid("{CD390283-5837-41D4-B907-5A7792AA626E}"); } }
		protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.props; } }
	}
}
