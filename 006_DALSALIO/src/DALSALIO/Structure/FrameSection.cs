using ETABSv1;
using Rhino.Geometry;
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

        public FrameSection() { }

        internal FrameSection(int id, Point3d pt) : base(id, pt) { }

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
