/*
 * Holds CSA S16 steel design settings and writes them into a model's steel design module.
 * ApplyToModel runs baseInit and selects the code name from mVersion by CodeVersion. It then sends
 * every preference and per-item overwrite through the Canadian_S16_09 interface, whichever version
 * was chosen. Enum fields go as ordinal plus one, except MultiResponse: its Default member
 * suppresses the call and its other members go as their own ordinal. Positive-only guards skip
 * unset numeric fields, and mPatternLiveLoadFactor uses -1 as its unset marker.
 */
using System;
using System.Collections.Generic;
using ETABSv1;

namespace ZenviNia.Structure.Design
{
    public class SAPDesignSteelCSA : SAPDesignCode
    {
        /// <summary>
        /// The ordinal indexes mVersion. For example, CSA_S16_14 (0) selects "Canadian S16-14".
        /// </summary>
        public enum Version
        {
            CSA_S16_14,
            CSA_S16_09
        }
        /// <summary>
        /// Must stay in the same order as Version.
        /// </summary>
        static private List<string> mVersion = new List<string>() { "Canadian S16-14", "Canadian S16-09" };
        internal Version CodeVersion;

        /// <summary>
        /// Default (0) makes ApplyToModel skip preference 1. Other members are sent as their own
        /// value, so Envelopes gives 1.0 and StepByStepAll gives 5.0.
        /// </summary>
        public enum MultiResponse
        {
            Default = 0,
            Envelopes,
            StepByStep,
            LastStep,
            EnvelopesAll,
            StepByStepAll
        }

        /// <summary>
        /// Sent as preference 2 as value plus one. For example, LD_MRF gives 1 and Conventional_BF
        /// (14) gives 15.
        /// </summary>
        public enum FramingType
        {
            LD_MRF = 0,
            MD_MRF = 1,
            D_MRF = 2,
            LD_CBF_V = 3,
            LD_CBF_TC = 4,
            LD_CBF_TO = 5,
            LD_CBF_OT = 6,
            MD_CBF_V = 7,
            MD_CBF_TC = 8,
            MD_CBF_TO = 9,
            MD_CBF_OT = 10,
            EBF = 11,
            Cantilever_Column = 12,
            Conventional_MF = 13,
            Conventional_BF = 14
        }

        /// <summary>
        /// Defaults to Default, so preference 1 is not sent unless a caller sets another member.
        /// </summary>
        public MultiResponse mMultiResponse;
        public FramingType mFramingType;
        /// <summary>
        /// This ratio, mRd and mRo go to preferences 3, 4 and 5, each only when above zero.
        /// </summary>
        public double mSpectralAccelerationRatio;
        public double mRd;
        public double mRo;
        /// <summary>
        /// Resistance factors go to preferences 6 to 9 in field order, each only when above zero.
        /// </summary>
        public double mPhiBending;
        public double mPhiCompression;
        public double mPhiTension;
        public double mPhiShear;
        /// <summary>
        /// The flags in preferences 10 to 14 are always sent as 1 or 0. This one, plate plug
        /// welding and deflection checking default to true.
        /// </summary>
        public bool mSlenderSectionModifedFy = true;
        public bool mIgnoreSeismic;
        public bool mIgnoreSpecialSeismic;
        public bool mDoublePlatePlugWelded = true;
        public bool mConsiderDeflection = true;
        /// <summary>
        /// Limits go to preferences 15 to 19 in field order, each only when above zero.
        /// </summary>
        public double mDeflectionDLLimit;
        public double mDeflectionSDLLLLimit;
        public double mDeflectionLLLimit;
        public double mDeflectionLimit;
        public double mCamberLimit;
        /// <summary>
        /// -1 marks "unset". Preference 20 is sent when the value is &gt;= 0, so 0 is sent.
        /// </summary>
        public double mPatternLiveLoadFactor = -1;
        /// <summary>
        /// Sent as preference 21 only when above zero.
        /// </summary>
        public double mDemandCapacityFactor;

        /// <summary>
        /// Sent in list order after all preferences, one SetOverwrite call per entry with
        /// duplicates included.
        /// </summary>
        internal List<DesignOverWrite> DesignOverWrites = new List<DesignOverWrite>();
        public class DesignOverWrite
        {
            /// <summary>
            /// The code sent is ordinal plus one for every model version. With no Omega0 member,
            /// the codes differ from the AISC list: Consider_deflection gives 2 here, and
            /// Demand_capacity_ratio_limitr_Rd (38) gives 39.
            /// </summary>
            public enum OverWriteNature : int
            {
                Framing_type = 0,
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
                Effective_length_factor_K_Major,
                Effective_length_factor_K_Minor,
                Effective_length_factor_K_LTB,
                Moment_coefficient_Omega1_Major,
                Moment_coefficient_Omega1_Minor,
                Bending_coefficient_Omega2,
                Nonsway_moment_factor_U1_Major,
                Nonsway_moment_factor_U1_Minor,
                Sway_moment_factor_U2_Major,
                Sway_moment_factor_U2_Minor,
                Parameter_for_compressive_resistance_n,
                Yield_stress_Fy,
                Expected_to_specified_Fy_ratio_Ry,
                Compressive_resistance_Cr,
                Tensile_resistance_Tr,
                Major_bending_resistance_Mr3,
                Minor_bending_resistance_Mr2,
                Major_shear_resistance_Vr2,
                Minor_shear_resistance_Vr3,
                Demand_capacity_ratio_limitr_Rd
            }

            internal string ItemName = "";

            internal OverWriteNature Nature;
            internal double Value;
            internal bool IsGroup;

            public DesignOverWrite()
            { }

            /// <summary>
            /// Sets the target name, overwrite kind, value and group flag in one step. IsGroup
            /// selects eItemType.Group over eItemType.Objects.
            /// </summary>
            public DesignOverWrite (string name, OverWriteNature nature, double value, bool isGroup)
            {
                ItemName = name;
                Nature = nature;
                Value = value;
                IsGroup = isGroup;
            }
            /// <summary>
            /// Formats as name, nature and value joined by " - ".
            /// </summary>
            public override string ToString()
            {
                return ItemName + " - " + Nature.ToString() + " - " + Value.ToString();
            }
        }
        /// <summary>
        /// Fixes the material to Steel, so baseInit takes its steel branch. CodeVersion stays at
        /// CSA_S16_14.
        /// </summary>
        public SAPDesignSteelCSA() : base(Material.Steel)
        { }

        /// <summary>
        /// AddRange throws ArgumentNullException on a null list and copies only the item
        /// references.
        /// </summary>
        public SAPDesignSteelCSA(Version version, List<DesignOverWrite> overWrites) : this()
        {
            CodeVersion = version;
            DesignOverWrites.AddRange(overWrites);
        }

        /// <summary>
        /// Registers groups and combinations through baseInit, selects the code, then sends
        /// preferences in numeric order from 1 to 21, then the overwrites.
        /// </summary>
        internal override void ApplyToModel(cSapModel model, SAPDesignInputs inputs)
        {
            baseInit(model, inputs);
            int ret = model.DesignSteel.SetCode(mVersion[(int)CodeVersion]);
            switch (mMultiResponse)
            {
                case MultiResponse.Default:
                    break;
                default:
                    // The raw enum value is sent without the plus-one shift used elsewhere. For
                    // example, LastStep gives 3.0.
                    model.DesignSteel.Canadian_S16_09.SetPreference(1, (double)mMultiResponse);
                    break;
            }
            // Always sent, as value plus one.
            model.DesignSteel.Canadian_S16_09.SetPreference(2, (int)mFramingType + 1);
            if (mSpectralAccelerationRatio > 0)
                model.DesignSteel.Canadian_S16_09.SetPreference(3, mSpectralAccelerationRatio);
            if (mRd > 0)
                model.DesignSteel.Canadian_S16_09.SetPreference(4, mRd);
            if (mRo > 0)
                model.DesignSteel.Canadian_S16_09.SetPreference(5, mRo);
            if (mPhiBending > 0)
                model.DesignSteel.Canadian_S16_09.SetPreference(6, mPhiBending);
            if (mPhiCompression > 0)
                model.DesignSteel.Canadian_S16_09.SetPreference(7, mPhiCompression);
            if (mPhiTension > 0)
                model.DesignSteel.Canadian_S16_09.SetPreference(8, mPhiTension);
            if (mPhiShear > 0)
                model.DesignSteel.Canadian_S16_09.SetPreference(9, mPhiShear);
            // Booleans are always sent as 1 or 0.
            model.DesignSteel.Canadian_S16_09.SetPreference(10, mSlenderSectionModifedFy ? 1 : 0);
            model.DesignSteel.Canadian_S16_09.SetPreference(11, mIgnoreSeismic ? 1 : 0);
            model.DesignSteel.Canadian_S16_09.SetPreference(12, mIgnoreSpecialSeismic ? 1 : 0);
            model.DesignSteel.Canadian_S16_09.SetPreference(13, mDoublePlatePlugWelded ? 1 : 0);
            model.DesignSteel.Canadian_S16_09.SetPreference(14, mConsiderDeflection ? 1 : 0);
            if (mDeflectionDLLimit > 0)
                model.DesignSteel.Canadian_S16_09.SetPreference(15, mDeflectionDLLimit);
            if (mDeflectionSDLLLLimit > 0)
                model.DesignSteel.Canadian_S16_09.SetPreference(16, mDeflectionSDLLLLimit);
            if (mDeflectionLLLimit > 0)
                model.DesignSteel.Canadian_S16_09.SetPreference(17, mDeflectionLLLimit);
            if (mDeflectionLimit > 0)
                model.DesignSteel.Canadian_S16_09.SetPreference(18, mDeflectionLimit);
            if (mCamberLimit > 0)
                model.DesignSteel.Canadian_S16_09.SetPreference(19, mCamberLimit);
            // Uses >= 0 so that 0 is sent and only the -1 default is skipped.
            if (mPatternLiveLoadFactor >= 0)
                model.DesignSteel.Canadian_S16_09.SetPreference(20, mPatternLiveLoadFactor);
            if (mDemandCapacityFactor > 0)
                model.DesignSteel.Canadian_S16_09.SetPreference(21, mDemandCapacityFactor);
            // For example, an overwrite with Nature Yield_stress_Fy (30) is sent with code 31,
            // against a group when IsGroup is true and otherwise against objects.
            foreach (DesignOverWrite overwrite in DesignOverWrites)
                model.DesignSteel.Canadian_S16_09.SetOverwrite(overwrite.ItemName, 1 + (int)overwrite.Nature, overwrite.Value, overwrite.IsGroup ? eItemType.Group : eItemType.Objects);
        }
    }
}
