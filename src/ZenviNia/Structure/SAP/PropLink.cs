/*
 * Defines the gap and multilinear nonlinear link properties and writes them into an ETABS model
 * through the cSapModel PropLink API. Each ApplyToModel multiplies mDJ2 and mDJ3 by the bake
 * options' lengthScale before sending them. The gap link then hands off to the base class step.
 * The multilinear link first registers the link and then sends force-deformation points for each
 * direction. SetForceDeformationDefs must fill the multilinear link's six direction slots before
 * ApplyToModel runs, because only filled slots get points.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Gap link that adds six stiffness values and six displacement values to the shared nonlinear
    /// link data.
    /// </summary>
    public class SAPSectGapLink : SAPSectNonLinearLink
    {
        /// <summary>
        /// One entry per degree of freedom, six in all. The constructor replaces both arrays with
        /// the caller's arrays, so later edits to those arrays show up here.
        /// </summary>
        internal double[] StiffnessValues = new double[6], DisplacementValues = new double[6];
        public SAPSectGapLink(int id, string name, bool[] dof, bool[] fixity, bool[] nonlinear, double[] ke, double[] ce, double[] K, double[] Dis, double dj2, double dj3, double massM, double rot1MLL, double rot2MLL, double rot3MLL, double springLength, double springArea, string notes)
            : base(id, name, dof, fixity, nonlinear, ke, ce, dj2, dj3, massM, rot1MLL, rot2MLL, rot3MLL, springLength, springArea, notes)
        {
            StiffnessValues = K;
            DisplacementValues = Dis;
        }
        /// <summary>
        /// Settings for one direction of a gap link. Displacement starts at 0 unless a constructor
        /// sets it.
        /// </summary>
        public class GapDirParameters : SAPLinkNonLinearDirParameters
        {
            public double Stiffness, Displacement = 0;
            public GapDirParameters() : base() { }
            public GapDirParameters(double Ke, double Ce, bool nonLinear, double K, double dis)
            {
                this.Ke = Ke; this.Ce = Ce; this.NonLinear = nonLinear; this.Stiffness = K; this.Displacement = dis;
            }
            public GapDirParameters(GapDirParameters prms)
            {
                Ke = prms.Ke; Ce = prms.Ce; NonLinear = prms.NonLinear; Stiffness = prms.Stiffness; Displacement = prms.Displacement;
            }
        }
        /// <summary>
        /// Sends the gap definition with the scaled mDJ2 and mDJ3, then runs the base class step.
        /// The result is the base step's result, and a base failure prints a message that includes
        /// the link name.
        /// </summary>
        internal override bool ApplyToModel(ETABSv1.cSapModel m, StructureAnalysisModel.BakeOptions options, StructureAnalysisModel.BakeFactory factory)
        {
            double fac = options.lengthScale;
            int ret = m.PropLink.SetGap(Name, ref mDOF, ref mFixed, ref mNonLinear, ref mKe, ref mCe, ref StiffnessValues, ref DisplacementValues, mDJ2 * fac, mDJ3 * fac, mSapNotes, "");
            if (base.ApplyToModel(m, options, factory))
                return true;
            ggBasic.printMessage(StringTable.Lookup(19336) + Name);
            return false;
        }
    }
    public class SAPSectMultiLinearLink : SAPSectNonLinearLink
    {
        public class MultiLinearDirParameters : SAPLinkNonLinearDirParameters
        {
            /// <summary>
            /// The API numbers these types from 1, so each is sent as its value plus one: Kinematic
            /// is 1, Takeda 2 and Pivot 3.
            /// </summary>
            public enum MyType
            {
                Kinematic = 0,
                Takeda = 1,
                Pivot = 2
            }
            public SAPForceDeformationDefinition forceDeformationDefinition;
            internal MyType PointType = MyType.Kinematic;
            /// <summary>
            /// All default to 0 and are sent unchanged with each direction's points.
            /// </summary>
            internal double Alpha1 = 0, Alpha2 = 0, Beta1 = 0, Beta2 = 0, Eta = 0;
            public MultiLinearDirParameters() : base() { }
            public MultiLinearDirParameters(double Ke, double Ce, bool nonLinear, SAPForceDeformationDefinition definition) : base(Ke, Ce, nonLinear)
            {
                this.Ke = Ke; this.Ce = Ce; this.NonLinear = nonLinear; forceDeformationDefinition = definition;
            }
            public MultiLinearDirParameters(double Ke, double Ce, bool nonLinear, SAPForceDeformationDefinition definition, MyType pType, double a1, double a2, double b1, double b2, double eta) : base(Ke, Ce, nonLinear)
            {
                this.Ke = Ke; this.Ce = Ce; this.NonLinear = nonLinear; PointType = pType; forceDeformationDefinition = definition; Alpha1 = a1; Alpha2 = a2; Beta1 = b1; Beta2 = b2; Eta = eta;
            }
            public MultiLinearDirParameters(MultiLinearDirParameters prms)
            {
                Ke = prms.Ke; Ce = prms.Ce; NonLinear = prms.NonLinear; forceDeformationDefinition = prms.forceDeformationDefinition;
                PointType = prms.PointType;Alpha1 = prms.Alpha1;Alpha2 = prms.Alpha2;Beta1 = prms.Beta1;Beta2 = prms.Beta2;Eta = prms.Eta;
            }
        }
        /// <summary>
        /// Chooses between SetMultiLinearPlastic and SetMultiLinearElastic in ApplyToModel.
        /// </summary>
        internal bool IsPlastic = false;
        public SAPSectLink.StiffnessOptions mStiffnessOptions;
        /// <summary>
        /// Six slots, indexed by DOF number minus one. A slot left null gets no points.
        /// </summary>
        public MultiLinearDirParameters[] mForceDeformationDefinitions = new MultiLinearDirParameters[6];

        public SAPSectMultiLinearLink(int id, string name, bool[] dof, bool[] fixity, bool[] nonlinear, double[] ke, double[] ce, bool isPlastic, double dj2, double dj3, double massM, double rot1MLL, double rot2MLL, double rot3MLL, double springLength, double springArea, string notes)
            : base(id, name, dof, fixity, nonlinear, ke, ce, dj2, dj3, massM, rot1MLL, rot2MLL, rot3MLL, springLength, springArea, notes)
        {
            IsPlastic = isPlastic;
        }
        /// <summary>
        /// DOFs and prms are parallel lists, so prms needs at least DOFs.Count entries. DOF 3, for
        /// example, goes to slot 2. A repeated DOF overwrites the earlier entry, and a DOF outside
        /// 1 to 6 throws.
        /// </summary>
        public void SetForceDeformationDefs(List<int> DOFs, List<MultiLinearDirParameters> prms)
        {
            for (int i = 0; i < DOFs.Count; i++)
                mForceDeformationDefinitions[DOFs[i] - 1] = prms[i];
        }
        /// <summary>
        /// Registers the link as plastic or elastic, then sends points for each filled direction
        /// slot. An empty GUID is sent as an empty string.
        /// </summary>
        internal override bool ApplyToModel(ETABSv1.cSapModel m, StructureAnalysisModel.BakeOptions options, StructureAnalysisModel.BakeFactory factory)
        {
            double fac = options.lengthScale;
            int ret = IsPlastic ? m.PropLink.SetMultiLinearPlastic(Name, ref mDOF, ref mFixed, ref mNonLinear, ref mKe, ref mCe, mDJ2 * fac, mDJ3 * fac, mSapNotes, Guid == Guid.Empty ? "" : Guid.ToString()) : m.PropLink.SetMultiLinearElastic(Name, ref mDOF, ref mFixed, ref mNonLinear, ref mKe, ref mCe, mDJ2 * fac, mDJ3 * fac, mSapNotes, Guid == Guid.Empty ? "" : Guid.ToString());
            // If the link itself is rejected, the method stops before any points are sent.
            if (ret != 0)
            {
                ggBasic.printMessage(StringTable.Lookup(19367) + Name);
                return false;
            }
            double[] forces = new double[0], deformations = new double[0];
            for (int i = 0; i < mForceDeformationDefinitions.Length; i++)
            {
                MultiLinearDirParameters prms = mForceDeformationDefinitions[i];
                if (prms != null)
                {
                    forces = prms.forceDeformationDefinition.Forces.ToArray();
                    deformations = prms.forceDeformationDefinition.Deformations.ToArray();
                    // Slot i is sent as DOF i + 1, and the point count is taken from the
                    // deformations array.
                    ret = m.PropLink.SetMultiLinearPoints(Name, i + 1, deformations.Length, ref forces, ref deformations, (int)prms.PointType + 1, prms.Alpha1, prms.Alpha2, prms.Beta1, prms.Beta2, prms.Eta);
                    // A failure for one direction only prints a message; the loop goes on and the
                    // method still returns true.
                    if (ret != 0)
                        ggBasic.printMessage(StringTable.Lookup(19398) + Name + StringTable.Lookup(19394));
                }
            }
            return true;
        }
    }
}
