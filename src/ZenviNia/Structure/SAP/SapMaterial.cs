/*
 * Writes an isotropic material into a model through the cSapModel PropMaterial API, converting
 * stresses and unit weights to model units. An optional SapMaterialParams subclass adds concrete,
 * rebar or steel nonlinear data. Concrete with time-dependent data also edits two database tables
 * to enable shrinkage and creep. Static helpers turn standard steel and concrete enum values into
 * the grade and standard strings used by the material library. The parameter classes at the end
 * only carry values that BakeToModel reads.
 */
using ZenviNia.Structure;
using System;
using System.Windows;
using ETABSv1;
using Rhino.Geometry;
using Point3d = Rhino.Geometry.Point3d;
using System.Windows.Forms;

namespace ZenviNia.Structure.SAP
{
	public class SapMaterial : StructMaterial
	{
		public SapMaterialParams mMaterialParameters = null;
		public SAPMaterialType mSAPMaterialType = SAPMaterialType.MATERIAL_NODESIGN;

		public SapMaterial() : base() { }
		public SapMaterial(int id, string Name, double E, double ν, double G, double ρ, double α, double DampingRatio) : base(id, Name, E, ν, G, ρ, α, DampingRatio) { }
		/// <summary>
		/// prms must not be null, because its material type is copied into mSAPMaterialType here.
		/// </summary>
		public SapMaterial(int id, string Name, double E, double ν, double G, double ρ, double α, double DampingRatio, SapMaterialParams prms) : base(id, Name, E, ν, G, ρ, α, DampingRatio) { mMaterialParameters = prms; mSAPMaterialType = prms.mSAPMaterialType; }
		/// <summary>
		/// Splits the text on commas and passes the pieces to parseFields.
		/// </summary>
		public static SapMaterial Parse(string str) { return parseFields(str.Split(',')); }
		internal override bool BakeToModel(cSapModel model, double ModelUnits4Meter, double ModelForce4Newton, StructureAnalysisModel.BakeFactory cib)
		{
			// Passes -1 when no colour is set; otherwise it passes the colour packed by
			// ggBasic.ToRGB.
			int col = mColor.IsEmpty ? -1 : ggBasic.ToRGB(mColor);
			// The cast to eMatType relies on SAPMaterialType using the same numeric values as the
			// API enum.
			model.PropMaterial.SetMaterial(Name, (eMatType)mSAPMaterialType, col, mNotes, "");
			// A stress in N/m² is multiplied by ModelForce4Newton and divided by ModelUnits4Meter
			// twice. For example, with kN and mm (0.001 and 1000), E = 210e9 becomes 210e9 × 0.001
			// / 1e6 = 210 kN/mm².
			model.PropMaterial.SetMPIsotropic(Name, E * ModelForce4Newton / ModelUnits4Meter / ModelUnits4Meter, ν, α, 0);
			// Option 1 sets weight per unit volume, so density is multiplied by 9.805 and scaled
			// by force over length cubed. For example, ρ = 7850 gives 76969 N/m³, which is about
			// 7.7e-8 kN/mm³.
			model.PropMaterial.SetWeightAndMass(Name, 1, ρ * 9.805 * ModelForce4Newton / ModelUnits4Meter / ModelUnits4Meter / ModelUnits4Meter);
			// Only the damping ratio is set; the other five damping values are written as zero.
			model.PropMaterial.SetDamping(Name, DampingRatio, 0, 0, 0, 0, 0);
			// Concrete, rebar and steel params derive only from SapMaterialParams, so at most one
			// of the three casts below succeeds.
			SapMaterialParamsConcrete con = mMaterialParameters as SapMaterialParamsConcrete;
			if (con != null)
			{
				// Runs after the weight set from ρ, so a user weight per volume replaces it.
				if(con.mOverrideMass)
					model.PropMaterial.SetWeightAndMass(Name, 1, con.mWeight * ModelForce4Newton / ModelUnits4Meter / ModelUnits4Meter / ModelUnits4Meter);
				// Compressive strength is scaled as a stress, in the same way as E.
				double fc = con.CompressiveStrength * ModelForce4Newton / ModelUnits4Meter / ModelUnits4Meter;
				// The enum fields are cast to int, so their numeric values must match the codes
				// the API expects.
				model.PropMaterial.SetOConcrete_1(Name, fc, con.Lightweight, con.mFcsFactor, (int)con.mConcreteSSType, (int)con.mConcreteHysType, con.mStrainAtfc, con.mStrainUltimate, con.mFinalSlope, con.mFrictionAngle, con.mDilationAngle);
				SapMaterialParamsConcreteTimeDependendEC td = con.mTimeDependent;
				// A null mTimeDependent skips all table edits. When it is set, two tables must be
				// loadable, or the method returns false after the material and concrete data have
				// already been written.
				if (td != null)
				{
					BasicGridTable h = new BasicGridTable(model);
					// A table is loaded only when its key is listed in cib.allowedTypes.
					if (cib.allowedTypes.Contains(h.TableKey))
						h.LoadRowsFromDatabase();
					else
					{
						ggBasic.printMessage("ShrinkAndCreepMaterialProperties hook is not yet installed.  Please install hook (" + h.Name);
						return false;
					}
					// Finds the row for this material by Name, using the column key that
					// StringTable.Lookup returns.
					TableRow ifqpt = h.FindRow(StringTable.Lookup(22284), Name);
					// Values are written as text with ggBasic.ni.
					ifqpt["ShrinkBase"] = td.RelativeHumidity.ToString(ggBasic.ni);
					// Both numbers are written as text formatted with ggBasic.ni.
					ifqpt["ShrinkStart"] = td.ShrinkageStart.ToString(ggBasic.ni);
					// Builds the text from the enum member name; for example, class N gives
					// "CEMENT_CLASS_N".
					ifqpt["CementMnemonic"] = "CEMENT_CLASS_"+td.mCementClass.ToString();
					// The first table's changes are written before the second table is touched.
					h.WriteToDatabase(true);
					BasicMassTable h2 = new BasicMassTable(model);
					if (cib.allowedTypes.Contains(h2.TableKey))
						h2.LoadRowsFromDatabase();
					else
					{
						ggBasic.printMessage("ShrinkAndCreepMaterialProperties hook is not yet installed.  Please install hook (" + h.Name);
						return false;
					}
					// Finds this material's row in the second table by the same key and name.
					TableRow ifqpt2 = h2.FindRow(StringTable.Lookup(22284), Name);
					// A missing row ends the method with false, after the first table has already
					// been written.
					if (ifqpt2 == null)
						return false;
					// The flags are stored as the text bool.TrueString ("True").
					ifqpt2["AddShrinkCreep"] = bool.TrueString;
					ifqpt2["dfltShrinkCreep"] = bool.TrueString;
					ifqpt2["dfltCementClass"] = bool.TrueString;
					ifqpt2["dfltShrinkCreep"] = bool.TrueString;
					h2.WriteToDatabase(true);
				}

			}
			// Rebar stresses are scaled with the same stress factor as concrete.
			SapMaterialParamsRebar reb = mMaterialParameters as SapMaterialParamsRebar;
			if (reb != null)
			{
				if (reb.mOverrideMass)
					model.PropMaterial.SetWeightAndMass(Name, 1, reb.mWeight * ModelForce4Newton / ModelUnits4Meter / ModelUnits4Meter / ModelUnits4Meter);
				double Fy = reb.YieldStress * ModelForce4Newton/ ModelUnits4Meter / ModelUnits4Meter;
				double Fu = reb.UltimateStress * ModelForce4Newton / ModelUnits4Meter / ModelUnits4Meter;
				double efy = reb.ExpectedYieldStress * ModelForce4Newton / ModelUnits4Meter / ModelUnits4Meter;
				double efu = reb.ExpectedUltimateStress * ModelForce4Newton / ModelUnits4Meter / ModelUnits4Meter;
				// Passes the scaled stresses together with the strain, slope and Caltrans default
				// settings.
				model.PropMaterial.SetORebar_1(Name, Fy, Fu, efy, efu, (int)reb.mSSType, (int)reb.mHysType, reb.mStrainAtHardening, reb.mStrainUltimate, reb.mFinalSlope, reb.mUseCaltransSSDefaults);
			}

			// The steel branch mirrors the rebar one but also passes the strains at maximum stress
			// and at rupture.
			SapMaterialParamsSteel ss = mMaterialParameters as SapMaterialParamsSteel;
			if (ss != null)
			{
				if (ss.mOverrideMass)
					model.PropMaterial.SetWeightAndMass(Name, 1, ss.mWeight * ModelForce4Newton / ModelUnits4Meter / ModelUnits4Meter / ModelUnits4Meter);
				double Fy = ss.YieldStress * ModelForce4Newton / ModelUnits4Meter / ModelUnits4Meter;
				double Fu = ss.UltimateStress * ModelForce4Newton / ModelUnits4Meter / ModelUnits4Meter;
				double efy = ss.ExpectedYieldStress * ModelForce4Newton / ModelUnits4Meter / ModelUnits4Meter;
				double efu = ss.ExpectedUltimateStress * ModelForce4Newton / ModelUnits4Meter / ModelUnits4Meter;
				model.PropMaterial.SetOSteel_1(Name, Fy, Fu, efy, efu, (int)ss.mSSType, (int)ss.mHysType, ss.mStrainAtHardening, ss.mStrainAtMaxStress, ss.mStrainAtRupture, ss.mFinalSlope);
			}
			// Reached on every path except the table failures in the time-dependent concrete
			// branch.
			return true;
		}
		public static SapMaterial parseFields(string[] fields)
		{
			string name = fields[0];
			return null;
		}

		/// <summary>
		/// Splits the enum name on '_' and drops the region prefix. ASTM_A36 gives "A36", and
		/// ASTM_A500GrB_Fy42 gives "A500GrB" + "Fy42" = "A500GrBFy42". A value outside the enum
		/// prints as a number with no '_', so reading strs[1] then throws.
		/// </summary>
		internal static string GetSteelGradeName(SapMaterialStdSteel ss)
		{
			string[] strs = ss.ToString().Split('_');
			if (strs.Length == 2)
				return strs[1];
			return strs[1] + strs[2];
		}
		/// <summary>
		/// Returns a (standard, grade) pair. The US customary and EN members are matched
		/// explicitly, and normal-weight and lightweight forms of one strength map to the same
		/// pair. Any other member goes through the name-splitting fallback, and a name not made of
		/// three parts gives null.
		/// </summary>
		internal static Tuple<string, string> GetConcreteStandard(SapMaterialStdConcrete sc)
		{
			switch(sc)
			{
				case SapMaterialStdConcrete.FC3000_NORMALWEIGHT:
					return new Tuple<string, string>("US Customary", "3000 psi");
				case SapMaterialStdConcrete.FC3000_LIGHTWEIGHT:
					return new Tuple<string, string>("US Customary", "3000 psi");
				case SapMaterialStdConcrete.FC4000_NORMALWEIGHT:
					return new Tuple<string, string>("US Customary", "4000 psi");
				case SapMaterialStdConcrete.FC4000_LIGHTWEIGHT:
					return new Tuple<string, string>("US Customary", "4000 psi");
				case SapMaterialStdConcrete.FC5000_NORMALWEIGHT:
					return new Tuple<string, string>("US Customary", "5000 psi");
				case SapMaterialStdConcrete.FC5000_LIGHTWEIGHT:
					return new Tuple<string, string>("US Customary", "5000 psi");
				case SapMaterialStdConcrete.FC6000_NORMALWEIGHT:
					return new Tuple<string, string>("US Customary", "6000 psi");
				case SapMaterialStdConcrete.FC6000_LIGHTWEIGHT:
					return new Tuple<string, string>("US Customary", "6000 psi");
				case SapMaterialStdConcrete.EN_C12_NORMALWEIGHT:
					return new Tuple<string, string>("EN", "12 MPa");
				case SapMaterialStdConcrete.EN_C16_NORMALWEIGHT:
					return new Tuple<string, string>("EN", "16 MPa");
				case SapMaterialStdConcrete.EN_C20_NORMALWEIGHT:
					return new Tuple<string, string>("EN", "20 MPa");
				case SapMaterialStdConcrete.EN_C25_NORMALWEIGHT:
					return new Tuple<string, string>("EN", "25 MPa");
				case SapMaterialStdConcrete.EN_C30_NORMALWEIGHT:
					return new Tuple<string, string>("EN", "30 MPa");
				case SapMaterialStdConcrete.EN_C35_NORMALWEIGHT:
					return new Tuple<string, string>("EN", "35 MPa");
				case SapMaterialStdConcrete.EN_C40_NORMALWEIGHT:
					return new Tuple<string, string>("EN", "40 MPa");
				case SapMaterialStdConcrete.EN_C45_NORMALWEIGHT:
					return new Tuple<string, string>("EN", "45 MPa");
				case SapMaterialStdConcrete.EN_C50_NORMALWEIGHT:
					return new Tuple<string, string>("EN", "50 MPa");
				case SapMaterialStdConcrete.EN_C55_NORMALWEIGHT:
					return new Tuple<string, string>("EN", "55 MPa");
				case SapMaterialStdConcrete.EN_C60_NORMALWEIGHT:
					return new Tuple<string, string>("EN", "60 MPa");
				case SapMaterialStdConcrete.EN_C70_NORMALWEIGHT:
					return new Tuple<string, string>("EN", "70 MPa");
				case SapMaterialStdConcrete.EN_C80_NORMALWEIGHT:
					return new Tuple<string, string>("EN", "80 MPa");
				case SapMaterialStdConcrete.EN_C90_NORMALWEIGHT:
					return new Tuple<string, string>("EN", "90 MPa");
			}
			// For example, INDIAN_M25_NORMALWEIGHT gives ("Indian", "M25").
			// CHINESE_C20_NORMALWEIGHT matches neither prefix, so it gives ("EN", "C20").
			string[] strs = sc.ToString().Split('_');
			if (strs.Length == 3)
			{
				if (string.Compare("EN", strs[0], true) == 0)
					return new Tuple<string, string>("EN", strs[1]);
				if (string.Compare("INDIAN", strs[0], true) == 0)
					return new Tuple<string, string>("Indian", strs[1]);
				return new Tuple<string, string>("EN", strs[1]);
			}
			return null;
		}
		
		/// <summary>
		/// GetSteelGradeName builds grade strings from these member names, so renaming a member
		/// changes the grade it returns.
		/// </summary>
		public enum SapMaterialStdSteel { ASTM_A36 = 1, ASTM_A53GrB = 2, ASTM_A500GrB_Fy42 = 3, ASTM_A500GrB_Fy46 = 4, ASTM_A572Gr50 = 5, ASTM_A913Gr50 = 6, ASTM_A992_Fy50 = 7,
			CHINESE_Q235 = 8, CHINESE_Q345 = 9, INDIAN_Fe250 = 10, INDIAN_Fe345 = 11, EN100252_S235 = 12, EN100252_S275 = 13, EN100252_S355 = 14, EN100252_S450 = 15
		}
		public enum SapMaterialStdRebar { ASTM_A615Gr40 = 1, ASTM_A615Gr60 = 2, ASTM_A615Gr75 = 3, ASTM_A706 = 4, CHINESE_HPB235 = 5, CHINESE_HRB335 = 6, CHINESE_HRB400 = 7 }
		public enum SapMaterialStdTendon { ASTM_A416Gr250 = 1, ASTM_A416Gr270 = 2 }
		public enum SapMaterialStdColdFormed { ASTM_A653SQGr33 = 1, ASTM_A653SQGr50 = 2 }
		public enum SapMaterialStdAluminium { ALUM_6061_T6 = 1, ALUM_6063_T6 = 2, ALUM_5052_H34 = 3 }
		/// <summary>
		/// Members that the switch does not handle must keep the REGION_GRADE_WEIGHT three-part
		/// form to get a result from the fallback.
		/// </summary>
		public enum SapMaterialStdConcrete { FC3000_NORMALWEIGHT = 1, FC4000_NORMALWEIGHT = 2, FC5000_NORMALWEIGHT = 3, FC6000_NORMALWEIGHT = 4, FC3000_LIGHTWEIGHT = 5, FC4000_LIGHTWEIGHT = 6, FC5000_LIGHTWEIGHT = 7,
			FC6000_LIGHTWEIGHT = 8, CHINESE_C20_NORMALWEIGHT = 9, CHINESE_C30_NORMALWEIGHT = 10, CHINESE_C40_NORMALWEIGHT = 11, INDIAN_M15_NORMALWEIGHT = 12,
			INDIAN_M20_NORMALWEIGHT = 13, INDIAN_M25_NORMALWEIGHT = 14, INDIAN_M30_NORMALWEIGHT = 15, INDIAN_M35_NORMALWEIGHT = 16, INDIAN_M40_NORMALWEIGHT = 17,
			INDIAN_M45_NORMALWEIGHT = 18, INDIAN_M50_NORMALWEIGHT = 19, INDIAN_M55_NORMALWEIGHT = 20, INDIAN_M60_NORMALWEIGHT = 21, EN_C12_NORMALWEIGHT = 22, EN_C16_NORMALWEIGHT = 23,
			EN_C20_NORMALWEIGHT = 24, EN_C25_NORMALWEIGHT = 25, EN_C30_NORMALWEIGHT = 26, EN_C35_NORMALWEIGHT = 27, EN_C40_NORMALWEIGHT = 28, EN_C45_NORMALWEIGHT = 29, EN_C50_NORMALWEIGHT = 30,
			EN_C55_NORMALWEIGHT = 31, EN_C60_NORMALWEIGHT= 32, EN_C70_NORMALWEIGHT = 33, EN_C80_NORMALWEIGHT = 34, EN_C90_NORMALWEIGHT = 35 };

	}
			#region Material Parameters
	/// <summary>
	/// When mOverrideMass is true, mWeight is used as a weight per volume in BakeToModel and
	/// replaces the weight derived from density. The SapMaterial constructor that takes params
	/// copies mSAPMaterialType.
	/// </summary>
	public class SapMaterialParams
	{
		public bool mOverrideMass = false;
		public double mWeight = 0;
		public SAPMaterialType mSAPMaterialType = SAPMaterialType.MATERIAL_NODESIGN;
		public SapMaterialParams() { }
		public SapMaterialParams(SAPMaterialType materialType) { mSAPMaterialType = materialType; }
	}
	public class SapMaterialParamsRebar : SapMaterialParams
	{
		/// <summary>
		/// The four stresses are given in N/m² and scaled to model units in BakeToModel.
		/// </summary>
		internal double YieldStress = 0; internal double UltimateStress = 0; internal double ExpectedYieldStress = 0; internal double ExpectedUltimateStress = 0; public double mStrainAtHardening = 0; public double mStrainUltimate = 0; public double mFinalSlope = 0; public bool mUseCaltransSSDefaults = false; public double mTemp = 0;
		/// <summary>
		/// Both enums are cast to int for the API, so their numeric values matter.
		/// </summary>
		public SSType mSSType = SSType.Parametric_Simple;
		public HysType mHysType = HysType.Kinematic;
		public enum SSType { User_Defined = 0, Parametric_Simple = 1, Parametric_Park = 2 }
		public enum HysType { Elastic = 0, Kinematic = 1, Takeda = 2, Pivot = 3, Concrete = 4, BRB_Hardening = 5, Degrading = 6, Isotropic = 7 }
		/// <summary>
		/// Arguments are in the order yield, ultimate, expected yield, expected ultimate.
		/// </summary>
		public SapMaterialParamsRebar(double fy, double fu, double efy, double efu, bool setByWeight) : base(SAPMaterialType.MATERIAL_REBAR)
		{
			YieldStress = fy; UltimateStress = fu; ExpectedUltimateStress = efu; ExpectedYieldStress = efy; mOverrideMass = setByWeight;
		}
	}
	public class SapMaterialParamsSteel : SapMaterialParams
	{
		internal double YieldStress = 0; internal double UltimateStress = 0; internal double ExpectedYieldStress = 0; internal double ExpectedUltimateStress = 0; public bool mUseCaltransSSDefaults = false; public double mTemp = 0;
		public SSType mSSType = SSType.Parametric_Simple;
		public HysType mHysType = HysType.Kinematic;
		/// <summary>
		/// Default strain values that are passed to SetOSteel_1 unless they are changed.
		/// </summary>
		public double mStrainAtHardening = 0.015, mStrainAtMaxStress = 0.11, mStrainAtRupture = 0.17, mFinalSlope = -0.1;
		public enum SSType { User_Defined = 0, Parametric_Simple = 1, Parametric_Park = 2 }
		public enum HysType { Elastic = 0, Kinematic = 1, Takeda = 2, Pivot = 3, Concrete = 4, BRB_Hardening = 5, Degrading = 6, Isotropic = 7 }
		/// <summary>
		/// Sets only the yield stress; the other three stresses stay 0.
		/// </summary>
		public SapMaterialParamsSteel(double fy) : base(SAPMaterialType.MATERIAL_STEEL) { YieldStress = fy; }
		public SapMaterialParamsSteel(double fy, double fu, double efy, double efu, bool setbyWeight) : base(SAPMaterialType.MATERIAL_STEEL)
		{
			YieldStress = fy; UltimateStress = fu; ExpectedUltimateStress = efu; ExpectedYieldStress = efy; mOverrideMass = setbyWeight;
		}
	}
	public class SapMaterialParamsConcrete : SapMaterialParams
	{
		/// <summary>
		/// The strength is scaled as a stress. Lightweight is passed through to SetOConcrete_1.
		/// </summary>
		internal double CompressiveStrength = 0; internal bool Lightweight = false;
		//parametric specifics
		public double mFcsFactor = 1;
		public ConcreteSSType mConcreteSSType = ConcreteSSType.Parametric_Mandar; public ConcreteHysType mConcreteHysType = ConcreteHysType.Concrete;
		/// <summary>
		/// Default strains and slope used by the concrete stress–strain data sent to the API.
		/// </summary>
		public double mStrainAtfc = 0.002219, mStrainUltimate = 0.005, mFinalSlope = -0.1; public double mFrictionAngle = 0; public double mDilationAngle = 0; public double mTemp = 0;
		public enum ConcreteSSType { User_Defined = 0, Parametric_Simple = 1, Parametric_Mandar = 2 }
		public enum ConcreteHysType { Elastic = 0, Kinematic = 1, Takeda = 2, Pivot = 3, Concrete = 4, BRB_Hardening = 5, Degrading = 6, Isotropic = 7 }

		/// <summary>
		/// Null means BakeToModel makes no shrinkage or creep table edits.
		/// </summary>
		public SapMaterialParamsConcreteTimeDependendEC mTimeDependent = null;

		public SapMaterialParamsConcrete() : base(SAPMaterialType.MATERIAL_CONCRETE) { }
		public SapMaterialParamsConcrete(double fc) : base(SAPMaterialType.MATERIAL_CONCRETE) { CompressiveStrength = fc; }
		/// <summary>
		/// setbyWeight turns on mOverrideMass, but mWeight stays 0 unless it is set separately.
		/// </summary>
		public SapMaterialParamsConcrete(double fc, bool lightweight, bool setbyWeight) : base(SAPMaterialType.MATERIAL_CONCRETE) { CompressiveStrength = fc; Lightweight = lightweight; mOverrideMass = setbyWeight; }
	}
	/// <summary>
	/// Time-dependent concrete data. Only relative humidity, shrinkage start and cement class are
	/// written to the tables.
	/// </summary>
	public class SapMaterialParamsConcreteTimeDependendEC
	{
		internal double RelativeHumidity = 0; internal double ShrinkageStart = 0;
		public enum CementClass { R, N, S}
		public CementClass mCementClass = CementClass.R;
		public SapMaterialParamsConcreteTimeDependendEC() { }
		public SapMaterialParamsConcreteTimeDependendEC(double relativeHumidity, double shrinkStart, CementClass cementClass)
		{
			RelativeHumidity = relativeHumidity; ShrinkageStart = shrinkStart; mCementClass = cementClass;
		}
		/// <summary>
		/// Uses the current culture, unlike the ggBasic.ni formatting used for the table values.
		/// For example, 70, 28 and N give "fc70 28 N".
		/// </summary>
		public override string ToString() { return "fc" + RelativeHumidity.ToString() + " " + ShrinkageStart.ToString() + " " + mCementClass.ToString(); }
	}
	#endregion
}
