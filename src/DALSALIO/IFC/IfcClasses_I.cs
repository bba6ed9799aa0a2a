using Rhino.DocObjects;
using Rhino.Geometry;
namespace ZenviNia.IFC
{
    /// <summary>
    /// an export target
    /// </summary>
    public enum ExportTarget
    {
        /// <summary/>
        Universal,
        /// <summary/>
        Tekla,
    }
    /// <summary>
    /// an IfcActionSourceType enumeration
    /// </summary>
    public enum IfcActionSourceTypeEnum
    {
        /// <summary/>
        DEAD_LOAD_G,
        /// <summary/>
        COMPLETION_G1,
        /// <summary/>
        LIVE_LOAD_Q,
        /// <summary/>
        SNOW_S,
        /// <summary/>
        WIND_W,
        /// <summary/>
        PRESTRESSING_P,
        /// <summary/>
        SETTLEMENT_U,
        /// <summary/>
        TEMPERATURE_T,
        /// <summary/>
        EARTHQUAKE_E,
        /// <summary/>
        FIRE,
        /// <summary/>
        IMPULSE,
        /// <summary/>
        IMPACT,
        /// <summary/>
        TRANSPORT,
        /// <summary/>
        ERECTION,
        /// <summary/>
        PROPPING,
        /// <summary/>
        SYSTEM_IMPERFECTION,
        /// <summary/>
        SHRINKAGE,
        /// <summary/>
        CREEP,
        /// <summary/>
        LACK_OF_FIT,
        /// <summary/>
        BUOYANCY,
        /// <summary/>
        ICE,
        /// <summary/>
        CURRENT,
        /// <summary/>
        WAVE,
        /// <summary/>
        RAIN,
        /// <summary/>
        BRAKES,
        /// <summary/>
        USERDEFINED,
        /// <summary/>
        NOTDEFINED,
    }
    /// <summary>
    /// an IfcActionType enumeration
    /// </summary>
    public enum IfcActionTypeEnum
    {
        /// <summary/>
        PERMANENT_G,
        /// <summary/>
        VARIABLE_Q,
        /// <summary/>
        EXTRAORDINARY_A,
        /// <summary/>
        USERDEFINED,
        /// <summary/>
        NOTDEFINED,
    }
    /// <summary>
    /// an entity in an IFC file
    /// </summary>
    public interface IfcActorSelect : IfcInterface
    {
        /// <summary>
        /// the parent model
        /// </summary>
        STPModelData Model { get; }
    }
    /// <summary>
    /// an IfcActuatorType enumeration
    /// </summary>
    public enum IfcActuatorTypeEnum
    {
        /// <summary/>
        ELECTRICACTUATOR,
        /// <summary/>
        HANDOPERATEDACTUATOR,
        /// <summary/>
        HYDRAULICACTUATOR,
        /// <summary/>
        PNEUMATICACTUATOR,
        /// <summary/>
        THERMOSTATICACTUATOR,
        /// <summary/>
        USERDEFINED,
        /// <summary/>
        NOTDEFINED,
    }
    /// <summary>
    /// an IfcAddressType enumeration
    /// </summary>
    public enum IfcAddressTypeEnum
    {
        /// <summary/>
        OFFICE,
        /// <summary/>
        SITE,
        /// <summary/>
        HOME,
        /// <summary/>
        DISTRIBUTIONPOINT,
        /// <summary/>
        USERDEFINED,
        /// <summary/>
        NOTDEFINED,
    }
    /// <summary>
    /// an IfcAheadOrBehind enumeration
    /// </summary>
    public enum IfcAheadOrBehind
    {
        /// <summary/>
        AHEAD,
        /// <summary/>
        BEHIND,
    }
    /// <summary>
    /// an IfcAirTerminalBoxType enumeration
    /// </summary>
    public enum IfcAirTerminalBoxTypeEnum
    {
        /// <summary/>
        CONSTANTFLOW,
        /// <summary/>
        VARIABLEFLOWPRESSUREDEPENDANT,
        /// <summary/>
        VARIABLEFLOWPRESSUREINDEPENDANT,
        /// <summary/>
        USERDEFINED,
        /// <summary/>
        NOTDEFINED,
    }
    /// <summary>
    /// an IfcAirTerminalType enumeration
    /// </summary>
    public enum IfcAirTerminalTypeEnum
    {
        /// <summary/>
        GRILLE,
        /// <summary/>
        REGISTER,
        /// <summary/>
        DIFFUSER,
        /// <summary/>
        LOUVRE,
        /// <summary/>
        USERDEFINED,
        /// <summary/>
        NOTDEFINED,
        /// <summary/>
        EYEBALL,
        /// <summary/>
        IRIS,
        /// <summary/>
        LINEARGRILLE,
        /// <summary/>
        LINEARDIFFUSER,
    }
    /// <summary>
    /// an IfcAirToAirHeatRecoveryType enumeration
    /// </summary>
    public enum IfcAirToAirHeatRecoveryTypeEnum
    {
        /// <summary/>
        FIXEDPLATECOUNTERFLOWEXCHANGER,
        /// <summary/>
        FIXEDPLATECROSSFLOWEXCHANGER,
        /// <summary/>
        FIXEDPLATEPARALLELFLOWEXCHANGER,
        /// <summary/>
        ROTARYWHEEL,
        /// <summary/>
        RUNAROUNDCOILLOOP,
        /// <summary/>
        HEATPIPE,
        /// <summary/>
        TWINTOWERENTHALPYRECOVERYLOOPS,
        /// <summary/>
        THERMOSIPHONSEALEDTUBEHEATEXCHANGERS,
        /// <summary/>
        THERMOSIPHONCOILTYPEHEATEXCHANGERS,
        /// <summary/>
        USERDEFINED,
        /// <summary/>
        NOTDEFINED,
    }
    /// <summary>
    /// an IfcAlarmType enumeration
    /// </summary>
    public enum IfcAlarmTypeEnum
    {
        /// <summary/>
        BELL,
        /// <summary/>
        BREAKGLASSBUTTON,
        /// <summary/>
        LIGHT,
        /// <summary/>
        MANUALPULLBOX,
        /// <summary/>
        SIREN,
        /// <summary/>
        WHISTLE,
        /// <summary/>
        USERDEFINED,
        /// <summary/>
        NOTDEFINED,
    }
    /// <summary>
    /// an IfcAlignmentType enumeration
    /// </summary>
    public enum IfcAlignmentTypeEnum
    {
        /// <summary/>
        ABSOLUTE,
        /// <summary/>
        USERDEFINED,
        /// <summary/>
        NOTDEFINED,
    }
    /// <summary>
    /// an IfcAnalysisModelType enumeration
    /// </summary>
    public enum IfcAnalysisModelTypeEnum
    {
        /// <summary/>
        IN_PLANE_LOADING_2D,
        /// <summary/>
        OUT_PLANE_LOADING_2D,
        /// <summary/>
        LOADING_3D,
        /// <summary/>
        USERDEFINED,
        /// <summary/>
        NOTDEFINED,
    }
    /// <summary>
    /// an IfcAnalysisTheoryType enumeration
    /// </summary>
    internal enum IfcAnalysisTheoryTypeEnum
    {
        /// <summary/>
        FIRST_ORDER_THEORY,
        /// <summary/>
        SECOND_ORDER_THEORY,
        /// <summary/>
        THIRD_ORDER_THEORY,
        /// <summary/>
        FULL_NONLINEAR_THEORY,
        /// <summary/>
        USERDEFINED,
        /// <summary/>
        NOTDEFINED,
    }
    /// <summary>
    /// an IfcArithmeticOperatorEnum enumeration
    /// </summary>
    internal enum IfcArithmeticOperatorEnum
    {
        /// <summary/>
        ADD,
        /// <summary/>
        DIVIDE,
        /// <summary/>
        MULTIPLY,
        /// <summary/>
        SUBTRACT,
        /// <summary/>
        NONE,
    }
    /// <summary>
    /// an IfcAssemblyPlace enumeration
    /// </summary>
    public enum IfcAssemblyPlaceEnum
    {
        /// <summary/>
        SITE,
        /// <summary/>
        FACTORY,
        /// <summary/>
        NOTDEFINED,
    }
    /// <summary>
    /// an IfcAudioVisualApplianceType enumeration
    /// </summary>
    public enum IfcAudioVisualApplianceTypeEnum
    {
        /// <summary/>
        AMPLIFIER,
        /// <summary/>
        CAMERA,
        /// <summary/>
        DISPLAY,
        /// <summary/>
        MICROPHONE,
        /// <summary/>
        PLAYER,
        /// <summary/>
        PROJECTOR,
        /// <summary/>
        RECEIVER,
        /// <summary/>
        SPEAKER,
        /// <summary/>
        SWITCHER,
        /// <summary/>
        TELEPHONE,
        /// <summary/>
        TUNER,
        /// <summary/>
        USERDEFINED,
        /// <summary/>
        NOTDEFINED,
    }
    /// <summary>
    /// an IfcAxis2Placement3D or an IfcAxis2Placement2D
    /// </summary>
    public interface IfcAxis2Placement : IfcInterface
    {
        /// <summary>
        /// the location and orientation of the coordinate system
        /// </summary>
        Transform Transform { get; }
        /// <summary>
        /// a plane describing the coordinate system
        /// </summary>
        Plane Plane { get; }
    }
    /// <summary>
    /// an IfcBSPlineCurveForm enumeration
    /// </summary>
    public enum IfcBSplineCurveForm
    {
        /// <summary/>
        POLYLINE_FORM,
        /// <summary/>
        CIRCULAR_ARC,
        /// <summary/>
        ELLIPTIC_ARC,
        /// <summary/>
        PARABOLIC_ARC,
        /// <summary/>
        HYPERBOLIC_ARC,
        /// <summary/>
        UNSPECIFIED,
    }
    /// <summary>
    /// an IfcBSplineSurfaceForm enumeration
    /// </summary>
    public enum IfcBSplineSurfaceForm
    {
        /// <summary/>
        PLANE_SURF,
        /// <summary/>
        CYLINDRICAL_SURF,
        /// <summary/>
        CONICAL_SURF,
        /// <summary/>
        SPHERICAL_SURF,
        /// <summary/>
        TOROIDAL_SURF,
        /// <summary/>
        SURF_OF_REVOLUTION,
        /// <summary/>
        RULED_SURF,
        /// <summary/>
        GENERALISED_CONE,
        /// <summary/>
        QUADRIC_SURF,
        /// <summary/>
        SURF_OF_LINEAR_EXTRUSION,
        /// <summary/>
        UNSPECIFIED,
    }
    /// <summary>
    /// an IfcBeamTypeEnum enumeration
    /// </summary>
    public enum IfcBeamTypeEnum
    {
        /// <summary/>
        BEAM,
        /// <summary/>
        HOLLOWCORE,
        /// <summary/>
        JOIST,
        /// <summary/>
        LINTEL,
        /// <summary/>
        SPANDREL,
        /// <summary/>
        T_BEAM,
        /// <summary/>
        USERDEFINED,
        /// <summary/>
        NOTDEFINED,
    }
    /// <summary>
    /// an IfcBenchmarkEnum enumeration
    /// </summary>
    public enum IfcBenchmarkEnum
    {
        /// <summary/>
        GREATERTHAN,
        /// <summary/>
        GREATERTHANOREQUALTO,
        /// <summary/>
        LESSTHAN,
        /// <summary/>
        LESSTHANOREQUALTO,
        /// <summary/>
        EQUALTO,
        /// <summary/>
        NOTEQUALTO,
        /// <summary/>
        INCLUDES,
        /// <summary/>
        NOTINCLUDES,
        /// <summary/>
        INCLUDEDIN,
        /// <summary/>
        NOTINCLUDEDIN,
    }
    /// <summary>
    /// an IfcBoilerType enumeration
    /// </summary>
    public enum IfcBoilerTypeEnum
    {
        /// <summary/>
        WATER,
        /// <summary/>
        STEAM,
        /// <summary/>
        USERDEFINED,
        /// <summary/>
        NOTDEFINED,
    }
    /// <summary>
    /// an IfcBooleanResult or an IfcCsgPrimitive3D
    /// </summary>
    public interface IfcBooleanOperand : IfcInterface
    {
        /// <summary>
        /// the brep
        /// </summary>
        Brep GetBrep(bool precise);
        /// <summary>
        /// the boundingbox
        /// </summary>
        BoundingBox GetBoundingBox(bool precise);
        /// <summary>
        /// sets general rhino atts for new culture
        /// </summary>
        void SetAtts(ObjectAttributes atts);
    }
    /// <summary>
    /// an IfcBooleanOperator enumeration
    /// </summary>
    public enum IfcBooleanOperator
    {
        /// <summary/>
        UNION,
        /// <summary/>
        INTERSECTION,
        /// <summary/>
        DIFFERENCE,
    }
    /// <summary>
    /// an IfcBuildingElementPartTypeEnum enumeration
    /// </summary>
    public enum IfcBuildingElementPartTypeEnum
    {
        /// <summary/>
        INSULATION,
        /// <summary/>
        PRECASTPANEL,
        /// <summary/>
        USERDEFINED,
        /// <summary/>
        NOTDEFINED,
    }
    /// <summary>
    /// an IfcBuildingElementProxyType enumeration
    /// </summary>
    public enum IfcBuildingElementProxyTypeEnum
    {
        /// <summary/>
        COMPLEX,
        /// <summary/>
        ELEMENT,
        /// <summary/>
        PARTIAL,
        /// <summary/>
        PROVISIONFORVOID,
        /// <summary/>
        USERDEFINED,
        /// <summary/>
        NOTDEFINED,
    }
    /// <summary>
    /// an IfcBuildingSystemType enumeration
    /// </summary>
    public enum IfcBuildingSystemTypeEnum
    {
        /// <summary/>
        FENESTRATION,
        /// <summary/>
        FOUNDATION,
        /// <summary/>
        LOADBEARING,
        /// <summary/>
        OUTERSHELL,
        /// <summary/>
        SHADING,
        /// <summary/>
        TRANSPORT,
        /// <summary/>
        USERDEFINED,
        /// <summary/>
        NOTDEFINED,
    }
    /// <summary>
    /// an IfcBurnerType enumeration
    /// </summary>
    internal enum IfcBurnerTypeEnum
    {
        /// <summary/>
        USERDEFINED,
        /// <summary/>
        NOTDEFINED,
    }
    /// <summary>
    /// an IfcCableCarrierFittingType enumeration
    /// </summary>
    public enum IfcCableCarrierFittingTypeEnum
    {
        /// <summary/>
        BEND,
        /// <summary/>
        CROSS,
        /// <summary/>
        REDUCER,
        /// <summary/>
        TEE,
        /// <summary/>
        USERDEFINED,
        /// <summary/>
        NOTDEFINED,
    }
    /// <summary>
    /// an IfcCableCarrierSegmentType enumeration
    /// </summary>
    public enum IfcCableCarrierSegmentTypeEnum
    {
        /// <summary/>
        CABLELADDERSEGMENT,
        /// <summary/>
        CABLETRAYSEGMENT,
        /// <summary/>
        CABLETRUNKINGSEGMENT,
        /// <summary/>
        CONDUITSEGMENT,
        /// <summary/>
        USERDEFINED,
        /// <summary/>
        NOTDEFINED,
    }
    /// <summary>
    /// an IfcCableFittingType enumeration
    /// </summary>
    public enum IfcCableFittingTypeEnum
    {
        /// <summary/>
        CONNECTOR,
        /// <summary/>
        ENTRY,
        /// <summary/>
        EXIT,
        /// <summary/>
        JUNCTION,
        /// <summary/>
        TRANSITION,
        /// <summary/>
        USERDEFINED,
        /// <summary/>
        NOTDEFINED,
    }
    /// <summary>
    /// an IfcCableSegmentType enumeration
    /// </summary>
    public enum IfcCableSegmentTypeEnum
    {
        /// <summary/>
        CABLESEGMENT,
        /// <summary/>
        CONDUCTORSEGMENT,
        /// <summary/>
        USERDEFINED,
        /// <summary/>
        NOTDEFINED,
    }
    /// <summary>
    /// an IfcCardinalPointReference enumeration
    /// </summary>
    public enum IfcCardinalPointReference
    {
        /// <summary/>
        DEFAULT = 0,
        /// <summary/>
        BOTLEFT = 1,
        /// <summary/>
        BOTMID = 2,
        /// <summary/>
        BOTRIGHT = 3,
        /// <summary/>
        MIDLEFT = 4,
        /// <summary/>
        MID = 5,
        /// <summary/>
        MIDRIGHT = 6,
        /// <summary/>
        TOPLEFT = 7,
        /// <summary/>
        TOPMID = 8,
        /// <summary/>
        TOPRIGHT = 9,
        /// <summary>
        /// IfcSectionProperties.CentroidX / IfcSectionProperties.CentroidY
        /// </summary>
        CENTROID = 10,
        /// <summary/>
        BOTCENT = 11,
        /// <summary/>
        LEFTCENT = 12,
        /// <summary/>
        RIGHTCENT = 13,
        /// <summary/>
        TOPCENT = 14,
        /// <summary/>
        SHEARCENT = 15,
        /// <summary/>
        BOTSHEAR = 16,
        /// <summary/>
        LEFTSHEAR = 17,
        /// <summary/>
        RIGHTSHEAR = 18,
        /// <summary/>
        TOPSHEAR = 19,
    }
    /// <summary>
    /// an IfcChangeActionEnum enumeration
    /// </summary>
    internal enum IfcChangeActionEnum
    {
        /// <summary/>
        NOCHANGE,
        /// <summary/>
        MODIFIED,
        /// <summary/>
        ADDED,
        /// <summary/>
        DELETED,
        /// <summary/>
        NOTDEFINED,
        /// <summary/>
        MODIFIEDADDED,
        /// <summary/>
        MODIFIEDDELETED,
    }
}
