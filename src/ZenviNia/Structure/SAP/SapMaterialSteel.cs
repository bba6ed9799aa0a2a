/*
 * Writes a steel material into the model only when the model has no steel data under the same
 * name. It then creates the material with its colour, sets the isotropic modulus, Poisson ratio
 * and expansion coefficient, and sets the mass per unit volume. Stresses are scaled by
 * force-per-newton over units-per-metre squared.
 */
using ETABSv1;
using ZenviNia.Structure;
using System;

namespace ZenviNia.Structure.SAP
{
	public class SapMaterialSteel : SapMaterial
	{
		public SapMaterialSteel() : base() { }
		public SapMaterialSteel(int id, string Name, double E, double ν, double G, double ρ, double α, double DampingRatio) : base(id, Name, E, ν, G, ρ, α, DampingRatio) { }
		/// <summary>
		/// The new modifier hides SapMaterial.Parse, so calls made through this class use this
		/// class's parseFields.
		/// </summary>
		public static new SapMaterial Parse(string str) { return parseFields(str.Split(',')); }
		/// <summary>
		/// A name that already reads back as steel from the model is left untouched and counted as
		/// success.
		/// </summary>
		internal override bool BakeToModel(cSapModel model, double ModelUnits4Meter, double ModelForce4Newton, StructureAnalysisModel.BakeFactory cib)
		{
			double Fy = 0, Fu = 0, efy = 0, efu = 0, ss = 0, sh = 0, su = 0, r = 0;
			int HardType = 0, Material = 0;
			// A return code of 0 from the read means the steel data exists; the values read into
			// the ref locals are not used.
			if (model.PropMaterial.GetOSteel_1(Name, ref Fy, ref Fu, ref efy, ref efu, ref HardType, ref Material, ref ss, ref sh, ref su, ref r) == 0)
				return true;
			// The colour is converted even when empty; no -1 is substituted here.
			int col = ggBasic.ToRGB(mColor);
			model.PropMaterial.SetMaterial(Name, eMatType.Steel, col, mNotes, "");
			model.PropMaterial.SetMPIsotropic(Name, E * ModelForce4Newton / ModelUnits4Meter / ModelUnits4Meter, ν, α, 0);
			// Option 2 means mass per unit volume.
			model.PropMaterial.SetWeightAndMass(Name, 2, ρ * ModelForce4Newton / ModelUnits4Meter / ModelUnits4Meter / ModelUnits4Meter / ModelUnits4Meter);
			return true;
		}
		public static SapMaterial parseFields(string[] fields)
		{
			string name = fields[0];
			return null;
		}
		public enum StressStrainHysteresis { Elastic, Kinematic, Takeda }
		internal double YieldStress = 0; internal double UltimateStress = 0; internal double ExpectedYieldStress = 0; internal double ExpectedUltimateStress = 0; internal bool OverrideMass = false; internal double StrainAtHardening = 0; internal double StrainAtMaxStress = 0; internal double StrainAtRupture = 0; internal double FinalSlope = 0; internal double Temperature = 0;
		internal StressStrainHysteresis HysteresisType = StressStrainHysteresis.Kinematic;
	}
}
