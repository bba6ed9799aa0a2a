using System;

namespace ZenviNia
{
	/// <summary>
	/// Represents a class that handles all the unit conversion.
	/// </summary>
	public class Units
		{
		// Length
		/// <summary>
		/// Length units supported by this system.
		/// </summary>
		public enum Length
			{
			/// <summary>
			/// Metres.
			/// </summary>
			m,

			/// <summary>
			/// Centimetres.
			/// </summary>
			cm,

			/// <summary>
			/// Millimetres.
			/// </summary>
			mm,

			/// <summary>
			/// Feet.
			/// </summary>
			ft,

			/// <summary>
			/// Inches.
			/// </summary>
			inch,

			/// <summary>
			/// User defined units.
			/// </summary>
			user,
			};

		/// <summary>
		/// Mass units supported by this system.
		/// </summary>
		public enum Mass
			{
			/// <summary>
			/// Kilogram.
			/// </summary>
			kg,

			/// <summary>
			/// Tonne.
			/// </summary>
			t,

			/// <summary>
			/// Kilotonne.
			/// </summary>
			kt,

			/// <summary>
			/// Gram.
			/// </summary>
			g,

			/// <summary>
			/// Pound.
			/// </summary>
			lb,

			/// <summary>
			/// Imperial ton = 2240 lb.
			/// </summary>
			ton,

			/// <summary>
			/// Slug.
			/// </summary>
			slug,

			/// <summary>
			/// Kip ft-1 s2.
			/// </summary>
			kips2ft,

			/// <summary>
			/// Kip in-1 s2.
			/// </summary>
			kips2in,

			/// <summary>
			/// Lb ft-1 s2.
			/// </summary>
			lbs2ft,

			/// <summary>
			/// Lb in-1 s2.
			/// </summary>
			lbs2in,

			/// <summary>
			/// Kip.
			/// </summary>
			kip,

			/// <summary>
			/// User defined unit.
			/// </summary>
			user,
			};

		/// <summary>
		/// Time units supported by this system.
		/// </summary>
		internal enum Time
			{
			/// <summary>
			/// Seconds.
			/// </summary>
			s,

			/// <summary>
			/// Milliseconds.
			/// </summary>
			ms,

			/// <summary>
			/// Minutes.
			/// </summary>
			min,

			/// <summary>
			/// Hours.
			/// </summary>
			h,

			/// <summary>
			/// Days.
			/// </summary>
			d,

			/// <summary>
			/// User defined units.
			/// </summary>
			user,
			};

		/// <summary>
		/// Temperature units supported by this system.
		/// </summary>
		internal enum Temperature
			{
			/// <summary>
			/// Kelvin.
			/// </summary>
			K,

			/// <summary>
			/// Celsius.
			/// </summary>
			C,

			/// <summary>
			/// Fahrenheit.
			/// </summary>
			F,

			/// <summary>
			/// User defined units.
			/// </summary>
			user,
			};

		/// <summary>
		/// Force units supported by this system.
		/// </summary>
		/// <remarks>Provided user units can be created.</remarks>
		public enum Force
			{
			/// <summary>
			/// Newtons.
			/// </summary>
			N,

			/// <summary>
			/// KiloNewtons.
			/// </summary>
			kN,

			/// <summary>
			/// MegaNewtons.
			/// </summary>
			MN,

			/// <summary>
			/// Pounds.
			/// </summary>
			lbf,

			/// <summary>
			/// Kips.
			/// </summary>
			kip,

			/// <summary>
			/// Tonnes force.
			/// </summary>
			TONNE,

			/// <summary>
			/// User defined units.
			/// </summary>
			user,
			};

		/// <summary>
		/// Moment units supported by this system.
		/// </summary>
		/// <remarks>Provided user units can be created.</remarks>
		public enum Moment
			{
			/// <summary>
			/// Newton-Metres.
			/// </summary>
			Nm,

			/// <summary>
			/// Newtons-MilliMetres
			/// </summary>
			Nmm,

			/// <summary>
			/// KiloNewton-Metres.
			/// </summary>
			kNm,

			/// <summary>
			/// Pounds-Feet
			/// </summary>
			lbfFt,

			/// <summary>
			/// Pounds-inches
			/// </summary>
			lbfIn,

			/// <summary>
			/// Kip-Inches.
			/// </summary>
			kipIn,

			/// <summary>
			/// User defined units.
			/// </summary>
			user,
			};

		/// <summary>
		/// Acceleration supported by this system.
		/// </summary>
		/// <remarks>Provided user units can be created.</remarks>
		internal enum Acceleration
			{
			/// <summary>
			/// Metres per second squared.
			/// </summary>
			ms2,

			/// <summary>
			/// Centimetres per second squared.
			/// </summary>
			cms2,

			/// <summary>
			/// Millimetres per second squared.
			/// </summary>
			mms2,

			/// <summary>
			/// Feet per second squared.
			/// </summary>
			fts2,

			/// <summary>
			/// Inches per second squared.
			/// </summary>
			ins2,

			/// <summary>
			/// g.
			/// </summary>
			g,

			/// <summary>
			/// peak g.
			/// </summary>
			pg,

			/// <summary>
			/// milli gs.
			/// </summary>
			mg,

			/// <summary>
			/// Gal.
			/// </summary>
			Gal,

			/// <summary>
			/// User defined units.
			/// </summary>
			user,
			};

		// Stress
		/// <summary>
		/// Stress units supported by this system.
		/// </summary>
		/// <remarks>Provided user units can be created.</remarks>
		public enum Stress
			{
			/// <summary>
			/// Pascal.
			/// </summary>
			Pa,
			/// <summary>
			/// KiloPascal.
			/// </summary>
			kPa,
			/// <summary>
			/// MegaPascal.
			/// </summary>
			MPa,
			/// <summary>
			/// GigaPascal.
			/// </summary>
			GPa,
			/// <summary>
			/// N/M^2.
			/// </summary>
			Nm2,
			/// <summary>
			/// N/mm^2.
			/// </summary>
			Nmm2,
			/// <summary>
			/// kip/inch^2.
			/// </summary>
			kipin2,
			/// <summary>
			/// lb/inch^2.
			/// </summary>
			PSI,
			/// <summary>
			/// lb/ft^2.
			/// </summary>
			PSF,
			/// <summary>
			/// kip/inch^2.
			/// </summary>
			ksi,
			/// <summary>
			/// User defined units.
			/// </summary>
			user,
			};

		/// <summary>
		/// Represents units of a Force Per Unit Length.
		/// </summary>
		public enum ForcePerLength
			{
			/// <summary>
			/// N/m.
			/// </summary>
			NewtonPerMetre,

			/// <summary>
			/// kN/m.
			/// </summary>
			KiloNewtonPerMetre,

			/// <summary>
			/// lbs/in.
			/// </summary>
			PoundsPerInch,

			/// <summary>
			/// lbs/ft.
			/// </summary>
			PoundsPerFoot,

			/// <summary>
			/// kip/in.
			/// </summary>
			KipPerInch,

			/// <summary>
			/// kip/ft.
			/// </summary>
			KipPerFoot
			}

		internal Force mForce;
		internal Length mLenLarge;
		internal Length mLenSmall;
		internal Length mLenSec;


		internal Mass mMass;
		internal Time mTime;
		internal Temperature mTemp;
		internal Stress mStress;
		internal Acceleration mGroundAccel;

		// Energy (Force by Distance)
		internal enum Energy
			{
			J, // Joule (Newton-meter; kg*m^2/s^2)             
			kJ, // kJ (kNm; 1000Nm)
			MJ, // MJ (MNm; 1 000 000 Nm)
			kWh, // kWh (kW - 1 hr)      
			inlbf, // in-lb
			ftlbf, // ft-lb
			Cal,
			Btu, // British Thermal Unit
			user,
			};

		internal Energy mEnergy;

		/// <summary>
		/// Area Units.
		/// </summary>
		public enum Area
			{
			/// <summary>
			/// metre squared
			/// </summary>
			m2,

			/// <summary>
			/// millimetre squared
			/// </summary>
			mm2,

			/// <summary>
			/// foot squared
			/// </summary>
			ft2,

			/// <summary>
			/// inch squared
			/// </summary>
			inch2,

			/// <summary>
			/// yard squared
			/// </summary>
			yd2
			}

		/// <summary>
		/// Volume Units.
		/// </summary>
		public enum Volume
			{
			/// <summary>
			/// metre cubed
			/// </summary>
			m3,

			/// <summary>
			/// centimetre cubed
			/// </summary>
			cm3,

			/// <summary>
			/// millimetre cubed
			/// </summary>
			mm3,

			/// <summary>
			/// yard cubed
			/// </summary>
			yd3,

			/// <summary>
			/// foot cubed
			/// </summary>
			ft3,

			/// <summary>
			/// inch cubed
			/// </summary>
			inch3,

			/// <summary>
			/// litre
			/// </summary>
			litre,

			/// <summary>
			/// US gallon
			/// </summary>
			USgallon
			}

		/// <summary>
		/// Gets the factor to convert between the given unit and Newtons.
		/// </summary>
		/// <param name="f">The unit to convert.</param>
		/// <returns>Conversion factor for unit 'f'.</returns>
		public static double getForceUnitFactor( Force f )
			{
			// Indexed by the enum's position, so the array order must match the Force enum
			// exactly. Example: 5000 N × 1e-3 = 5 kN.
			return mForceConversion[(int)f];
			}

		/// <summary>
		/// Gets the factor to convert between the given unit and Newton-Metres.
		/// </summary>
		/// <param name="m">The unit to convert.</param>
		/// <returns>Conversion factor for unit 'm'.</returns>
		public static double getMomentUnitFactor( Moment m )
			{
			// The factors multiply Newton-metres. Example: 2000 Nm × 1e-3 = 2 kNm; the Nmm slot is
			// 1e3 because 1 Nm = 1000 Nmm.
			return mMomentConversion[(int)m];
			}

		/// <summary>
		/// Gets the factor to convert between the given unit and Pascals.
		/// </summary>
		/// <param name="s">The unit to convert.</param>
		/// <returns>Conversion factor for unit 's'.</returns>
		public static double GetPressureUnitFactor( Stress s )
			{
			// Stress slot order must follow the Stress enum. Example: 2e6 Pa × 1e-6 = 2 MPa.
			return mStressConversions[(int)s];
			}

		/// <summary>
		/// Gets the factor to convert between the given unit and Newtons per metre.
		/// </summary>
		/// <param name="s">The unit to convert.</param>
		/// <returns>Conversion factor for unit 's'.</returns>
		public static double getForcePerLengthUnitFactor( ForcePerLength s )
			{
			return mForcePerLengthConversion[(int)s];
			}

		/// <summary>
		/// Gets the factor to convert between the given unit and kilograms.
		/// </summary>
		/// <param name="m">The unit to convert.</param>
		/// <returns>Conversion factor for unit 'm'.</returns>
		public static double getMassFactor( Mass m )
			{
			// Multiply kilograms by the slot value. Example: 1000 kg × 1e-3 = 1 t.
			return mMassConversion[(int)m];
			}

		internal static Length Convert( Rhino.UnitSystem sys )
			{
			// Any Rhino unit system not listed here, including metres, maps to metres.
			switch ( sys )
				{
				case Rhino.UnitSystem.Centimeters:
					return Length.cm;
				case Rhino.UnitSystem.Millimeters:
					return Length.mm;
				case Rhino.UnitSystem.Feet:
					return Length.ft;
				case Rhino.UnitSystem.Inches:
					return Length.inch;
				default:
					return Length.m;
				}
			}

		/// <summary>
		/// Provides conversion between units.
		/// </summary>
		/// <param name="a">Original units.</param>
		/// <returns>The area conversion constant.</returns>
		public static double getAreaUnitFactor( Area a )
			{
			return mAreaConversion[(int)a];
			}

		/// <summary>
		/// Provides conversion between units.
		/// </summary>
		/// <param name="v">Original units.</param>
		/// <returns>The volume conversion constant.</returns>
		public static double getVolumeUnitFactor( Volume v )
			{
			return mVolumeConversion[(int)v];
			}

		internal Units()
			{
			}

		internal static Length parseLength( string length, double factor  )
			{
			int i = 0;
			// GetUpperBound(0) is 5, so only slots 0 to 4 are compared; slot 5 is kept for the
			// unmatched unit. The comparison ignores case.
			for ( i = 0; i < Units.mLengthStrings.GetUpperBound( 0 ); i++ )
				{
				if ( String.Compare( length, Units.mLengthStrings[i], true ) == 0 )
					return (Length)i;
				}
			// An unmatched name and its factor overwrite slot 5, the user slot, so each new
			// unmatched unit replaces the previous one.
			Units.mLengthStrings[i] = length;
			Units.mLengthConversion[i] = factor;

			return Length.user;
			}

		internal static Force parseForce( string force, double factor )
			{
			int i = 0;
			// Compares names 0 to 5 while ignoring case; slot 6 lines up with Force.user.
			for ( i = 0; i < Units.mForceStrings.GetUpperBound( 0 ); i++ )
				{
				if ( String.Compare( force, Units.mForceStrings[i], true ) == 0 )
					return (Force)i;
				}
			// An unmatched unit takes over the user slot, so getForceUnitFactor(Force.user)
			// returns the factor stored by the latest call.
			Units.mForceStrings[i] = force;
			Units.mForceConversion[i] = factor;

			return Force.user;
			}

		internal static Stress parseStress( string stress, double factor )
			{
			try
				{
				// Enum.Parse matches enum member names here, and the match is case-sensitive.
				return (Stress)Enum.Parse( typeof( Stress ), stress );
				}
			catch ( Exception )
				{
				}

			// Any failure to parse yields user.
			Units.mStressConversions[(int)Stress.user] = factor;
			return Units.Stress.user;
			}

		/// <summary>
		/// Gets the factor to convert between the given unit string and metres.
		/// </summary>
		/// <param name="strUnit">The unit to convert.</param>
		/// <returns>Conversion factor for unit 'strUnit'.</returns>
		public static double getXformUnitToSI( string strUnit )
			{
			// Surrounding spaces are removed; the comparisons below ignore case.
			string strLowerCaseTest = strUnit.Trim();
			System.String mString = strLowerCaseTest;
			double lfXformUnitToSI = 1.0;

			// Each match sets the factor to metres. Example: "ft" gives 0.3048, so 10 ft is 3.048
			// m.
			if ( String.Compare( "mm", mString, true ) == 0 )
				lfXformUnitToSI = 0.001;
			if ( String.Compare( "cm", mString, true ) == 0 )
				lfXformUnitToSI = 0.01;
			if ( String.Compare( "ft", mString, true ) == 0 )
				lfXformUnitToSI = 0.3048;
			if ( String.Compare( "in", mString, true ) == 0 )
				lfXformUnitToSI = 0.0254;

			// A factor of 1.0 is taken to mean "not matched" unless the text really was "m"; a
			// message is printed and 1.0 is still returned.
			if ( lfXformUnitToSI == 1.0 && String.Compare( "m", mString, true ) != 0 )
				ggBasic.printMessage( "Unable to convert unit to meters - " + mString + ". Default conversion factor 1.0 used." );

			return lfXformUnitToSI;
			}

		// Conversion variables
		/// <summary>
		/// The distance conversion constant to convert from metres to feet.
		/// </summary>
		public static double MetreToFeet = 3.2808399;

		/// <summary>
		/// The distance conversion constant to convert from feet to metres.
		/// </summary>
		public static double FeetToMetre = 1/MetreToFeet;

		/// <summary>
		/// Must stay in the same order as the Force enum; "none" occupies the user slot.
		/// </summary>
		private static String[] mForceStrings =
			{
			"N", "kN", "MN", "lbf", "kip", "tonf", "none"
			}; // lbf = lb, kip = kips
		internal static double[] mForceConversion =
			{
			1.0, 1e-3, 1e-6, 0.22480894387, 2.2480894387E-4, 1 / 9806.65, 0.0
			}; // Multiply Newtons by this to convert

		/// <summary>
		/// Seven slots in Moment enum order, ending with user at 0.0.
		/// </summary>
		internal static double[] mMomentConversion =// Convert from nm to
			{ 1.0, 1e3, 1e-3, 0.73756214728, 8.8507457676, 8.8507457676 * 1e-3, 0.0 };

		/// <summary>
		/// The entry "none" sits in slot 5, the user slot that parseLength overwrites.
		/// </summary>
		private static String[] mLengthStrings =
			{
			"m", "cm", "mm", "ft", "inch", "none"
			};

		/// <summary>
		/// Multiply metres by the slot value. Example: 2 m × 1e2 = 200 cm.
		/// </summary>
		internal static double[] mLengthConversion =
			{
			1.0, 1e2, 1e3, 3.28084, 39.3708, 0.0
			}; // Convert from m to

		/// <summary>
		/// Slot order follows the Area enum: m2, mm2, ft2, inch2, yd2.
		/// </summary>
		internal static double[] mAreaConversion = //Convert from m^2 to
			{ 1, 1000000, 10.7639111056, 1550.0031, 1.19599005 };

		/// <summary>
		/// Slot order follows the Volume enum. Example: 1 m³ = 1000 litres.
		/// </summary>
		internal static double[] mVolumeConversion = //Convert from m^3 to
			{ 1, 1000000, 1000000000, 1.30795062, 35.3146667, 61023.7441, 1000, 264.172052 };

		internal static double[] mMassConversion =// Multiply kg by this to convert
			{ 1.0, 1e-3, 1e-6, 1000, 2.20462262185, 9.84207E-4, 6.85401E-2, 6.85218E-5, 5.71004E-6, 6.85218E-2, 5.71004E-3, 2.20462E-3, 1.0 };

		/// <summary>
		/// The entries for Pa and Nm2 are both 1 because the two units are equal. PSF is derived
		/// from 0.0208844.
		/// </summary>
		internal static double[] mStressConversions =// Multiply Pascals by this to convert
			{ 1.0, 1e-3, 1e-6, 1e-9, 1, 1e-6, 1.45037738007218124E-7, 1.45037738007218124E-4, 0.0208844179728311272, 1.45037738007218124E-7, 1.0 };

		/// <summary>
		/// Slot order follows the ForcePerLength enum.
		/// </summary>
		internal static double[] mForcePerLengthConversion =
			{ 1.0, 1000.0, 175.13, 14.59389, 175130.0, 14594.0 };
		}
	}
