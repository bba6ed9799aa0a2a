// Stands in for the enums of the ETABS API (ETABSv1). Numbers follow what the callers rely on:
// eUnits shares its values with ZenviNia.Structure.SAPModel.UNITS (lb_in_F = 1 ... Ton_cm_C = 16),
// eLoadPatternType with SAPLoadPattern.LOADTYPE (DEAD = 1 ...), eDeckType and eShellType with
// the (int)x + 1 casts in PropertySurface.
namespace ETABSv1
{
    public enum eUnits { lb_in_F = 1, lb_ft_F, kip_in_F, kip_ft_F, kN_mm_C, kN_m_C, kgf_mm_C, kgf_m_C, N_mm_C, N_m_C, Ton_mm_C, Ton_m_C, kN_cm_C, kgf_cm_C, N_cm_C, Ton_cm_C }
    public enum eForce { NotApplicable, lb, kip, N, kN, kgf, tonf }
    public enum eLength { NotApplicable, inch, ft, micron, mm, cm, m }
    public enum eTemperature { NotApplicable, F, C }
    public enum eItemType { Objects, Group, SelectedObjects, Object = 0 }
    public enum eItemTypeElm { ObjectElm, Element, GroupElm, SelectionElm }
    public enum eCNameType { LoadCase, LoadCombo }
    public enum eMatType { Steel = 1, Concrete, NoDesign, Aluminum, ColdFormed, Rebar, Tendon }
    /// <summary>
    /// HyperStatic is 11 in this stub, which leaves out SteadyState, PowerSpectralDensity and
    /// LinearStaticMultiStep; the ETABS API numbers those 11 to 13 and gives HyperStatic 14.
    /// </summary>
    public enum eLoadCaseType { LinearStatic = 1, NonlinearStatic, Modal, ResponseSpectrum, LinearHistory, NonlinearHistory, LinearDynamic, NonlinearDynamic, MovingLoad, Buckling, HyperStatic }
    public enum eLoadPatternType
    {
        Dead = 1, SuperDead, Live, ReduceLive, Quake, Wind, Snow, Other, Move, Temperature, Rooflive, Notional, PatternLive, Wave, Braking, Centrifugal, Friction, Ice,
        WindOnLiveLoad, HorizontalEarthPressure, VerticalEarthPressure, EarthSurcharge, DownDrag, VehicleCollision, VesselCollision, TemperatureGradient, Settlement,
        Shrinkage, Creep, WaterloadPressure, LiveLoadSurcharge, LockedInForces
    }
    public enum eFramePropType { I = 1, Channel, T, Angle, DblAngle, Box, Pipe, Rectangular, Circle, General, DbChannel, Auto, SD, Variable, Joist, Bridge, Cold_C, Cold_2C, Cold_Z, Cold_L }
    public enum eShellType { ShellThin = 1, ShellThick, Membrane, PlateThin, PlateThick, Layered }
    public enum eSlabType { Slab, Drop, Stiff, Ribbed, Waffle, Mat, Footing }
    public enum eWallPropType { Specified = 1, AutoSelectList }
    public enum eDeckType { Filled = 1, Unfilled, SolidSlab }
    public enum eDiaphragmOption { Disconnect = 1, FromShellObject, DefinedDiaphragm }
    public enum eHingeLocationType { LocationRelative = 1, LocationAbsolute }
}
