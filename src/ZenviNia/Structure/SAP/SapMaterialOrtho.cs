/*
 * Writes an orthotropic material into the model as a no-design material. It scales the three
 * moduli and the shear moduli to model stress units, passes three-entry arrays to
 * SetMPOrthotropic, and then sets the mass per volume.
 */
using ETABSv1;
using ZenviNia.Structure;
using Rhino.Geometry;

namespace ZenviNia.Structure.SAP
{
	public class SapMaterialOrtho : StructMaterialElasticOrtho
	{
		public SapMaterialOrtho() : base() { }
		/// <summary>
		/// The base constructor receives MaterialTypes.UNDEF and a trailing 0.
		/// </summary>
		public SapMaterialOrtho(int id, string Name, double Ex, double Ey, double Ez, double νxy, double νyz, double νzx, double ρ, double αx, double αy, double αz, double Gxy, double Gyz, double Gzx) : base(id, Name, MaterialTypes.UNDEF, Ex, Ey, Ez, νxy, νyz, νzx, ρ, αx, αy,αz, Gxy, Gyz, Gzx, 0) { }
		internal override bool BakeToModel(cSapModel model, double ModelUnits4Meter, double ModelForce4Newton, StructureAnalysisModel.BakeFactory cib)
		{
			// Passes -1 when no colour is set, as in SapMaterial.
			int col = mColor.IsEmpty ? -1 : ggBasic.ToRGB(mColor);
			model.PropMaterial.SetMaterial(Name, eMatType.NoDesign, col, mNotes, "");
			// The moduli are ordered x, y, z; the Poisson ratios and shear moduli follow the API
			// order 12, 13, 23 (xy, zx, yz).
			double[] E = new double[] { this.E * ModelForce4Newton / ModelUnits4Meter / ModelUnits4Meter, mEy * ModelForce4Newton / ModelUnits4Meter / ModelUnits4Meter, mEz * ModelForce4Newton / ModelUnits4Meter / ModelUnits4Meter };
			double[] ν = new double[] { this.ν, mνzx, mνyz };
			double[] G = new double[] { this.G * ModelForce4Newton / ModelUnits4Meter / ModelUnits4Meter, mGzx * ModelForce4Newton / ModelUnits4Meter / ModelUnits4Meter, mGyz * ModelForce4Newton / ModelUnits4Meter / ModelUnits4Meter };
			// Thermal coefficients are passed unscaled, in x, y, z order.
			double[] alpha = new double[] { α, mαy, mαz };
			model.PropMaterial.SetMPOrthotropic(Name, ref E, ref ν, ref alpha, ref G);
			// Option 2 sets mass per unit volume. In force-length units mass is force·s²/length,
			// so density is scaled by force over length to the fourth power.
			model.PropMaterial.SetWeightAndMass(Name, 2, ρ * ModelForce4Newton / ModelUnits4Meter / ModelUnits4Meter / ModelUnits4Meter / ModelUnits4Meter);
			return true;
		}
	}
}
