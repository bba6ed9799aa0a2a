/*
 * Lists the seven GSA element types treated as linear, from beam to tie. The list is a public
 * static field shared by every caller, so any entry added or removed through it is seen
 * everywhere.
 */
using System.Collections.Generic;

namespace ZenviNia.Structure.Elements
{
    /// <summary>
    /// Holds generic information about GSA element types
    /// </summary>
    public static class GSAData
    {
        /// <summary>
        /// Filled from an array, so the list starts with exactly these seven entries in this order;
        /// Contains checks compare enum values.
        /// </summary>
        public static List<ZenviNia.Structure.GSA.GSAELEMTYPE> LinearElementTypes = new List<ZenviNia.Structure.GSA.GSAELEMTYPE>(
            new ZenviNia.Structure.GSA.GSAELEMTYPE[]
            {
                ZenviNia.Structure.GSA.GSAELEMTYPE.BEAM, ZenviNia.Structure.GSA.GSAELEMTYPE.CABLE,
                ZenviNia.Structure.GSA.GSAELEMTYPE.COLUMN, ZenviNia.Structure.GSA.GSAELEMTYPE.LINK,
                ZenviNia.Structure.GSA.GSAELEMTYPE.SPACER, ZenviNia.Structure.GSA.GSAELEMTYPE.STRUT,
                ZenviNia.Structure.GSA.GSAELEMTYPE.TIE
            }
        );
    }
}
