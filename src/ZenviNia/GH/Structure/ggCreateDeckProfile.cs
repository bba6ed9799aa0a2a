/*
 * Builds a deck profile for a deck property from rib geometry, a deck shear thickness, a unit
 * weight given in a chosen stress unit, and a material. Length defaults are registered after
 * multiplying by mScaleToCAD. SolveInstance multiplies the lengths it reads by mScaleFromCAD and
 * the weight by the reciprocal of the unit's pressure factor. It then builds a SAPDeckProfile and
 * outputs it wrapped as a GH_2DProfileDefinition, the type read by ggCreatePropDeck's Deck Profile
 * input.
 */
using System;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using System.Windows.Forms;
using Rhino.Geometry;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.Props;
using ZenviNia.GGRhino;
using Structure = ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    public class ggCreateDeckProfile : valroLixCompStructureAttributes
    {
        public ggCreateDeckProfile() 
			: base(valroLix.mPref + "CreateDeckProfile", "ggDP", "Create Deck Profile for Deck Property")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
			// Length defaults are multiplied by mScaleToCAD here, and the values read in
			// SolveInstance are multiplied by mScaleFromCAD, so the two factors must stay paired.
			double scale = GGRhino.GGRhino.mScaleToCAD;
			pManager.AddNumberParameter("Rib Depth", "Hr", "Rib Depth", GH_ParamAccess.item, 0.0762 * scale);
			pManager.AddNumberParameter("Rib Width Top", "Wrt", "Rib Depth Top", GH_ParamAccess.item, 0.1778 * scale);
			pManager.AddNumberParameter("Rib Width Bot", "Wrb", "Rib Width Bot", GH_ParamAccess.item, 0.127 * scale);
			pManager.AddNumberParameter("Rib Spacing", "Sr", "Rib Spacing", GH_ParamAccess.item, 0.3048 * scale);
			pManager.AddNumberParameter("Deck Shear Thick", "Td", "Deck Shear Thickness", GH_ParamAccess.item, 0.0009 * scale);
			pManager.AddNumberParameter("Deck Unit Weight", "W", "Deck Unit Weight [F/L2]", GH_ParamAccess.item, 0.11);
			string[] iNames = Enum.GetNames(typeof(Units.Stress));
			pManager.AddIntegerParameter("Weight Unit", "U", "Weight Unit:", GH_ParamAccess.item, (int)Units.Stress.PSF);
			// pManager[6] is the Weight Unit input added just above, and the Units.Stress names
			// are attached to it, so this index must follow the registration order.
			valroLixBasic.setIntParameterWithEnum(pManager[6] as Param_Integer, iNames);
			pManager.AddGenericParameter("Deck Material", "M", "Material of Deck." + valroLixBasic.NotImplementedMsg(), GH_ParamAccess.item);
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Deck Profile", "P", "Deck Profile", GH_ParamAccess.item);
        }
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			double depth = 0.0762;
			double rtw = 0.1778;
			double rbw = 0.127;
			double rs = 0.3048;
			double th = 0.0009;
			double wt = 0.11;
			DA.GetData(0, ref depth);
			DA.GetData(1, ref rtw);
			DA.GetData(2, ref rbw);
			DA.GetData(3, ref rs);
			DA.GetData(4, ref th);
			DA.GetData(5, ref wt);
			Units.Stress u = Units.Stress.PSF;
			int j = (int)u;
			DA.GetData(6, ref j);
			try { u = (Units.Stress)j; }
			catch (Exception) { }
			// With Pa the weight is used as given; any other unit divides it by that unit's
			// pressure factor, e.g. a factor of 2 turns W = 0.11 into 0.055.
			double fromFactor = 1;
			if (u != Units.Stress.Pa)
				fromFactor = 1 / Units.GetPressureUnitFactor(u);
			GH_StructMaterial iMat = null;
			// The material input is not optional, so without it nothing is output; only the
			// material's Name is passed into the profile.
			if (DA.GetData(7, ref iMat))
			{
				double scale = GGRhino.GGRhino.mScaleFromCAD;
				SAPDeckProfile profile = new SAPDeckProfile(depth * scale, rtw * scale, rbw * scale, rs * scale, th*scale, wt * fromFactor, iMat.Value.Name);
				DA.SetData(0, new GH_2DProfileDefinition(profile));
			}
		}

		public override Guid ComponentGuid { get { return new Guid("{EA53C021-1350-4A42-97DF-266CD0D51A13}"); } }
		protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.acSlab; } }
    }
}
