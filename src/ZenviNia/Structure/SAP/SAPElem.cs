/*
 * Adds pier and spandrel labels and a design-procedure choice to a structural element. Each label
 * is stored as an id, and its name is looked up in the project's model registry when asked for.
 * The label getters return an empty string when the registry has no label with the stored id.
 */
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using Rhino.Geometry;
using System.Collections.Generic;

namespace ZenviNia.Structure.SAP
{
    public class SAPElem : StructElem
    {
        /// <summary>
        /// These hold registry ids, not names. The getters below turn them into label names.
        /// </summary>
        public int mSpandrelLabel;
        public int mPierLabel;
        internal bool Flagged;

        public enum DESIGNPROCEDURE
        {
            Default = 0,
            Steel_Frame_Design = 1,
            Concrete_Frame_Design = 2,
            Composite_Beam_Design = 3,
            Steel_Joist_Design = 4,
            Composite_Column_Design = 5,
            No_Design = 6,
        }
        /// <summary>
        /// Looks up the stored pier id in ProjectContext.ModelRegistry.PierLabels and returns that
        /// label's name. It returns an empty string when no label has the id, so callers cannot
        /// tell a missing label from a label whose name is empty.
        /// </summary>
        public string getPierLabel()
        {
            PierLabel pl = ProjectContext.ModelRegistry.PierLabels.getByID(mPierLabel);
            if(pl != null)
            {
                return pl.Name;
            }
            return "";
        }
        /// <summary>
        /// Works the same way as getPierLabel, but against the registry's spandrel labels and
        /// mSpandrelLabel.
        /// </summary>
        public string getSpandrelLabel()
        {
            SpandrelLabel pl = ProjectContext.ModelRegistry.SpandrelLabels.getByID(mSpandrelLabel);
            if (pl != null)
            {
                return pl.Name;
            }
            return "";
        }
        public SAPElem() : base() { }
        internal SAPElem(IStructElement s) : base(s) { }
        internal SAPElem(int id, int prp, int[] nodeIds) : base(id, prp, nodeIds) { }
        internal static int[] DesignProcedureIndices = new int[7] { 0, 1, 2, 3, 4, 13, 7 };
        /// <summary>
        /// The element's local axes: X along the element (normal to an area), Z its local 3 axis.
        /// </summary>
        public Plane OrientationPlane()
        {
            return getOrientation();
        }
        internal static SAPElem Parse(string strDef)
        {
            return ParseTokens(DefinitionTokenizer.Tokenize(strDef));
        }
        internal static SAPElem ParseTokens(List<string> lstr)
        {
            if (lstr.Count >= 1)
            {
                SAPElem elem = ParseTokens(lstr);
                if (elem != null)
                    return elem;
            }
            return null;
        }
    }
}
