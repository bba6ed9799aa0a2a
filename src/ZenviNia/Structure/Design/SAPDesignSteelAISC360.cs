/*
 * Holds AISC 360 steel design settings and pushes them into a model's steel design module.
 * ApplyToModel reads the model version and runs baseInit to register groups and combinations. It
 * then selects the code by name from mVersion and writes each preference by numeric code to the
 * AISC360_10 or AISC360_05_IBC2006 interface that matches CodeVersion. Last, it applies each
 * per-item overwrite. Enum fields are sent as their zero-based ordinal plus one. Numeric fields
 * are sent only when above zero, or at or above zero for the two fields that default to -1, so an
 * unset field makes no call.
 */
using ETABSv1;
using System;
using System.Collections.Generic;

namespace ZenviNia.Structure.Design
{
    public class SAPDesignSteelAISC360 : SAPDesignCode
    {
        /// <summary>
        /// Sent as preference 11 as ordinal plus one: LRFD gives 1 and ASD gives 2.
        /// </summary>
        public enum DesignProvision
        {
            LRFD,
            ASD
        }

        /// <summary>
        /// The ordinal indexes mVersion, so these members must stay in the same order as that
        /// list's strings.
        /// </summary>
        public enum Version
        {
            AISC360_05_IBC2006,
            AISC360_10
        }
        /// <summary>
        /// Code names passed to SetCode, indexed by (int)CodeVersion. For example, AISC360_10
        /// (ordinal 1) selects "AISC 360-10".
        /// </summary>
        static private List<string> mVersion = new List<string>() { "AISC 360-05/IBC 2006", "AISC 360-10" };
        /// <summary>
        /// Left at AISC360_05_IBC2006 (ordinal 0) by the parameterless constructor. It also decides
        /// which interface ApplyToModel writes to.
        /// </summary>
        internal Version CodeVersion;

        /// <summary>
        /// Sent as preference 14 as ordinal plus one. The field default Taub_Fixed gives 2.
        /// </summary>
        public enum StiffnessReductionMethod
        {
            Taub_Variable,
            Taub_Fixed,
            No_Modification
        }

        /// <summary>
        /// Sent as preference 12 as ordinal plus one. For example, Limited_1st_Order (2) gives 3.
        /// </summary>
        public enum AnalysisMethod
        {
            Direct_Analysis,
            Effective_Length,
            Limited_1st_Order
        }

        /// <summary>
        /// Sent as preference 13 as ordinal plus one.
        /// </summary>
        public enum SecondOrderMethod
        {
            General_2nd_Order,
            Amplified_1st_Order
        }

        /// <summary>
        /// Sent as preference 3 as ordinal plus one. For example, OCBF (4) gives 5.
        /// </summary>
        public enum FramingType
        {
            SMF,
            IMF,
            OMF,
            SCBF,
            OCBF,
            OCBFI,
            EBF
        }

        /// <summary>
        /// Sent as preference 2 as ordinal plus one. For example, EnvelopesAll (3) gives 4.
        /// </summary>
        public enum MultiResponse
        {
            Envelopes,
            StepByStep,
            LastStep,
            EnvelopesAll,
            StepByStepAll
        }

        /// <summary>
        /// Sent as preference 4 as ordinal plus one. For example, D (3) gives 4.
        /// </summary>
        public enum SeismicCategory
        {
            A,
            B,
            C,
            D,
            E,
            F
        }

        /// <summary>
        /// Sent as preference 28 as ordinal plus one. ERW gives 1 and SAW gives 2.
        /// </summary>
        public enum HSSWeldingType
        {
            ERW,
            SAW
        }

        /// <summary>
        /// Callers set these public fields directly before ApplyToModel. The fields are not
        /// checked, and each value is read only when it is sent.
        /// </summary>
        public MultiResponse mMultiResponse;
        public FramingType mFramingType;
        public SeismicCategory mSeismicCategory;
        public AnalysisMethod mAnalysisMethod;
        public SecondOrderMethod mSecondOrder;
        public double mNotionalLoadCoefficient;
        /// <summary>
        /// The default ASD means preference 11 is sent as 2 unless a caller changes it.
        /// </summary>
        public DesignProvision mDesignProvision = DesignProvision.ASD;
        /// <summary>
        /// Resistance factors go to preferences 18 to 24 in field order. Each is sent only when
        /// above zero, so the 0.0 default sends nothing.
        /// </summary>
        public double mPhiBending;
        public double mPhiCompression;
        public double mPhiTensionYield;
        public double mPhiTensionFracture;
        public double mPhiShear;
        public double mPhiShearSortWebbedRolledI;
        public double mPhiTorsion;
        /// <summary>
        /// The flags in preferences 25 to 30 are always sent, as 1 for true and 0 for false.
        /// </summary>
        public bool mIgnoreSeismic;
        public bool mIgnoreSpecialSeismic;
        /// <summary>
        /// Defaults to true, so preference 27 is sent as 1 unless cleared.
        /// </summary>
        public bool mDoublePlatePlugWelded = true;
        public HSSWeldingType mHSSWeldingType;
        public bool mReduceHSSThick;
        public bool mConsiderDeflection = true;
        /// <summary>
        /// Limits go to preferences 31 (this one) to 35 (mCamberLimit) in field order, each only
        /// when above zero.
        /// </summary>
        public double mDeflectionDLLimit;
        public double mDeflectionSDLLLLimit;
        public double mDeflectionLLLimit;
        public double mDeflectionLimit;
        public double mCamberLimit;
        /// <summary>
        /// The default sends 2 for preference 14.
        /// </summary>
        public StiffnessReductionMethod mStiffnessReductionMethod = StiffnessReductionMethod.Taub_Fixed;
        /// <summary>
        /// Sent as preference 37 only when above zero.
        /// </summary>
        public double mDemandCapacityFactor;
        /// <summary>
        /// Sent as preference 5 only when above zero.
        /// </summary>
        public double mImportanceFactor;
        /// <summary>
        /// -1 marks "unset". The guard is &gt;= 0, so 0 is a real value and is sent as preference
        /// 36, while the default -1 is skipped.
        /// </summary>
        public double mPatternLiveLoadFactor = -1;
        /// <summary>
        /// Rho, Sds, R and Cd go to preferences 6, 7, 8 and 10, each only when above zero.
        /// </summary>
        public double mDesignSystemRho;
        public double mDesignSystemSds;
        public double mDesignSystemR;
        /// <summary>
        /// -1 marks "unset". The guard is &gt;= 0, so an Omega0 of 0 is sent as preference 9.
        /// </summary>
        public double mDesignSystemOmega0 = -1.0;
        public double mDesignSystemCd;

        /// <summary>
        /// Applied in list order after all preferences. Duplicates are not merged, so each entry
        /// produces its own SetOverwrite call.
        /// </summary>
        internal List<DesignOverWrite> DesignOverWrites = new List<DesignOverWrite>();
        /// <summary>
        /// One per-item overwrite: the target name, which overwrite it is, its numeric value, and
        /// whether the name refers to a group or to objects.
        /// </summary>
        public class DesignOverWrite
        {
            /// <summary>
            /// Ordinals feed GetOverwriteCode, so inserting or reordering members changes every
            /// code sent after that point.
            /// </summary>
            public enum OverWriteNature : int
            {
                Framing_type = 0,
                Omega0,
                Consider_deflection,
                Deflection_check_type,
                DL_deflection_limit,
                SDL_LL_deflection_limit,
                LL_deflection_limit,
                Total_load_deflection_limit,
                Total_camber_limit,
                DL_deflection_limit_absolute,
                SDL_LL_deflection_limit_absolute,
                LL_deflection_limit_absolute,
                Total_load_deflection_limit_absolute,
                Total_camber_limit_absolute,
                Specified_camber,
                Net_area_to_total_area_ratio,
                Live_load_reduction_factor,
                Unbraced_length_ratio_Major,
                Unbraced_length_ratio_Minor_LTB,
                Unbraced_length_ratio_Lateral_Torsional_Buckling,
                Effective_length_factor_K1_Major,
                Effective_length_factor_K1_Minor,
                Effective_length_factor_K2_Major,
                Effective_length_factor_K2_Minor,
                Effective_length_factor_K_LTB,
                Moment_coefficient_Cm_Major,
                Moment_coefficient_Cm_Minor,
                Bending_coefficient_Cb,
                Nonsway_moment_factor_B1_Major,
                Nonsway_moment_factor_B1_Minor,
                Sway_moment_factor_B2_Major,
                Sway_moment_factor_B2_Minor,
                Reduce_HSS_thickness,
                HSS_welding_type,
                Yield_stress_Fy,
                Expected_to_specified_Fy_ratio_Ry,
                Compressive_capacity_Pnc,
                Tensile_capacity_Pnt,
                Major_bending_capacity_Mn3,
                Minor_bending_capacity_Mn2,
                Major_shear_capacity_Vn2,
                Minor_shear_capacity_Vn3,
                Demand_capacity_ratio_limit
            }

            internal string ItemName = "";

            internal OverWriteNature Nature;
            internal double Value;
            /// <summary>
            /// Chooses eItemType.Group when true and eItemType.Objects otherwise.
            /// </summary>
            internal bool IsGroup;

            /// <summary>
            /// Leaves ItemName empty, Nature at Framing_type, Value at 0 and IsGroup false.
            /// </summary>
            public DesignOverWrite()
            { }

            public DesignOverWrite(string name, OverWriteNature nature, double value, bool isGroup)
            {
                ItemName = name;
                Nature = nature;
                Value = value;
                IsGroup = isGroup;
            }

            /// <summary>
            /// Maps Nature to the overwrite code expected for the model's version. Above version
            /// 21, Framing_type gives 2, Omega0 gives 3 and the rest give ordinal plus 9, so no
            /// member yields 1 or 4 to 10. At or below 21, the code is ordinal plus one. Example:
            /// Demand_capacity_ratio_limit (42) gives 51 above version 21 and 43 otherwise.
            /// </summary>
            internal int GetOverwriteCode(double model_version)
            {
                OverWriteNature n = Nature;
                // Strict comparison, so version 21 itself uses the ordinal-plus-one mapping.
                if (model_version > 21)
                {
                    if (n == OverWriteNature.Framing_type)
                        return 2;
                    if (n == OverWriteNature.Omega0)
                        return 3;
                    // For example, Consider_deflection (2) gives 11 and Yield_stress_Fy (34) gives
                    // 43.
                    return (int)n + 9;
                }
                // For example, Framing_type gives 1, Omega0 gives 2 and Consider_deflection gives
                // 3.
                return 1 + (int)n;
            }

            /// <summary>
            /// Formats as name, nature and value joined by " - ", for example "B12 - Omega0 - 2.5".
            /// </summary>
            public override string ToString()
            {
                return ItemName + " - " + Nature.ToString() + " - " + Value.ToString();
            }
        }

        /// <summary>
        /// Fixes the material to Steel so baseInit takes its steel branch.
        /// </summary>
        public SAPDesignSteelAISC360() : base(Material.Steel)
        { }

        /// <summary>
        /// Chains to the parameterless constructor for the Steel material. AddRange throws
        /// ArgumentNullException when overWrites is null and copies only the references, so later
        /// edits to an item object still show here.
        /// </summary>
        public SAPDesignSteelAISC360(Version version, List<DesignOverWrite> overWrites) : this()
        {
            CodeVersion = version;
            DesignOverWrites.AddRange(overWrites);
        }
        internal override void ApplyToModel(cSapModel model, SAPDesignInputs inputs)
        {
            // The version is read once and passed to every GetOverwriteCode call below.
            double u = StructureAnalysisModel.GetVersionNumber(model);
            // Groups and combinations are registered before the code and its preferences are set.
            baseInit(model, inputs);
            model.DesignSteel.SetCode(mVersion[(int)CodeVersion]);
            // Both branches send identical preference codes and values and differ only in the
            // interface, so keep them in step.
            if (CodeVersion == Version.AISC360_10)
            {
                // Ordinal plus one: SMF (0) gives 1.
                model.DesignSteel.AISC360_10.SetPreference(3, (int)mFramingType + 1);
                model.DesignSteel.AISC360_10.SetPreference(4, (int)mSeismicCategory + 1);
                // Guarded fields skip the call when left at their 0.0 default.
                if(mImportanceFactor > 0)
                    model.DesignSteel.AISC360_10.SetPreference(5, mImportanceFactor);
                if(mDesignSystemRho > 0)
                    model.DesignSteel.AISC360_10.SetPreference(6, mDesignSystemRho);
                if (mDesignSystemSds > 0)
                    model.DesignSteel.AISC360_10.SetPreference(7, mDesignSystemSds);
                if (mDesignSystemR > 0)
                    model.DesignSteel.AISC360_10.SetPreference(8, mDesignSystemR);
                // Uses >= 0 so that a deliberate 0 is sent and only the -1 default is skipped.
                if (mDesignSystemOmega0 >= 0)
                    model.DesignSteel.AISC360_10.SetPreference(9, mDesignSystemOmega0);
                if (mDesignSystemCd > 0)
                    model.DesignSteel.AISC360_10.SetPreference(10, mDesignSystemCd);
                model.DesignSteel.AISC360_10.SetPreference(11, (int)mDesignProvision + 1);
                if (mPhiBending > 0)
                    model.DesignSteel.AISC360_10.SetPreference(18, mPhiBending);
                if (mPhiCompression > 0)
                    model.DesignSteel.AISC360_10.SetPreference(19, mPhiCompression);
                if (mPhiTensionYield > 0)
                    model.DesignSteel.AISC360_10.SetPreference(20, mPhiTensionYield);
                if (mPhiTensionFracture > 0)
                    model.DesignSteel.AISC360_10.SetPreference(21, mPhiTensionFracture);
                if (mPhiShear > 0)
                    model.DesignSteel.AISC360_10.SetPreference(22, mPhiShear);
                if (mPhiShearSortWebbedRolledI > 0)
                    model.DesignSteel.AISC360_10.SetPreference(23, mPhiShearSortWebbedRolledI);
                if (mPhiTorsion > 0)
                    model.DesignSteel.AISC360_10.SetPreference(24, mPhiTorsion);
                // Booleans are always sent as 1 or 0.
                model.DesignSteel.AISC360_10.SetPreference(25, mIgnoreSeismic ? 1 : 0);
                model.DesignSteel.AISC360_10.SetPreference(26, mIgnoreSpecialSeismic ? 1 : 0);
                model.DesignSteel.AISC360_10.SetPreference(27, mDoublePlatePlugWelded ? 1 : 0);
                model.DesignSteel.AISC360_10.SetPreference(28, (int)mHSSWeldingType + 1);
                model.DesignSteel.AISC360_10.SetPreference(29, mReduceHSSThick ? 1 : 0);
                model.DesignSteel.AISC360_10.SetPreference(30, mConsiderDeflection ? 1 : 0);
                if (mDeflectionDLLimit > 0)
                    model.DesignSteel.AISC360_10.SetPreference(31, mDeflectionDLLimit);
                if (mDeflectionSDLLLLimit > 0)
                    model.DesignSteel.AISC360_10.SetPreference(32, mDeflectionSDLLLLimit);
                if (mDeflectionLLLimit > 0)
                    model.DesignSteel.AISC360_10.SetPreference(33, mDeflectionLLLimit);
                if (mDeflectionLimit > 0)
                    model.DesignSteel.AISC360_10.SetPreference(34, mDeflectionLimit);
                if (mCamberLimit > 0)
                    model.DesignSteel.AISC360_10.SetPreference(35, mCamberLimit);
                // Uses >= 0, so 0 is sent and the -1 default is skipped.
                if (mPatternLiveLoadFactor >= 0)
                    model.DesignSteel.AISC360_10.SetPreference(36, mPatternLiveLoadFactor);
                if (mDemandCapacityFactor > 0)
                    model.DesignSteel.AISC360_10.SetPreference(37, mDemandCapacityFactor);
                // These four enum preferences are always sent after the guarded values.
                model.DesignSteel.AISC360_10.SetPreference(2, (int)mMultiResponse + 1);
                model.DesignSteel.AISC360_10.SetPreference(12, (int)mAnalysisMethod + 1);
                model.DesignSteel.AISC360_10.SetPreference(13, (int)mSecondOrder + 1);
                model.DesignSteel.AISC360_10.SetPreference(14, (int)mStiffnessReductionMethod + 1);
                // Each overwrite's code depends on both its Nature and the model version read
                // above.
                foreach (DesignOverWrite overwrite in DesignOverWrites)
                {
                    int n = overwrite.GetOverwriteCode(u);
                    // The name is treated as a group or as individual objects according to
                    // IsGroup.
                    model.DesignSteel.AISC360_10.SetOverwrite(overwrite.ItemName, n, overwrite.Value, 
                                                                overwrite.IsGroup ? eItemType.Group : eItemType.Objects);
                }
            }
            else if (CodeVersion == Version.AISC360_05_IBC2006)
            {
                // Mirrors the AISC360_10 branch call for call, with the same codes and guards.
                model.DesignSteel.AISC360_05_IBC2006.SetPreference(3, (int)mFramingType + 1);
                model.DesignSteel.AISC360_05_IBC2006.SetPreference(4, (int)mSeismicCategory + 1);
                if (mImportanceFactor > 0)
                    model.DesignSteel.AISC360_05_IBC2006.SetPreference(5, mImportanceFactor);
                if (mDesignSystemRho > 0)
                    model.DesignSteel.AISC360_05_IBC2006.SetPreference(6, mDesignSystemRho);
                if (mDesignSystemSds > 0)
                    model.DesignSteel.AISC360_05_IBC2006.SetPreference(7, mDesignSystemSds);
                if (mDesignSystemR > 0)
                    model.DesignSteel.AISC360_05_IBC2006.SetPreference(8, mDesignSystemR);
                if (mDesignSystemOmega0 >= 0)
                    model.DesignSteel.AISC360_05_IBC2006.SetPreference(9, mDesignSystemOmega0);
                if (mDesignSystemCd > 0)
                    model.DesignSteel.AISC360_05_IBC2006.SetPreference(10, mDesignSystemCd);
                model.DesignSteel.AISC360_05_IBC2006.SetPreference(11, (int)mDesignProvision + 1);
                if (mPhiBending > 0)
                    model.DesignSteel.AISC360_05_IBC2006.SetPreference(18, mPhiBending);
                if (mPhiCompression > 0)
                    model.DesignSteel.AISC360_05_IBC2006.SetPreference(19, mPhiCompression);
                if (mPhiTensionYield > 0)
                    model.DesignSteel.AISC360_05_IBC2006.SetPreference(20, mPhiTensionYield);
                if (mPhiTensionFracture > 0)
                    model.DesignSteel.AISC360_05_IBC2006.SetPreference(21, mPhiTensionFracture);
                if (mPhiShear > 0)
                    model.DesignSteel.AISC360_05_IBC2006.SetPreference(22, mPhiShear);
                if (mPhiShearSortWebbedRolledI > 0)
                    model.DesignSteel.AISC360_05_IBC2006.SetPreference(23, mPhiShearSortWebbedRolledI);
                if (mPhiTorsion > 0)
                    model.DesignSteel.AISC360_05_IBC2006.SetPreference(24, mPhiTorsion);
                model.DesignSteel.AISC360_05_IBC2006.SetPreference(25, mIgnoreSeismic ? 1 : 0);
                model.DesignSteel.AISC360_05_IBC2006.SetPreference(26, mIgnoreSpecialSeismic ? 1 : 0);
                model.DesignSteel.AISC360_05_IBC2006.SetPreference(27, mDoublePlatePlugWelded ? 1 : 0);
                model.DesignSteel.AISC360_05_IBC2006.SetPreference(28, (int)mHSSWeldingType + 1);
                model.DesignSteel.AISC360_05_IBC2006.SetPreference(29, mReduceHSSThick ? 1 : 0);
                model.DesignSteel.AISC360_05_IBC2006.SetPreference(30, mConsiderDeflection ? 1 : 0);
                if (mDeflectionDLLimit > 0)
                    model.DesignSteel.AISC360_05_IBC2006.SetPreference(31, mDeflectionDLLimit);
                if (mDeflectionSDLLLLimit > 0)
                    model.DesignSteel.AISC360_05_IBC2006.SetPreference(32, mDeflectionSDLLLLimit);
                if (mDeflectionLLLimit > 0)
                    model.DesignSteel.AISC360_05_IBC2006.SetPreference(33, mDeflectionLLLimit);
                if (mDeflectionLimit > 0)
                    model.DesignSteel.AISC360_05_IBC2006.SetPreference(34, mDeflectionLimit);
                if (mCamberLimit > 0)
                    model.DesignSteel.AISC360_05_IBC2006.SetPreference(35, mCamberLimit);
                if (mPatternLiveLoadFactor >= 0)
                    model.DesignSteel.AISC360_05_IBC2006.SetPreference(36, mPatternLiveLoadFactor);
                if (mDemandCapacityFactor > 0)
                    model.DesignSteel.AISC360_05_IBC2006.SetPreference(37, mDemandCapacityFactor);
                model.DesignSteel.AISC360_05_IBC2006.SetPreference(2, (int)mMultiResponse + 1);
                model.DesignSteel.AISC360_05_IBC2006.SetPreference(12, (int)mAnalysisMethod + 1);
                model.DesignSteel.AISC360_05_IBC2006.SetPreference(13, (int)mSecondOrder + 1);
                model.DesignSteel.AISC360_05_IBC2006.SetPreference(14, (int)mStiffnessReductionMethod + 1);
                // The same overwrite loop and version-dependent codes as the AISC360_10 branch.
                foreach (DesignOverWrite overwrite in DesignOverWrites)
                {
                    int n = overwrite.GetOverwriteCode(u);
                    model.DesignSteel.AISC360_05_IBC2006.SetOverwrite(overwrite.ItemName, n, overwrite.Value, 
                                                                    overwrite.IsGroup ? eItemType.Group : eItemType.Objects);
                }
            }
        }
    }
}
