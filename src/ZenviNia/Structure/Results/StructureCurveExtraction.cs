/*
 * Holds option values for 1D and 2D results, plus the keyed line and point records that
 * ResultGroup keeps in order by SortKey.
 */
using ETABSv1;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace ZenviNia.Structure.Results
{
    public partial class Results1DOption
    {
        internal bool AbsoluteValues = false;
        public bool mIntermediate = false;
        internal double Minimum = 0, Maximum = 1;
        public Results1DOption()
        {
            
        }
        public Results1DOption(bool absoluteVals)
        {
            AbsoluteValues = absoluteVals;
        }
    }
    public partial class Results2DOption
    {
        internal bool Top = true, AbsoluteValues = false;
        internal double Floor, Ceiling = 1;
        public Results2DOption()
        {

        }
        /// <summary>
        /// Floor is raised to at least 0 and Ceiling lowered to at most 1, so a floor of -0.2 and a
        /// ceiling of 1.5 become 0 and 1. The parameterless form gives Floor 0 and Ceiling 1.
        /// </summary>
        public Results2DOption(bool top, bool absoluteVals, double floor, double ceiling)
        {
            Top = top;
            AbsoluteValues = absoluteVals;
            Floor = Math.Max(0, floor);
            Ceiling = Math.Min(ceiling, 1);
        }
    }
}

internal class ResultLine
{
    /// <summary>
    /// The key that ResultGroup.InsertSorted uses to order lines and to replace a line that has the
    /// same key.
    /// </summary>
    internal int SortKey;
    internal List<ResultPoint> Points;
    internal ResultLine(int sortKey)
    {
        SortKey = sortKey;
        Points = new List<ResultPoint>();
    }
}

internal class ResultPoint
{
    internal double Location;
    internal List<double> Values;
    internal ResultPoint(double location, List<double> values)
    {
        Location = location;
        Values = values;
    }
}
