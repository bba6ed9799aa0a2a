using System;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// ETABSv1 load pattern.
    /// Assignment done separately.
    /// </summary>
    public class SAPLoadPattern : StructLoadCase 
    {
        /// <summary>
        /// Omitted TYPE2 and database id functionality from StructLoadCase, since SAP 
        /// does not make use of it.
        /// </summary>
        public enum LOADTYPE {
            /// <summary>
            /// Numbering starts at 1, and updateCOM casts these values directly to the API's
            /// pattern type, so their order must match that enum.
            /// </summary>
            DEAD = 1,
            SUPERDEAD,
            LIVE,
            REDUCELIVE,
            QUAKE,
            WIND,
            SNOW,
            OTHER,
            MOVE,
            TEMPERATURE,
            ROOFLIVE,
            NOTIONAL,
            PATTERNLIVE,
            WAVE,
            BRAKING,
            CENTRIFUGAL,
            FRICTION,
            ICE,
            WINDONLIVELOAD,
            HORIZONTALEARTHPRESSURE,
            VERTICALEARTHPRESSURE,
            EARTHSURCHARGE,
            DOWNDRAG,
            VEHICLECOLLISION,
            VESSELCOLLISION,
            TEMPERATUREGRADIENT,
            SETTLEMENT,
            SHRINKAGE,
            CREEP,
            WATERLOADPRESSURE,
            LIVELOADSURCHARGE,
            LOCKEDINFORCES
        };
        /// <summary>
        /// Target load case type for ETABSv1.
        /// </summary>
        internal LOADTYPE mLoadType = LOADTYPE.OTHER;

        /// <summary>
        /// Self weight multiplier of the load pattern.
        /// </summary>
        internal double mSelfWeightMltpr;

        /// <summary>
        /// Set for a pattern the analysis program makes itself; such patterns are not written.
        /// </summary>
        internal bool Auto;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SAPLoadPattern() { }

        /// <summary>
        /// Full constructor.
        /// </summary>
        /// <param name="caseID"></param>
        /// <param name="name"></param>
        /// <param name="type"></param>
        /// <param name="slfwght"></param>
        public SAPLoadPattern(int caseID, string name, LOADTYPE type, double slfwght)
            : base(caseID, name) {

                mLoadType = type;
                mSelfWeightMltpr = slfwght;
        }

        /// <summary>
        /// Custom string output for text file export.
        /// </summary>
        /// <returns></returns>
        public override string ToString() {

            // Neutral separators are removed so the quoted name stays one field; the self-weight
            // multiplier uses the dot number format.
            return "LoadPattern=\"" + Name.Replace(ggBasic.NeutralSeparator.ToString(),"")
                + "\" Type="    + mLoadType
                + " SelfWtMult=" + mSelfWeightMltpr.ToString(ggBasic.niDOT)
                ;

        }

        /// <summary>
        /// The loads of the model on this pattern; types gets each load's record keyword.
        /// </summary>
        internal System.Collections.Generic.List<StructLoad> getLoads(System.Collections.Generic.List<string> types)
        {
            System.Collections.Generic.List<StructLoad> loads = new System.Collections.Generic.List<StructLoad>();
            if (ProjectContext == null)
                return loads;
            foreach (StructLoad l in ProjectContext.ModelRegistry.Loads)
            {
                if (l.mCaseId != ID)
                    continue;
                loads.Add(l);
                types.Add(TextTools.getKeyWord(l.ToString()));
            }
            return loads;
        }

        /// <summary>
        /// The pattern type of the analysis program's type; the two enums share their order.
        /// </summary>
        internal static LOADTYPE FromEtabsLoadType(ETABSv1.eLoadPatternType type)
        {
            return (LOADTYPE)type;
        }

        //-------------------------------------------------------
        // Methods accessing the ETABS API
        //-------------------------------------------------------

        /// <summary>
        /// Adds the pattern to the analysis model (see updateCOM); SF is the length scale, used by
        /// the patterns that write tables.
        /// </summary>
        internal virtual bool AddToModel(ETABSv1.cSapModel model, double SF)
        {
            return updateCOM(model);
        }

        /// <summary>
        /// Writes ETABS load pattern definitions into the model of the program.
        /// Loads of an existing pattern of the same name are deleted instead.
        /// </summary>     
        /// <param name="model"></param>
        /// <returns></returns>
        internal bool updateCOM(ETABSv1.cSapModel model) {

            try
            {
                // The buffer is filled by reference from the API call.
                string[] myNameList = new string[0]; // reset buffer string array
                int nameExistingCnt = 0;
                model.LoadPatterns.GetNameList(ref nameExistingCnt, ref myNameList);
                System.Collections.Generic.HashSet<String> namesLoadPatt = new System.Collections.Generic.HashSet<string>(myNameList);

                // An existing pattern is not re-created; its point, frame and area loads are
                // cleared instead, so the pattern's type and multiplier stay as they were.
                if (namesLoadPatt.Contains(Name))
                {
                    ETABSv1.cSelect etabsSel = model.SelectObj;
                    // All objects are selected so the deletions apply to the whole model.
                    etabsSel.All(false);

                    model.PointObj.DeleteLoadForce("", Name, ETABSv1.eItemType.SelectedObjects);
                    model.FrameObj.DeleteLoadDistributed("", Name, ETABSv1.eItemType.SelectedObjects);
                    // Area loads are deleted by object type rather than by selection, unlike the
                    // point and frame loads.
                    model.AreaObj.DeleteLoadUniform("", Name, ETABSv1.eItemType.Objects);
                    etabsSel.ClearSelection();

                    return true;
                }
                ETABSv1.eLoadPatternType loadType = (ETABSv1.eLoadPatternType)mLoadType;
                // A nonzero API result means the pattern was not added.
                if (model.LoadPatterns.Add(Name, loadType, mSelfWeightMltpr, false) != 0) {

                    ggBasic.printMessage("api failure to store load patterns " + Name);
                    return false;
                }
                return true;
            }
            catch (Exception ex) {
                // Exceptions are reported and the method returns false.
                ggBasic.printMessage(ex.Message);
            }
            return false;
        }  // end of updateAPI

        /// <summary>
        /// Adds the pattern to the exchange model as a load case (mLoadGroup) the loads are grouped
        /// in; the action source is the one Convert maps to this type, dead loads are permanent and
        /// the self-weight multiplier acts downward.
        /// </summary>
        internal void addLoadGroup(Ifc.IfcStructuralAnalysisModel model)
        {
            string source = "USERDEFINED";
            foreach (IFC.IfcActionSourceTypeEnum e in Enum.GetValues(typeof(IFC.IfcActionSourceTypeEnum)))
                if (mLoadType != LOADTYPE.OTHER && Convert(e) == mLoadType)
                {
                    source = e.ToString();
                    break;
                }
            mLoadGroup = new Ifc.IfcStructuralLoadCase(model, Name, mLoadType == LOADTYPE.DEAD || mLoadType == LOADTYPE.SUPERDEAD ? Ifc.IfcActionTypeEnum.PERMANENT_G : Ifc.IfcActionTypeEnum.VARIABLE_Q,
                (Ifc.IfcActionSourceTypeEnum)Enum.Parse(typeof(Ifc.IfcActionSourceTypeEnum), source), 1, "", new Rhino.Geometry.Vector3d(0, 0, -mSelfWeightMltpr));
        }

        /// <summary>
        /// Produces IFC file output. Load type conversion.
        /// </summary>
        internal static LOADTYPE Convert(IFC.IfcActionSourceTypeEnum type)
        {
            switch (type)
            {
                case IFC.IfcActionSourceTypeEnum.DEAD_LOAD_G: 
                    return LOADTYPE.DEAD;
                // Completion loads have no direct counterpart and become OTHER, as do unmatched
                // sources.
                case IFC.IfcActionSourceTypeEnum.COMPLETION_G1: 
                    return LOADTYPE.OTHER;
                case IFC.IfcActionSourceTypeEnum.LIVE_LOAD_Q: 
                    return LOADTYPE.LIVE;
                case IFC.IfcActionSourceTypeEnum.SNOW_S:
                    return LOADTYPE.SNOW;
                case IFC.IfcActionSourceTypeEnum.WIND_W:
                    return LOADTYPE.WIND;
                case IFC.IfcActionSourceTypeEnum.PRESTRESSING_P:
                    return LOADTYPE.LOCKEDINFORCES;
                case IFC.IfcActionSourceTypeEnum.SETTLEMENT_U:
                    return LOADTYPE.SETTLEMENT;
                case IFC.IfcActionSourceTypeEnum.TEMPERATURE_T:
                    return LOADTYPE.TEMPERATURE;
                case IFC.IfcActionSourceTypeEnum.EARTHQUAKE_E:
                    return LOADTYPE.QUAKE;
                case IFC.IfcActionSourceTypeEnum.CREEP:
                    return LOADTYPE.CREEP;
                case IFC.IfcActionSourceTypeEnum.SHRINKAGE:
                    return LOADTYPE.SHRINKAGE;
            }
            return LOADTYPE.OTHER;
        }
    } // end of class
} // end of namespace
