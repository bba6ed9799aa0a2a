using System.Collections.Generic;
using ETABSv1;
using Rhino.Geometry;
using ZenviNia.Structure.Elements;
using ZenviNia.Geometry;

namespace ZenviNia.Structure
{
    /// <summary>
    /// A node of the analysis model, as the model's node store holds it.
    /// </summary>
    public class FrameSection : StructNode
    {
        /// <summary>
        /// Set once the node has been written into the analysis program.
        /// </summary>
        internal bool IsBaked;
        /// <summary>
        /// How many allocations hold the node besides its elements; its local axis and merge
        /// setting as allocated.
        /// </summary>
        internal int mRefCount, mMerge;
        internal Plane mLocalAxis;

        public FrameSection() { }

        internal FrameSection(int id, Point3d pt) : base(id, pt) { }

        internal static new FrameSection Parse(StructureModel m, string str)
        {
            return parseFields(m, DefinitionTokenizer.Tokenize(str));
        }

        /// <summary>
        /// The node of a "Node, id, x, y, z" record (StructNode.Parse); null for other records.
        /// The store is not changed.
        /// </summary>
        internal static FrameSection parseFields(StructureModel m, List<string> fields)
        {
            StructNode n = fields.Count > 0 ? StructNode.Parse(m, fields.ToArray()) : null;
            return n == null ? null : new FrameSection(n.ID, n.mModelPt);
        }

        /// <summary>
        /// The element of the store joining this node to the node of that id; null when none.
        /// </summary>
        internal StructElem getStructuralMember(int otherNode)
        {
            foreach (int id in mRefElems)
            {
                StructElem e = ProjectContext.ModelRegistry.Elements2[id];
                if (e != null && System.Array.IndexOf(e.mNodes, ID) >= 0 && System.Array.IndexOf(e.mNodes, otherNode) >= 0)
                    return e;
            }
            return null;
        }

        /// <summary>
        /// Writes the node as a point of the analysis model, in its units (lengthScale and
        /// forceScale convert from model units). A point the model already holds for this node (in
        /// nodes, or in tree at this place under this id) keeps its name there; any other is added,
        /// and the name the program gives it becomes the node's name. Restraints and spring
        /// supports follow.
        /// </summary>
        internal bool ApplyToModel(cSapModel model, NodeOctree tree, StructureArray<StructNode> nodes, double lengthScale, double forceScale)
        {
            Point3d p = mModelPt;
            string name = string.IsNullOrEmpty(mOldName) ? genName() : mOldName;
            bool exists = (nodes != null && nodes[ID] != null) || (tree != null && tree.Find(p) == ID);
            if (!exists)
            {
                string userName = name;
                if (model.PointObj.AddCartesian(p.X * lengthScale, p.Y * lengthScale, p.Z * lengthScale, ref name, userName, StringTable.Lookup(9350), true) != 0)
                {
                    ggBasic.printMessage("Failed to add Point " + userName);
                    return false;
                }
                tree?.Add(ID, p);
            }
            Name = UniqueName = name;
            StructNodeRestraint r = mRestraint;
            if (r != null && (r.X || r.Y || r.Z || r.XX || r.YY || r.ZZ))
            {
                bool[] fix = new bool[] { r.X, r.Y, r.Z, r.XX, r.YY, r.ZZ };
                model.PointObj.SetRestraint(name, ref fix, StructObj.DefaultItemType);
            }
            StructNodeSupport s = mSupportStiffness;
            if (s != null)
            {
                // Translational stiffness is force per length, rotational force times length.
                double ft = forceScale / lengthScale, fr = forceScale * lengthScale;
                double[] k = new double[] { s.X * ft, s.Y * ft, s.Z * ft, s.XX * fr, s.YY * fr, s.ZZ * fr };
                model.PointObj.SetSpring(name, ref k, StructObj.DefaultItemType, false, true);
            }
            IsBaked = true;
            return true;
        }
    }
}
