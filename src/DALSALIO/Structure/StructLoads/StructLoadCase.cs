using System;
using System.Collections.Generic;
using ZenviNia.IFC;

namespace ZenviNia.Structure.StructLoads
{
    /// <summary>
    /// Sorts point, line and surface loads applied to a structure
    /// </summary>
    public class StructLoadCase : StructLoadAggregate {

        /// <summary>
        /// Represents load cases of type as assigned in Rhino/GH and passed to 
        /// target structural model format.
        /// </summary>
        public enum TYPE { DEAD = 0, IMPOSED = 1, WIND = 2, SNOW = 3, NOTIONAL = 4, SEISMIC = 5, UNDEF = 6 }
        /// <summary>
        /// Represents Eurocode load type description.
        /// </summary>
        public enum TYPE2 {
            /// <summary>
            /// UNDEF is fixed at 0 and the following members number upward from 1 in declaration
            /// order, so inserting a member shifts every later value.
            /// </summary>
            UNDEF = 0,
            PERM_SELF,
            PERM_SOIL,
            PERM_EQUIV,
            PRESTRESS,
            VAR_IMP,
            VAR_ROOF,
            VAR_WIND,
            VAR_SNOW,
            VAR_RAIN,
            VAR_TEMP,
            VAR_EQUIV,
            ACCIDENTAL,
            EQE_ACC
        };
        /// <summary>
        /// Load cases can be classified as belonging to certain task
        /// </summary>
        internal TYPE mType;

        /// <summary>
        /// Optional verbose description of load case.
        /// </summary>
        internal string mDescription = "";

        /// <summary>
        /// Property of the load case stating if it is mainly a bridge load or not
        /// </summary>
        internal bool mBridge;

        /// <summary>
        /// this caseID IFC StructuralLoadCase object.
        /// </summary>
        internal IFC.IfcStructuralLoadCase mIfcLoadCase;

        /// <summary>
        /// The load case made for this one in the exchange model the loads are added to.
        /// </summary>
        internal Ifc.IfcStructuralLoadCase mLoadGroup;

        /// <summary>
        /// Casts IfcActionSourceTypeEnum enumerated types to load case type.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        internal static StructLoadCase.TYPE convert(IfcActionSourceTypeEnum type)
        {
            switch (type)
            {
                case IfcActionSourceTypeEnum.DEAD_LOAD_G: return TYPE.DEAD;
                case IfcActionSourceTypeEnum.LIVE_LOAD_Q: return TYPE.IMPOSED;
                case IfcActionSourceTypeEnum.WIND_W: return TYPE.WIND;
                case IfcActionSourceTypeEnum.SNOW_S: return TYPE.SNOW;
                case IfcActionSourceTypeEnum.SYSTEM_IMPERFECTION: return TYPE.NOTIONAL;
                case IfcActionSourceTypeEnum.EARTHQUAKE_E: return TYPE.SEISMIC;
            }
            // Action sources without a matching type, such as completion, prestressing or
            // temperature, map to UNDEF.
            return TYPE.UNDEF;
        }

        /// <summary>
        /// Casts Case type to IfcActionSourceTypeEnum enumerated types.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        internal static IfcActionSourceTypeEnum convert(TYPE type)
        {
            switch (type)
            {
                case TYPE.DEAD: return IfcActionSourceTypeEnum.DEAD_LOAD_G;
                case TYPE.IMPOSED: return IfcActionSourceTypeEnum.LIVE_LOAD_Q;
                case TYPE.WIND: return IfcActionSourceTypeEnum.WIND_W;
                case TYPE.SNOW: return IfcActionSourceTypeEnum.SNOW_S;
                case TYPE.NOTIONAL: return IfcActionSourceTypeEnum.SYSTEM_IMPERFECTION;
                case TYPE.SEISMIC: return IfcActionSourceTypeEnum.EARTHQUAKE_E;
            }
            // UNDEF has no direct counterpart and is written as USERDEFINED.
            return IfcActionSourceTypeEnum.USERDEFINED;
        }

        /// <summary>
        /// Casts Case type to Action type by IfcActionTypeEnum enumerated types.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        internal static IfcActionTypeEnum derive(StructLoadCase.TYPE type)
        {
            switch (type)
            {
                case TYPE.DEAD: 
                    return IfcActionTypeEnum.PERMANENT_G;
                case TYPE.IMPOSED:
                case TYPE.WIND:
                case TYPE.SNOW:
                case TYPE.SEISMIC:
                    // NOTIONAL and UNDEF fall through to NOTDEFINED.
                    return IfcActionTypeEnum.VARIABLE_Q;
            }
            return IfcActionTypeEnum.NOTDEFINED;
        }

        /// <summary>
        /// Produces IFC file output. Load case.
        /// </summary>
        internal IFC.IfcStructuralLoadCase genIFC(IFC.STPModelData m, IFC.IfcStructuralAnalysisModel sam, List<int> genData) {

            // The fixed coefficient 1, the empty purpose text and the zero vector are passed for
            // every load case.
            this.mIfcLoadCase = new IFC.IfcStructuralLoadCase(sam, Name, derive(mType),
                convert(mType), 1, "", new Rhino.Geometry.Vector3d(0, 0, 0), genData);
            this.mIfcLoadCase.Guid = Guid;
            // The numeric ID goes into the description field so it survives the IFC round trip.
            this.mIfcLoadCase.Description = ID.ToString();

            return mIfcLoadCase;
        }

        /// <summary>
        /// NODAL_LOAD_SETUP 
        /// List of applied nodal loads within the aggregate
        /// </summary>
        internal List<StructLoadNode> mNodeLoads = new List<StructLoadNode>();

        /// <summary>
        /// BEAM_LAT_UDL_SETUP
        /// List of applied beam loads within the aggregate
        /// </summary>
        internal List<StructLoadBeamUDL> mBeamUDLs = new List<StructLoadBeamUDL>();

        /// <summary>
        /// BEAM_EQV_TEMP_SERUP
        /// List of applied temperature loads within the aggregate
        /// </summary>
        internal List<StructLoadBeamTemp> mBeamTemps = new List<StructLoadBeamTemp>();

        /// <summary>
        /// List of applied strain loads within the aggregate
        /// </summary>
        internal List<StructLoadBeamStrain> mBeamStrains = new List<StructLoadBeamStrain>();

        /// <summary>
        /// AREA_PRES_SETUP
        /// List of applied face loads within the aggregate
        /// </summary>
        internal List<StructLoad2DFace> mFaceLoads = new List<StructLoad2DFace>();

        //###########################################################################

        /// <summary>
        /// Default constructor. 
        /// </summary>
        public StructLoadCase() : base() { }
        /// <summary>
        /// Full constructor.
        /// </summary>
        public StructLoadCase(int caseID, string title, TYPE type, bool bridge) :
            base(caseID, title) {

            mType = type;
            mBridge = bridge;
        }
        protected StructLoadCase(int caseID, string title) :
            base(caseID, title) { }

        //###########################################################################
        /// <summary>
        /// Parser for a load case title line.
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
	    internal static StructLoadCase Parse(string str) {

            string[] strs = StructObj.getFields(str);
            return parseFields(strs);
        }

        /// <summary>
        /// Parser for the fields of a load case title line.
        /// </summary>
        /// <param name="fields"></param>
        /// <returns></returns>
	    internal static StructLoadCase parseFields(string[] fields) {

            // A null field array is rejected at once; an empty array would still throw when
            // fields[0] is read.
            if (fields == null) return null;        // don't waste time
            string key = TextTools.getKeyWord(fields[0]);

            if (string.Compare(key, "LOAD_TITLE", true) == 0)
            {
                // At least five fields are required: keyword, ID, name, type and bridge flag;
                // a name containing spaces spans the middle fields.
                if (fields.Length < 5) return null;
                // An unknown type name makes Enum.Parse throw and int.Parse throws on a
                // non-numeric ID; any value other than "BRIDGE" counts as false.
                return new StructLoadCase(
                    int.Parse(fields[1]),
                    string.Join(" ", fields, 2, fields.Length - 4),
                    (TYPE)Enum.Parse(typeof(TYPE), fields[fields.Length - 2]),
                    (fields[fields.Length - 1] == "BRIDGE")
                );
            }
            return null;        // unrecognised structure, so abort
        }
        /// <summary>
        /// Custom string output for text file export.
        /// </summary>
        /// <returns></returns>
        public override string ToString() {
            
            string id_out = "LOAD_TITLE";
            // For virtual objects any "SID" tag is stripped from mSID before output, so calling
            // ToString changes the stored field.
            if (mSID != "" || Status == STATUS.VIRTUALGH) {
                if (Status == STATUS.VIRTUALGH)
                    mSID = TextTools.removeTag(mSID, "SID");
                id_out = id_out + " SID " + mSID;
            }

            // The name is written unquoted, so a name containing spaces spans several fields,
            // which parseFields joins back together.
            return id_out + " " + ID + " " + Name + " "
                + mType.ToString() + " " + (mBridge ? "BRIDGE" : "NONE");
        }

        /// <summary>
        /// Shortens internal load list string stored in GH UI Data Tree text values
        /// so that any structural Rhino group of objects it reflects can be split 
        /// into Sap2000/Robot/GSA groups
        /// </summary>
        public void retractLists() {
            // Each load list is condensed in place; node loads use a node list and every beam load
            // list uses an element list.
            foreach (StructLoadNode nl in mNodeLoads) {
                StructLists.StructList groupNode = new StructLists.StructList(0, "", StructLists.StructListType.NODE, nl.mList);
                groupNode.compactDef();
                nl.mList = groupNode.mDef.Trim();
            }
            foreach (StructLoadBeamUDL nl in mBeamUDLs) {
                StructLists.StructList groupNode = new StructLists.StructList(0, "", StructLists.StructListType.ELEMENT, nl.mList);
                groupNode.compactDef();
                nl.mList = groupNode.mDef.Trim();
            }
            foreach (StructLoadBeamTemp nl in mBeamTemps) {
                StructLists.StructList groupNode = new StructLists.StructList(0, "", StructLists.StructListType.ELEMENT, nl.mList);
                groupNode.compactDef();
                nl.mList = groupNode.mDef.Trim();
            }
            foreach (StructLoadBeamStrain s in mBeamStrains) {
                StructLists.StructList groupNode = new StructLists.StructList(0, "", StructLists.StructListType.ELEMENT, s.mList);
                groupNode.compactDef();
                s.mList = groupNode.mDef.Trim();
            }
        }
    } // end of StructLoadCase class
} // end of namespace
