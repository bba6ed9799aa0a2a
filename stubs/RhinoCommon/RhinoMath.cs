// Stand-in for RhinoCommon's Rhino.RhinoMath and Rhino.UnitSystem.
using System;

namespace Rhino
{
    /// <summary>
    /// This stub lists only some of Rhino's unit systems; CustomUnits and others are absent.
    /// </summary>
    public enum UnitSystem { None = 0, Microns = 1, Millimeters = 2, Centimeters = 3, Meters = 4, Kilometers = 5, Microinches = 6, Mils = 7, Inches = 8, Feet = 9, Miles = 10 }

    public static class RhinoMath
    {
        public const double UnsetValue = -1.23432101234321e+308;
        public const double ZeroTolerance = 2.3283064365386963e-10;
        public const double SqrtEpsilon = 1.490116119385e-8;
        public static bool IsValidDouble(double x) { return x != UnsetValue && !double.IsNaN(x) && !double.IsInfinity(x); }
        internal static double Clamp(double v, double min, double max) { return v < min ? min : v > max ? max : v; }
    }
}
