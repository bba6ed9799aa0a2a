using System.Collections.Generic;

namespace DALSALIO.Structure.Elements
{
    /// <summary>
    /// Holds generic information about GSA element types
    /// </summary>
    public static class GSAData
    {
        /// <summary>
        /// The seven GSA element types treated as linear; the list is public and mutable, so any
        /// caller that edits it changes the set for every user.
        /// </summary>
        public static List<DALSALIO.Structure.GSA.GSAELEMTYPE> LinearElementTypes = new List<DALSALIO.Structure.GSA.GSAELEMTYPE>(
            new DALSALIO.Structure.GSA.GSAELEMTYPE[]
            {
                DALSALIO.Structure.GSA.GSAELEMTYPE.BEAM, DALSALIO.Structure.GSA.GSAELEMTYPE.CABLE,
                DALSALIO.Structure.GSA.GSAELEMTYPE.COLUMN, DALSALIO.Structure.GSA.GSAELEMTYPE.LINK,
                DALSALIO.Structure.GSA.GSAELEMTYPE.SPACER, DALSALIO.Structure.GSA.GSAELEMTYPE.STRUT,
                DALSALIO.Structure.GSA.GSAELEMTYPE.TIE
            }
        );
    }
}
