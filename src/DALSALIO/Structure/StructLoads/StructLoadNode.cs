/*
 * Represents a force and a moment applied at the nodes named by the list text. It sends them to
 * the analysis program, or to IFC as a single point load. The list is read as node IDs because
 * getElementType returns NODE.
 */
namespace ZenviNia.Structure.StructLoads
{
    using ZenviNia.IFC;
    using ZenviNia.Structure;
    using ZenviNia.Structure.StructLists;
    using Rhino.Geometry;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class StructLoadNode : StructLoad, IStructPointLoad, IStructLoadDirected
    {
        internal Vector3d mvForce;
        internal Vector3d mvMoment;
        internal int mAxisID;

        public StructLoadNode(int node, int caseID, int axisID, Vector3d load, Vector3d moment) : this(node.ToString(), caseID, axisID, load, moment)
        {
        }

        /// <summary>
        /// A force and a moment on one node.
        /// </summary>
        public StructLoadNode(int caseID, int node, Vector3d force, Vector3d moment) : base(node, caseID, 0.0)
        {
            this.mvForce = force;
            this.mvMoment = moment;
        }

        /// <summary>
        /// Forces scale by forceFactor, moments by forceFactor and lenFactor.
        /// </summary>
        internal override bool AddToModel(ETABSv1.cSapModel model, double lenFactor, double forceFactor)
        {
            // Moments include a length unit, so they scale by both factors: force (0, 0, -10) and
            // moment (2, 0, 0) with both factors 1000 give (0, 0, -10000) and (2000000, 0, 0).
            Vector3d f = this.mvForce * forceFactor, m = this.mvMoment * (forceFactor * lenFactor);
            return applyToEach((name, pattern) =>
            {
                // Forces come first, then moments, in the order the call expects.
                double[] v = { f.X, f.Y, f.Z, m.X, m.Y, m.Z };
                // Components are sent in global axes and replace is false, so this load is added
                // to any load already on the node.
                return model.PointObj.SetLoadForce(name, pattern, ref v, false, "Global", StructObj.DefaultItemType);
            });
        }

        public StructLoadNode(string list, int caseID, int axisID, Vector3d load, Vector3d moment) : base(list, caseID, 0.0)
        {
            this.mvForce = load;
            this.mvMoment = moment;
            this.mAxisID = axisID;
        }

        internal override void genIFC(IfcStructuralAnalysisModel sam, IfcStructuralLoadCase lc, List<int> genData)
        {
            double length = this.mvForce.Length;
            // A load whose force and moment both have a length of 1e-6 or less adds nothing to
            // IFC.
            if ((length > 1E-06) || (this.mvMoment.Length > 1E-06))
            {
                IfcStructuralLoadSingleForce force = new IfcStructuralLoadSingleForce(sam.Unit, "", this.mvForce, this.mvMoment, genData);
                lc.addPointLoad(this.Name, base.getPoints(), force, true, genData);
            }
        }

        protected StructLoadNode(string list, int caseID) : base(list, caseID, 0.0)
        {
        }

        internal static StructLoadNode Parse(string str) => 
            parseNode(getFields(str));

        internal static StructLoadNode parseNode(string[] a)
        {
            if (a == null)
            {
                return null;
            }
            string keyWord = TextTools.getKeyWord(a[0]);
            string.Compare(keyWord, "NODELOAD", true);
            return null;
        }

        internal override StructListType getElementType() => 
            StructListType.NODE;
    }
}
