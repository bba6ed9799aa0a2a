namespace ZenviNia.Structure.StructLoads
{
    using ZenviNia.IFC;
    using ZenviNia.Structure;
    using ZenviNia.Structure.StructLists;
    using Rhino.Geometry;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Point load at nodes, with force and moment vectors.
    /// </summary>
    public class StructLoadNode : StructLoad, IStructPointLoad, IStructLoadDirected
    {
        internal Vector3d mvForce;
        internal Vector3d mvMoment;
        internal int mAxisID;

        /// <summary>
        /// A single node number is turned into list text.
        /// </summary>
        public StructLoadNode(int node, int caseID, int axisID, Vector3d load, Vector3d moment) : this(node.ToString(), caseID, axisID, load, moment)
        {
        }

        public StructLoadNode(string list, int caseID, int axisID, Vector3d load, Vector3d moment) : base(list, caseID, 0.0)
        {
            this.mvForce = load;
            this.mvMoment = moment;
            this.mAxisID = axisID;
        }

        internal override void genIFC(IfcStructuralAnalysisModel sam, IfcStructuralLoadCase lc, List<int> genData)
        {
            // Loads with both force and moment below 1E-06 are skipped, so no zero-valued IFC load
            // is created.
            double length = this.mvForce.Length;
            if ((length > 1E-06) || (this.mvMoment.Length > 1E-06))
            {
                IfcStructuralLoadSingleForce force = new IfcStructuralLoadSingleForce(sam.Unit, "", this.mvForce, this.mvMoment, genData);
                lc.addPointLoad(this.mName, base.getPoints(), force, true, genData);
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
            // Node loads are never recognised from text, so this always returns null and parsing
            // moves on to the next load type.
            string keyWord = StructModelBase.Parser.getKeyWord(a[0]);
            string.Compare(keyWord, "NODELOAD", true);
            return null;
        }

        internal override StructListType getElementType() => 
            StructListType.NODE;
    }
}
